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
	[Business("VALRELIO.Portal.PortalPage", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IPortalPageService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.PortalPage>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.PortalPage>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.PortalPage>
    {
		
				/// <summary>
				/// 获取菜单指定的框架页,如果该框架页对应的对象不是默认框架页,则继续查找默认框架页,再查找通用框架页
				/// </summary>
				/// GeneratedID:d461bb3d-c2ea-40d1-8ff6-7c87d8499493
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.PortalPage GetPortPage(decimal MenuItemID, decimal FrameID);

		
				/// <summary>
				/// 根据指定的布局对象为当前框架页创建布局列
				/// </summary>
				/// GeneratedID:240f0c50-a0ca-4e91-b136-0d7f0c685a4b
				[Transaction(TransactionType.Required)]
				[GeneratedAttribute]
        void GenerateColumns(VALRELIO.Portal.Entities.Layout layout);
		
				/// <summary>
				/// 克隆菜单门户
				/// </summary>
				/// GeneratedID:a3a59235-f737-4fab-a36e-4e219d838830
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.PortalPage[] ClonePortalPage(VALRELIO.Portal.Entities.PortalPage sourcepage);

		

    }
}
