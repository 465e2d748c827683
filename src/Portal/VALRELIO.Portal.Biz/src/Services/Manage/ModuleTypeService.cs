/*
 * Concrete module type service registered for the ModuleType entity; it adds no behaviour, and its
 * two constructors only pass METADATA_NAME or a given entity name to AbstractModuleTypeService.
 */
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Core.DataAdapter;
using VALRELIO.Runtime.Core.DataSource;
using VALRELIO.Runtime.Biz;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service.Tree;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// 页面类型业务功能类
	/// </summary>
	[VALRELIO.Runtime.Core.Loaders.Business("VALRELIO.Portal.ModuleType" , VALRELIO.Runtime.Core.Loaders.MetadataRuntimeType.Biz)]
	public class ModuleTypeService : AbstractModuleTypeService
	{
		protected ModuleTypeService() : base(METADATA_NAME)
		{
		}

		protected ModuleTypeService(string entityName) : base(entityName)
		{
		}
	}
}
