using System;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.CommonService;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Category;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Query;
using VALRELIO.Portal.Biz.SPParam;

using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Org.Entities;

using VALRELIO.Portal.Entities;



namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Portal内置对象接口
		/// GeneratedID:8fa9a79a-fcc3-4f1d-8102-2b7e052264d0
    /// IGTPEntityService
	/// for business object local service interface definition
	/// </summary>
	[Business("VALRELIO.Portal.UserDefDefine", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IUserDefDefineService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.UserDefDefine>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.UserDefDefine>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.UserDefDefine>
    {
		
				/// GeneratedID:5661a177-cefd-430d-84ec-fa5ec2ce9a3d
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Biz.DTO.BaseDTO SetUserDefaultFrame(long frameId, long deptId);

		
				/// <summary>
				/// 获取用户自定义的门户
				/// </summary>
				/// GeneratedID:099c78b2-ef59-489d-8e67-833c02f0994c
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.UserDefDefine GetDefaultDFD(VALRELIO.Org.Entities.User usr);

		
				/// <summary>
				/// 保存用户自定义的全局布局
				/// </summary>
				/// GeneratedID:545b0c9e-0f0d-4ea0-9d93-abb2b094188d
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Biz.DTO.BaseDTO SetUserDefaultLayout(string layoutName);

		

    }
}
