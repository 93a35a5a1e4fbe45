using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using Npgsql;
using SOLVETRA.Debug;

namespace SOLVETRA.Database
{
    /// <summary>
    /// One PostgreSQL connection (Npgsql) that Query and Wrapper go through. Failures are logged
    /// and answered with null, false or -1.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Receives the rows of a query in portions of at most the given number of lines.
        /// </summary>
        public delegate void ExecuteQueryResultPortionDelegate(List<object[]> portion);

        /// <summary>
        /// SQL operators of the QueryCondition values, in their order.
        /// </summary>
        private static readonly string[] conditions = { "=", "<>", ">", ">=", "<", "<=", "&", "|" };
        private NpgsqlConnection connection;

        /// <summary>
        /// Opens the connection; when that fails it is logged and ValidConnection stays false.
        /// </summary>
        public Base(string connectionString)
        {
            try
            {
                connection = new NpgsqlConnection(connectionString);
                connection.Open();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public bool ValidConnection
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        /// <summary>
        /// Turns the Query into SQL with its values as parameters; where items are joined with AND,
        /// a BinaryAnd or BinaryOr item matches when the combined bits are not 0. Returns the rows
        /// (none for statements that give none) or null on failure.
        /// </summary>
        public List<object[]> ExecuteQuery(Query query)
        {
            NpgsqlCommand command = new NpgsqlCommand(null, connection);
            string sql = null;
            switch (query.Type)
            {
                case QueryType.Truncate: sql = "TRUNCATE " + query.Table; break;
                case QueryType.Delete: sql = "DELETE FROM " + query.Table; break;
                case QueryType.Select: sql = "SELECT " + query.SelectClause + " FROM " + query.Table; break;
                case QueryType.Update: sql = "UPDATE " + query.Table + " SET " + Clauses(query.SetClause, ", ", command); break;
                case QueryType.Count: sql = "SELECT COUNT(*) FROM " + query.Table; break;
                case QueryType.Identity: sql = "SELECT lastval()"; break;
                case QueryType.Insert:
                    string columns = "", values = "";
                    foreach (DictionaryEntry de in query.AddItems)
                    {
                        columns += (columns.Length > 0 ? "," : "") + de.Key;
                        values += (values.Length > 0 ? "," : "") + AddParameter((ClauseItem)de.Value, command);
                    }
                    sql = "INSERT INTO " + query.Table + " (" + columns + ") VALUES (" + values + ")";
                    break;
            }
            if (query.WhereClause != null)
            {
                sql += " WHERE " + Clauses(query.WhereClause, " AND ", command);
            }
            command.CommandText = sql;
            return Read(command);
        }

        /// <summary>
        /// Returns the rows, or null on failure.
        /// </summary>
        public List<object[]> ExecuteQuery(string query)
        {
            return Read(new NpgsqlCommand(query, connection));
        }

        /// <summary>
        /// Hands the rows to the handler in portions of at most the given number of lines; false on
        /// failure.
        /// </summary>
        public bool ExecuteQuery(string query, int lines, ExecuteQueryResultPortionDelegate handler)
        {
            return Read(new NpgsqlCommand(query, connection), lines, handler);
        }

        /// <summary>
        /// Returns the affected rows, 0 for a statement that reports none (Npgsql answers -1 for
        /// DDL), and -1 only on failure.
        /// </summary>
        public int ExecuteNonQuery(string query)
        {
            try
            {
                using (NpgsqlCommand command = new NpgsqlCommand(query, connection))
                {
                    return System.Math.Max(command.ExecuteNonQuery(), 0);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return -1;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null when there is no row or on failure.
        /// </summary>
        public object ExecuteQueryScalar(string query)
        {
            try
            {
                using (NpgsqlCommand command = new NpgsqlCommand(query, connection))
                {
                    return command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends the file's bytes to a COPY ... FROM STDIN command; returns the lines sent.
        /// </summary>
        public int ExecuteQueryCopy(string filename, string copyCommand)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                return ExecuteQueryCopy(stream, copyCommand);
            }
        }

        /// <summary>
        /// Lets each item write itself into a COPY ... FROM STDIN command; returns the item count.
        /// </summary>
        public int ExecuteQueryCopy(CacheItemCollection cacheItemCollection, string copyCommand)
        {
            using (StreamWriter writer = (StreamWriter)connection.BeginTextImport(copyCommand))
            {
                foreach (CacheItem item in cacheItemCollection)
                {
                    item.WriteToStream(writer.BaseStream);
                }
            }
            return cacheItemCollection.Count;
        }

        /// <summary>
        /// Sends the stream's bytes to a COPY ... FROM STDIN command; returns the lines sent.
        /// </summary>
        public int ExecuteQueryCopy(Stream stream, string copyCommand)
        {
            int lines = 0;
            byte last = (byte)'\n';
            byte[] buffer = new byte[65536];
            using (StreamWriter writer = (StreamWriter)connection.BeginTextImport(copyCommand))
            {
                for (int read; (read = stream.Read(buffer, 0, buffer.Length)) > 0; )
                {
                    writer.BaseStream.Write(buffer, 0, read);
                    for (int i = 0; i < read; i++)
                    {
                        if (buffer[i] == '\n')
                            lines++;
                    }
                    last = buffer[read - 1];
                }
            }
            // A last line without a newline is a row too.
            if (last != '\n')
                lines++;
            return lines;
        }

        public void CloseConnection()
        {
            connection.Close();
        }

        private List<object[]> Read(NpgsqlCommand command)
        {
            List<object[]> rows = new List<object[]>();
            return Read(command, int.MaxValue, rows.AddRange) ? rows : null;
        }

        private bool Read(NpgsqlCommand command, int lines, ExecuteQueryResultPortionDelegate handler)
        {
            try
            {
                using (command)
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    List<object[]> portion = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        portion.Add(row);
                        if (portion.Count == lines)
                        {
                            handler(portion);
                            portion = new List<object[]>();
                        }
                    }
                    if (portion.Count > 0)
                        handler(portion);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Joins "key operator @parameter" of each item with the separator.
        /// </summary>
        private static string Clauses(ListDictionary items, string separator, NpgsqlCommand command)
        {
            string sReturn = "";
            foreach (DictionaryEntry de in items)
            {
                ClauseItem oItem = (ClauseItem)de.Value;
                string sClause = de.Key + " " + conditions[(int)oItem.Condition] + " " + AddParameter(oItem, command);
                if (oItem.Condition >= QueryCondition.BinaryAnd)
                    sClause = "(" + sClause + ") <> 0";
                sReturn += (sReturn.Length > 0 ? separator : "") + sClause;
            }
            return sReturn;
        }

        /// <summary>
        /// Adds the item's value, chosen by its Type, as the next parameter and returns its name.
        /// </summary>
        private static string AddParameter(ClauseItem item, NpgsqlCommand command)
        {
            object value = DBNull.Value;
            switch (item.Type)
            {
                case ClauseType.String: value = item.StringValue; break;
                case ClauseType.Int: value = item.IntValue; break;
                case ClauseType.Float: value = item.FloatValue; break;
                case ClauseType.Bool: value = item.BoolValue; break;
                case ClauseType.Long: value = item.LongValue; break;
                case ClauseType.Byte: value = item.ByteValue; break;
                case ClauseType.Double: value = item.DoubleValue; break;
            }
            string name = "@p" + command.Parameters.Count;
            command.Parameters.AddWithValue(name, value);
            return name;
        }
    }
}
