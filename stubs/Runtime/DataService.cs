// Stand-ins for the VALRELIO runtime's SQL access: GSqlDataAccess, EntityServiceUtils, MetadataHelper and named SQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.DataService
{
    public class DataParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public static class GSqlDataAccess
    {
        /// <summary>The next key of a table: one past the largest row id.</summary>
        public static long GetNextSequence(string tableName)
        {
            return Convert.ToInt64(Database.QuerySql("SELECT IFNULL(MAX(rowid), 0) + 1 AS N FROM " + tableName, null)[0]["N"]);
        }

        public static int ExecuteNonQuery(string dataSourceName, string sql, DataParameter[] parameters)
        {
            return Database.ExecuteSql(sql, parameters.ToDictionary(p => p.ParameterName, p => p.Value));
        }
    }
}

namespace VALRELIO.Runtime.EntityService
{
    public static class EntityServiceUtils
    {
        public static int DeleteEntity(string dataSourceName, string entityName, Filter condition)
        {
            return Database.Delete(EntityMeta.Of(entityName), condition);
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Model
{
    public class MetadataHelper
    {
        public static readonly MetadataHelper Instance = new MetadataHelper();

        public PersistentEntityInfo GetPersistentEntityInfo(string entityName)
        {
            return new PersistentEntityInfo { Table = new TableInfo { FullName = EntityMeta.Of(entityName).Table } };
        }
    }

    public class PersistentEntityInfo
    {
        public TableInfo Table { get; set; }
    }

    public class TableInfo
    {
        public string FullName { get; set; }
    }
}

namespace VALRELIO.Runtime.NamedSql
{
    using VALRELIO.Runtime.DataObject.Entity;

    public interface ISqlStatementExecutor
    {
        IList<T> QueryForList<T>(IDictionary<string, object> parameters) where T : BaseEntity, new();
    }

    /// <summary>Statements of the project's SQL maps (resources *.sqlmap.xml: sqlMap namespace, select id), parameters written #name#.</summary>
    public static class NamedSqlUtils
    {
        public static ISqlStatementExecutor GetExecutor(string dataSourceName, string statementId)
        {
            foreach (string text in TypeScanner.Resources(".sqlmap.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                string ns = doc.DocumentElement.GetAttribute("namespace");
                foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if (ns + "." + e.GetAttribute("id") == statementId) return new Executor(e.InnerText);
                }
            }
            throw new ArgumentException("No SQL statement " + statementId);
        }

        private class Executor : ISqlStatementExecutor
        {
            private readonly string sql;

            public Executor(string sql)
            {
                this.sql = sql;
            }

            /// <summary>Fills T's properties from the result columns of the same name.</summary>
            public IList<T> QueryForList<T>(IDictionary<string, object> parameters) where T : BaseEntity, new()
            {
                EntityMeta meta = EntityMeta.Of(typeof(T));
                List<T> list = new List<T>();
                foreach (Dictionary<string, object> row in Database.QuerySql(sql, parameters))
                {
                    T item = new T();
                    foreach (PropMeta p in meta.Columns)
                    {
                        object v;
                        if (row.TryGetValue(p.Name, out v)) p.Set(item, p.FromDb(v));
                    }
                    list.Add(item);
                }
                return list;
            }
        }
    }
}
