/*
 * Implements module management on the generated base: plain get, insert, save and delete go
 * straight to BaseEntityService, while lookups by code use a ModuleCode equality filter and take
 * the first row. RegistModule upserts a module by code under a category found by full code, and it
 * and DeleteModuleByCode keep the menu in step through MenuUIController.SynchronizeModulePage.
 * QueryNodeByFilter builds a flat list mixing category nodes with enabled modules under a chosen
 * parent.
 */
using System;  
using System.Collections.Generic;  
using System.Reflection;  
using System.Collections;  
using VALRELIO.Runtime.DataObject;  
using VALRELIO.Runtime.DataObject.Entity;  
using VALRELIO.Runtime.Core.DataAdapter;  
using VALRELIO.Runtime.Core.DataSource;  
using VALRELIO.Runtime.Biz;  
using VALRELIO.Runtime.Biz.Service;  
using VALRELIO.Portal.Entities;  
using VALRELIO.Runtime.Biz.Service.Tree;  
using VALRELIO.Runtime.EntityService;
using VALRELIO.Services.Common.Services;
using VALRELIO.Services.Common.Entities;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Core.Factories;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Portal.Biz.WebUI.Manage.MenuManage;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// 模块信息
	/// </summary>
	[VALRELIO.Runtime.Core.Loaders.Business("VALRELIO.Portal.Module" , VALRELIO.Runtime.Core.Loaders.MetadataRuntimeType.Biz)]
	public class ModuleService : AbstractModuleService
	{
		protected ModuleService() : base(METADATA_NAME)
		{
		}

		protected ModuleService(string entityName) : base(entityName)
		{
		}

		protected override VALRELIO.Portal.Entities.Module GetModule(long moduleId)
		{
			return base.GetEntity(moduleId);
		}

		protected override long AddModule(VALRELIO.Portal.Entities.Module module)
		{
			return base.InsertEntity(module);
		}

		protected override void SaveModule(VALRELIO.Portal.Entities.Module module)
		{
			base.SaveChanges(module);
		}

		/// <summary>
		/// Saves a fresh Module carrying only ModuleId and a category holding categoryId, so no
		/// current row is read first; the result is true whenever SaveChanges returns without
		/// throwing.
		/// </summary>
		protected override bool MoveModule(long moduleId, long categoryId)
		{
			VALRELIO.Portal.Entities.Module module = new VALRELIO.Portal.Entities.Module();
			module.ModuleId = moduleId;
			ModuleTree category = new ModuleTree();
			category.ID = categoryId;
			module.ModuleCategory = category;
			this.SaveChanges(module);
			return true;
		}

		protected override void JunkModule(long moduleId)
		{
			IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();

			//需要先删除菜单
			menuItemService.RemoveByModule(moduleId);

			// The module is reloaded after its menu items are removed, and Deleted plus DeleteDate
			// mark it instead of deleting the row.
			VALRELIO.Portal.Entities.Module module = this.GetEntity(moduleId);
			module.Deleted = true;
			module.DeleteDate = DateTime.Now;

			base.SaveChanges(module);
		}

		protected override VALRELIO.Portal.Entities.Module GetModuleByCode(string moduleCode)
		{
			// When several modules share the code, the first row GetEntityList returns wins; no
			// match gives null, which IsExistMoudle, ChangeModuleStatus, RegistModule and
			// DeleteModuleByCode all rely on.
			Criteria c = new Criteria();
			c.SetFilter(Filter.Equal("ModuleCode", moduleCode));
			IList<VALRELIO.Portal.Entities.Module> modList = base.GetEntityList(c);
			if (modList.Count > 0)
			{
				return modList[0];
			}
			else
			{
				return null;
			}
		}

		protected override int DeleteModule(long moduleId)
		{
			return base.DeleteEntity(moduleId);
		}

		protected override int DeleteModuleByCode(string moduleCode)
		{
			VALRELIO.Portal.Entities.Module mod = GetModuleByCode(moduleCode);
			if (mod != null)
			{
				// The menu is told about the deletion only when the module exists; the delete
				// below still runs by code either way and its int result is returned.
				ModulePageDTO page = new ModulePageDTO();
				page.ID = mod.ModuleId;
				page.Code = mod.ModuleCode;
				page.Name = mod.ModuleName;
				page.ModuleCategory = mod.ModuleCategory;
				page.BizFullCode = mod.BizFullcode;
				page.PageStatus = ModulePageStatusEnum.Delete;
				MenuUIController ctl = new MenuUIController();
				ctl.SynchronizeModulePage(page);
			}
			return EntityServiceUtils.DeleteEntity(this.DataSourceName, this.EntityName, Filter.Equal("ModuleCode", moduleCode).ToCondition());
		}


		protected override bool RegistModule(string bizFullCode, string moduleCode, string moduleName, string url, string description, bool IsSyncMenu)
		{
			VALRELIO.Portal.Entities.Module module = this.GetModuleByCode(moduleCode);
			IModuleTreeService moduleCategoryService = ServiceFactory.GetService<IModuleTreeService>();
			// The category must already exist: with no row whose FullCode equals bizFullCode this
			// throws before anything is saved, and with several the first is used.
			IList<ModuleTree> moduleCategoryList = moduleCategoryService.GetEntityList(new Criteria().SetFilter(Filter.Equal("FullCode", bizFullCode)));
			if (moduleCategoryList == null || moduleCategoryList.Count == 0)
			{
				throw new VALRELIOPortalBizException("没有找到[full=" + bizFullCode + "]的页面目录");
			}
			ModuleTree moduleCategory = moduleCategoryList[0];
			bool isNew = false;
			if (module == null)
			{
				// Only a new module gets IsCustom false, a creation time and a creator with UserId
				// 0; an existing one keeps its own values.
				module = new VALRELIO.Portal.Entities.Module();
				isNew = true;
				module.IsCustom = false;
				module.CreateDate = System.DateTime.Now;
				module.CreateUser = new User() { UserId = 0 };
			}
			if (url.ToLower().IndexOf("http://") > -1 || url.ToLower().IndexOf("https://") > -1)
			{
				module.ModuleType = new ModuleType() { ModuleTypeID = 2 };
			}
			else
			{
				module.ModuleType = new ModuleType() { ModuleTypeID = 1 };
			}
			module.BizFullcode = bizFullCode;
			module.ModuleCode = moduleCode;
			module.Deleted = false;
			module.Enabled = true;
			module.ModuleName = moduleName;
			module.LinkUrl = url;
			module.Description = description;
			module.ModuleCategory = moduleCategory;
			// page is completed and sent only for a new module with IsSyncMenu set, and then
			// success means a positive new id; an update saves without notifying the menu and
			// returns true.
			ModulePageDTO page = new ModulePageDTO();
			page.Code = module.ModuleCode;
			page.Name = module.ModuleName;
			MenuUIController ctl = new MenuUIController();
			if (isNew)
			{
				long newModuleId = this.AddModule(module);
				//添加页面
				if (IsSyncMenu)
				{
					page.ID = newModuleId;
					page.PageStatus = ModulePageStatusEnum.Add;
					page.BizFullCode = module.BizFullcode;
					ctl.SynchronizeModulePage(page);
				}

				return newModuleId > 0;
			}
			else
			{
				this.SaveChanges(module);
				return true;
			}
		}

		protected override bool IsExistMoudle(string moduleCode)
		{
			VALRELIO.Portal.Entities.Module module = this.GetModuleByCode(moduleCode);
			if (module != null)
			{
				return true;
			}
			return false;
		}

		protected override int ChangeModuleStatus(string moduleCode, bool IsUsed)
		{
			int rst = 0;
			VALRELIO.Portal.Entities.Module module = this.GetModuleByCode(moduleCode);
			if (module != null)
			{
				ModulePageDTO page = new ModulePageDTO();
				module.Enabled = IsUsed;
				// Only Enabled changes; the returned value is whatever SaveChanges reports, and a
				// missing code throws instead of returning 0.
				rst = this.SaveChanges(module);
			}
			else
			{
				throw new VALRELIOPortalBizException("对应的页面不存在！");
			}
			return rst;
		}


		/// <summary>
		/// 查询门户(节点树?)
		/// </summary>
		/// <param name="pId">父Id</param>
		/// <param name="fullCode">父Code</param>
		/// <param name="queryLevel">查询级数</param>
		protected override IList< ModuleService.ModuleTreeData> QueryNodeByFilter(long pId, string fullCode, int queryLevel)
		{
			IList< ModuleService.ModuleTreeData> list = new List< ModuleService.ModuleTreeData>();
			IModuleTreeService moduleCategoryService = ServiceFactory.GetService<IModuleTreeService>();
			// Category nodes come first, in the order the tree service returns them, with ModuleId
			// holding the category ID and IsPortalModule false.
			IList<ModuleTree> categoryList = moduleCategoryService.QueryNodeByFilter(fullCode, queryLevel, null);
			for (int i = 0; i < categoryList.Count; i++)
			{
				if (!categoryList[i].IsBizComponent)//只加载不是业务组件的目录节点
				{
					ModuleTreeData m = new ModuleTreeData();
					m.ModuleId = categoryList[i].ID;
					m.PID = categoryList[i].PID;
					m.Code = categoryList[i].Code;
					m.Name = categoryList[i].Name;
					m.FullCode = categoryList[i].FullCode;
					m.IsLeaf = categoryList[i].IsLeaf;
					m.Level = categoryList[i].Level;
					m.IsPortalModule = false;
					list.Add(m);
				}
			}
			// Modules are added only for a positive pId, so pId 0 yields categories alone. The raw
			// condition keeps modules whose category is pId or a direct child, e.g. pId 5 matches
			// categories with F_ID 5 or F_PID 5.
			if (pId > 0)
			{
				IQueryEntityService service = ServiceFactory.GetService(typeof(VALRELIO.Portal.Entities.QueryModule)) as IQueryEntityService;
				Filter filter = Filter.Equal("Enabled", true);
				filter &= Filter.Equal("Deleted", false);
				filter &= Filter.Raw("F_CATEGORY_ID IN (SELECT F_ID FROM T_MODULE_TREE WHERE F_PID=:PID OR F_ID=:PID)@#PID:String:\"" + pId + "\"", false);
				Criteria crit = new Criteria();
				crit.SetFilter(filter);
				crit.AddSortsAsc("OrderNo");
				IList<VALRELIO.Portal.Entities.QueryModule> portalList = service.GetEntityList(crit) as IList<VALRELIO.Portal.Entities.QueryModule>;
				for (int i = 0; i < portalList.Count; i++)
				{
					// Module nodes are always leaves and keep PID and Level at their default 0;
					// FullCode holds the module's BizFullcode.
					ModuleTreeData m = new ModuleTreeData();
					m.ModuleId = portalList[i].ModuleId;
					m.Code = portalList[i].ModuleCode;
					m.FullCode = portalList[i].BizFullcode;
					m.Name = portalList[i].ModuleName;
					m.IsLeaf = true;

					m.IsPortalModule = true;
					list.Add(m);
				}
			}
			return list;
		} 

		/// <summary>
		/// One row of the mixed tree list; IsPortalModule separates modules from category nodes,
		/// since ModuleId holds an ID of either kind.
		/// </summary>
		public class ModuleTreeData
		{
			public long ModuleId { get; set; }

			public long PID { get; set; }

			public string Code { get; set; }

			public string Name { get; set; }

			public string FullCode { get; set; }

			public bool IsLeaf { get; set; }

			public int Level { get; set; }

			public bool IsPortalModule { get; set; }
		}
	}
}
