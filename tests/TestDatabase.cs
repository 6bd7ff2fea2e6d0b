/*
 * Gives each test its own SQLite database: the base constructor makes a unique temp folder, points
 * DataDirectory at it and runs schema.sql there before the test body opens any context.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

// Every test points the one DataDirectory at its own database, so they take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELROREN.Tests
{
    public abstract class TestDatabase
    {
        protected TestDatabase()
        {
            var dir = Path.Combine(Path.GetTempPath(), "melroren-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Contexts created later in the test find their file through this folder, so each test
            // sees only its own data.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(dir, "test.db")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // The whole schema file runs as one command, so the tables exist before any
                // context touches the database.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                command.ExecuteNonQuery();
            }
        }
    }
}
