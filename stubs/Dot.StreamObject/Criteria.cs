// Stand-in of the maker's persistence library Dot.StreamObject (not to be had here): criteria and
// conditions that build a parameterised SELECT, raw query rows, and Wxf, a grid of rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>Which rows of an entity's table to read: Top (0: no cap), a root condition, an order.</summary>
    public class CriteriaRetrieve
    {
        public int Top;
        internal readonly Type EntityType;
        private readonly Condition _Condition;
        private readonly List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type oEntityType)
        {
            EntityType = oEntityType;
            _Condition = new Condition(oEntityType);
        }

        public Condition NewCondition()
        {
            return _Condition;
        }

        public void OrderBy(string cColumn, bool bAsc)
        {
            _OrderBy.Add(Mapping.Of(Mapping.Property(EntityType, cColumn)).ColumnName + (bAsc ? " ASC" : " DESC"));
        }

        internal string Sql(List<object> oValues)
        {
            List<string> oColumns = new List<string>();
            foreach (PropertyInfo oProperty in Mapping.Properties(EntityType)) oColumns.Add(Mapping.Of(oProperty).ColumnName);
            string cSql = "SELECT " + string.Join(", ", oColumns) + " FROM " + Mapping.Table(EntityType);
            string cWhere = _Condition.Sql(oValues);
            if (cWhere != "") cSql += " WHERE " + cWhere;
            if (_OrderBy.Count > 0) cSql += " ORDER BY " + string.Join(", ", _OrderBy);
            if (Top > 0) cSql += " LIMIT " + Top;
            return cSql;
        }
    }

    /// <summary>Terms ANDed together; child conditions ORed with each other and ANDed with the terms.</summary>
    public class Condition
    {
        private readonly Type _EntityType;
        private readonly List<KeyValuePair<string, object[]>> _Terms = new List<KeyValuePair<string, object[]>>();
        private readonly List<Condition> _Children = new List<Condition>();

        internal Condition(Type oEntityType)
        {
            _EntityType = oEntityType;
        }

        public Condition NewCondition()
        {
            Condition oChild = new Condition(_EntityType);
            _Children.Add(oChild);
            return oChild;
        }

        public void Equals(string cColumn, object oValue)
        {
            Compare(cColumn, " = ", oValue);
        }

        public void GreaterThan(string cColumn, object oValue)
        {
            Compare(cColumn, " > ", oValue);
        }

        public void LessThan(string cColumn, object oValue)
        {
            Compare(cColumn, " < ", oValue);
        }

        /// <summary>The column contains the text; an empty column means any mapped column does.</summary>
        public void Expression(string cColumn, string cText)
        {
            if (Util.IsNullOrEmpty(cText)) return;
            List<PropertyInfo> oProperties = cColumn == "" ? Mapping.Properties(_EntityType) : new List<PropertyInfo> { Mapping.Property(_EntityType, cColumn) };
            List<string> oLikes = new List<string>();
            List<object> oValues = new List<object>();
            foreach (PropertyInfo oProperty in oProperties)
            {
                oLikes.Add(Mapping.Of(oProperty).ColumnName + " LIKE {" + oValues.Count + "}");
                oValues.Add("%" + cText + "%");
            }
            _Terms.Add(new KeyValuePair<string, object[]>("(" + string.Join(" OR ", oLikes) + ")", oValues.ToArray()));
        }

        private void Compare(string cColumn, string cOperator, object oValue)
        {
            _Terms.Add(new KeyValuePair<string, object[]>(Mapping.Of(Mapping.Property(_EntityType, cColumn)).ColumnName + cOperator + "{0}", new[] { oValue }));
        }

        internal string Sql(List<object> oValues)
        {
            List<string> oParts = new List<string>();
            foreach (KeyValuePair<string, object[]> oTerm in _Terms)
            {
                object[] oNames = new object[oTerm.Value.Length];
                for (int i = 0; i < oNames.Length; i++)
                {
                    oNames[i] = "@p" + oValues.Count;
                    oValues.Add(oTerm.Value[i]);
                }
                oParts.Add(string.Format(oTerm.Key, oNames));
            }
            List<string> oChildren = new List<string>();
            foreach (Condition oChild in _Children)
            {
                string cChild = oChild.Sql(oValues);
                if (cChild != "") oChildren.Add("(" + cChild + ")");
            }
            if (oChildren.Count > 0) oParts.Add("(" + string.Join(" OR ", oChildren) + ")");
            return string.Join(" AND ", oParts);
        }
    }

    /// <summary>The rows of a raw SQL statement, read at Open; Top caps them (0: no cap).</summary>
    public class QueryRows
    {
        public string CommandText = "";
        public int Top;
        private readonly StreamContext _Trans;
        private DataTable _Rows;
        private int _Index;

        public QueryRows(StreamContext oTrans)
        {
            _Trans = oTrans;
        }

        public void Open()
        {
            _Rows = _Trans.Query(CommandText);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Rows.Count || (Top > 0 && _Index >= Top); }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public object this[int iColumn]
        {
            get { return _Rows.Rows[_Index][iColumn]; }
        }

        public void Close()
        {
            _Rows = null;
        }
    }

    /// <summary>A grid of rows: the declared columns, and each row's values by name with its key.</summary>
    public class Wxf
    {
        public readonly List<AttributeMapping> Columns = new List<AttributeMapping>();
        public readonly List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
        public readonly List<string> Keys = new List<string>();
        public string PK_DATA = "";
        private Dictionary<string, object> _Row;

        public void XDeclareStart()
        {
            Columns.Clear();
        }

        public void XDeclare(AttributeMapping oMapping)
        {
            Columns.Add(oMapping);
        }

        public void XDeclareFinal()
        {
            Rows.Clear();
            Keys.Clear();
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
            PK_DATA = "";
        }

        public object this[string cName]
        {
            set { _Row[cName] = value; }
        }

        public void Update()
        {
            Rows.Add(_Row);
            Keys.Add(PK_DATA);
        }
    }
}
