// Stand-in for VALRELIO.Runtime.Biz.Service.Tree: tree services that keep FullCode, Level and IsLeaf.
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.Biz.Service.Tree
{
    public interface ITreeService<T> where T : BaseTree
    {
        IList<T> QueryNodeByFilter(string fullCode, int level, Filter filter);
        void MoveNode(long id, long pid, long targetId);
        void DeleteNode(string fullCode);
        bool ExistByCriteria(Criteria criteria);
    }

    /// <summary>FullCode is the parent's FullCode + "." + Code (top level, PID 0: Code); top level is Level 1.</summary>
    public class TreeService<T> : BaseEntityService<long, T>, ITreeService<T> where T : BaseTree
    {
        protected TreeService(string entityName) : base(entityName) { }

        public override long InsertEntity(T entity)
        {
            Place(entity);
            entity.IsLeaf = true;
            long key = base.InsertEntity(entity);
            SetLeaf(entity.PID);
            return key;
        }

        public override int SaveChanges(T entity)
        {
            if (!entity.Changed.Contains("Code") && !entity.Changed.Contains("PID")) return base.SaveChanges(entity);
            T old = GetEntity(entity.ID);
            if (!entity.Values.ContainsKey("Code")) entity.Code = old.Code;
            if (!entity.Values.ContainsKey("PID")) entity.PID = old.PID;
            Place(entity);
            int n = base.SaveChanges(entity);
            if (old.FullCode != entity.FullCode) Relocate(entity);
            SetLeaf(old.PID);
            SetLeaf(entity.PID);
            SetLeaf(entity.ID);
            return n;
        }

        public override int DeleteEntity(long key)
        {
            T old = GetEntity(key);
            int n = base.DeleteEntity(key);
            if (old != null) SetLeaf(old.PID);
            return n;
        }

        public IList<T> QueryNodeByFilter(string fullCode, int level, Filter filter)
        {
            int top = 0;
            Filter f = filter;
            if (!string.IsNullOrEmpty(fullCode))
            {
                T node = GetEntityList(new Criteria().SetFilter(Filter.Equal("FullCode", fullCode) & filter)).FirstOrDefault();
                if (node == null) return new List<T>();
                top = node.Level;
                f &= Filter.StartsWith("FullCode", fullCode + ".");
            }
            string column = Meta.Property("Level").Column;
            f &= Filter.Raw(column + " > " + top + " AND " + column + " <= " + (top + level), false);
            return GetEntityList(new Criteria().SetFilter(f).AddSortsAsc("Level", "OrderNo", "ID"));
        }

        public void MoveNode(long id, long pid, long targetId)
        {
            T node = GetEntity(id);
            for (T up = pid > 0 ? GetEntity(pid) : null; up != null; up = up.PID > 0 ? GetEntity(up.PID) : null)
            {
                if (up.ID == id) throw new InvalidOperationException("A node can't move under itself or one of its descendants.");
            }
            T target = targetId > 0 ? GetEntity(targetId) : null;
            Filter scope = Filter.Equal("PID", pid) & Filter.NotEqual("ID", id);
            // Nodes of another owner (another menu's items) are no siblings.
            foreach (PropMeta owner in Meta.Properties.Where(p => p.Kind == PropKind.Reference && EntityMeta.Of(p.Type).Properties.Any(l => l.ElementType == typeof(T))))
            {
                scope &= Filter.Equal(owner.Name, node.Read(owner.Name));
            }
            List<T> siblings = GetEntityList(new Criteria().SetFilter(scope).AddSortsAsc("OrderNo", "ID")).ToList();
            int at = target == null ? siblings.Count : siblings.FindIndex(s => s.ID == target.ID) + 1;
            siblings.Insert(Math.Max(at, 0), node);
            for (int i = 0; i < siblings.Count; i++)
            {
                if (siblings[i].ID != id)
                {
                    siblings[i].OrderNo = i + 1;
                    base.SaveChanges(siblings[i]);
                }
            }
            node.PID = pid;
            node.OrderNo = siblings.IndexOf(node) + 1;
            SaveChanges(node);
        }

        public void DeleteNode(string fullCode)
        {
            T node = GetEntityList(new Criteria().SetFilter(Filter.Equal("FullCode", fullCode))).FirstOrDefault();
            Database.Delete(Meta, Filter.Equal("FullCode", fullCode) | Filter.StartsWith("FullCode", fullCode + "."));
            if (node != null) SetLeaf(node.PID);
        }

        public bool ExistByCriteria(Criteria criteria)
        {
            return GetEntityListCount(criteria) > 0;
        }

        private void Place(T entity)
        {
            T parent = entity.PID > 0 ? GetEntity(entity.PID) : null;
            entity.FullCode = parent == null ? entity.Code : parent.FullCode + "." + entity.Code;
            entity.Level = parent == null ? 1 : parent.Level + 1;
        }

        /// <summary>Moves the FullCode and Level of a node's subtree after the node moved.</summary>
        private void Relocate(T entity)
        {
            foreach (T child in GetEntityList(new Criteria().SetFilter(Filter.Equal("PID", entity.ID))))
            {
                Place(child);
                base.SaveChanges(child);
                Relocate(child);
            }
        }

        private void SetLeaf(long id)
        {
            if (id <= 0) return;
            T parent = GetEntity(id);
            if (parent == null) return;
            bool leaf = GetEntityListCount(new Criteria().SetFilter(Filter.Equal("PID", id))) == 0;
            if (parent.IsLeaf != leaf)
            {
                parent.IsLeaf = leaf;
                base.SaveChanges(parent);
            }
        }
    }
}
