using System;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.CommonService;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Category;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Query;
using VALRELIO.Portal.Biz.SPParam;

using VALRELIO.Portal.Entities;



namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Portal内置对象接口
		/// GeneratedID:8fa9a79a-fcc3-4f1d-8102-2b7e052264d0
    /// IGTPEntityService
	/// for business object local service interface definition
	/// </summary>
	[Business("VALRELIO.Portal.WidgetCatalog", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IWidgetCatalogService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.WidgetCatalog>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.WidgetCatalog>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.WidgetCatalog>
    {
		
				/// <summary>
				/// 根据指定的条件获取小部件类型对象集合
				/// </summary>
				/// <returns>
				/// 小部件类型对象集合
				/// </returns>
				/// GeneratedID:97952afd-f1b9-4cca-9e89-01a0ca3c1453
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.WidgetCatalog[] GetWidgetCatalogs(Criteria criteria);

		
				/// <summary>
				/// 根据主键条件获取指定的小部件对象
				/// </summary>
				/// <returns>
				/// 小部件类型对象
				/// </returns>
				/// GeneratedID:b6ef12f6-f368-4109-9640-f9a00a0ce34e
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.WidgetCatalog GetWidgetCatalog(KeyCriteria<long> keycriteria);

		
				/// <summary>
				/// 增加小部件类型
				/// </summary>
				/// <returns>
				/// 小部件类型Id
				/// </returns>
				/// GeneratedID:425c2c70-b163-4e01-9471-defadb7b9bb9
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        long InsertWidgetCatalog(VALRELIO.Portal.Entities.WidgetCatalog oWidgetCatalog);
		
				/// <summary>
				/// 修改小部件类型
				/// </summary>
				/// GeneratedID:299bc2e3-bc3d-4a92-99fa-69de9fc8dffd
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        void EditWidgetCatalog(VALRELIO.Portal.Entities.WidgetCatalog oWidgetCatalog);
		
				/// <summary>
				/// 删除小部件类型
				/// </summary>
				/// GeneratedID:98e9d52a-e2b7-4fe4-85c3-51c91daa0c02
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void RemoveWidgetCatalog(long catalogId);

		

    }
}
