// Stand-in of the maker's Ixlelin.Framework services (not to be had here): business logic base, event
// arguments, settings, defaults, the screen's queries (ZZUSQL), captions, custom fields and dependencies,
// each over the framework's metadata tables (stubs/framework.sql), with only the members that the screen calls.
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
    }

    public class XEventArgs
    {
        public string UDEF_CODE = "";
        public string Events = "";
        public string STATUS_CODE = "";
        public string Sender = "";
        public int Top;
        public VContexts Data = new VContexts();
    }

    /// <summary>A row of ZZSETTING, else the default; YES is true.</summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID = "";
        public StreamContext Trans;

        public bool getBoolean(string cCode, string cDefault)
        {
            List<VContexts> oRows = VContexts.Rows(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cCode);
            return (oRows.Count > 0 ? oRows[0]["SETTING_VALUE"] : cDefault).ToUpperInvariant() == "YES";
        }
    }

    /// <summary>The current value unless empty, else the screen's row of ZZDEFAULT for the column.</summary>
    public class ZZDefault
    {
        public string UID_CODE = "";
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
        public StreamContext Trans;

        public string getDefault(string cColumn, string cCurrent)
        {
            if (!string.IsNullOrEmpty(cCurrent)) return cCurrent;
            List<VContexts> oRows = VContexts.Rows(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
            return oRows.Count > 0 ? oRows[0]["DEFAULT_VALUE"] : "";
        }

        public DateTime getDefault(string cColumn, DateTime dCurrent)
        {
            return dCurrent != default(DateTime) ? dCurrent : new XConvert().ToDateTime(getDefault(cColumn, ""));
        }
    }

    /// <summary>Loads a query of ZZUSQL into a ZZQLite.</summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans;
        public string UID_CODE = "";
        public string ZZLiveBlock = "";
        public int Restrict;
        public ZZQLite oZZQLite;

        public void Process(string cUsqlCode)
        {
            List<VContexts> oRows = VContexts.Rows(Trans, "SELECT * FROM ZZUSQL WHERE USQL_CODE = @p0", cUsqlCode);
            if (oRows.Count == 0) throw new ArgumentException("no query '" + cUsqlCode + "' in ZZUSQL");
            oZZQLite = new ZZQLite(oRows[0]["COLUMN_NAMES"], oRows[0]["FROM_TEXT"], oRows[0]["ORDER_TEXT"], Restrict);
        }
    }

    /// <summary>A query of ZZUSQL: its selected columns, the where clauses added, and the statement made.</summary>
    public class ZZQLite
    {
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement = "";
        private readonly string _From;
        private readonly string _OrderBy;
        private readonly int _Restrict;
        private readonly List<string> _Where = new List<string>();

        internal ZZQLite(string cColumns, string cFrom, string cOrderBy, int iRestrict)
        {
            foreach (string cColumn in cColumns.Split(';'))
            {
                string[] oParts = cColumn.Trim().Split('.');
                if (oParts.Length == 2) AttributeMappings.Add(new AttributeMapping { TableName = oParts[0], ColumnName = oParts[1], Name = oParts[1] });
            }
            _From = cFrom;
            _OrderBy = cOrderBy;
            _Restrict = iRestrict;
        }

        /// <summary>Any of the ';'-separated columns contains the value; columns not of the query are dropped.</summary>
        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cValue)) return;
            List<string> oLikes = new List<string>();
            foreach (string cColumn in cColumns.Split(';'))
            {
                AttributeMapping oMapping = Find(cColumn.Trim());
                if (oMapping != null) oLikes.Add(oMapping.TableName + "." + oMapping.ColumnName + " LIKE " + Quote("%" + cValue + "%"));
            }
            if (oLikes.Count > 0) _Where.Add("(" + string.Join(" OR ", oLikes) + ")");
        }

        internal void AddSimpleWhereClause(string cTable, string cColumn, string cValue)
        {
            AttributeMapping oMapping = Find(cTable + "." + cColumn);
            if (oMapping != null && !string.IsNullOrEmpty(cValue)) _Where.Add(cTable + "." + oMapping.ColumnName + " = " + Quote(cValue));
        }

        public void Make()
        {
            List<string> oColumns = new List<string>();
            foreach (AttributeMapping oMapping in AttributeMappings) oColumns.Add(oMapping.TableName + "." + oMapping.ColumnName);
            SQLStatement = "SELECT " + string.Join(", ", oColumns) + " FROM " + _From;
            if (_Where.Count > 0) SQLStatement += " WHERE " + string.Join(" AND ", _Where);
            if (!string.IsNullOrEmpty(_OrderBy)) SQLStatement += " ORDER BY " + _OrderBy;
            if (_Restrict > 0) SQLStatement += " LIMIT " + _Restrict;
        }

        private AttributeMapping Find(string cName)
        {
            foreach (AttributeMapping oMapping in AttributeMappings)
            {
                if (string.Equals(cName, oMapping.ColumnName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(cName, oMapping.TableName + "." + oMapping.ColumnName, StringComparison.OrdinalIgnoreCase)) return oMapping;
            }
            return null;
        }

        private static string Quote(string cValue)
        {
            return "'" + cValue.Replace("'", "''") + "'";
        }
    }

    /// <summary>A column of a table; PK_COLUMN_BIT from the database's own schema.</summary>
    public class ZZCOLUMN
    {
        public StreamContext Trans;
        public bool PK_COLUMN_BIT;

        public void getDefault(string cTable, string cColumn)
        {
            PK_COLUMN_BIT = Trans.Keys(cTable).Exists(delegate(string cKey) { return string.Equals(cKey, cColumn, StringComparison.OrdinalIgnoreCase); });
        }
    }

    public class ZZHDKeyLib
    {
        public StreamContext Trans;
    }

    public class XOption
    {
        public string UID_CODE = "";
        public StreamContext Trans;
    }

    /// <summary>ZZCAPTION's text for the screen, else the common one, else the label itself.</summary>
    public class ZZCaptions
    {
        public string DbName = "";
        private List<VContexts> _Rows = new List<VContexts>();

        public void LoadCaption()
        {
            _Rows = VContexts.Rows(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION");
        }

        public string Caption(string cUid, string cLabel)
        {
            string cCommon = cLabel;
            foreach (VContexts oRow in _Rows)
            {
                if (oRow["LABEL_ID"] != cLabel) continue;
                if (oRow["UID_CODE"] == cUid) return oRow["CAPTION"];
                if (oRow["UID_CODE"] == "") cCommon = oRow["CAPTION"];
            }
            return cCommon;
        }

        public string Caption(string cLabel)
        {
            return Caption("", cLabel);
        }
    }

    /// <summary>The screen's custom fields: rows of ZZCDF by ORDINAL.</summary>
    public class ZZCDF
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = VContexts.Rows(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>The screen's field dependencies: rows of ZZDEPEND (FIELD_NAME, DEPEND_CODE).</summary>
    public class XDepend
    {
        public string UID_CODE = "";
        public StreamContext Trans;
        public List<VContexts> Depends = new List<VContexts>();

        public void Process()
        {
            Depends = VContexts.Rows(Trans, "SELECT FIELD_NAME, DEPEND_CODE FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }
}
