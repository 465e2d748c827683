// Stand-in for VALRELIO.Runtime.Biz.Query: criteria, filters, sorts and keys, turned into SQL by the data-access stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.Biz.Query
{
    /// <summary>Comparison operators.</summary>
    public enum OperatorType
    {
        Equal, NotEqual, Like
    }

    public class KeyCriteria<T>
    {
        public KeyCriteria(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }

        public static KeyCriteria<T> FromValue(T value)
        {
            return new KeyCriteria<T>(value);
        }

        public static implicit operator KeyCriteria<T>(T value)
        {
            return new KeyCriteria<T>(value);
        }
    }

    public class PropertySort
    {
        internal string Name;
        internal bool Descending;

        public static PropertySort Asc(string name) { return new PropertySort { Name = name }; }
        public static PropertySort Desc(string name) { return new PropertySort { Name = name, Descending = true }; }
    }

    public class Criteria
    {
        internal readonly List<PropertySort> Sorts = new List<PropertySort>();

        public Filter Filter { get; private set; }

        public Criteria SetFilter(Filter filter)
        {
            Filter = filter;
            return this;
        }

        public Criteria AddSorts(params PropertySort[] sorts)
        {
            Sorts.AddRange(sorts);
            return this;
        }

        /// <summary>Adds a sort; <paramref name="descending"/> false is ascending.</summary>
        public Criteria AddSort(string name, bool descending)
        {
            return AddSorts(new PropertySort { Name = name, Descending = descending });
        }

        public Criteria AddSortsAsc(params string[] names)
        {
            return AddSorts(names.Select(PropertySort.Asc).ToArray());
        }

        public Criteria AddSortsDesc(params string[] names)
        {
            return AddSorts(names.Select(PropertySort.Desc).ToArray());
        }
    }

    /// <summary>A condition on property paths ("Frame.ID"), combined with &amp; and |.</summary>
    public class Filter
    {
        private string kind;
        private string path;
        private object value;
        private Filter left, right;
        private string sql;
        private List<KeyValuePair<string, object>> sqlParams;

        public static Filter New(string name, OperatorType op, object value)
        {
            return new Filter { kind = op.ToString(), path = name, value = value };
        }

        public static Filter Equal(string name, object value, object options = null) { return New(name, OperatorType.Equal, value); }
        public static Filter NotEqual(string name, object value, object options = null) { return New(name, OperatorType.NotEqual, value); }
        public static Filter Like(string name, string pattern) { return New(name, OperatorType.Like, pattern); }
        public static Filter In(string name, object values) { return new Filter { kind = "In", path = name, value = values }; }
        public static Filter IsNull(string name) { return new Filter { kind = "IsNull", path = name }; }
        public static Filter IsNotNull(string name) { return new Filter { kind = "IsNotNull", path = name }; }
        /// <summary>Text that begins with <paramref name="prefix"/>, case and every character taken literally.</summary>
        internal static Filter StartsWith(string name, string prefix) { return new Filter { kind = "StartsWith", path = name, value = prefix }; }

        /// <summary>Raw SQL of the form <c>SQL@#Name:Type:"value"</c>, its parameters written <c>:Name</c>.</summary>
        public static Filter Raw(string text, bool options)
        {
            Filter filter = new Filter { kind = "Raw", sqlParams = new List<KeyValuePair<string, object>>() };
            int at = text.IndexOf("@#", StringComparison.Ordinal);
            filter.sql = at < 0 ? text : text.Substring(0, at);
            if (at >= 0)
            {
                foreach (Match m in Regex.Matches(text.Substring(at + 2), "(\\w+):(\\w+):\"([^\"]*)\""))
                {
                    object v = m.Groups[3].Value;
                    string type = m.Groups[2].Value.ToLowerInvariant();
                    if (type.StartsWith("int")) v = Convert.ToInt64(v);
                    filter.sqlParams.Add(new KeyValuePair<string, object>(m.Groups[1].Value, v));
                }
            }
            return filter;
        }

        public Filter ToCondition()
        {
            return this;
        }

        public static Filter operator &(Filter a, Filter b)
        {
            return a == null ? b : b == null ? a : new Filter { kind = "And", left = a, right = b };
        }

        public static Filter operator |(Filter a, Filter b)
        {
            return a == null ? b : b == null ? a : new Filter { kind = "Or", left = a, right = b };
        }

        /// <summary>The SQL condition on <paramref name="meta"/>'s table; values go into <paramref name="ps"/>.</summary>
        internal string ToSql(EntityMeta meta, SqlParams ps)
        {
            switch (kind)
            {
                case "And": return "(" + left.ToSql(meta, ps) + " AND " + right.ToSql(meta, ps) + ")";
                case "Or": return "(" + left.ToSql(meta, ps) + " OR " + right.ToSql(meta, ps) + ")";
                case "Raw":
                    string text = sql;
                    foreach (var p in sqlParams)
                    {
                        text = Regex.Replace(text, ":" + p.Key + "\\b", ps.Add(p.Value));
                    }
                    return "(" + text + ")";
            }
            return Condition(meta, path.Split('.'), 0, ps);
        }

        private string Condition(EntityMeta meta, string[] parts, int index, SqlParams ps)
        {
            PropMeta prop = meta.Property(parts[index]);
            if (prop == null) throw new ArgumentException("Unknown property " + parts[index] + " of " + meta.TypeName);
            if (index < parts.Length - 1 && prop.Kind == PropKind.Reference)
            {
                EntityMeta target = EntityMeta.Of(prop.Type);
                if (index + 1 == parts.Length - 1 && target.Key.Name == parts[index + 1])
                {
                    return Compare(prop.Column, target.Key, ps);
                }
                return prop.Column + " IN (SELECT " + target.Key.Column + " FROM " + target.Table + " WHERE " + Condition(target, parts, index + 1, ps) + ")";
            }
            return Compare(prop.Column, prop.Kind == PropKind.Reference ? EntityMeta.Of(prop.Type).Key : prop, ps);
        }

        private string Compare(string column, PropMeta prop, SqlParams ps)
        {
            switch (kind)
            {
                case "IsNull": return column + " IS NULL";
                case "IsNotNull": return column + " IS NOT NULL";
                case "In":
                    List<string> names = ((IEnumerable)value).Cast<object>().Select(v => ps.Add(prop.ToDb(v))).ToList();
                    return names.Count == 0 ? "1=0" : column + " IN (" + string.Join(",", names) + ")";
                case "Like": return column + " LIKE " + ps.Add(value);
                case "StartsWith":
                    string prefix = ps.Add(value);
                    return "substr(" + column + ", 1, length(" + prefix + ")) = " + prefix;
            }
            object dbValue = prop.ToDb(value);
            if (dbValue == null) return column + (kind == "NotEqual" ? " IS NOT NULL" : " IS NULL");
            return column + (kind == "NotEqual" ? " <> " : " = ") + ps.Add(dbValue);
        }
    }
}
