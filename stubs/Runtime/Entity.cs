// Stand-in for VALRELIO.Runtime.DataObject: entities as property bags, keys, enums and the typed Get/Set extensions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Enums;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.DataObject.Entity
{
    /// <summary>An entity: a bag of property values; what was set since loading is written on save.</summary>
    [Serializable]
    public abstract class VALRELIOEntity
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal readonly HashSet<string> Changed = new HashSet<string>();
        /// <summary>Only the key is known: the rest is loaded when the entity is read through a reference.</summary>
        internal bool IsStub;
        /// <summary>Read by key: its child lists are loaded from the database when first read.</summary>
        internal bool LoadsChildren;

        [ThreadStatic]
        internal static List<string> ReadLog;

        internal object Read(string name)
        {
            if (ReadLog != null) ReadLog.Add(name);
            object value;
            return Values.TryGetValue(name, out value) ? value : null;
        }

        internal void Write(string name, object value)
        {
            Values[name] = value;
            Changed.Add(name);
        }
    }

    [Serializable]
    public class BaseEntity : VALRELIOEntity
    {
        public BaseEntity(string typeName)
        {
            TypeName = typeName;
        }

        protected BaseEntity(SerializationInfo info, StreamingContext context)
        {
        }

        public string TypeName { get; private set; }

        public string GetTypeName()
        {
            return TypeName;
        }

        public void SetNull(string name)
        {
            Write(name, null);
        }

        public void SetCreated()
        {
            Changed.UnionWith(Values.Keys);
        }
    }

    [Serializable]
    public class SimpleEntity : BaseEntity
    {
        public SimpleEntity(string typeName) : base(typeName) { }
        protected SimpleEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A tree node; the data-access stand-in keeps FullCode, Level and IsLeaf.</summary>
    [Serializable]
    public class BaseTree : BaseEntity
    {
        public BaseTree(string typeName) : base(typeName) { }
        protected BaseTree(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public long ID { get { return Extensions.EntityExtensions.GetLong(this, "ID"); } set { Extensions.EntityExtensions.SetLong(this, "ID", value); } }
        public long PID { get { return Extensions.EntityExtensions.GetLong(this, "PID"); } set { Extensions.EntityExtensions.SetLong(this, "PID", value); } }
        public string Code { get { return Extensions.EntityExtensions.GetString(this, "Code"); } set { Extensions.EntityExtensions.SetString(this, "Code", value); } }
        public string Name { get { return Extensions.EntityExtensions.GetString(this, "Name"); } set { Extensions.EntityExtensions.SetString(this, "Name", value); } }
        public string FullCode { get { return Extensions.EntityExtensions.GetString(this, "FullCode"); } set { Extensions.EntityExtensions.SetString(this, "FullCode", value); } }
        public int Level { get { return Extensions.EntityExtensions.GetInteger(this, "Level"); } set { Extensions.EntityExtensions.SetInteger(this, "Level", value); } }
        public bool IsLeaf { get { return Extensions.EntityExtensions.GetBoolean(this, "IsLeaf"); } set { Extensions.EntityExtensions.SetBoolean(this, "IsLeaf", value); } }
        public int OrderNo { get { return Extensions.EntityExtensions.GetInteger(this, "OrderNo"); } set { Extensions.EntityExtensions.SetInteger(this, "OrderNo", value); } }
    }

    [Serializable]
    public class LongKey
    {
        public LongKey(string typeName) { }
        public long Value { get; set; }
    }
}

namespace VALRELIO.Runtime.DataObject.Extensions
{
    using VALRELIO.Runtime.DataObject.Entity;

    public static class EntityExtensions
    {
        public static object Get(this VALRELIOEntity entity, string name) { return entity.Read(name); }
        public static void Set(this VALRELIOEntity entity, string name, object value) { entity.Write(name, value); }

        public static string GetString(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v == null ? null : v.ToString(); }
        public static void SetString(this VALRELIOEntity entity, string name, string value) { entity.Write(name, value); }
        public static int GetInteger(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v == null ? 0 : Convert.ToInt32(v); }
        public static void SetInteger(this VALRELIOEntity entity, string name, int value) { entity.Write(name, value); }
        public static long GetLong(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v == null ? 0 : Convert.ToInt64(v); }
        public static void SetLong(this VALRELIOEntity entity, string name, long value) { entity.Write(name, value); }
        public static bool GetBoolean(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v != null && Convert.ToBoolean(v); }
        public static void SetBoolean(this VALRELIOEntity entity, string name, bool value) { entity.Write(name, value); }
        public static decimal GetDecimal(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v == null ? 0 : Convert.ToDecimal(v); }
        public static void SetDecimal(this VALRELIOEntity entity, string name, decimal value) { entity.Write(name, value); }
        public static DateTime GetDateTime(this VALRELIOEntity entity, string name) { object v = entity.Read(name); return v == null ? DateTime.MinValue : Convert.ToDateTime(v); }
        public static void SetDateTime(this VALRELIOEntity entity, string name, DateTime value) { entity.Write(name, value); }

        /// <summary>A reference: a stub holding only the key is loaded on first read.</summary>
        public static BaseEntity GetEntity(this VALRELIOEntity entity, string name)
        {
            BaseEntity value = entity.Read(name) as BaseEntity;
            if (value != null && value.IsStub)
            {
                value = Database.Load(value.GetType(), EntityMeta.Of(value.GetType()).KeyOf(value), true);
                entity.Values[name] = value;
            }
            return value;
        }

        public static void SetEntity<T>(this VALRELIOEntity entity, string name, T value) where T : BaseEntity
        {
            entity.Write(name, value);
        }

        /// <summary>A child list: loaded through the child's reference back to this entity when read by key.</summary>
        public static IList<T> GetList<T>(this VALRELIOEntity entity, string name) where T : BaseEntity
        {
            object value;
            if (!entity.Values.TryGetValue(name, out value))
            {
                List<T> list = new List<T>();
                EntityMeta meta = EntityMeta.Of(entity.GetType());
                if (entity.LoadsChildren)
                {
                    list.AddRange(Database.LoadChildren(meta, meta.Property(name), meta.KeyOf((BaseEntity)entity)).Cast<T>());
                }
                entity.Values[name] = value = list;
            }
            return (IList<T>)value;
        }
    }
}

namespace VALRELIO.Runtime.DataObject
{
    public static class ObjectExtensions
    {
        public static long ToLong(this object value, long defaultValue)
        {
            long result;
            return value != null && long.TryParse(value.ToString(), out result) ? result : defaultValue;
        }
    }
}

namespace VALRELIO.Runtime.DataObject.Enums
{
    /// <summary>An enumeration of the runtime: static instances found by metadata name and value.</summary>
    [Serializable]
    public class VALRELIOEnum
    {
        protected VALRELIOEnum(string metadataName, string name, string value, bool isDefault)
        {
            MetadataName = metadataName;
            Name = name;
            Value = value;
            EnumFactory.Register(this);
        }

        protected VALRELIOEnum(SerializationInfo info, StreamingContext context) { }

        public string MetadataName { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }

        protected static ArrayList InnerGetEnumItems(string metadataName)
        {
            return new ArrayList(EnumFactory.Items(metadataName).ToArray());
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public static class EnumFactory
    {
        private static readonly List<VALRELIOEnum> items = new List<VALRELIOEnum>();
        private static bool loaded;

        internal static void Register(VALRELIOEnum item)
        {
            lock (items) items.Add(item);
        }

        internal static List<VALRELIOEnum> Items(string metadataName)
        {
            if (!loaded)
            {
                foreach (Type type in TypeScanner.Types().Where(t => typeof(VALRELIOEnum).IsAssignableFrom(t)))
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
                loaded = true;
            }
            lock (items) return items.Where(i => i.MetadataName == metadataName).ToList();
        }

        public static VALRELIOEnum ValueOf(string metadataName, string value)
        {
            return Items(metadataName).FirstOrDefault(i => i.Value == value);
        }

        public static VALRELIOEnum Parse(string metadataName, string name)
        {
            return Items(metadataName).FirstOrDefault(i => i.Name == name);
        }
    }
}
