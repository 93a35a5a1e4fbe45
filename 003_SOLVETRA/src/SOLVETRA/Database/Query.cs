/*
 * Describes SQL statements as data rather than text. A Query holds a statement type, a table name
 * and up to three key/value collections: where entries, set entries and insert items. Each value
 * is a ClauseItem tagged with a ClauseType and, for where entries, a QueryCondition. Callers build
 * a query through a static factory and fill it with the Add* methods. They then run it through the
 * static m_oDatabaseAccess, which every Query shares and which receives the whole object.
 * GetQueryValuesAsString renders the insert items as a SQL value list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using SOLVETRA.Debug;

namespace SOLVETRA.Database
{
    /// <summary>
    /// Selects which typed field of a ClauseItem carries the value; None is the first member and so
    /// the default of an unset tag.
    /// </summary>
    public enum ClauseType { None, String, Int, Float, Bool, Long, Byte, Double };
    /// <summary>
    /// Comparison used by a where entry; Equal is the first member, so ClauseItems built without a
    /// condition report Equal.
    /// </summary>
    public enum QueryCondition { Equal, NotEqual, Greater, GreaterOrEqual, Lower, LowerOrEqual, BinaryAnd, BinaryOr };
    /// <summary>
    /// Statement kind; among the factories in Query, only Truncate asks the constructor to execute
    /// immediately.
    /// </summary>
    public enum QueryType { None, Truncate, Delete, Insert, Select, Update, Identity, Count };

    /// <summary>
    /// Each constructor fills exactly one value field plus the type tag, and the other fields keep
    /// their defaults (0, false or null). A reader must therefore switch on Type to pick the
    /// property that holds the value.
    /// </summary>
    public class ClauseItem
    {
        /// <summary>
        /// Byte values are widened into this int field, so ByteValue reads back a number from 0 to
        /// 255.
        /// </summary>
        private int m_nByteValue;
        private int m_nValue;
        private long m_lValue;
        private bool m_bValue;
        private float m_fValue;
        private double m_dValue;
        private string m_sValue;
        private ClauseType m_eType;
        private QueryCondition m_eCondition;

        /// <summary>
        /// Constructors taking a condition exist only for string, int, float and double, the four
        /// kinds AddWhereClause uses.
        /// </summary>
        public ClauseItem(QueryCondition in_eCondition, ClauseType in_eType, string in_sValue)
        {
            m_sValue = in_sValue;
            m_eType = in_eType;
            m_eCondition = in_eCondition;
        }

        public ClauseItem(QueryCondition in_eCondition, ClauseType in_eType, int in_nValue)
        {
            m_nValue = in_nValue;
            m_eType = in_eType;
            m_eCondition = in_eCondition;
        }

        public ClauseItem(QueryCondition in_eCondition, ClauseType in_eType, float in_fValue)
        {
            m_fValue = in_fValue;
            m_eType = in_eType;
            m_eCondition = in_eCondition;
        }

        public ClauseItem(QueryCondition in_eCondition, ClauseType in_eType, double in_dValue)
        {
            m_dValue = in_dValue;
            m_eType = in_eType;
            m_eCondition = in_eCondition;
        }

        /// <summary>
        /// The tag comes from the caller and is not checked against the value overload; the Add*
        /// methods in Query always pass the matching tag.
        /// </summary>
        public ClauseItem(ClauseType in_eType, string in_sValue)
        {
            m_sValue = in_sValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, byte in_nValue)
        {
            m_nByteValue = in_nValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, int in_nValue)
        {
            m_nValue = in_nValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, long in_nValue)
        {
            m_lValue = in_nValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, bool in_bValue)
        {
            m_bValue = in_bValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, float in_fValue)
        {
            m_fValue = in_fValue;
            m_eType = in_eType;
        }

        public ClauseItem(ClauseType in_eType, double in_dValue)
        {
            m_dValue = in_dValue;
            m_eType = in_eType;
        }

        public int ByteValue
        {
            get { return m_nByteValue; }
            set { m_nByteValue = value; }
        }

        public int IntValue
        {
            get { return m_nValue; }
            set { m_nValue = value; }
        }

        public long LongValue
        {
            get { return m_lValue; }
            set { m_lValue = value; }
        }

        public bool BoolValue
        {
            get { return m_bValue; }
            set { m_bValue = value; }
        }

        public float FloatValue
        {
            get { return m_fValue; }
            set { m_fValue = value; }
        }

        public double DoubleValue
        {
            get { return m_dValue; }
            set { m_dValue = value; }
        }

        public string StringValue
        {
            get { return m_sValue; }
            set { m_sValue = value; }
        }

        public ClauseType Type
        {
            get { return m_eType; }
            set { m_eType = value; }
        }

        public QueryCondition Condition
        {
            get { return m_eCondition; }
            set { m_eCondition = value; }
        }
    }

    /// <summary>
    /// Collections stay null until the matching Add* method is first called, so a query without
    /// where entries has a null WhereClause, not an empty one.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// Shared by every Query in the process. It must be assigned before ExecuteQuery or
        /// ExecuteQuerySA is called. While it is null, the constructor skips immediate execution.
        /// </summary>
        public static Base m_oDatabaseAccess = null;
        private string m_sTable;
        private QueryType m_eType;
        private string m_sSelectClause;
        private ListDictionary m_oWhereClause;
        private ListDictionary m_oAddItems;
        private ListDictionary m_oSetClause;

        /// <summary>
        /// With in_bExecute true, the query runs before any clause can be added, and whatever the
        /// access layer returns is discarded.
        /// </summary>
        public Query(QueryType in_eType, string in_sTable, bool in_bExecute)
        {
            m_sTable = in_sTable;
            m_eType = in_eType;
            if (in_bExecute && m_oDatabaseAccess != null)
            {
                m_oDatabaseAccess.ExecuteQuery(this);
            }
        }

        public string Table
        {
            get { return m_sTable; }
            set { m_sTable = value; }
        }

        public QueryType Type
        {
            get { return m_eType;}
            set { m_eType = value; }
        }

        public string SelectClause
        {
            get { return m_sSelectClause;}
            set { m_sSelectClause = value; }
        }

        public ListDictionary WhereClause
        {
            get { return m_oWhereClause;}
            set { m_oWhereClause = value; }
        }

        public ListDictionary AddItems
        {
            get { return m_oAddItems;}
            set { m_oAddItems = value; }
        }

        public ListDictionary SetClause
        {
            get { return m_oSetClause;}
            set { m_oSetClause = value; }
        }

        /// <summary>
        /// Runs at once because a truncate needs no clauses; it does nothing if m_oDatabaseAccess
        /// is null.
        /// </summary>
        public static void Truncate(string in_sTable)
        {
            new Query(QueryType.Truncate, in_sTable, true);
        }

        public static Query DeleteQuery(string in_sTable)
        {
            return new Query(QueryType.Delete, in_sTable, false);
        }

        public static Query InsertQuery(string in_sTable)
        {
            return new Query(QueryType.Insert, in_sTable, false);
        }

        public static Query UpdateQuery(string in_sTable)
        {
            return new Query(QueryType.Update, in_sTable, false);
        }

        /// <summary>
        /// The select clause is raw column text, for example "id, name"; the other overload uses
        /// "*" for all columns.
        /// </summary>
        public static Query SelectQuery(string in_sTable, string in_sSelectClause)
        {
            Query oReturn = new Query(QueryType.Select, in_sTable, false);
            oReturn.SelectClause = in_sSelectClause;
            return oReturn;
        }

        public static Query SelectQuery(string in_sTable)
        {
            Query oReturn = new Query(QueryType.Select, in_sTable, false);
            oReturn.SelectClause = "*";
            return oReturn;
        }

        public static Query CountQuery(string in_sTable)
        {
            return new Query(QueryType.Count, in_sTable, false);
        }

        /// <summary>
        /// Built with a null table because this statement names none.
        /// </summary>
        public static Query IdentityQuery()
        {
            return new Query(QueryType.Identity, null, false);
        }

        /// <summary>
        /// Returns the access layer's rows as given, one object array per row.
        /// </summary>
        public List<object[]> ExecuteQuery()
        {
            return (m_oDatabaseAccess.ExecuteQuery(this));
        }

        /// <summary>
        /// Returns only the first row, or null when the access layer returns null or no rows, so
        /// those two cases look the same to callers.
        /// </summary>
        public object[] ExecuteQuerySA()
        {
            List<object []> oReturn = (m_oDatabaseAccess.ExecuteQuery(this));
            if (oReturn == null || oReturn.Count == 0)
            {
                return null;
            }
            return (oReturn[0]);
        }

        /// <summary>
        /// Each AddWhereClause overload creates the collection on first use, then adds the key.
        /// ListDictionary.Add throws ArgumentException for a key already present, so a column
        /// carries at most one condition per query. A null key throws ArgumentNullException.
        /// </summary>
        public void AddWhereClause(string in_sKey, string in_sValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(QueryCondition.Equal, ClauseType.String, in_sValue));
        }

        public void AddWhereClause(string in_sKey, int in_nValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(QueryCondition.Equal, ClauseType.Int, in_nValue));
        }

        public void AddWhereClause(string in_sKey, float in_fValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(QueryCondition.Equal, ClauseType.Float, in_fValue));
        }

        public void AddWhereClause(string in_sKey, double in_dValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(QueryCondition.Equal, ClauseType.Double, in_dValue));
        }

        /// <summary>
        /// Overloads with a QueryCondition allow comparisons other than equality, for example
        /// ("age", GreaterOrEqual, 18); only string and int values have this form.
        /// </summary>
        public void AddWhereClause(string in_sKey, QueryCondition in_eCondition, string in_sValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(in_eCondition, ClauseType.String, in_sValue));
        }
        public void AddWhereClause(string in_sKey, QueryCondition in_eCondition, int in_nValue)
        {
            if (m_oWhereClause == null)
            {
                m_oWhereClause = new ListDictionary();
            }
            m_oWhereClause.Add(in_sKey, new ClauseItem(in_eCondition, ClauseType.Int, in_nValue));
        }

        /// <summary>
        /// A null string is stored as an empty string, so a set value is never null.
        /// </summary>
        public void AddSetClause(string in_sKey, string in_sValue)
        {
            if (m_oSetClause == null)
            {
                m_oSetClause = new ListDictionary();
            }
            m_oSetClause.Add(in_sKey, new ClauseItem(ClauseType.String, in_sValue != null ? in_sValue : ""));
        }

        public void AddSetClause(string in_sKey, int in_nValue)
        {
            if (m_oSetClause == null)
            {
                m_oSetClause = new ListDictionary();
            }
            m_oSetClause.Add(in_sKey, new ClauseItem(ClauseType.Int, in_nValue));
        }

        /// <summary>
        /// Insert items follow the same rules: lazy creation and one entry per key. A null string
        /// becomes an empty string, which keeps the Replace call in GetQueryValuesAsString from
        /// meeting a null.
        /// </summary>
        public void AddInsertItem(string in_sKey, string in_sValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.String, in_sValue != null ? in_sValue : ""));
        }

        public void AddInsertItem(string in_sKey, bool in_bValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Bool, in_bValue));
        }

        /// <summary>
        /// Tagged Byte, but the value is stored widened to int.
        /// </summary>
        public void AddInsertItem(string in_sKey, byte in_nValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Byte, in_nValue));
        }

        public void AddInsertItem(string in_sKey, int in_nValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Int, in_nValue));
        }

        public void AddInsertItem(string in_sKey, long in_nValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Long, in_nValue));
        }

        public void AddInsertItem(string in_sKey, float in_fValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Float, in_fValue));
        }

        public void AddInsertItem(string in_sKey, double in_dValue)
        {
            if (m_oAddItems == null)
            {
                m_oAddItems = new ListDictionary();
            }
            m_oAddItems.Add(in_sKey, new ClauseItem(ClauseType.Double, in_dValue));
        }

        /// <summary>
        /// Builds the values part of an insert from the insert items, in the collection's
        /// enumeration order. Needs at least one AddInsertItem call first, because m_oAddItems is
        /// otherwise null.
        /// </summary>
        public string GetQueryValuesAsString(char in_cSeparator)
        {
            string sReturn = "";
            int nElement = 0;
            foreach (System.Collections.DictionaryEntry de in m_oAddItems)
            {
                if (nElement > 0)
                {
                    sReturn += in_cSeparator;
                }
                // The separator goes before every entry but the first: name="O'Neil", age=3,
                // ok=true with ',' gives 'O''Neil',3,true.
                nElement++;
                ClauseItem oValue = (ClauseItem)de.Value;
                switch (oValue.Type)
                {
                    // Strings are quoted and each embedded single quote is doubled, so O'Neil
                    // becomes 'O''Neil'.
                    case ClauseType.String: sReturn += ("'" + oValue.StringValue.Replace("'", "''") + "'"); break;
                    case ClauseType.Byte: sReturn += (oValue.ByteValue).ToString(); break;
                    case ClauseType.Int: sReturn += (oValue.IntValue).ToString(); break;
                    case ClauseType.Long: sReturn += (oValue.LongValue).ToString(); break;
                    // ToString follows the current culture, which may write a comma as the decimal
                    // mark; the Replace turns 1,5 into 1.5.
                    case ClauseType.Float: sReturn += (oValue.FloatValue).ToString().Replace(",", "."); break;
                    case ClauseType.Double: sReturn += (oValue.DoubleValue).ToString().Replace(",", "."); break;
                    // Booleans are written as the literals true and false, not 1 and 0.
                    case ClauseType.Bool: sReturn += (oValue.BoolValue ? "true" : "false"); break;
                }
            }

            return sReturn;
        }
    }
}
