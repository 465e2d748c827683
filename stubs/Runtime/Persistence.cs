// The data-access stand-in of the VALRELIO runtime: entities in one SQLite file through Mono.Data.Sqlite.
// Table T_PTL_<ENTITY>, column F_<PROPERTY> (upper snake case) unless a mapping resource says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Enums;

namespace VALRELIO.Runtime.Persistence
{
    internal static class TypeScanner
    {
        /// <summary>The types of every loaded assembly that builds on this runtime.</summary>
        public static IEnumerable<Type> Types()
        {
            Assembly self = typeof(TypeScanner).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != self && !a.GetReferencedAssemblies().Any(r => r.Name == self.GetName().Name)) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types) yield return t;
            }
        }

        /// <summary>Text of the embedded resources whose names end with <paramref name="suffix"/>, this runtime's first.</summary>
        public static IEnumerable<string> Resources(string suffix)
        {
            Assembly self = typeof(TypeScanner).Assembly;
            foreach (Assembly a in new[] { self }.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(x => x != self && x.GetReferencedAssemblies().Any(r => r.Name == self.GetName().Name))))
            {
                if (a.IsDynamic) continue;
                foreach (string name in a.GetManifestResourceNames().Where(n => n.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)))
                {
                    using (StreamReader reader = new StreamReader(a.GetManifestResourceStream(name), Encoding.UTF8)) yield return reader.ReadToEnd();
                }
            }
        }
    }

    internal enum PropKind { Scalar, Enum, Reference, List }

    internal class PropMeta
    {
        public string Name;
        public Type Type;
        public string Column;
        public PropKind Kind;
        public Type ElementType;

        /// <summary>The value as stored: keys for entities, Value for enums, 0/1, dates as text.</summary>
        public object ToDb(object value)
        {
            if (value == null) return null;
            BaseEntity entity = value as BaseEntity;
            if (entity != null) return EntityMeta.Of(entity.GetType()).KeyOf(entity);
            VALRELIOEnum e = value as VALRELIOEnum;
            if (e != null) return e.Value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            if (value is decimal) return decimal.Truncate((decimal)value) == (decimal)value ? (object)Convert.ToInt64(value) : Convert.ToDouble(value);
            Type t = Kind == PropKind.Reference ? typeof(long) : Type;
            if (value is string && (t == typeof(long) || t == typeof(int)))
            {
                long number;
                if (long.TryParse((string)value, out number)) return number;
            }
            if (value is string && t == typeof(bool)) return bool.Parse((string)value) ? 1 : 0;
            return value;
        }

        /// <summary>The stored value as the property's value; a reference becomes a stub holding the key.</summary>
        public object FromDb(object value)
        {
            if (value == null || value is DBNull) return null;
            switch (Kind)
            {
                case PropKind.Enum:
                    return EnumFactory.ValueOf(EntityMeta.EnumName(Type), value.ToString());
                case PropKind.Reference:
                    BaseEntity stub = EntityMeta.Of(Type).Create();
                    EntityMeta.Of(Type).Key.Set(stub, Convert.ToInt64(value));
                    stub.IsStub = true;
                    return stub;
            }
            if (Type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (Type == typeof(bool)) return value is string ? ((string)value == "1" || ((string)value).ToLowerInvariant() == "true") : Convert.ToInt64(value) != 0;
            if (Type == typeof(DateTime)) return value is DateTime ? value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, Type, CultureInfo.InvariantCulture);
        }

        public void Set(BaseEntity entity, object value)
        {
            entity.Values[Name] = value;
        }
    }

    /// <summary>What the runtime knows of an entity type: its table, columns, key and child lists.</summary>
    internal class EntityMeta
    {
        private static readonly Dictionary<Type, EntityMeta> cache = new Dictionary<Type, EntityMeta>();
        private static readonly Dictionary<string, EntityMeta> byName = new Dictionary<string, EntityMeta>();
        private static Dictionary<string, string> mapping;

        public Type ClrType;
        public string TypeName;
        public string Table;
        public PropMeta Key;
        public List<PropMeta> Properties = new List<PropMeta>();

        public static EntityMeta Of(Type type)
        {
            lock (cache)
            {
                EntityMeta meta;
                if (!cache.TryGetValue(type, out meta))
                {
                    meta = new EntityMeta(type);
                    cache[type] = meta;
                    meta.Init();
                }
                return meta;
            }
        }

        public static EntityMeta Of(string typeName)
        {
            EntityMeta meta;
            lock (byName)
            {
                if (byName.TryGetValue(typeName, out meta)) return meta;
            }
            Type type = TypeScanner.Types().FirstOrDefault(t => typeof(BaseEntity).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && Of(t).TypeName == typeName);
            if (type == null) throw new ArgumentException("Unknown entity " + typeName);
            meta = Of(type);
            lock (byName) byName[typeName] = meta;
            return meta;
        }

        public static string EnumName(Type enumType)
        {
            FieldInfo f = enumType.GetField("METADATA_NAME", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return f != null ? (string)f.GetValue(null) : enumType.FullName;
        }

        public static string Snake(string name)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (i > 0 && char.IsUpper(c) && name[i - 1] != '_' && (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]))))
                {
                    sb.Append('_');
                }
                sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }

        private static string Mapped(string key, string fallback)
        {
            if (mapping == null)
            {
                Dictionary<string, string> m = new Dictionary<string, string>();
                foreach (string text in TypeScanner.Resources(".mapping.txt"))
                {
                    foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#") && l.Contains("=")))
                    {
                        m[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                    }
                }
                mapping = m;
            }
            string value;
            return mapping.TryGetValue(key, out value) ? value : fallback;
        }

        private EntityMeta(Type type)
        {
            ClrType = type;
        }

        private void Init()
        {
            TypeName = Create().TypeName;
            Table = Mapped(TypeName, "T_PTL_" + Snake(TypeName.Substring(TypeName.LastIndexOf('.') + 1)));
            foreach (PropertyInfo p in ClrType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(BaseEntity).IsAssignableFrom(p.DeclaringType) || p.DeclaringType == typeof(BaseEntity) || p.GetIndexParameters().Length > 0) continue;
                if (Properties.Any(x => x.Name == p.Name)) continue;
                PropMeta pm = new PropMeta { Name = p.Name, Type = p.PropertyType, Column = Mapped(TypeName + "." + p.Name, "F_" + Snake(p.Name)) };
                if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    pm.Kind = PropKind.List;
                    pm.ElementType = p.PropertyType.GetGenericArguments()[0];
                }
                else if (!p.CanWrite) continue;
                else if (typeof(BaseEntity).IsAssignableFrom(p.PropertyType)) pm.Kind = PropKind.Reference;
                else if (typeof(VALRELIOEnum).IsAssignableFrom(p.PropertyType)) pm.Kind = PropKind.Enum;
                Properties.Add(pm);
            }
            Key = Property(FindKeyName());
        }

        /// <summary>The key is what EntityKey reads; else ID or Id.</summary>
        private string FindKeyName()
        {
            PropertyInfo keyProp = ClrType.GetProperties().Where(p => p.Name == "EntityKey").OrderBy(p => p.DeclaringType == ClrType ? 0 : 1).FirstOrDefault();
            if (keyProp != null)
            {
                VALRELIOEntity.ReadLog = new List<string>();
                try
                {
                    keyProp.GetValue(Create(), null);
                    string name = VALRELIOEntity.ReadLog.FirstOrDefault();
                    if (name != null) return name;
                }
                finally
                {
                    VALRELIOEntity.ReadLog = null;
                }
            }
            PropMeta id = Properties.FirstOrDefault(p => p.Name == "ID" || p.Name == "Id") ?? Properties.FirstOrDefault(p => p.Type == typeof(long));
            return id == null ? null : id.Name;
        }

        public BaseEntity Create()
        {
            return (BaseEntity)Activator.CreateInstance(ClrType, true);
        }

        public PropMeta Property(string name)
        {
            return Properties.FirstOrDefault(p => p.Name == name) ?? Properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<PropMeta> Columns
        {
            get { return Properties.Where(p => p.Kind != PropKind.List); }
        }

        public long KeyOf(BaseEntity entity)
        {
            object v;
            return entity.Values.TryGetValue(Key.Name, out v) && v != null ? Convert.ToInt64(v) : 0;
        }

        /// <summary>The child's reference back to an entity of this type, for a child list.</summary>
        public PropMeta BackReference(PropMeta list)
        {
            return Of(list.ElementType).Properties.FirstOrDefault(p => p.Kind == PropKind.Reference && p.Type == ClrType);
        }
    }

    internal class SqlParams
    {
        public readonly List<SqliteParameter> List = new List<SqliteParameter>();

        public string Add(object value)
        {
            string name = "@p" + List.Count;
            List.Add(new SqliteParameter(name, value ?? DBNull.Value));
            return name;
        }
    }

    /// <summary>TO_DATE('yyyy-MM-dd HH:mm:ss'[, mask]) of src's Oracle-dialect SQL: the date text as stored.</summary>
    [SqliteFunction(Name = "TO_DATE", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal class ToDateFunction : SqliteFunction
    {
        /// <summary>
        /// Any second argument, the format mask, is ignored, and the result is text in the form
        /// yyyy-MM-dd HH:mm:ss, unlike Oracle's TO_DATE, which reads the string by the mask and
        /// returns a DATE value.
        /// </summary>
        public override object Invoke(object[] args)
        {
            return args.Length == 0 || args[0] == null ? null : DateTime.Parse(args[0].ToString(), CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>The one SQLite database; created from the schema resources when the file is absent.</summary>
    public static class Database
    {
        private static readonly object gate = new object();
        private static string file;
        private static bool functionRegistered;

        /// <summary>The database file: ~/App_Data/Portal.db of the site, or under the base directory.</summary>
        public static string File
        {
            get
            {
                if (file != null) return file;
                string root = System.Web.Hosting.HostingEnvironment.IsHosted ? System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath : AppDomain.CurrentDomain.BaseDirectory;
                return Path.Combine(Path.Combine(root, "App_Data"), "Portal.db");
            }
            set { file = value; }
        }

        internal static T Run<T>(Func<SqliteConnection, T> work)
        {
            lock (gate)
            {
                string path = File;
                bool create = !System.IO.File.Exists(path);
                if (create) Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                if (!functionRegistered)
                {
                    SqliteFunction.RegisterFunction(typeof(ToDateFunction));
                    functionRegistered = true;
                }
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
                {
                    conn.Open();
                    if (create)
                    {
                        foreach (string schema in TypeScanner.Resources(".schema.sql"))
                        {
                            Execute(conn, schema, null);
                        }
                    }
                    return work(conn);
                }
            }
        }

        internal static int Execute(SqliteConnection conn, string sql, IEnumerable<SqliteParameter> ps)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                if (ps != null) foreach (SqliteParameter p in ps) cmd.Parameters.Add(p);
                return cmd.ExecuteNonQuery();
            }
        }

        internal static List<Dictionary<string, object>> Query(SqliteConnection conn, string sql, IEnumerable<SqliteParameter> ps)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                if (ps != null) foreach (SqliteParameter p in ps) cmd.Parameters.Add(p);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object v;
                            try { v = reader.GetValue(i); }
                            catch (FormatException) { v = reader.GetString(i); }
                            row[reader.GetName(i)] = v is DBNull ? null : v;
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private static BaseEntity Materialize(EntityMeta meta, Dictionary<string, object> row, bool loadsChildren)
        {
            BaseEntity entity = meta.Create();
            foreach (PropMeta p in meta.Columns)
            {
                object v;
                if (row.TryGetValue(p.Column, out v)) p.Set(entity, p.FromDb(v) ?? (p.Kind == PropKind.Scalar && p.Type.IsValueType ? Activator.CreateInstance(p.Type) : null));
            }
            entity.LoadsChildren = loadsChildren;
            return entity;
        }

        internal static string Where(EntityMeta meta, Criteria criteria, SqlParams ps)
        {
            return criteria == null || criteria.Filter == null ? "" : " WHERE " + criteria.Filter.ToSql(meta, ps);
        }

        internal static string OrderBy(EntityMeta meta, Criteria criteria)
        {
            if (criteria == null || criteria.Sorts.Count == 0) return " ORDER BY " + meta.Key.Column;
            return " ORDER BY " + string.Join(", ", criteria.Sorts.Select(s => meta.Property(s.Name).Column + (s.Descending ? " DESC" : "")));
        }

        public static BaseEntity Load(Type type, long key, bool loadsChildren)
        {
            EntityMeta meta = EntityMeta.Of(type);
            return Run(conn =>
            {
                var rows = Query(conn, "SELECT * FROM " + meta.Table + " WHERE " + meta.Key.Column + " = @k", new[] { new SqliteParameter("@k", key) });
                return rows.Count == 0 ? null : Materialize(meta, rows[0], loadsChildren);
            });
        }

        internal static List<BaseEntity> LoadChildren(EntityMeta meta, PropMeta list, long key)
        {
            EntityMeta child = EntityMeta.Of(list.ElementType);
            PropMeta back = meta.BackReference(list);
            return Select(child, new Criteria().SetFilter(Filter.Equal(back.Name, key)), -1, 0);
        }

        internal static List<BaseEntity> Select(EntityMeta meta, Criteria criteria, int limit, int offset)
        {
            return Run(conn =>
            {
                SqlParams ps = new SqlParams();
                string sql = "SELECT * FROM " + meta.Table + Where(meta, criteria, ps) + OrderBy(meta, criteria);
                if (limit >= 0) sql += " LIMIT " + limit + " OFFSET " + offset;
                return Query(conn, sql, ps.List).Select(r => Materialize(meta, r, false)).ToList();
            });
        }

        internal static int Count(EntityMeta meta, Criteria criteria)
        {
            return Run(conn =>
            {
                SqlParams ps = new SqlParams();
                return Convert.ToInt32(Query(conn, "SELECT COUNT(*) AS N FROM " + meta.Table + Where(meta, criteria, ps), ps.List)[0]["N"]);
            });
        }

        internal static long Insert(BaseEntity entity)
        {
            EntityMeta meta = EntityMeta.Of(entity.GetType());
            return Run(conn =>
            {
                List<PropMeta> cols = meta.Columns.Where(p => entity.Values.ContainsKey(p.Name) && (p != meta.Key || meta.KeyOf(entity) > 0)).ToList();
                SqlParams ps = new SqlParams();
                string values = string.Join(",", cols.Select(p => ps.Add(p.ToDb(entity.Values[p.Name]))));
                Execute(conn, cols.Count == 0 ? "INSERT INTO " + meta.Table + " DEFAULT VALUES" : "INSERT INTO " + meta.Table + "(" + string.Join(",", cols.Select(p => p.Column)) + ") VALUES(" + values + ")", ps.List);
                long key = Convert.ToInt64(Query(conn, "SELECT last_insert_rowid() AS K", null)[0]["K"]);
                meta.Key.Set(entity, key);
                entity.Changed.Clear();
                return key;
            });
        }

        internal static int Update(BaseEntity entity)
        {
            EntityMeta meta = EntityMeta.Of(entity.GetType());
            List<PropMeta> cols = meta.Columns.Where(p => p != meta.Key && entity.Changed.Contains(p.Name)).ToList();
            if (cols.Count == 0) return 0;
            return Run(conn =>
            {
                SqlParams ps = new SqlParams();
                string set = string.Join(",", cols.Select(p => p.Column + "=" + ps.Add(p.ToDb(entity.Values[p.Name]))));
                int n = Execute(conn, "UPDATE " + meta.Table + " SET " + set + " WHERE " + meta.Key.Column + "=" + ps.Add(meta.KeyOf(entity)), ps.List);
                entity.Changed.Clear();
                return n;
            });
        }

        internal static int Delete(EntityMeta meta, Filter filter)
        {
            return Run(conn =>
            {
                SqlParams ps = new SqlParams();
                return Execute(conn, "DELETE FROM " + meta.Table + (filter == null ? "" : " WHERE " + filter.ToSql(meta, ps)), ps.List);
            });
        }

        /// <summary>Runs SQL written for the runtime: <c>:name</c> parameters and Oracle's TO_DATE.</summary>
        public static int ExecuteSql(string sql, IDictionary<string, object> parameters)
        {
            SqlParams ps = new SqlParams();
            sql = BindNamed(sql, parameters, ps);
            return Run(conn => Execute(conn, sql, ps.List));
        }

        public static List<Dictionary<string, object>> QuerySql(string sql, IDictionary<string, object> parameters)
        {
            SqlParams ps = new SqlParams();
            sql = BindNamed(sql, parameters, ps);
            return Run(conn => Query(conn, sql, ps.List));
        }

        private static string BindNamed(string sql, IDictionary<string, object> parameters, SqlParams ps)
        {
            if (parameters == null) return sql;
            foreach (var p in parameters.OrderByDescending(p => p.Key.Length))
            {
                string name = p.Key.TrimStart(':', '@', '#').TrimEnd('#');
                sql = Regex.Replace(sql, "(:" + name + "\\b|#" + name + "#)", ps.Add(p.Value is bool ? ((bool)p.Value ? 1 : 0) : p.Value));
            }
            return sql;
        }
    }
}
