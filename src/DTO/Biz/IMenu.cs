using System;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.CommonService;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Category;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Query;
using VALRELIO.Portal.Biz.SPParam;

using VALRELIO.Runtime.WebUI;

using VALRELIO.Portal.Entities;



namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Portal内置对象接口
		/// GeneratedID:8fa9a79a-fcc3-4f1d-8102-2b7e052264d0
    /// IGTPEntityService
	/// for business object local service interface definition
	/// </summary>
	[Business("VALRELIO.Portal.Menu", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IMenuService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.Menu>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.Menu>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.Menu>
    {
		
				/// <summary>
				/// 获取所属用户的菜单
				/// </summary>
				/// GeneratedID:825c6f63-9bbb-4b2d-a5ee-b505b1facc55
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Menu[] LoadList(Criteria criteria);

		
				/// GeneratedID:392f2f51-b667-4e71-bf2c-af937613f413
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Menu Load(KeyCriteria<long> keyCriteria);

		
				/// GeneratedID:e3c250dd-8751-4174-bb3b-11726407125b
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        VALRELIO.Portal.Entities.Menu Modify(VALRELIO.Portal.Entities.Menu entity);
		
				/// GeneratedID:55ad3c39-f138-4028-8c76-9e36e90bb4be
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        bool Delete(VALRELIO.Portal.Entities.Menu entity);

		

    }
}
