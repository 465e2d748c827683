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
	[Business("VALRELIO.Portal.TWidget", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface ITWidgetService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.TWidget>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.TWidget>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.TWidget>
    {
		
				/// <summary>
				/// 增加小部件
				/// </summary>
				/// <returns>
				/// 小部件Id
				/// </returns>
				/// GeneratedID:8eefc40d-bdbf-45b2-be5b-e4be68bd9b17
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        long AddTWidget(VALRELIO.Portal.Entities.TWidget tWidget);
		
				/// <summary>
				/// 修改小部件
				/// </summary>
				/// <returns>
				/// 小部件Id
				/// </returns>
				/// GeneratedID:0e070587-de07-4c74-a985-c25396e8c011
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        long EditTWidget(VALRELIO.Portal.Entities.TWidget tWidget);

		
				/// <summary>
				/// 删除小部件
				/// </summary>
				/// GeneratedID:6daeca3f-db1b-4f46-94e6-e578bf9f2601
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void DeleteTWidget(long tWidgetId);

		
				/// <summary>
				/// 设置小部件属性
				/// </summary>
				/// GeneratedID:d59c3101-5fa3-47b7-815e-02c06d515ea7
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void OperateTWidget(long tWidgetId, string operateType);

		
				/// <summary>
				/// 获取所有小部件
				/// </summary>
				/// GeneratedID:5e933e2e-2246-43c8-833d-d979ec0311b3
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.TWidget[] GetAllTWidget(Criteria criteria);

		
				/// <summary>
				/// 获取小部件拖拽树节点
				/// </summary>
				/// GeneratedID:1a008e82-4a2d-4bdb-ba1e-11c617878ce3
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.TWidget[] GetUseredTWidgets(Criteria criteria);

		
				/// <summary>
				/// 获取实例对象
				/// </summary>
				/// GeneratedID:ced1d7bb-9bf2-45f1-aafe-1f7bc436d4b1
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.TWidget GetTWidget(string Tcode);

		

    }
}
