/*
 * Runs the SQL browser in its silent mode, where constructing SQLForm with a script path and
 * output arguments exports the query result to a file that the tests then read. The argument
 * shapes used are script and output, or script, a day count, output and a separator, optionally
 * preceded by tag. The static helpers for quoting values and reading connection-string tokens are
 * checked directly.
 */
using System;
using System.IO;
using SQLBrowser;
using torraLia;
using Xunit;

namespace Tests
{
	[Collection("database")]
	public class SQLBrowserTests
	{
		private readonly string aDir;

		public SQLBrowserTests()
		{
			new TestDatabase();
			aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(aDir);
		}

		private string script(string pSql)
		{
			// Each call overwrites the same script.sql, written in code page 1252.
			string lFile = Path.Combine(aDir, "script.sql");
			File.WriteAllText(lFile, pSql, System.Text.Encoding.GetEncoding(1252));
			return lFile;
		}

		[Fact]
		public void AScriptIsExportedSilentlyAsCsv()
		{
			string lOut = Path.Combine(aDir, "out.csv");
			new SQLForm(new string[] { script("SELECT firstname, lastname FROM participant WHERE participant_id <= 2 ORDER BY participant_id"), lOut });
			Assert.Equal(new[] { "John,Smith", "Eva,Nielsen" }, File.ReadAllLines(lOut));
		}

		[Fact]
		public void ASilentExportWritesInTheConfiguredCodePage()
		{
			string lOut = Path.Combine(aDir, "out.csv");
			new SQLForm(new string[] { script("SELECT 'Søren', 'Ærø'"), lOut });
			// Compared byte for byte with code page 850, which encodes these letters differently
			// from the script's 1252.
			Assert.Equal(System.Text.Encoding.GetEncoding(850).GetBytes("Søren,Ærø" + Environment.NewLine), File.ReadAllBytes(lOut));
		}

		[Fact]
		public void AFailedStatementDoesNotExportThePreviousRowsAgain()
		{
			string lOut = Path.Combine(aDir, "out.csv");
			new SQLForm(new string[] { script("SELECT firstname FROM participant WHERE participant_id = 1; SELECT * FROM no_such_table"), lOut });
			// The first statement's row appears once, and the failing second statement adds
			// nothing.
			Assert.Equal(new[] { "John" }, File.ReadAllLines(lOut));
		}

		[Fact]
		public void ExportedBookingsAreTaggedWithAPlainMarkWhereTheTimestampIsRefused()
		{
			DatabaseController lDB = new DatabaseController();
			// A database whose exported column takes a one-digit mark only.
			lDB.executeNoneQuery("CREATE TRIGGER short_mark BEFORE UPDATE OF exported ON booking WHEN length(NEW.exported) > 1 BEGIN SELECT RAISE(ABORT, 'mark too long'); END");
			lDB.executeNoneQuery("INSERT INTO booking (booking_id, start_time) VALUES (1, '2026-01-05 10:00:00')");
			string lOut = Path.Combine(aDir, "out.csv");
			new SQLForm(new string[] { script("SELECT start_time FROM booking"), "1", lOut, "tag", "," });
			Assert.Equal(new[] { "2026-01-05 10:00:00" }, File.ReadAllLines(lOut));
			// The row is still exported, and its mark is the single character 1.
			Assert.Equal("1", lDB.getDataSet("SELECT exported FROM booking").Tables[0].Rows[0]["exported"].ToString());
		}

		[Fact]
		public void ADaysExportFillsThePeriodAndTakesATabSeparator()
		{
			string lOut = Path.Combine(aDir, "out.csv");
			// A day count of 2 makes startdate two days before today and enddate today, both as
			// MM-dd-yyyy; with a tab separator, a,b needs no quotes.
			new SQLForm(new string[] { script("SELECT '[[D:startdate]]', '[[D:enddate]]', 'a,b'"), "2", lOut, "tab" });
			string[] lFields = File.ReadAllLines(lOut)[0].Split('\t');
			Assert.Equal(DateTime.Now.AddDays(-2).ToString("MM-dd-yyyy"), lFields[0]);
			Assert.Equal(DateTime.Now.ToString("MM-dd-yyyy"), lFields[1]);
			Assert.Equal("a,b", lFields[2]);
		}

		[Fact]
		public void AValueHoldingTheSeparatorIsQuoted()
		{
			// Quoted only when the value holds the separator; DBNull becomes an empty string.
			Assert.Equal("\"a;b\"", SQLForm.GetWriteableValue("a;b", ";"));
			Assert.Equal("a,b", SQLForm.GetWriteableValue("a,b", ";"));
			Assert.Equal("", SQLForm.GetWriteableValue(DBNull.Value, ";"));
		}
	
		[Fact]
		public void AConnectionStringTokenRunsToTheNextSemicolon()
		{
			System.Reflection.MethodInfo lExtract = typeof(SQLForm).GetMethod("extractToken", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			Assert.Equal("db1", lExtract.Invoke(null, new object[] { "server=db1;database=visitors;", "server=" }));
			Assert.Equal("visitors", lExtract.Invoke(null, new object[] { "server=db1;database=visitors;", "database=" }));
			// A token is found in any case, and its value keeps its own.
			Assert.Equal("Secret1", lExtract.Invoke(null, new object[] { "Server=db1;UID=Desk;PWD=Secret1;", "pwd=" }));
			// With no uid= in the string the call throws ArgumentOutOfRangeException, which
			// reflection wraps in a TargetInvocationException.
			Assert.IsType<ArgumentOutOfRangeException>(Assert.Throws<System.Reflection.TargetInvocationException>(() => lExtract.Invoke(null, new object[] { "server=db1;database=visitors", "uid=" })).InnerException);
		}
	}
}
