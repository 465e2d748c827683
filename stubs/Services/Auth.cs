// Stand-in for VALRELIO.Auth, the permission service: grants of business objects to org units, and granted auth items in a table of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Auth.Biz.Entities
{
    /// <summary>A grant of a business object (TargetID) to an org unit: OrgUnitType 1 post, 2 role, 3 user, 4 workgroup, 5 department.</summary>
    [Serializable]
    public class BizObjPermission : BaseEntity
    {
        public BizObjPermission(string typeName) : base(typeName) { }
        protected BizObjPermission(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string OrgUnitCode { get { return this.GetString("OrgUnitCode"); } set { this.SetString("OrgUnitCode", value); } }
        public long OrgUnitID { get { return this.GetLong("OrgUnitID"); } set { this.SetLong("OrgUnitID", value); } }
        public int OrgUnitType { get { return this.GetInteger("OrgUnitType"); } set { this.SetInteger("OrgUnitType", value); } }
        public long TargetID { get { return this.GetLong("TargetID"); } set { this.SetLong("TargetID", value); } }
    }

    /// <summary>An auth item (form.item) granted to a user, for one object or (ObjectId 0) for all.</summary>
    [Serializable]
    public class AuthItemGrant : BaseEntity
    {
        public AuthItemGrant() : base("VALRELIO.Auth.AuthItemGrant") { }

        public LongKey EntityKey { get { return new LongKey(TypeName) { Value = ID }; } }
        public long ID { get { return this.GetLong("ID"); } set { this.SetLong("ID", value); } }
        public long UserId { get { return this.GetLong("UserId"); } set { this.SetLong("UserId", value); } }
        public string ItemCode { get { return this.GetString("ItemCode"); } set { this.SetString("ItemCode", value); } }
        public long ObjectId { get { return this.GetLong("ObjectId"); } set { this.SetLong("ObjectId", value); } }
    }
}

namespace VALRELIO.Auth.Biz.Services
{
    using VALRELIO.Auth.Biz.Entities;

    public class BizObjPermissionService<TKey, T> : BaseEntityService<TKey, T> where T : BizObjPermission
    {
        protected BizObjPermissionService(string entityName) : base(entityName) { }

        /// <summary>Inserts the grants that are not there yet.</summary>
        public void RegPermissions(T[] permissions)
        {
            foreach (T p in permissions)
            {
                Filter same = Filter.Equal("OrgUnitType", p.OrgUnitType) & Filter.Equal("OrgUnitID", p.OrgUnitID) & Filter.Equal("TargetID", p.TargetID);
                if (GetEntityListCount(new Criteria().SetFilter(same)) == 0) InsertEntity(p);
            }
        }

        public void ClearPermissions(string[] targetIds)
        {
            Database.Delete(Meta, Filter.In("TargetID", targetIds));
        }

        /// <summary>Keeps the objects of that entity granted to the signed-in user or the user's department.</summary>
        public Filter GetPermissionFilter(string entityName)
        {
            string userId = VALRELIO.Services.Identification.SessionContext.Current.UserID;
            User user = string.IsNullOrEmpty(userId) ? null : (User)Database.Load(typeof(User), Convert.ToInt64(userId), false);
            Filter grantee = Filter.Equal("OrgUnitType", 3) & Filter.Equal("OrgUnitID", user == null ? -1 : user.UserId);
            if (user != null && user.Dept != null) grantee |= Filter.Equal("OrgUnitType", 5) & Filter.Equal("OrgUnitID", user.Dept.DeptId);
            List<long> ids = GetEntityList(new Criteria().SetFilter(grantee)).Select(p => p.TargetID).Distinct().ToList();
            return Filter.In(EntityMeta.Of(entityName).Key.Name, ids);
        }
    }
}

namespace VALRELIO.Auth.Service
{
    using VALRELIO.Auth.Biz.Entities;

    public class AuthOptService
    {
        public bool GetUserOptPermission(string userId, string itemCode)
        {
            return Granted(Convert.ToInt64(userId), itemCode, 0);
        }

        internal static bool Granted(long userId, string itemCode, long objectId)
        {
            Filter f = Filter.Equal("UserId", userId) & Filter.Equal("ItemCode", itemCode);
            if (objectId != 0) f &= Filter.Equal("ObjectId", 0) | Filter.Equal("ObjectId", objectId);
            return Database.Count(EntityMeta.Of(typeof(AuthItemGrant)), new Criteria().SetFilter(f)) > 0;
        }
    }
}
