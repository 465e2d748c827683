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
	[Business("VALRELIO.Portal.LayoutColumn", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface ILayoutColumnService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.LayoutColumn>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.LayoutColumn>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.LayoutColumn>
    {
		
				/// <summary>
				/// 根据布局获取布局列
				/// </summary>
				/// <returns>
				/// 布局列对象集合
				/// </returns>
				/// GeneratedID:69f303b1-6f3d-42aa-8988-cba6eb8b4a3e
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.LayoutColumn[] GetlayoutColumnByLayout(decimal layoutid);

		

				/// <summary>
				/// 根据布局Id删除关联的布局列
				/// </summary>
				/// GeneratedID:c440e86d-4bc1-4c74-9312-bb65ed0c7adb
				[Transaction(TransactionType.Required)]
				[GeneratedAttribute]
        bool RemoveByLayoutId(long layoutId);
		
				/// <summary>
				/// 根据过滤条件删除布局列关联的小部件数据
				/// </summary>
				/// GeneratedID:7e82bc0d-8809-4aa4-88fe-5061cc3fa9fc
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        int DeleteColumnByFilter(Filter filter);

		

    }
}
