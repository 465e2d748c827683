// Stand-in for VALRELIO.Runtime.Biz.Service: the service factory and the entity services over the data-access stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.Biz.Service
{
    public static class ServiceFactory
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static T GetService<T>()
        {
            return (T)GetService(typeof(T));
        }

        /// <summary>The class implementing the interface (made through its non-public constructor), or a query service over an entity type.</summary>
        public static object GetService(Type type)
        {
            lock (services)
            {
                object service;
                if (!services.TryGetValue(type, out service))
                {
                    if (typeof(BaseEntity).IsAssignableFrom(type))
                    {
                        service = Activator.CreateInstance(typeof(QueryEntityService<>).MakeGenericType(type), true);
                    }
                    else
                    {
                        Type impl = TypeScanner.Types().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && type.IsAssignableFrom(t))
                            .OrderBy(t => t.Assembly == typeof(ServiceFactory).Assembly ? 1 : 0).FirstOrDefault();
                        if (impl == null) throw new InvalidOperationException("No service implements " + type.FullName);
                        service = Activator.CreateInstance(impl, true);
                    }
                    services[type] = service;
                }
                return service;
            }
        }
    }

    public interface IPagedList<T>
    {
        IList<T> Entities { get; }
        int TotalCount { get; }
        int PageCount { get; }
        int PageIndex { get; }
        int PageSize { get; }
        bool IsFirstPage { get; }
        bool IsLastPage { get; }
    }

    /// <summary>One page of entities; PageIndex counts from 0.</summary>
    public class PagedList<T> : IPagedList<T>
    {
        public PagedList(IList<T> entities, int totalCount, int pageSize, int pageIndex)
        {
            Entities = entities;
            TotalCount = totalCount;
            PageSize = pageSize;
            PageIndex = pageIndex;
            PageCount = pageSize > 0 ? (totalCount + pageSize - 1) / pageSize : 1;
        }

        public IList<T> Entities { get; private set; }
        public int TotalCount { get; private set; }
        public int PageCount { get; private set; }
        public int PageIndex { get; private set; }
        public int PageSize { get; private set; }
        public bool IsFirstPage { get { return PageIndex <= 0; } }
        public bool IsLastPage { get { return PageIndex >= PageCount - 1; } }
    }

    public interface IQueryService<TKey, T> { }

    public interface IGTPEntityService<TKey, T> { }

    public interface IQueryEntityService
    {
        IList GetEntityList(Criteria criteria);
    }

    public interface IBaseEntityService<TKey, T> where T : BaseEntity
    {
        T GetEntity(TKey key);
        T GetEntity(KeyCriteria<TKey> key);
        T GetEntityWithLob(TKey key, params string[] lobProperties);
        IList<T> GetEntityList(Criteria criteria);
        int GetEntityListCount(Criteria criteria);
        IPagedList<T> GetPagedEntityList(Criteria criteria, int pageSize, int pageIndex, bool withCount = true);
        TKey InsertEntity(T entity);
        int SaveChanges(T entity);
        int UpdateEntity(T entity);
        int DeleteEntity(TKey key);
    }

    /// <summary>Reads and writes entities of one type; keys are longs in this runtime.</summary>
    public class BaseEntityService<TKey, T> : IBaseEntityService<TKey, T> where T : BaseEntity
    {
        internal readonly EntityMeta Meta;

        protected BaseEntityService(string entityName)
        {
            EntityName = entityName;
            Meta = EntityMeta.Of(typeof(T));
        }

        public string EntityName { get; private set; }

        public string DataSourceName { get { return "default"; } }

        public object ServiceInstance { get { return this; } }

        public T GetEntity(TKey key)
        {
            return (T)Database.Load(typeof(T), Convert.ToInt64(key), true);
        }

        public T GetEntity(KeyCriteria<TKey> key)
        {
            return GetEntity(key.Value);
        }

        public T GetEntityWithLob(TKey key, params string[] lobProperties)
        {
            return GetEntity(key);
        }

        public IList<T> GetEntityList(Criteria criteria)
        {
            return Database.Select(Meta, criteria, -1, 0).Cast<T>().ToList();
        }

        public int GetEntityListCount(Criteria criteria)
        {
            return Database.Count(Meta, criteria);
        }

        public IPagedList<T> GetPagedEntityList(Criteria criteria, int pageSize, int pageIndex, bool withCount = true)
        {
            List<T> page = Database.Select(Meta, criteria, pageSize, Math.Max(pageIndex, 0) * pageSize).Cast<T>().ToList();
            return new PagedList<T>(page, GetEntityListCount(criteria), pageSize, pageIndex);
        }

        public virtual TKey InsertEntity(T entity)
        {
            long key = Database.Insert(entity);
            SaveChildren(entity, key, false);
            return (TKey)Convert.ChangeType(key, typeof(TKey));
        }

        public virtual int SaveChanges(T entity)
        {
            return Database.Update(entity);
        }

        /// <summary>Saves the entity and replaces the children of each child list it holds.</summary>
        public int UpdateEntity(T entity)
        {
            int n = SaveChanges(entity);
            SaveChildren(entity, Meta.KeyOf(entity), true);
            return n;
        }

        public virtual int DeleteEntity(TKey key)
        {
            long id = Convert.ToInt64(key);
            foreach (PropMeta list in Meta.Properties.Where(p => p.Kind == PropKind.List && Meta.BackReference(p) != null))
            {
                Database.Delete(EntityMeta.Of(list.ElementType), Filter.Equal(Meta.BackReference(list).Name, id));
            }
            return Database.Delete(Meta, Filter.Equal(Meta.Key.Name, id));
        }

        private void SaveChildren(T entity, long key, bool replace)
        {
            foreach (PropMeta list in Meta.Properties.Where(p => p.Kind == PropKind.List && entity.Values.ContainsKey(p.Name)))
            {
                EntityMeta child = EntityMeta.Of(list.ElementType);
                PropMeta back = Meta.BackReference(list);
                List<BaseEntity> items = ((IEnumerable)entity.Values[list.Name]).Cast<BaseEntity>().ToList();
                if (replace)
                {
                    Filter keep = Filter.Equal(back.Name, key);
                    foreach (long id in items.Select(child.KeyOf).Where(id => id > 0)) keep &= Filter.NotEqual(child.Key.Name, id);
                    Database.Delete(child, keep);
                }
                foreach (BaseEntity item in items)
                {
                    item.Write(back.Name, entity);
                    if (child.KeyOf(item) > 0) Database.Update(item);
                    else Database.Insert(item);
                }
            }
        }
    }

    /// <summary>Queries over an entity type that has no service of its own (a template entity).</summary>
    internal class QueryEntityService<T> : BaseEntityService<long, T>, IQueryEntityService where T : BaseEntity
    {
        private QueryEntityService() : base(EntityMeta.Of(typeof(T)).TypeName) { }

        IList IQueryEntityService.GetEntityList(Criteria criteria)
        {
            return (IList)GetEntityList(criteria);
        }
    }
}
