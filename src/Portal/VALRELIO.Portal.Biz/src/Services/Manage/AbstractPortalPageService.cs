/*
 * Defines the abstract base for the portal page service: the three IPortalPageService members are
 * implemented explicitly and each forwards unchanged to a protected abstract method, so a subclass
 * supplies all behaviour while BaseEntityService<long, PortalPage> supplies entity storage.
 */
using System;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service.Tree;

namespace VALRELIO.Portal.Services
{
	[VALRELIO.Runtime.Core.Loaders.Generated]
	[VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
	public abstract class AbstractPortalPageService : BaseEntityService<long, VALRELIO.Portal.Entities.PortalPage>, IPortalPageService
	{
		protected const string METADATA_NAME = "VALRELIO.Portal.PortalPage";

		protected AbstractPortalPageService(string entityName) : base(entityName)
		{
		}

		/// <summary>
		/// Entity keys are long in the base type, but this lookup takes its two keys as decimal and
		/// passes them on without conversion.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		VALRELIO.Portal.Entities.PortalPage IPortalPageService.GetPortPage(decimal MenuItemID, decimal FrameID) 
		{
			return GetPortPage(MenuItemID, FrameID);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract VALRELIO.Portal.Entities.PortalPage GetPortPage(decimal MenuItemID, decimal FrameID);
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		void IPortalPageService.GenerateColumns(VALRELIO.Portal.Entities.Layout layout) 
		{
			GenerateColumns(layout);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract void GenerateColumns(VALRELIO.Portal.Entities.Layout layout);
		
		/// <summary>
		/// Returns an array rather than a single page, so one source page may yield several copies;
		/// how many is up to the override.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		VALRELIO.Portal.Entities.PortalPage[] IPortalPageService.ClonePortalPage(VALRELIO.Portal.Entities.PortalPage sourcepage) 
		{
			return ClonePortalPage(sourcepage);
		}
		
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected abstract VALRELIO.Portal.Entities.PortalPage[] ClonePortalPage(VALRELIO.Portal.Entities.PortalPage sourcepage);		
		
	}
}
