/*
 * Defines the abstract base for the module service: every IModuleService member is implemented
 * explicitly and forwards its arguments and result unchanged to a protected abstract method with
 * the same signature, which a subclass must override. A call made through the interface therefore
 * lands in the subclass override with no added checks or conversion. Storage of the Module entity
 * by long key comes from BaseEntityService, whose constructor receives the entity name.
 */
using System; 
using System.Collections.Generic; 
using System.Reflection; 
using System.Collections; 
using VALRELIO.Runtime.DataObject; 
using VALRELIO.Runtime.DataObject.Entity; 
using VALRELIO.Runtime.Biz; 
using VALRELIO.Runtime.Biz.Service; 
using VALRELIO.Portal.Entities; 
using VALRELIO.Runtime.Biz.Service.Tree; 
using VALRELIO.Runtime.Biz.Query; 

namespace VALRELIO.Portal.Services
{

	/// <summary>
	/// Because the interface members are explicit, code holding a class reference cannot call
	/// GetModule and the rest directly; it must cast to IModuleService or be a subclass.
	/// </summary>
	[VALRELIO.Runtime.Core.Loaders.Generated]
	[VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
	public abstract class AbstractModuleService : BaseEntityService<long, VALRELIO.Portal.Entities.Module>, IModuleService
	{
		/// <summary>
		/// Entity name for Module; ModuleService's parameterless constructor passes this to the
		/// constructor below.
		/// </summary>
		protected const string METADATA_NAME = "VALRELIO.Portal.Module";

		protected AbstractModuleService(string entityName) : base(entityName)
		{
		}

		[VALRELIO.Runtime.Core.Loaders.Generated]
		VALRELIO.Portal.Entities.Module IModuleService.GetModule(long moduleId) 
		{
			return GetModule(moduleId);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract VALRELIO.Portal.Entities.Module GetModule(long moduleId);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		long IModuleService.AddModule(VALRELIO.Portal.Entities.Module module) 
		{
			return AddModule(module);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract long AddModule(VALRELIO.Portal.Entities.Module module);
		
		/// <summary>
		/// JunkModule has no return value, unlike DeleteModule; in ModuleService it marks the row
		/// deleted instead of removing it.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		void IModuleService.JunkModule(long moduleId) 
		{
			JunkModule(moduleId);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract void JunkModule(long moduleId);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		int IModuleService.DeleteModule(long moduleId) 
		{
			return DeleteModule(moduleId);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract int DeleteModule(long moduleId);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		void IModuleService.SaveModule(VALRELIO.Portal.Entities.Module module) 
		{
			SaveModule(module);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract void SaveModule(VALRELIO.Portal.Entities.Module module);
		
		/// <summary>
		/// MoveModule returns a bool chosen by the override; ModuleService returns true once its
		/// save call returns.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		bool IModuleService.MoveModule(long moduleId, long categoryId) 
		{
			return MoveModule(moduleId, categoryId);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract bool MoveModule(long moduleId, long categoryId);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		VALRELIO.Portal.Entities.Module IModuleService.GetModuleByCode(string moduleCode) 
		{
			return GetModuleByCode(moduleCode);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract VALRELIO.Portal.Entities.Module GetModuleByCode(string moduleCode);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		int IModuleService.DeleteModuleByCode(string moduleCode) 
		{
			return DeleteModuleByCode(moduleCode);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract int DeleteModuleByCode(string moduleCode);
		
		/// <summary>
		/// IsSyncMenu is passed through untouched; in ModuleService it only matters when the module
		/// code is new.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		bool IModuleService.RegistModule(string bizFullCode, string moduleCode, string moduleName, string url, string description, bool IsSyncMenu) 
		{
			return RegistModule(bizFullCode, moduleCode, moduleName, url, description, IsSyncMenu);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract bool RegistModule(string bizFullCode, string moduleCode, string moduleName, string url, string description, bool IsSyncMenu);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		bool IModuleService.IsExistMoudle(string moduleCode) 
		{
			return IsExistMoudle(moduleCode);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract bool IsExistMoudle(string moduleCode);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		int IModuleService.ChangeModuleStatus(string moduleCode, bool IsUsed) 
		{
			return ChangeModuleStatus(moduleCode, IsUsed);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract int ChangeModuleStatus(string moduleCode, bool IsUsed);
		
		/// <summary>
		/// The result element type is nested in the concrete ModuleService, so this base class
		/// relies on that subclass for its own contract.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		IList<VALRELIO.Portal.Services.ModuleService.ModuleTreeData> IModuleService.QueryNodeByFilter(long pId, string fullCode, int queryLevel) 
		{
			return QueryNodeByFilter(pId, fullCode, queryLevel);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract IList<VALRELIO.Portal.Services.ModuleService.ModuleTreeData> QueryNodeByFilter(long pId, string fullCode, int queryLevel);		
		
	}
}
