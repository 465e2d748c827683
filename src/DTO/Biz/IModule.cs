using System;
using System.Collections;
using System.Collections.Generic;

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
	[Business("VALRELIO.Portal.Module", MetadataRuntimeType.BizStructure)]
	[Version("1.0.0.0")]
	[GeneratedAttribute]
	public interface IModuleService: VALRELIO.Runtime.Biz.Service.IBaseEntityService<Int64, VALRELIO.Portal.Entities.Module>,VALRELIO.Runtime.Biz.Service.IQueryService<Int64, VALRELIO.Portal.Entities.Module>,VALRELIO.Runtime.Biz.Service.IGTPEntityService<Int64, VALRELIO.Portal.Entities.Module>
    {
		
				/// <summary>
				/// 根据模块Id获取业务模块对象
				/// </summary>
				/// GeneratedID:1b378467-feb8-448f-9e6a-88703f39aaa3
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Module GetModule(long moduleId);

		
				/// <summary>
				/// 增加业务模块
				/// </summary>
				/// GeneratedID:b619fcee-49ba-448b-b20a-d3da317bb5be
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        long AddModule(VALRELIO.Portal.Entities.Module module);

		
				/// <summary>
				/// 禁用业务模块
				/// </summary>
				/// GeneratedID:29df8a00-f182-426b-9f0b-d56961b6cc30
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        void JunkModule(long moduleId);

		
				/// <summary>
				/// 删除业务模块
				/// </summary>
				/// GeneratedID:7ee5a3ce-9e3a-4e07-85e8-b2de0a986997
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        int DeleteModule(long moduleId);
		
				/// <summary>
				/// 保存业务模块
				/// </summary>
				/// GeneratedID:e46497d5-66b6-41aa-900d-9a3c338cec59
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        void SaveModule(VALRELIO.Portal.Entities.Module module);
		
				/// <summary>
				/// 将模块移动到指定目录
				/// </summary>
				/// GeneratedID:afcd580b-b52a-4a90-af0a-a69d80b36592
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        bool MoveModule(long moduleId, long categoryId);

		
				/// <summary>
				/// 根据CODE获取业务模块对象
				/// </summary>
				/// GeneratedID:1461d834-df50-4ab1-8973-817b08166a2f
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        VALRELIO.Portal.Entities.Module GetModuleByCode(string moduleCode);
		
				/// <summary>
				/// 根据CODE删除业务模块
				/// </summary>
				/// GeneratedID:d54fa6ba-dab8-46ce-9c44-95b4fcc893db
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        int DeleteModuleByCode(string moduleCode);

		
				/// <summary>
				/// 指定是否注册模块
				/// </summary>
				/// GeneratedID:6dd247e9-f720-4f49-abb8-e8652f692d22
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        bool RegistModule(string bizFullCode, string moduleCode, string moduleName, string url, string description, bool IsSyncMenu);

		
				/// <summary>
				/// 判断当前模块是否已经存在
				/// </summary>
				/// GeneratedID:e7b1843e-539d-4f7d-80a9-d4b664dce0aa
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        bool IsExistMoudle(string moduleCode);
		
				/// <summary>
				/// 改变模块的状态
				/// </summary>
				/// GeneratedID:62f8b204-2bf8-4cd1-9d10-b14e134a15da
				[Transaction(TransactionType.Supports)]
					[GeneratedAttribute]
        int ChangeModuleStatus(string moduleCode, bool IsUsed);

		
				/// <summary>
				/// 加载导航树
				/// </summary>
				/// GeneratedID:d6f9bbd8-b664-4d94-bb9e-9bed476e9339
				[Transaction(TransactionType.Required)]
					[GeneratedAttribute]
        IList<ModuleService.ModuleTreeData> QueryNodeByFilter(long pId, string fullCode, int queryLevel);

		

    }
}
