// Stand-in for the outside Finisar.SQLite ADO.NET provider, which no registry serves.
// A thin adapter over Mono.Data.Sqlite (Debian's mono-complete), with only the members the program calls.
using System.Data;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
	public class SQLiteConnection
	{
		internal readonly SqliteConnection aConnection;

		public SQLiteConnection(string pConnectionString)
		{
			aConnection = new SqliteConnection(pConnectionString);
		}

		public ConnectionState State { get { return aConnection.State; } }

		public string DataSource { get { return aConnection.DataSource; } }

		public void Open() { aConnection.Open(); }

		public void Close() { aConnection.Close(); }
	}

	public class SQLiteCommand
	{
		internal readonly SqliteCommand aCommand;

		public SQLiteCommand(string pSql, SQLiteConnection pConnection)
		{
			aCommand = new SqliteCommand(pSql, pConnection.aConnection);
		}

		public IDataParameterCollection Parameters { get { return aCommand.Parameters; } }

		public IDbDataParameter CreateParameter() { return aCommand.CreateParameter(); }

		public int ExecuteNonQuery() { return aCommand.ExecuteNonQuery(); }
	}

	public class SQLiteDataAdapter
	{
		private readonly SqliteDataAdapter aAdapter;

		public SQLiteDataAdapter(SQLiteCommand pCommand)
		{
			aAdapter = new SqliteDataAdapter(pCommand.aCommand);
		}

		public int Fill(DataSet pDataSet) { return aAdapter.Fill(pDataSet); }
	}
}
