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
	[Business("VALRELIO.Portal.WidgetInstance", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IWidgetInstanceService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.WidgetInstance>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.WidgetInstance>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.WidgetInstance>
    {
		
				/// <summary>
				/// 获取小部件实例名称
				/// </summary>
				/// <returns>
				/// 小部件实例名称
				/// </returns>
				/// GeneratedID:b98449b8-bba6-4104-a390-ea28427edd72
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        String GetWidgetInstanceName(long instanceId);

		
				/// <summary>
				/// 根据位置列获取小部件实例对象
				/// </summary>
				/// <returns>
				/// 小部件实例对象集合
				/// </returns>
				/// GeneratedID:f4232ffd-e0dc-43a3-8b1b-b404bb7e14f5
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.WidgetInstance[] GetWidgetInstancesByColumnID(long ColumnID);

		
				/// <summary>
				/// 增加小部件实例对象集合
				/// </summary>
				/// GeneratedID:432f138a-cf84-4a22-b596-29ef7fc71ddb
				[Transaction(TransactionType.Required)]
				[GeneratedAttribute]
        void InsertList(VALRELIO.Portal.Entities.WidgetInstance[] lstwinstance);
		
				/// <summary>
				/// 修改小部件实例对象集合
				/// </summary>
				/// GeneratedID:49e4ea8a-a1c1-4337-911c-eeb25c673048
				[Transaction(TransactionType.Required)]
				[GeneratedAttribute]
        void UpdateList(VALRELIO.Portal.Entities.WidgetInstance[] lstwinstance);

		
				/// <summary>
				/// 当前操作描述
				/// </summary>
				/// GeneratedID:b877ee3b-f980-4a96-bc0a-fa8ee10b2f7b
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        string OperationInfo();

		
				/// <summary>
				/// 根据过滤条件删除实例数据
				/// </summary>
				/// GeneratedID:87866A17-3AEE-42E1-ADA1-3466730CD2E9
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        int DeleteWidgetInstanceByFilter(Filter filter);

		

    }
}
