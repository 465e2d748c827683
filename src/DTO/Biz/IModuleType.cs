using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// 页面类型服务接口
	/// </summary>
	[Business("VALRELIO.Portal.ModuleType", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IModuleTypeService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.ModuleType>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.ModuleType>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.ModuleType>
    {
    }
}
