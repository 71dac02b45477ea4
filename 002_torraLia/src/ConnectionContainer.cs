/*
 * Keeps one process-wide SQLite connection in static fields and opens it only while
 * aSQLiteInitialized is false, a flag that ApplicationConfig.DBFilePath clears.
 */
using System;
using Finisar.SQLite;

namespace torraLia
{
    public class ConnectionContainer
    {
        /// <summary>
        /// Shared by all callers, and null until InitializeConnection first runs.
        /// </summary>
        public static SQLiteConnection aSQLiteConnection;
        public static Boolean aSQLiteInitialized = false;
        public ConnectionContainer()
        {
        }

        public static void InitializeConnection(String pConnectionString)
        {
            try
            {
                if (!aSQLiteInitialized)
                {
                    aSQLiteInitialized = true;
                    aSQLiteConnection = new SQLiteConnection(pConnectionString);
                    aSQLiteConnection.Open();
                    System.Diagnostics.Trace.WriteLine("JUHHHUUUU....opening a connection");
                   
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("WOOOOWWWW....reusing a connection");
                }
            }
            catch(Exception ex)
            {
                // Failures are written only to trace output and not rethrown, so the caller
                // continues without learning whether the connection opened.
                System.Diagnostics.Trace.WriteLine("EXCEPTION InitializeConnection: "+ex.Message);
            }
        }
    }
}
