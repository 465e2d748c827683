using System;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.CommonService;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Category;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Query;
using VALRELIO.Portal.Biz.SPParam;

using VALRELIO.Services.Common.TreeClient.Biz;
using VALRELIO.Services.Common.TreeClient.DTO;

using VALRELIO.Portal.Entities;



namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Portal内置对象接口
		/// GeneratedID:8fa9a79a-fcc3-4f1d-8102-2b7e052264d0
    /// IGTPEntityService
	/// for business object local service interface definition
	/// </summary>
	[Business("VALRELIO.Portal.MenuItem", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IMenuItemService: VALRELIO.Runtime.Biz.Service.Tree.ITreeService<MenuItem>, VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.MenuItem>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.MenuItem>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.MenuItem>
    {
		
				/// <summary>
				/// 根据业务模块删除系统菜单
				/// </summary>
				/// GeneratedID:c0e79d8d-e376-4eb5-9391-e753790cf32d
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void RemoveByModule(long ModuleID);

		

    }
}
