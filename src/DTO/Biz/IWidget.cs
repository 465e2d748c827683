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
	/// for business object local service interface definition
	/// </summary>
	[Business("VALRELIO.Portal.Widget", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IWidgetService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.Widget>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.Widget>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.Widget>
    {
		
				/// <summary>
				/// 根据指定的小部件类型获取小部件对象集合
				/// </summary>
				/// <returns>
				/// 小部件对象集合
				/// </returns>
				/// GeneratedID:c915296e-1487-4a80-ad27-5a7d1c27fa03
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Widget[] GetWidgetsByTypeId(long widtypeid);

		
				/// <summary>
				/// 根据指定的条件获取小部件对象集合(分页)
				/// </summary>
				/// <returns>
				/// 小部件对象集合
				/// </returns>
				/// GeneratedID:bcb7952e-af13-47e4-8aca-43c6a7935ea8
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        IPagedList<Widget> GetPageListWidgets(Criteria criteria, int PageIndex, int PageSize);

		
				/// <summary>
				/// 获取指定小部件目录下所有的小部件
				/// </summary>
				/// GeneratedID:48ae0d87-86e5-4403-8e23-95da00aaa18b
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Widget[] GetWidgetByCatalog(Criteria criteria);

		
				/// <summary>
				/// 获取小部件
				/// </summary>
				/// GeneratedID:753b038c-8b18-406c-8d15-9bd8bdfa929e
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Widget GetWidget(long WidgetID);

		
				/// <summary>
				/// 获取指定小部件目录下所有的小部件
				/// </summary>
				/// GeneratedID:9a269cc1-5991-4eb6-8b71-43228a1e7790
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Widget[] GetUsedWidgetByCatalog(Criteria criteria);
		
				/// <summary>
				/// 增加小部件对象
				/// </summary>
				/// <returns>
				/// 小部件Id
				/// </returns>
				/// GeneratedID:85143e27-de88-4a67-8845-08d43a177167
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        long InsertWidget(VALRELIO.Portal.Entities.Widget oWidget);
		
				/// <summary>
				/// 修改小部件对象
				/// </summary>
				/// GeneratedID:bb01e530-60aa-48e0-b423-c64a9a390ebb
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        void EditWidget(VALRELIO.Portal.Entities.Widget oWidget);

		
				/// <summary>
				/// 删除小部件对象
				/// </summary>
				/// GeneratedID:cf7b094b-6a51-4573-8174-4040b73b48bd
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void RemoveWidget(long widgetId);

		
				/// GeneratedID:c9c701d3-3eaa-4a34-b357-61a323f1e24b
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void WidgetOperate(long widgetId, string OperateType);

		

    }
}
