// The web runtime stand-in's JSON: entities are written with the properties they hold (cycles broken) and bound back into property bags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Enums;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.WebUI.Direct
{
    internal class EntityJsonConverter : JsonConverter
    {
        [ThreadStatic]
        private static List<object> path;

        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
            Converters = { new EntityJsonConverter() }
        };

        public override bool CanConvert(Type objectType)
        {
            return typeof(BaseEntity).IsAssignableFrom(objectType) || typeof(VALRELIOEnum).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            VALRELIOEnum e = value as VALRELIOEnum;
            if (e != null)
            {
                writer.WriteValue(e.Value);
                return;
            }
            BaseEntity entity = (BaseEntity)value;
            EntityMeta meta = EntityMeta.Of(entity.GetType());
            if (path == null) path = new List<object>();
            writer.WriteStartObject();
            if (path.Contains(entity))
            {
                writer.WritePropertyName(meta.Key.Name);
                writer.WriteValue(meta.KeyOf(entity));
            }
            else
            {
                path.Add(entity);
                try
                {
                    foreach (KeyValuePair<string, object> pair in entity.Values.ToList())
                    {
                        writer.WritePropertyName(pair.Key);
                        serializer.Serialize(writer, pair.Value);
                    }
                }
                finally
                {
                    path.Remove(entity);
                }
            }
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Read(JToken.Load(reader), objectType, serializer);
        }

        private static object Read(JToken token, Type type, JsonSerializer serializer)
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            if (typeof(VALRELIOEnum).IsAssignableFrom(type)) return EnumFactory.ValueOf(EntityMeta.EnumName(type), token.ToString());
            EntityMeta meta = EntityMeta.Of(type);
            BaseEntity entity = meta.Create();
            JObject obj = token as JObject;
            if (obj == null)
            {
                meta.Key.Set(entity, token.ToObject<long>());
                entity.IsStub = true;
                return entity;
            }
            foreach (JProperty p in obj.Properties())
            {
                PropMeta pm = meta.Property(p.Name);
                if (pm == null) continue;
                if (pm.Kind == PropKind.List)
                {
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(pm.ElementType));
                    foreach (JToken item in (p.Value as JArray ?? new JArray())) list.Add(Read(item, pm.ElementType, serializer));
                    entity.Values[pm.Name] = list;
                }
                else if (pm.Kind == PropKind.Scalar)
                {
                    entity.Write(pm.Name, p.Value.Type == JTokenType.Null ? null : p.Value.ToObject(pm.Type, serializer));
                }
                else
                {
                    entity.Write(pm.Name, Read(p.Value, pm.Type, serializer));
                }
            }
            return entity;
        }
    }
}
