// Stand-in for VALRELIO.Services.Common: the module catalogue tree (table T_MODULE_TREE, seeded with a small catalogue),
// item permissions, and the tree client of a remote platform's web service (answered from this machine's catalogue).
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Persistence;
using VALRELIO.Services.Common.Entities;

namespace VALRELIO.Services.Common.Entities
{
    [Serializable]
    public class ModuleTree : BaseTree
    {
        public ModuleTree() : base("VALRELIO.Services.Common.ModuleTree") { }

        public LongKey EntityKey { get { return new LongKey(TypeName) { Value = ID }; } }
        public bool IsBizComponent { get { return this.GetBoolean("IsBizComponent"); } set { this.SetBoolean("IsBizComponent", value); } }
    }
}

namespace VALRELIO.Services.Common.Services
{
    public interface IModuleTreeService : IBaseEntityService<long, ModuleTree>, ITreeService<ModuleTree> { }

    internal class ModuleTreeService : TreeService<ModuleTree>, IModuleTreeService
    {
        private ModuleTreeService() : base("VALRELIO.Services.Common.ModuleTree") { }
    }

    public interface IPermissionService
    {
        bool AuthItemDemandById(string bizFormCode, string authItemCode, long id);
    }

    /// <summary>Answers from the granted auth items of the signed-in user (ObjectId 0 grants every object).</summary>
    internal class PermissionService : IPermissionService
    {
        public bool AuthItemDemandById(string bizFormCode, string authItemCode, long id)
        {
            string user = Identification.SessionContext.Current.UserID;
            if (string.IsNullOrEmpty(user)) return false;
            return Auth.Service.AuthOptService.Granted(Convert.ToInt64(user), bizFormCode + "." + authItemCode, id);
        }
    }
}

namespace VALRELIO.Services.Common.TreeClient.VALRELIOWs
{
    /// <summary>A node of a platform's module tree as its web service answers it.</summary>
    public class ModelTree
    {
        public long Id { get; set; }
        public long PId { get; set; }
        public string Code { get; set; }
        public string FullCode { get; set; }
        public string Name { get; set; }
        public bool IsLeaf { get; set; }
        public bool IsSystem { get; set; }
        public bool IsBizComponent { get; set; }
        public int Level { get; set; }
        public int OrderNo { get; set; }
    }
}

namespace VALRELIO.Services.Common.TreeClient
{
    using VALRELIO.Services.Common.TreeClient.VALRELIOWs;
    using VALRELIO.Services.TrustManagement.Services;

    /// <summary>Plain stand-in for the remote platform's tree web service: every platform lives on this machine,
    /// so a known platform address answers this machine's module catalogue; an unknown one answers nothing.</summary>
    public class TreeClient
    {
        public ModelTree[] QueryAllNodes(string platformUrl, string treeType)
        {
            if (string.IsNullOrEmpty(platformUrl) || !PlatformFactory.Select(null).Any(p => p.PlatformUrl == platformUrl)) return new ModelTree[0];
            return Database.Select(EntityMeta.Of(typeof(ModuleTree)), null, -1, 0).Cast<ModuleTree>().Select(t => new ModelTree
            {
                Id = t.ID, PId = t.PID, Code = t.Code, FullCode = t.FullCode, Name = t.Name, IsLeaf = t.IsLeaf,
                IsBizComponent = t.IsBizComponent, Level = t.Level, OrderNo = t.OrderNo
            }).ToArray();
        }
    }
}
