using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// 页面权限服务接口
	/// </summary>
	[Business("VALRELIO.Portal.ModuleAuthPermission", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IModuleAuthPermissionService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.ModuleAuthPermission>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.ModuleAuthPermission>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.ModuleAuthPermission>
    {
				/// <summary>
				/// 登记页面授权（已有的授权不重复登记）
				/// </summary>
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void RegPermissions(VALRELIO.Portal.Entities.ModuleAuthPermission[] permissions);
				/// <summary>
				/// 清除页面的授权
				/// </summary>
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void ClearPermissions(string[] targetIds);
				/// <summary>
				/// 当前用户有权限的对象过滤条件
				/// </summary>
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        Filter GetPermissionFilter(string entityName);
    }
}
