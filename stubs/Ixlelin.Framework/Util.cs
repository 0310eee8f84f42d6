// Stand-in of the maker's Ixlelin.Framework.Util (not to be had here): a row of values, request and
// config helpers, conversions and a key splitter, with only the members that the screen calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>One row's values by name; "" for a missing name.</summary>
    public class VContexts
    {
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string cName]
        {
            get { string cValue; return _Values.TryGetValue(cName, out cValue) ? cValue : ""; }
            set { _Values[cName] = value ?? ""; }
        }

        public int Count
        {
            get { return _Values.Count; }
        }

        internal IEnumerable<string> Names
        {
            get { return _Values.Keys; }
        }

        public string getValue(string cName)
        {
            return this[cName];
        }

        public int getInteger(string cName)
        {
            int iValue;
            int.TryParse(this[cName], out iValue);
            return iValue;
        }

        public bool getBoolean(string cName)
        {
            string cValue = this[cName].ToUpperInvariant();
            return cValue == "YES" || cValue == "Y" || cValue == "TRUE" || cValue == "1";
        }

        /// <summary>The rows of a query, each as a VContexts.</summary>
        internal static List<VContexts> Rows(StreamContext oTrans, string cSql, params object[] oValues)
        {
            List<VContexts> oRows = new List<VContexts>();
            foreach (DataRow oRow in oTrans.Query(cSql, oValues).Rows)
            {
                VContexts oContexts = new VContexts();
                foreach (DataColumn oColumn in oRow.Table.Columns) oContexts[oColumn.ColumnName] = Convert.ToString(oRow[oColumn], CultureInfo.InvariantCulture);
                oRows.Add(oContexts);
            }
            return oRows;
        }
    }

    public static class ZZGeneral
    {
        /// <summary>The appSettings DbName: the name of the connection string.</summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }

        /// <summary>A field of the current request, "" when absent or without a request.</summary>
        public static string XRequest(string cName)
        {
            HttpContext oContext = HttpContext.Current;
            return oContext == null ? "" : oContext.Request[cName] ?? "";
        }

        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }
    }

    /// <summary>Converts between the entity's values and the texts of the page; dates as yyyy/MM/dd.</summary>
    public class XConvert
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;

        public string ToString(object oValue)
        {
            if (oValue is DateTime) return (DateTime)oValue == default(DateTime) ? "" : ((DateTime)oValue).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            return Convert.ToString(oValue, CultureInfo.InvariantCulture) ?? "";
        }

        public DateTime ToDateTime(string cText)
        {
            DateTime dValue;
            DateTime.TryParse(cText, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue);
            return dValue;
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == default(DateTime) ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Splits "key=value" parts joined by Separator, each part Base64 when DecodeBase64.</summary>
    public class Spliter
    {
        public char Separator = '|';
        public char Separatorb = '=';
        public bool DecodeBase64;
        private readonly string _Text;
        private readonly VContexts _Values = new VContexts();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public void Split()
        {
            foreach (string cPart in _Text.Split(Separator))
            {
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int iAt = cPair.IndexOf(Separatorb);
                if (iAt > 0) _Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1);
            }
        }

        public string this[string cKey]
        {
            get { return _Values[cKey]; }
        }
    }
}
