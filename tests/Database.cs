/*
 * Builds a fresh SQLite database for every test, because xUnit creates a new test-class instance,
 * and so runs this base constructor, per test. The constructor recreates UID02212K.db in a temp
 * folder that it also sets as DataDirectory, then runs the two SQL scripts in order. Scalar then
 * runs single statements against that same file. All tests share one file, so parallel runs are
 * turned off for the assembly.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>A fresh database made from the project's SQL files, in |DataDirectory|.</summary>
    public abstract class Database
    {
        protected Database()
        {
            string cDirectory = Path.Combine(Path.GetTempPath(), "uid02212k-tests");
            Directory.CreateDirectory(cDirectory);
            AppDomain.CurrentDomain.SetData("DataDirectory", cDirectory);
            string cFile = Path.Combine(cDirectory, "UID02212K.db");
            // Drops the previous test's file so the scripts start on an empty database;
            // File.Delete does nothing when the file is absent.
            File.Delete(cFile);
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + cFile))
            {
                oConnection.Open();
                foreach (string cSql in new[] { "stubs/framework.sql", "src/App_Data/UID02212K.sql" })
                {
                    using (SqliteCommand oCommand = oConnection.CreateCommand())
                    {
                        oCommand.CommandText = File.ReadAllText(Path.Combine(Root, cSql));
                        oCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        protected static object Scalar(string cSql)
        {
            // Finds the file through the DataDirectory that the constructor set, and opens its own
            // connection for each statement.
            string cFile = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "UID02212K.db");
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + cFile))
            using (SqliteCommand oCommand = oConnection.CreateCommand())
            {
                oConnection.Open();
                oCommand.CommandText = cSql;
                return oCommand.ExecuteScalar();
            }
        }

        protected static readonly string Root = Checkout();

        /// <summary>
        /// CallerFilePath fills cFile at compile time with this source file's path, so Root is the
        /// folder above tests, the one holding stubs and src.
        /// </summary>
        private static string Checkout([CallerFilePath] string cFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(cFile), ".."));
        }
    }
}
