/*
 * Provides the module authorization permission service, which adds no members of its own. All
 * behaviour comes from BizObjPermissionService keyed by long over ModuleAuthPermission, and the
 * concrete class is registered under the same metadata name its constructors pass.
 */
using System;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Entities;
using VALRELIO.Auth.Biz.Services;
using VALRELIO.Runtime.DataObject.Duplexs;

namespace VALRELIO.Portal.Services
{
    [Generated]
    [Version("1.0.0.0")]
    public abstract class AbstractModuleAuthPermissionService : BizObjPermissionService<long, ModuleAuthPermission>, IModuleAuthPermissionService
    {
        protected const string METADATA_NAME = "VALRELIO.Portal.ModuleAuthPermission";

        protected AbstractModuleAuthPermissionService(string entityName) : base(entityName)
        {
        }
    }

    [Business("VALRELIO.Portal.ModuleAuthPermission", MetadataRuntimeType.Service)]
    public class ModuleAuthPermissionService : AbstractModuleAuthPermissionService
    {
        /// <summary>
        /// Binds the service to its metadata name, while the other constructor lets a subclass
        /// supply its own.
        /// </summary>
        protected ModuleAuthPermissionService() : base("VALRELIO.Portal.ModuleAuthPermission")
        {
        }

        protected ModuleAuthPermissionService(string entityName) : base(entityName)
        {
        }
    }
}
