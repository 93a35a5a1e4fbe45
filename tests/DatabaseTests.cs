using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using SOLVETRA.Database;
using VelnoLor;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// One COPY text row per item: the line, tabs between columns included, is written as UTF-8
        /// with a newline ending the row.
        /// </summary>
        private class Row : CacheItem
        {
            private string line;
            public Row(string line) { this.line = line; }
            public override void WriteToStream(Stream stream)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>A Wrapper on the test cluster with a fresh table t (id serial, name text, score int).</summary>
        private static Wrapper Open()
        {
            string cs = Environment.GetEnvironmentVariable("SOLVETRA_TEST_PG");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("SOLVETRA_TEST_PG is not set: start a PostgreSQL cluster and export its connection string (see .ci/run).");
            Wrapper wrapper = new Wrapper();
            wrapper.SetDatabase(new Base(cs));
            Assert.True(wrapper.ValidDatabaseSelected());
            // A failing statement asks UseDatabase, and a false answer makes it return -1 (see the
            // non-query test), so a failure surfaces as a value here.
            wrapper.UseDatabase = () => false;
            // Both tables are dropped, since the cluster keeps them between runs and u is made by
            // the non-query test.
            wrapper.ExecuteDatabaseNonQuery("DROP TABLE IF EXISTS t, u");
            // DDL affects no rows, so success reads 0.
            Assert.Equal(0, wrapper.ExecuteDatabaseNonQuery("CREATE TABLE t (id serial, name text, score int)"));
            return wrapper;
        }

        [Fact]
        public void QueryInsertsSelectsUpdatesCountsAndTruncates()
        {
            Wrapper wrapper = Open();
            // Query takes its connection from this static field, so it must point at this test's
            // database before the first Query runs.
            Query.m_oDatabaseAccess = wrapper.GetDatabase();
            // The apostrophe checks that a value holding a quote round-trips through insert and
            // select.
            foreach (string name in new[] { "O'Brien", "Smith" })
            {
                Query insert = Query.InsertQuery("t");
                insert.AddInsertItem("name", name);
                insert.AddInsertItem("score", name.Length);
                Assert.Empty(insert.ExecuteQuery());
            }
            // serial ids start at 1, so after two inserts the identity is 2, returned as a long.
            Assert.Equal(2L, Query.IdentityQuery().ExecuteQuerySA()[0]);

            Query select = Query.SelectQuery("t", "id, name");
            // Scores are the name lengths, 7 for O'Brien and 5 for Smith; Greater is strict, so
            // only O'Brien is left.
            select.AddWhereClause("score", QueryCondition.Greater, 5);
            List<object[]> rows = select.ExecuteQuery();
            Assert.Single(rows);
            // serial is a 4-byte int, so the id comes back as int 1, not 1L.
            Assert.Equal(new object[] { 1, "O'Brien" }, rows[0]);

            Query update = Query.UpdateQuery("t");
            update.AddSetClause("name", "Jones");
            // The two-argument form tests for equality.
            update.AddWhereClause("name", "Smith");
            update.ExecuteQuery();
            Query count = Query.CountQuery("t");
            count.AddWhereClause("name", "Jones");
            // count(*) is bigint, hence 1L.
            Assert.Equal(1L, count.ExecuteQuerySA()[0]);

            Query.Truncate("t");
            Assert.Equal(0L, Query.CountQuery("t").ExecuteQuerySA()[0]);
            // A failing select yields null rather than an empty list.
            Assert.Null(Query.SelectQuery("missing").ExecuteQuerySA());
            wrapper.CloseDatabaseConnection();
        }

        [Fact]
        public void NonQuerySucceedsOnceAndGivesUpWhenTheDatabaseIsDeclined()
        {
            Wrapper wrapper = Open();
            int asked = 0;
            wrapper.UseDatabase = () => { asked++; return false; };
            // The first CREATE succeeds without asking; the second fails because u exists, asks
            // once, is declined and returns -1.
            Assert.Equal(0, wrapper.ExecuteDatabaseNonQuery("CREATE TABLE u (id int)"));
            Assert.Equal(0, asked);
            Assert.Equal(-1, wrapper.ExecuteDatabaseNonQuery("CREATE TABLE u (id int)"));
            Assert.Equal(1, asked);
            Assert.Equal(0, wrapper.ExecuteDatabaseNonQuery("DROP TABLE u"));
            // A multi-row insert reports every row it affected.
            Assert.Equal(2, wrapper.ExecuteDatabaseNonQuery("INSERT INTO t (name) VALUES ('a'), ('b')"));
            // The scalar is the first column of the first row; 'a' has the lowest id.
            Assert.Equal("a", wrapper.ExecuteDatabaseQueryScalar("SELECT name FROM t ORDER BY id"));
        }

        [Fact]
        public void QueryHandsRowsOnInPortions()
        {
            Wrapper wrapper = Open();
            wrapper.ExecuteDatabaseNonQuery("INSERT INTO t (score) VALUES (1), (2), (3)");
            List<int> sizes = new List<int>();
            // Three rows in portions of 2 arrive as 2, then 1.
            Assert.True(wrapper.ExecuteQuery("SELECT score FROM t", 2, portion => sizes.Add(portion.Count)));
            Assert.Equal(new[] { 2, 1 }, sizes);
            // An unknown column makes the query report false.
            Assert.False(wrapper.ExecuteQuery("SELECT nothing FROM t", 2, portion => sizes.Add(0)));
        }

        [Fact]
        public void BulkCopyWritesCacheItemsAndStreams()
        {
            Wrapper wrapper = Open();
            CacheItemCollection items = new CacheItemCollection { new Row("a\t1"), new Row("b\t2") };
            Assert.Equal(2, wrapper.ExecuteDatabaseCopy(items, "COPY t (name, score) FROM STDIN"));
            // A file whose last line has no newline: both lines are rows.
            string file = Path.Combine(Folders.NewFolder(), "rows.txt");
            File.WriteAllText(file, "c\t3\nd\t4");
            Assert.Equal(2, wrapper.ExecuteDatabaseCopy(file, "COPY t (name, score) FROM STDIN"));
            List<object[]> rows = wrapper.ExecuteDatabaseQuery("SELECT name, score FROM t ORDER BY score");
            // Ordered by score 1 to 4, index 1 is the second row of the first copy.
            Assert.Equal(new object[] { "b", 2 }, rows[1]);
            Assert.Equal(4, rows.Count);
        }

        [Fact]
        public void AsynchronousQueryFillsResultListThenCompletes()
        {
            Wrapper wrapper = Open();
            ManualResetEvent done = new ManualResetEvent(false);
            wrapper.AsynchronQueryCompleted = () => done.Set();
            wrapper.ExecuteDatabaseNonQuery("INSERT INTO t (name) VALUES ('x')", true);
            Assert.True(done.WaitOne(10000));
            // Without the reset the wait below would pass on the insert's signal.
            done.Reset();
            // The asynchronous call returns an empty list at once; the rows arrive in ResultList.
            Assert.Empty(wrapper.ExecuteDatabaseQuery("SELECT name FROM t", true));
            Assert.True(done.WaitOne(10000));
            Assert.Equal("x", wrapper.ResultList[0][0]);

            // Two calls in quick succession each run their own statement.
            int completed = 0;
            wrapper.AsynchronQueryCompleted = () => Interlocked.Increment(ref completed);
            wrapper.ExecuteDatabaseNonQuery("INSERT INTO t (name) VALUES ('y')", true);
            wrapper.ExecuteDatabaseNonQuery("INSERT INTO t (name) VALUES ('z')", true);
            Assert.True(SpinWait.SpinUntil(() => completed == 2, 10000));
            // Two distinct names show neither call replaced the other's statement.
            Assert.Equal(2L, wrapper.ExecuteDatabaseQueryScalar("SELECT count(DISTINCT name) FROM t WHERE name IN ('y', 'z')"));
            // A handler that throws is raised once, and the exception stays on the background thread.
            wrapper.AsynchronQueryCompleted = () => { Interlocked.Increment(ref completed); throw new InvalidOperationException(); };
            wrapper.ExecuteDatabaseQuery("SELECT name FROM t", true);
            Assert.True(SpinWait.SpinUntil(() => completed >= 3, 10000));
            // This query runs between the two counts, so a second raise of the handler would show
            // as 4; it also shows the wrapper still answers after the handler threw.
            Assert.Equal(1L, wrapper.ExecuteDatabaseQueryScalar("SELECT count(*) FROM t WHERE name = 'x'"));
            Assert.Equal(3, completed);
        }

        [Fact]
        public void SQLiteConnectsToAFileDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (IDbConnection connection = SQLite.Connect("Data Source=" + file))
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE t (name TEXT); INSERT INTO t VALUES ('sqlite')";
                command.ExecuteNonQuery();
                command.CommandText = "SELECT name FROM t";
                Assert.Equal("sqlite", command.ExecuteScalar());
            }
            // SQLite creates the file on connect, and it outlives the connection.
            Assert.True(File.Exists(file));
        }
    }
}
