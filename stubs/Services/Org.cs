// Stand-in for VALRELIO.Org, the organisation service: users and a department tree kept in its own tables (seeded with a small company).
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Enums;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Org.Entities
{
    [Serializable]
    public class User : BaseEntity
    {
        public User() : base("VALRELIO.Org.User") { }

        public LongKey EntityKey { get { return new LongKey(TypeName) { Value = UserId }; } }
        public long UserId { get { return this.GetLong("UserId"); } set { this.SetLong("UserId", value); } }
        public string Code { get { return this.GetString("Code"); } set { this.SetString("Code", value); } }
        public string Name { get { return this.GetString("Name"); } set { this.SetString("Name", value); } }
        public Dept Dept { get { return (Dept)this.GetEntity("Dept"); } set { this.SetEntity("Dept", value); } }
    }

    [Serializable]
    public class Dept : BaseEntity
    {
        public Dept() : base("VALRELIO.Org.Dept") { }

        public LongKey EntityKey { get { return new LongKey(TypeName) { Value = DeptId }; } }
        public long DeptId { get { return this.GetLong("DeptId"); } set { this.SetLong("DeptId", value); } }
        public long ParentId { get { return this.GetLong("ParentId"); } set { this.SetLong("ParentId", value); } }
        public string Code { get { return this.GetString("Code"); } set { this.SetString("Code", value); } }
        public string Name { get { return this.GetString("Name"); } set { this.SetString("Name", value); } }
        public string FullDeptId { get { return this.GetString("FullDeptId"); } set { this.SetString("FullDeptId", value); } }
        public string FullDeptName { get { return this.GetString("FullDeptName"); } set { this.SetString("FullDeptName", value); } }
        public bool IsLeaf { get { return this.GetBoolean("IsLeaf"); } set { this.SetBoolean("IsLeaf", value); } }
        public DeptNodeType NodeType { get { return (DeptNodeType)this.Get("NodeType"); } set { this.Set("NodeType", value); } }
        public int NodeLevel { get { return this.GetInteger("NodeLevel"); } set { this.SetInteger("NodeLevel", value); } }
    }

    [Serializable]
    public class DeptNodeType : VALRELIOEnum
    {
        public const string METADATA_NAME = "VALRELIO.Org.DeptNodeType";
        public static readonly DeptNodeType Company = new DeptNodeType("Company", "Company");
        public static readonly DeptNodeType Department = new DeptNodeType("Department", "Dept");

        private DeptNodeType(string name, string value) : base(METADATA_NAME, name, value, false) { }
    }

    /// <summary>A department as a query of its ancestors answers it.</summary>
    public class DeptQuery
    {
        public long DeptId { get; set; }
        public string Name { get; set; }
        public int NodeLevel { get; set; }
    }
}

namespace VALRELIO.Org.Services
{
    public interface IUserService : IBaseEntityService<long, User> { }

    public interface IDeptService : IBaseEntityService<long, Dept>
    {
        Dept[] GetChildDepts(long parentId, bool ordered, bool includeDisabled, bool includeSelf);
        Dept[] GetRootDepts(string code, string name);
        DeptQuery[] GetAllParentDepts(long deptId);
        Dept GetDeptByDeptId(long deptId);
        Dept[] GetDeptsByStr(string key, bool includeDisabled, string rootCode);
    }

    internal class UserService : BaseEntityService<long, User>, IUserService
    {
        private UserService() : base("VALRELIO.Org.User") { }
    }

    internal class DeptService : BaseEntityService<long, Dept>, IDeptService
    {
        private DeptService() : base("VALRELIO.Org.Dept") { }

        /// <summary>The direct children of the department, by DeptId; the stand-in's departments are all enabled, and the department itself is never among them.</summary>
        public Dept[] GetChildDepts(long parentId, bool ordered, bool includeDisabled, bool includeSelf)
        {
            return GetEntityList(new Criteria().SetFilter(Filter.Equal("ParentId", parentId)).AddSortsAsc("DeptId")).ToArray();
        }

        public Dept[] GetRootDepts(string code, string name)
        {
            return GetEntityList(new Criteria().SetFilter(Filter.Equal("ParentId", 0)).AddSortsAsc("DeptId")).ToArray();
        }

        /// <summary>The ancestors of the department, without itself.</summary>
        public DeptQuery[] GetAllParentDepts(long deptId)
        {
            List<DeptQuery> list = new List<DeptQuery>();
            Dept dept = GetEntity(deptId);
            while (dept != null && dept.ParentId > 0)
            {
                dept = GetEntity(dept.ParentId);
                if (dept != null) list.Add(new DeptQuery { DeptId = dept.DeptId, Name = dept.Name, NodeLevel = dept.NodeLevel });
            }
            return list.ToArray();
        }

        public Dept GetDeptByDeptId(long deptId)
        {
            return GetEntity(deptId);
        }

        public Dept[] GetDeptsByStr(string key, bool includeDisabled, string rootCode)
        {
            return GetEntityList(new Criteria().SetFilter(Filter.Like("Name", "%" + key + "%")).AddSortsAsc("DeptId")).ToArray();
        }
    }
}
