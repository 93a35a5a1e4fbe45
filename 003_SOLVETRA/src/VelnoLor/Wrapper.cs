/*
 * Funnels calls to one Base database connection through a static lock that every Wrapper instance
 * shares, retrying failed calls a fixed number of times. Synchronous methods take the lock, check
 * ValidDatabaseSelected and call the matching Base method. They catch exceptions and return a
 * sentinel: null, false or -1. The asynchronous overloads start a thread that, holding the lock,
 * stores the SQL in the query field and calls a parameterless method. That method reads the field,
 * runs the statement and raises AsynchronQueryCompleted when it ends. Several retry loops ask
 * UseDatabase after a failed attempt whether to keep going.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SOLVETRA.Database;

namespace VelnoLor
{
    public class Wrapper
    {
        /// <summary>
        /// Per-instance connection; SetDatabase replaces it without closing the previous one.
        /// </summary>
        private Base database;
        /// <summary>
        /// Static, so calls through different Wrapper instances wait for each other even when they
        /// hold different connections.
        /// </summary>
        private static Object databaseLock = new Object();
        /// <summary>
        /// Starts empty; the parameterless ExecuteDatabaseQuery overwrites it, with null if every
        /// attempt fails.
        /// </summary>
        private List<object[]> resultList = new List<object[]>();
        /// <summary>
        /// SQL read by the parameterless execute methods; the asynchronous overloads write it only
        /// while holding databaseLock.
        /// </summary>
        private String query = "";
        /// <summary>
        /// Holds only the most recently started background thread; each thread sets the shared
        /// query text under the lock it runs in.
        /// </summary>
        private Thread queryThread;

        public List<object[]> ResultList
        {
            get { return resultList; }
            set { resultList = value; }
        }

        /// <summary>
        /// Raised once per parameterless execute call, on the thread running it and while
        /// databaseLock is still held. A handler that touches a Windows Forms control must marshal
        /// to the UI thread itself.
        /// </summary>
        public delegate void AsynchronQueryCompletedDelegate();
        public AsynchronQueryCompletedDelegate AsynchronQueryCompleted;

        /// <summary>
        /// Asked after a failed attempt; false stops the retries. It is invoked without a null
        /// check, so it must be set before any call that can reach it.
        /// </summary>
        public delegate bool UseDatabaseDelegate();
        public UseDatabaseDelegate UseDatabase;

        public bool ValidDatabaseSelected()
        {
            return (database != null && database.ValidConnection);
        }

        /// <summary>
        /// Each copy overload returns the Base result, or -1 when no valid connection is selected
        /// or the call throws; these exceptions are dropped without logging.
        /// </summary>
        public int ExecuteDatabaseCopy(String filename, String copyCommand)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        return database.ExecuteQueryCopy(filename, copyCommand);
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        public int ExecuteDatabaseCopy(CacheItemCollection cacheItemCollection, String copyCommand)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        return database.ExecuteQueryCopy(cacheItemCollection, copyCommand);
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        public int ExecuteDatabaseCopy(System.IO.Stream stream, String copyCommand)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        return database.ExecuteQueryCopy(stream, copyCommand);
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// Makes up to five attempts, retrying only while Base returns null, and never consults
        /// UseDatabase. Returns null after five null results, for an invalid connection, or after a
        /// logged exception.
        /// </summary>
        public List<object[]> ExecuteDatabaseQuery(string query)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        for (int nSafety = 5; nSafety > 0; nSafety--)
                        {
                            List<object[]> result = database.ExecuteQuery(query);
                            if (result == null)
                            {
                                continue;
                            }
                            return result;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Passes lines and the handler straight to Base, makes up to five attempts while it
        /// reports false, and then returns false.
        /// </summary>
        public bool ExecuteQuery(String in_sQuery, int lines, Base.ExecuteQueryResultPortionDelegate handler)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        for (int nSafety = 5; nSafety > 0; nSafety--)
                        {
                            bool res = database.ExecuteQuery(in_sQuery, lines, handler);
                            if (!res)
                            {
                                continue;
                            }
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// The completed flag keeps the callback to one call. Success and a declined retry raise it
        /// and return. Five null results, an invalid connection or an exception fall through and
        /// raise it at the end. If the callback itself throws, completed is already true, so the
        /// logged exception does not raise it again.
        /// </summary>
        public void ExecuteDatabaseQuery()
        {
            bool completed = false;
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        for (int nSafety = 5; nSafety > 0; nSafety--)
                        {
                            resultList = database.ExecuteQuery(query);
                            // Reads the field assigned just above through its property.
                            if (ResultList == null)
                            {
                                if (!UseDatabase())
                                {
                                    completed = true;
                                    if (AsynchronQueryCompleted != null)
                                        AsynchronQueryCompleted();
                                    return;
                                }
                                continue;
                            }
                            completed = true;
                            if (AsynchronQueryCompleted != null)
                                AsynchronQueryCompleted();
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
                if (!completed && AsynchronQueryCompleted != null)
                    AsynchronQueryCompleted();
            }
        }

        /// <summary>
        /// The thread takes the lock before writing the query field, and the inner call re-enters
        /// the same monitor. Another thread therefore cannot overwrite the field between the write
        /// and its use. The method returns a new empty list at once; the rows appear in ResultList
        /// when AsynchronQueryCompleted fires.
        /// </summary>
        public List<object[]> ExecuteDatabaseQuery(string query, bool asynchron)
        {
            if (!asynchron)
                return ExecuteDatabaseQuery(query);

            this.queryThread = new Thread(() => { lock (databaseLock) { this.query = query; ExecuteDatabaseQuery(); } });
            this.queryThread.Start();
            return new List<object[]>();
        }

        public int ExecuteDatabaseNonQuery(string query)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        // Ten attempts normally, but statements starting with "DROP" get two. The
                        // comparison is case-sensitive, so "drop table" gets ten.
                        int safetyCount = 10;
                        if (query.StartsWith("DROP"))
                            safetyCount = 2;

                        while (safetyCount > 0)
                        {
                            int result = database.ExecuteNonQuery(query);
                            // Base signals failure with -1; any other value, including 0 affected
                            // rows, is returned.
                            if (result == -1)
                            {
                                if (!UseDatabase())
                                {
                                    return -1;
                                }
                                safetyCount--;
                                continue;
                            }
                            return result;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
                return -1;
            }
        }

        /// <summary>
        /// Follows the same completion rules as the parameterless ExecuteDatabaseQuery, with up to
        /// ten attempts and no rows stored.
        /// </summary>
        public void ExecuteDatabaseNonQuery()
        {
            bool completed = false;
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {

                        int safetyCount = 10;
                        while (safetyCount > 0)
                        {
                            int result = database.ExecuteNonQuery(query);
                            if (result == -1)
                            {
                                if (!UseDatabase())
                                {
                                    completed = true;
                                    if (AsynchronQueryCompleted != null)
                                        AsynchronQueryCompleted();
                                    return;
                                }
                                safetyCount--;
                                continue;
                            }
                            completed = true;
                            if (AsynchronQueryCompleted != null)
                                AsynchronQueryCompleted();
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
                if (!completed && AsynchronQueryCompleted != null)
                    AsynchronQueryCompleted();
            }
        }

        /// <summary>
        /// When asynchronous, returns 0 at once, which looks the same as a finished statement that
        /// affected no rows.
        /// </summary>
        public int ExecuteDatabaseNonQuery(string query, bool asynchron)
        {
            if (!asynchron)
                return ExecuteDatabaseNonQuery(query);

            this.queryThread = new Thread(() => { lock (databaseLock) { this.query = query; ExecuteDatabaseNonQuery(); } });
            this.queryThread.Start();
            return 0;
        }

        public Object ExecuteDatabaseQueryScalar(string query)
        {
            lock (databaseLock)
            {
                try
                {
                    if (ValidDatabaseSelected())
                    {
                        // Makes up to 50 attempts while the scalar is null. Returns a boxed -1
                        // when UseDatabase declines a retry. Returns null after 50 null results,
                        // for an invalid connection, or after a discarded exception. A real scalar
                        // of -1 therefore looks like a declined retry.
                        for (int nSafety = 50; nSafety > 0; nSafety--)
                        {
                            object x = database.ExecuteQueryScalar(query);
                            if (x == null)
                            {
                                if (!UseDatabase())
                                {
                                    return -1;
                                }
                                continue;
                            }
                            return x;
                        }
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        public void SetDatabase(Base newDatabase)
        {
            database = newDatabase;
        }

        public Base GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// Takes the lock so the connection is not closed while another thread is inside a call on
        /// it.
        /// </summary>
        public void CloseDatabaseConnection()
        {
            lock (databaseLock)
            {
                try
                {
                    if (database != null)
                        database.CloseConnection();
                }
                catch (Exception ex)
                {
                    SOLVETRA.Debug.Log.Write(ex);
                }
            }
        }
    }
}
