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
	[Business("VALRELIO.Portal.Layout", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface ILayoutService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.Layout>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.Layout>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.Layout>
    {
		
				/// <summary>
				/// 获取指定类型所有同步的布局
				/// </summary>
				/// <returns>
				/// 布局集合
				/// </returns>
				/// GeneratedID:60c65604-e762-46f6-8fc0-f8ab146b8951
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Layout[] GetAllLayout(Criteria criteria);

		
				/// <summary>
				/// 获取类型下指定人使用的布局
				/// </summary>
				/// <returns>
				/// 布局
				/// </returns>
				/// GeneratedID:60bcad3a-ec01-4ad9-b88e-f698d0fe9b77
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Layout[] GetLayout(Criteria criteria);

		
				/// <summary>
				/// 获取指定类型下当前使用的布局
				/// </summary>
				/// GeneratedID:9cf771fb-3b9f-4d39-9dc3-09e9710d17c8
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Layout[] GetIsUserLayouts(Criteria criteria);

		

				/// <summary>
				///  获取上移或下移的布局
				/// </summary>
				/// <returns>
				/// 布局集合
				/// </returns>
				/// GeneratedID:ac928927-0f3b-4e21-a1bd-8ce881bedd43
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Layout GetSortLayout(KeyCriteria<long> keycriteria);

		
				/// <summary>
				/// 填加布局
				/// </summary>
				/// <returns>
				/// 增加布局Id
				/// </returns>
				/// GeneratedID:3923b0ac-e33d-4abc-800f-4e756d13c687
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        long InsertLayout(VALRELIO.Portal.Entities.Layout info);
		
				/// <summary>
				/// 修改布局
				/// </summary>
				/// GeneratedID:a0989375-6b62-4b49-91c6-5d22a70a8919
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        void EditLayout(VALRELIO.Portal.Entities.Layout info);

		
				/// <summary>
				/// 删除布局
				/// </summary>
				/// GeneratedID:357fa98a-e719-4cc3-9133-07e24d95c38b
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void RemoveLayout(VALRELIO.Portal.Entities.Layout layout);
		
				/// <summary>
				/// 布局上移、下移、禁用、启用
				/// </summary>
				/// GeneratedID:3c66cdd2-1e21-4902-91b1-cf99262459f1
				[Transaction(TransactionType.Supports)]
				[GeneratedAttribute]
        void LayoutOperate(long layoutId, string OperateType);

		

    }
}
