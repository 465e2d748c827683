/*
 * Defines the abstract base for the organization frame configuration service: Load and Modify are
 * implemented explicitly and forward straight to protected abstract methods a subclass overrides,
 * while entity storage comes from BaseEntityService<long, OrgFrameConfig>.
 */
using System;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.Biz.Query;

namespace VALRELIO.Portal.Services
{
	[VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
	[VALRELIO.Runtime.Core.Loaders.Generated]
	public abstract class AbstractOrgFrameConfigService : BaseEntityService<long, VALRELIO.Portal.Entities.OrgFrameConfig>, IOrgFrameConfigService
	{
		protected const string METADATA_NAME = "VALRELIO.Portal.OrgFrameConfig";

		protected AbstractOrgFrameConfigService(string entityName) : base(entityName)
		{
		}

		[VALRELIO.Runtime.Core.Loaders.Generated]
		VALRELIO.Portal.Entities.OrgFrameConfig[] IOrgFrameConfigService.Load(long pId) 
		{
			return Load(pId);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract VALRELIO.Portal.Entities.OrgFrameConfig[] Load(long pId);
		
		/// <summary>
		/// Modify takes the whole array in one call; the override decides per element whether to
		/// insert or update.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		void IOrgFrameConfigService.Modify(VALRELIO.Portal.Entities.OrgFrameConfig[] entityArray) 
		{
			Modify(entityArray);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract void Modify(VALRELIO.Portal.Entities.OrgFrameConfig[] entityArray);		
		
	}
}
