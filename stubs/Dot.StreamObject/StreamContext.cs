// Stand-in of the maker's persistence library Dot.StreamObject (not to be had here): a context over
// SQLite (Mono.Data.Sqlite) that maps entities by AttributeMapping, with criteria, conditions and raw queries.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    /// <summary>A connection to the database named in the config; Writeable works in one transaction.</summary>
    public class StreamContext
    {
        private readonly string _ConnectionString;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;

        public StreamContext(string cDbName)
        {
            ConnectionStringSettings oSetting = ConfigurationManager.ConnectionStrings[cDbName ?? ""];
            if (oSetting == null) throw new ArgumentException("no connection string named '" + cDbName + "'");
            _ConnectionString = oSetting.ConnectionString;
        }

        public bool Writeable
        {
            get { return _Connection != null; }
            set
            {
                if (!value || _Connection != null) return;
                _Connection = Open();
                _Transaction = _Connection.BeginTransaction();
            }
        }

        public void Commit()
        {
            _Transaction.Commit();
            _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            _Transaction.Rollback();
            _Transaction = _Connection.BeginTransaction();
        }

        public void Close()
        {
            if (_Connection == null) return;
            _Transaction.Dispose();
            _Connection.Dispose();
            _Connection = null;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve oCriteria)
        {
            return RetrieveEntitys<EntityObject>(oCriteria);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
        {
            List<object> oValues = new List<object>();
            string cSql = oCriteria.Sql(oValues);
            List<T> oResult = new List<T>();
            foreach (DataRow oRow in Query(cSql, oValues.ToArray()).Rows)
            {
                T oEntity = (T)Activator.CreateInstance(oCriteria.EntityType);
                Fill(oEntity, oRow);
                oResult.Add(oEntity);
            }
            return oResult;
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            List<EntityObject> oEntitys = RetrieveEntitys(oCriteria);
            return oEntitys.Count == 0 ? null : oEntitys[0];
        }

        /// <summary>Fills the entity by its key; Verified tells if it was found.</summary>
        public void RetrieveEntity(EntityObject oEntity)
        {
            List<object> oValues = new List<object>();
            string cWhere = KeyClause(oEntity, Keys(Mapping.Table(oEntity.GetType())), oValues);
            DataTable oRows = Query("SELECT * FROM " + Mapping.Table(oEntity.GetType()) + " WHERE " + cWhere, oValues.ToArray());
            oEntity.Verified = false;
            if (oRows.Rows.Count > 0) Fill(oEntity, oRows.Rows[0]);
        }

        /// <summary>Updates the row by its key when the entity is Verified, else inserts it.</summary>
        public void SaveChanges(EntityObject oEntity)
        {
            List<string> oKeys = Keys(Mapping.Table(oEntity.GetType()));
            List<string> oColumns = new List<string>();
            List<object> oValues = new List<object>();
            foreach (PropertyInfo oProperty in Mapping.Properties(oEntity.GetType()))
            {
                string cColumn = Mapping.Of(oProperty).ColumnName;
                if (oEntity.Verified && oKeys.Contains(cColumn)) continue;
                oColumns.Add(cColumn);
                oValues.Add(ToDb(oProperty.GetValue(oEntity, null)));
            }
            string cTable = Mapping.Table(oEntity.GetType());
            if (oEntity.Verified)
            {
                List<string> oSets = new List<string>();
                for (int i = 0; i < oColumns.Count; i++) oSets.Add(oColumns[i] + " = @p" + i);
                Execute("UPDATE " + cTable + " SET " + string.Join(", ", oSets) + " WHERE " + KeyClause(oEntity, oKeys, oValues), oValues.ToArray());
            }
            else
            {
                List<string> oNames = new List<string>();
                for (int i = 0; i < oColumns.Count; i++) oNames.Add("@p" + i);
                Execute("INSERT INTO " + cTable + " (" + string.Join(", ", oColumns) + ") VALUES (" + string.Join(", ", oNames) + ")", oValues.ToArray());
            }
            oEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject oEntity)
        {
            List<object> oValues = new List<object>();
            Execute("DELETE FROM " + Mapping.Table(oEntity.GetType()) + " WHERE " + KeyClause(oEntity, Keys(Mapping.Table(oEntity.GetType())), oValues), oValues.ToArray());
            oEntity.Verified = false;
        }

        /// <summary>The key columns of a table, from the database's own schema.</summary>
        internal List<string> Keys(string cTable)
        {
            List<string> oKeys = new List<string>();
            foreach (DataRow oRow in Query("PRAGMA table_info(" + cTable + ")").Rows)
            {
                if (Convert.ToInt32(oRow["pk"]) > 0) oKeys.Add((string)oRow["name"]);
            }
            return oKeys;
        }

        internal DataTable Query(string cSql, params object[] oValues)
        {
            return Run(cSql, oValues, delegate(SqliteCommand oCommand)
            {
                DataTable oTable = new DataTable();
                using (SqliteDataReader oReader = oCommand.ExecuteReader())
                {
                    for (int i = 0; i < oReader.FieldCount; i++) oTable.Columns.Add(oReader.GetName(i), typeof(object));
                    object[] oRow = new object[oReader.FieldCount];
                    while (oReader.Read())
                    {
                        oReader.GetValues(oRow);
                        oTable.Rows.Add(oRow);
                    }
                }
                return oTable;
            });
        }

        internal int Execute(string cSql, params object[] oValues)
        {
            return Run(cSql, oValues, delegate(SqliteCommand oCommand) { return oCommand.ExecuteNonQuery(); });
        }

        private T Run<T>(string cSql, object[] oValues, Func<SqliteCommand, T> oWork)
        {
            SqliteConnection oConnection = _Connection ?? Open();
            try
            {
                using (SqliteCommand oCommand = oConnection.CreateCommand())
                {
                    oCommand.Transaction = _Transaction;
                    oCommand.CommandText = cSql;
                    for (int i = 0; i < oValues.Length; i++) oCommand.Parameters.AddWithValue("@p" + i, oValues[i] ?? DBNull.Value);
                    return oWork(oCommand);
                }
            }
            finally
            {
                if (oConnection != _Connection) oConnection.Dispose();
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection oConnection = new SqliteConnection(_ConnectionString);
            oConnection.Open();
            return oConnection;
        }

        private static string KeyClause(EntityObject oEntity, List<string> oKeys, List<object> oValues)
        {
            List<string> oTerms = new List<string>();
            foreach (string cKey in oKeys)
            {
                oTerms.Add(cKey + " = @p" + oValues.Count);
                oValues.Add(ToDb(Mapping.Property(oEntity.GetType(), cKey).GetValue(oEntity, null)));
            }
            return string.Join(" AND ", oTerms);
        }

        private static void Fill(EntityObject oEntity, DataRow oRow)
        {
            foreach (PropertyInfo oProperty in Mapping.Properties(oEntity.GetType()))
            {
                oProperty.SetValue(oEntity, FromDb(oRow[Mapping.Of(oProperty).ColumnName], oProperty.PropertyType), null);
            }
            oEntity.Verified = true;
        }

        private static object ToDb(object oValue)
        {
            return oValue is DateTime && (DateTime)oValue == default(DateTime) ? DBNull.Value : oValue;
        }

        internal static object FromDb(object oValue, Type oType)
        {
            if (oValue == null || oValue is DBNull) return oType == typeof(string) ? "" : Activator.CreateInstance(oType);
            if (oType == typeof(DateTime) && oValue is string) return DateTime.Parse((string)oValue, CultureInfo.InvariantCulture);
            return Convert.ChangeType(oValue, oType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The mapped properties of an entity type; its table is its properties' TableName.</summary>
    internal static class Mapping
    {
        internal static AttributeMapping Of(PropertyInfo oProperty)
        {
            return (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
        }

        internal static string Table(Type oType)
        {
            foreach (PropertyInfo oProperty in oType.GetProperties())
            {
                if (Of(oProperty) != null) return Of(oProperty).TableName;
            }
            throw new ArgumentException(oType.Name + " maps no table");
        }

        internal static List<PropertyInfo> Properties(Type oType)
        {
            List<PropertyInfo> oResult = new List<PropertyInfo>();
            string cTable = Table(oType);
            foreach (PropertyInfo oProperty in oType.GetProperties())
            {
                if (Of(oProperty) != null && Of(oProperty).TableName == cTable) oResult.Add(oProperty);
            }
            return oResult;
        }

        internal static PropertyInfo Property(Type oType, string cColumn)
        {
            foreach (PropertyInfo oProperty in Properties(oType))
            {
                if (string.Equals(Of(oProperty).ColumnName, cColumn.Trim(), StringComparison.OrdinalIgnoreCase)) return oProperty;
            }
            throw new ArgumentException(oType.Name + " maps no column '" + cColumn + "'");
        }
    }
}
