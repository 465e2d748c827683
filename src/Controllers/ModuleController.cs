/*
 * Serves the portal's page (module) screens as UI actions, each of which gets a service from
 * ServiceFactory, builds a Criteria filter and returns DTOs, entities, JSON or a flag to the
 * client. It covers per-page permission grants, the category tree, page create, edit, move, state
 * changes, recycle bin and delete, and the page search and selector lists. The methods share no
 * state, so clients may call them in any order. Checks done here are limited to duplicate page
 * codes and empty grant lists; everything else is passed to the module, tree, permission, menu and
 * access services.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Services.Common.Services;
using VALRELIO.Services.Common.Entities;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.WebUI.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Services;
using System.Collections;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Util;
using VALRELIO.Portal.Util;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Auth.Service;
using VALRELIO.Auth.Biz.Services;
using VALRELIO.Runtime.Core;
using static VALRELIO.Portal.Services.ModuleAccessTypes;
using static VALRELIO.Portal.Services.ModuleService;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// Exposes the class as a business controller under the same name held in ENTITY_NAME, so its
    /// UIAction methods can be called from the page layer.
    /// </summary>
    [Business("VALRELIO.Portal.Module")]
    [Version("1.0.0.0")]
    public class ModuleController : PageUIController
    {
        const string ENTITY_NAME = "VALRELIO.Portal.Module";

        #region 页面权限管理相关方法

        /// <summary>
        /// 获取页面授权信息
        /// </summary>
        /// <param name="arrModuleID">页面ID数组</param>
        /// <returns>组织结构授权信息</returns>
        [UIAction]
        public ModuleAuthInfo GetModuleAuthInfo(string[] arrModuleID)
        {
            // A fresh result always comes back with IsError false; when no permission matches,
            // lstModuleAuth stays an empty list rather than null.
            ModuleAuthInfo result = new ModuleAuthInfo();

            result.lstModuleAuth = new List<ModuleAuth>();
            IModuleAuthPermissionService service = ServiceFactory.GetService<IModuleAuthPermissionService>();
            Criteria criteria = new Criteria();
            // Loads all permission rows whose TargetID is one of the given page IDs, so grants for
            // several pages come back in one flat list and the client groups them by TargetID.
            criteria.SetFilter(Filter.In("TargetID",Converter.ConvertToList<string>(arrModuleID)));
            IList<ModuleAuthPermission> lst = service.GetEntityList(criteria);
            if (lst != null && lst.Count > 0)
            {
                ModuleAuth ma;
                foreach (ModuleAuthPermission permission in lst) {
                    ma = new ModuleAuth();
                    ma.OrgUnitCode = permission.OrgUnitCode;
                    ma.OrgUnitID = permission.OrgUnitID;
                    ma.OrgUnitType = permission.OrgUnitType;
                    ma.TargetID = permission.TargetID;
                    result.lstModuleAuth.Add(ma);
                    
                }
                
            }
            result.IsError = false;
            return result;
        }


        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="moduleAuths">授权信息数组</param>
        /// <returns>授权结果</returns>
        [UIAction]
        public BaseDTO AddModuleAuth(ModuleAuth[] moduleAuths)
        {
            BaseDTO result = new BaseDTO();
            // A null or empty array is rejected with an error DTO before the service is touched,
            // so RegPermissions never gets an empty batch from here.
            if (moduleAuths == null || moduleAuths.Length < 1)
            {
                result.IsError = true;
                result.ErrorMsg = "授权内容为空！";
                return result;
            }
            IModuleAuthPermissionService service = ServiceFactory.GetService<IModuleAuthPermissionService>();
            List<ModuleAuthPermission> listAuthPermission = new List<ModuleAuthPermission>();
            ModuleAuthPermission permission;

            foreach (ModuleAuth moduleAuth in moduleAuths)
            {
                permission = new ModuleAuthPermission();
                permission.OrgUnitCode = moduleAuth.OrgUnitCode;
                // OrgUnitID is converted per item; if any value fails to convert, Convert.ToInt64
                // throws inside the loop and nothing is registered, because RegPermissions runs
                // only after every item has been built.
                permission.OrgUnitID = Convert.ToInt64(moduleAuth.OrgUnitID);
                permission.OrgUnitType = moduleAuth.OrgUnitType;
                permission.TargetID = moduleAuth.TargetID;
                listAuthPermission.Add(permission);
            }

            // All grants go to the service in one call, as one array.
            service.RegPermissions(listAuthPermission.ToArray());
            result.IsError = false;
            return result;
        }


        // 授权清空按钮
        [UIAction]
        public BaseDTO RemoveModuleAuth(string[] PageIds) {
            BaseDTO result = new BaseDTO();
            IModuleAuthPermissionService service = ServiceFactory.GetService<IModuleAuthPermissionService>();
            // Hands the page IDs straight to the service; the result reports success whenever the
            // call returns without throwing.
            service.ClearPermissions(PageIds);
            result.IsError = false;
            return result;
        }

        /// <summary>
        /// 查询页面分类树
        /// </summary>
        /// <returns>树节点列表</returns>
        [UIAction]
        public IList<ModuleTree> GetALLCategory()
        {

            IModuleTreeService service = ServiceFactory.GetService<IModuleTreeService>();
            Criteria criteria = new Criteria();
            // Unlike GetCategoryNodes, this returns only the nodes marked as business components,
            // as flat entities sorted by Level, OrderNo and ID, for the permission screen.
            criteria.AddSort("Level", false).AddSort("OrderNo", false).AddSort("ID", false).SetFilter(Filter.Equal("IsBizComponent", true));
            return service.GetEntityList(criteria);
        }
        #endregion

        #region 页面树管理相关方法

        /// <summary>
        /// 查询页面分类树
        /// </summary>
        /// <returns>树节点列表</returns>
        [UIAction]
        public string GetCategoryNodes()
        {
            Ext.Net.TreeNodeCollection nodes = new Ext.Net.TreeNodeCollection();

            IModuleTreeService service = ServiceFactory.GetService<IModuleTreeService>();
            Criteria criteria = new Criteria();
            // Only category nodes are loaded (IsBizComponent false), so every node built below
            // gets the category icon class.
            criteria.SetFilter(Filter.Equal("IsBizComponent", false));
            criteria.AddSort("Level", false).AddSort("OrderNo", false).AddSort("ID", false);
            IList<ModuleTree> list = service.GetEntityList(criteria);

            // Maps node ID text to the built node so each child can find its parent.
            Dictionary<string, Ext.Net.TreeNode> nodesById = new Dictionary<string, Ext.Net.TreeNode>(list.Count);

            foreach (ModuleTree cat in list)
            {
                Ext.Net.TreeNode node = CreateModuleCategoryNode(cat);
                // A node is attached under its parent only when the parent was already built. That
                // makes the Level sort essential: parents must come before children. A node whose
                // parent is missing or comes later becomes a root. Example: rows (ID 1, PID 0)
                // then (ID 4, PID 1) give root 1 with child 4.
                if (nodesById.ContainsKey(cat.PID.ToString()))
                {
                    Ext.Net.TreeNode parent = nodesById[cat.PID.ToString()];
                    parent.Nodes.Add(node);
                }
                else
                {
                    nodes.Add(node);
                }
                // Dictionary.Add throws if two rows share an ID, which aborts the whole tree
                // build.
                nodesById.Add(node.NodeID, node);
            }
            return nodes.ToJson();

        }

        /// <summary>
        /// 从页面分类创建树节点
        /// </summary>
        /// <param name="cat">页面分类</param>
        /// <returns>树节点</returns>
        private Ext.Net.TreeNode CreateModuleCategoryNode(ModuleTree cat)
        {
            Ext.Net.TreeNode node = new Ext.Net.TreeNode();
            node.Leaf = cat.IsLeaf;//是否叶子结点
            // Both attribute values are stored with single quotes around them; for example
            // FullCode 001002 becomes '001002' and IsBizComponent false becomes 'False'.
            string categoryCode = "'" + cat.FullCode.ToString() + "'";
            string isBizComponent = "'" + cat.IsBizComponent.ToString() + "'";
            node.CustomAttributes.Add(new Ext.Net.ConfigItem("categoryCode", categoryCode));
            node.CustomAttributes.Add(new Ext.Net.ConfigItem("isBizComponent", isBizComponent));
            // NodeID is the text of the category ID, which is the key GetCategoryNodes later looks
            // up through PID.ToString().
            node.NodeID = cat.ID.ToString();
            node.Text = cat.Name;
            if (!cat.IsBizComponent)
            {
                node.IconCls = "categoryTreeNode";
            }
            else
            {
                node.IconCls = "moduleTreeNode";
            }
            return node;
        }
        #endregion

        #region 页面信息管理相关方法


        /// <summary>
        /// 浏览页面信息
        /// </summary>
        /// <param name="id">页面ID</param>
        /// <returns>页面传输对象</returns>
        [UIAction]
        public ModuleInfo View(long id)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            Module module = service.GetModule(id);
            // The entity returned by GetModule goes straight into ConvertToDTO, so the DTO
            // reflects that entity as loaded.
            return ModuleInfo.ConvertToDTO(module);
        }

        /// <summary>
        /// 添加页面信息
        /// </summary>
        /// <param name="moduleInfo">页面传输对象</param>
        /// <returns>页面传输对象</returns>
        [UIAction]
        public ModuleInfo Add(ModuleInfo moduleInfo)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();

            Criteria criteria = new Criteria();
            // Page codes must be unique: any existing row with the same ModuleCode blocks the
            // insert with a business exception before anything is written.
            criteria.SetFilter(Filter.Equal("ModuleCode", moduleInfo.ModuleCode));

            int count=service.GetEntityListCount(criteria);

            if (count > 0) {
                throw new VALRELIOPortalBizException("页面编码已经存在");
            }

            Module module = ModuleInfo.ConvertToEntity(moduleInfo, true);

            // Audit and state fields are set here, not taken from the client: the page starts not
            // deleted, is marked custom, and records the current user and the server's local time.
            module.SetCreated();
            module.Deleted = false;
            module.IsCustom = true;

            module.CreateDate = DateTime.Now;
            module.CreateUser = VALRELIOUser.CurrentUser;

            long id = service.AddModule(module);

            // The new ID is copied back onto the incoming DTO, which is returned instead of a
            // reloaded entity.
            moduleInfo.ModuleId = id;

            return moduleInfo;
        }


        /// <summary>
        /// 保存页面信息
        /// </summary>
        /// <param name="moduleInfo">页面传输对象</param>
        /// <returns>页面传输对象</returns>
        [UIAction]
        public ModuleInfo Save(ModuleInfo moduleInfo)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();

            Criteria criteria = new Criteria();
            // The duplicate check leaves out the page being saved. Example: saving page 12 with
            // code A counts only other pages with code A, so re-saving an unchanged code passes.
            criteria.SetFilter(Filter.Equal("ModuleCode", moduleInfo.ModuleCode) & Filter.NotEqual("ModuleId", moduleInfo.ModuleId));

            int count = service.GetEntityListCount(criteria);

            if (count > 0)
            {
                throw new VALRELIOPortalBizException("页面编码[" + moduleInfo.ModuleCode + "]已经存在");
            }

            Module module = ModuleInfo.ConvertToEntity(moduleInfo, false);


            service.SaveChanges(module);

            return moduleInfo;
        }

        /// <summary>
        ///获取页面类型，B表示事务页面，Q表示查询页面，R表示报表页面，C:代码分离业务页面 
        /// </summary>
        /// <param name="ModuleId">页面ID</param>
        /// <returns></returns>
        [UIAction]
        public ModuleType GetModuleType(long ModuleId)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();

            // Returns null when no page has that ID; otherwise returns the page's ModuleType
            // object.
            Module module = service.GetEntity(ModuleId);
            if (module == null)
            {
                return null;
            }
            return module.ModuleType;
        }

        /// <summary>
        /// 页面批量放入回收站的操作
        /// </summary>
        /// <param name="arrId">页面ID数组</param>
        /// <returns>操作结果信息</returns>
        [UIAction]
        public BaseDTO Junk(long[] arrId)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            BaseDTO result = new BaseDTO();
            // Pages are moved to the recycle bin one at a time. If a call throws, earlier IDs stay
            // junked, and the returned DTO is left at its defaults.
            foreach (long Id in arrId)
                service.JunkModule(Id);

            return result;
        }

        /// <summary>
        /// 页面批量启用/停用等的业务状态改变
        /// </summary>
        /// <param name="arrId">页面ID数组</param>
        /// <param name="state">页面状态枚举类型</param>
        /// <returns></returns>
        [UIAction]
        public BaseDTO ChagePageState(long[] arrId, EnumPageState state)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            string infomation = "";
            BaseDTO basedto = new BaseDTO();
            // Each page is loaded, has one flag changed and is saved on its own. infomation is
            // overwritten on each pass, so the returned message belongs to the last page; with an
            // empty array the DTO keeps its defaults.
            foreach (long id in arrId)
            {
                Module module = service.GetEntity(id);

                switch (state)
                {
                    case EnumPageState.pageEnabled: infomation = "页面已启用"; 
                        module.Enabled = true;
                        break;
                    case EnumPageState.pageDisabled: infomation = "页面已停用";
                        module.Enabled = false;
                        break;
                    case EnumPageState.pageAuthDisabled: infomation = "页面权限控制已停用";
                        module.PermissionControl = false;
                        break;
                    case EnumPageState.pageAuthEnabled: infomation = "页面权限控制已启用";
                        module.PermissionControl = true;
                        break;
                    case EnumPageState.pageDeleted: infomation = "页面已删除";
                        module.Deleted = true;
                        break;
                    case EnumPageState.pageunDeleted: infomation = "页面已从删除状态恢复";
                        module.Deleted = false;
                        break;
                    // A state outside the listed cases leaves the entity as it is, but it is still
                    // saved below.
                    default: break;
                }
                service.SaveChanges(module);
                basedto.IsError = false;
                basedto.ErrorMsg = infomation;
            }

            return basedto;
        }

        /// <summary>
        /// 永久删除页面
        /// </summary>
        /// <param name="arrId">页面ID数组</param>
        /// <returns>操作结果</returns>
        [UIAction]
        public BaseDTO Delete(long[] arrId)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            BaseDTO result = new BaseDTO();
            // Permanent deletion goes through DeleteModule page by page, with no menu-usage check
            // here; IsPagesUsed is the separate call for that.
            foreach (long Id in arrId)
                service.DeleteModule(Id);

            return result;
        }

        /// <summary>
        /// 页面分类移动，更改页面的页面分类
        /// </summary>
        /// <param name="categoryId">页面分类ID</param>
        /// <param name="moduleIds">页面ID数组</param>
        /// <returns>页面传输对象</returns>
        [UIAction]
        public ModuleInfo Move(long categoryId, string[] moduleIds, string categoryCode)
        {
            ModuleInfo result = new ModuleInfo();
            Module module;
            IModuleService service;
            foreach (string moduleId in moduleIds)
            {
                // Each page is sent as a new Module carrying only its ID, target category ID and
                // BizFullcode; what SaveChanges does with the other empty fields is up to the
                // service.
                module = new Module();
                module.ModuleId = Convert.ToInt64(moduleId);
                module.BizFullcode = categoryCode;
                module.ModuleCategory = new ModuleTree();
                module.ModuleCategory.ID = categoryId;
                module.BizFullcode = categoryCode;

                // The service is looked up again for each page and used at once.
                service = ServiceFactory.GetService<IModuleService>();
                service.SaveChanges(module);
            }
            result.IsError = false;
            return result;
        }

        /// <summary>
        /// 通过页面Id、页面类型获取页面分类节点ID字符串
        /// </summary>
        /// <param name="param">查询参数</param>
        /// <returns>页面分类节点ID字符串</returns>
        [UIAction]
        public string SearchModules(ModuleParamInfo param)
        {
            ArrayList addedNodeIds = new ArrayList();
            Criteria criteria = new Criteria();

            // Builds the same search filter as GetPagedModules, minus the category condition, so
            // it finds which categories hold matching pages.
            Filter filter = Filter.Equal("Deleted", false);
            if (param.KeyValue != null && param.KeyValue.Trim().Length > 0)
            {
                // The keyword matches name or code anywhere in the text; the OR pair is ANDed onto
                // the Deleted condition as one unit.
                filter &= Filter.Like("ModuleName", "%" + param.KeyValue + "%") | Filter.Like("ModuleCode", "%" + param.KeyValue + "%");
            }

            // The enabled and type limits apply only when IsOnlyused is set. Type 100 is left out
            // unless IsShowPortPage is also set.
            if (param.IsOnlyused)
            {
                filter &= Filter.Equal("Enabled", param.IsOnlyused);
                if (!param.IsShowPortPage)
                {
                    filter &= Filter.NotEqual("ModuleType.ModuleTypeID", 100);
                }
            }
            criteria.SetFilter(filter);
            criteria.AddSort("OrderNo", false);

            IModuleService moduleService = ServiceFactory.GetService<IModuleService>();
            IList<Module> entities = moduleService.GetEntityList(criteria);

            IModuleTreeService moduleTreeService = ServiceFactory.GetService<IModuleTreeService>();
            string nodeIds = "";
            foreach (Module entity in entities)
            {
                // Runs one tree query per matching page to find the category node whose FullCode
                // equals the page's BizFullcode; pages with no such node add nothing, and only the
                // first match is used.
                IList<ModuleTree> moduleTrees = moduleTreeService.GetEntityList(new Criteria().SetFilter(Filter.Equal("FullCode", entity.BizFullcode)));
                if (moduleTrees != null && moduleTrees.Count > 0)
                {
                    long nodeid = moduleTrees[0].ID;
                    // ArrayList.Contains compares the boxed longs by value, so each category ID is
                    // added once. Example: pages in categories 5, 5 and 7 give "5,7"; no matches
                    // give an empty string.
                    if (!addedNodeIds.Contains(nodeid)) {
                        addedNodeIds.Add(nodeid);
                        if (nodeIds.Length > 0)
                        {
                            nodeIds += ",";
                        }
                        nodeIds += nodeid.ToString();
                    }
                }

            }
            return nodeIds;
        }
        /// <summary>
        /// 获取分页的页面信息
        /// </summary>
        /// <param name="param">参数信息</param>
        /// <returns>分页对象</returns>
        [UIAction]
        public PagedDTOList<ModuleInfo> GetPagedModules(ModuleParamInfo param)
        {
            Criteria criteria = new Criteria();

            Filter filter = Filter.Equal("Deleted", false);
            // The category code is matched anywhere in ModuleCategory.FullCode, so pages in any
            // category whose full code contains it are also listed. A null Categorycode joins as
            // empty, giving the pattern %%.
            filter &= Filter.Like("ModuleCategory.FullCode", "%" + param.Categorycode + "%");
            if (param.KeyValue != null && param.KeyValue.Trim().Length > 0)
            {
                filter &= Filter.Like("ModuleName", "%" + param.KeyValue + "%") | Filter.Like("ModuleCode", "%" + param.KeyValue + "%");
            }

            if (param.IsOnlyused)
            {
                filter &= Filter.Equal("Enabled", param.IsOnlyused);
                if (!param.IsShowPortPage)
                {
                    filter &= Filter.NotEqual("ModuleType.ModuleTypeID", 100);
                }
            }
            criteria.SetFilter(filter);
            criteria.AddSort("OrderNo", false);

            IModuleService service = ServiceFactory.GetService<IModuleService>();
            // Paging uses the client's PageSize and PageIndex, and the entity page is converted to
            // DTOs before it is returned.
            IPagedList<Module> list = service.GetPagedEntityList(criteria, param.PageSize, param.PageIndex);

            return ModuleInfo.ConvertToPagedDTOList(list);
        }


        /// <summary>
        /// 判断页面是否有被页面菜单使用
        /// </summary>
        /// <param name="arrId">页面ID数组</param>
        /// <returns>结果</returns>
        [UIAction]
        public bool IsPagesUsed(long[] arrId)
        {
            bool result = false;
            IMenuItemService service = ServiceFactory.GetService<IMenuItemService>();
            Criteria criteria = new Criteria();
            // Counts menu items that point to any of the given pages; one reference is enough to
            // return true.
            criteria.SetFilter(Filter.In("Module.ModuleId", arrId));
            int count = service.GetEntityListCount(criteria);
            if (count > 0)
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// 浏览回收站中的页面
        /// </summary>
        /// <param name="param">参数信息</param>
        /// <returns>分页页面结果</returns>
        [UIAction]
        public IPagedList<Module> GetPagedJunkModules(ModuleParamInfo param)
        {
            Criteria criteria = new Criteria();
            // Recycle-bin pages are sorted by DeleteDate and returned as entities, not DTOs; the
            // keyword filter matches name or code as in the other searches.
            criteria.AddSort("DeleteDate", true);
            Filter filter = Filter.Equal("Deleted", true);
            if (param.KeyValue != null && param.KeyValue.Trim().Length > 0)
            {
                filter &= Filter.Like("ModuleName", "%" + param.KeyValue + "%") | Filter.Like("ModuleCode", "%" + param.KeyValue + "%");
            }

            criteria.SetFilter(filter);
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            return service.GetPagedEntityList(criteria, param.PageSize, param.PageIndex);
        }

        /// <summary>
        /// 恢复回收站中的页面
        /// </summary>
        /// <param name="arrId">页面ID数组</param>
        /// <param name="categoryId">页面分类ID</param>
        /// <returns>结果</returns>
        [UIAction]
        public bool Restore(long[] arrId, long categoryId, string categoryCode)
        {
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            Module module;
            foreach (long Id in arrId)
            {
                // Each restored page is saved as a new Module with only its ID, Deleted false, and
                // the category chosen by the client, so a restored page may land in a different
                // category from before. The method returns true whenever no save throws.
                module = new Module();
                module.ModuleId = Id;
                module.ModuleCategory = new ModuleTree();
                module.ModuleCategory.ID = categoryId;
                module.Deleted = false;
                module.BizFullcode = categoryCode;
                service.SaveChanges(module);
            }
            return true;
        }

        #endregion
        //业务组件模版的页面根据不同页面类型的页面访问处理
        [UIAction]
        public void AccessPage(AccessPageArgs Args)
        {
            // Hands access handling for business-component pages entirely to IModuleAccessService.
            var service = ServiceFactory.GetService<IModuleAccessService> ();
            service.AccessPage(Args);
        }

        #region 页面选择器组件
        /// <summary>
        /// 查询页面基础业务树
        /// </summary>
        /// <returns>树节点列表</returns>
        [UIAction]
        public IList<ModuleTreeData> QueryNodeByFilter(long pId, string fullCode, int queryLevel)
        {
            // Passes the parent ID, full code and query level unchanged to the module service,
            // which builds the selector tree data.
            IModuleService service = ServiceFactory.GetService<IModuleService>();
            return service.QueryNodeByFilter(pId, fullCode, queryLevel);
        }
        #endregion

        #region 页面菜单项选择页面列表使用
        /// <summary>
        /// Lists pages not yet used in one menu. Filters[1] must hold the menu ID as a number: it
        /// is parsed with long.Parse, which throws on other text, and the filter is then replaced
        /// by an SQL condition that excludes pages already in that menu, with the ID passed as a
        /// bound MenuID parameter. Enabled and Deleted conditions are then inserted at positions 2
        /// and 3, so the plan needs at least two filters.
        /// </summary>
        [UIAction]
        public IWebUIPager GetNotUingModule(QueryPlan queryPlan)
        {
            long MenuID = long.Parse(queryPlan.Filters[1].Value);
            queryPlan.Filters[1].Value = "F_MODULE_ID NOT IN (SELECT DISTINCT F_MODULE FROM T_PTL_MENU_ITEM WHERE F_MENU=:MenuID AND F_MODULE IS NOT NULL)@#MenuID:Int32:\"" + MenuID + "\"";
            queryPlan.Filters.Insert(2, new QueryFilter() { PropertyName =
    "Enabled", Op = OpType.Equal, Value = "true" });
            queryPlan.Filters.Insert(3, new QueryFilter() { PropertyName =
    "Deleted", Op = OpType.Equal, Value = "false" });

            return this.QueryByCriteria(queryPlan);
        }
        #endregion

        /// <summary>
        /// A light projection of a page (ID, name, code, link URL and type ID) returned by
        /// GetSimpleModule.
        /// </summary>
        public class SimpleModule
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public string Code { get; set; }

            public string Link { get; set; }

            public long Type { get; set; }
        }

        /// <summary>
        /// Each value picks one branch of ChagePageState; the pairs switch Enabled,
        /// PermissionControl and Deleted on or off.
        /// </summary>
        public enum EnumPageState
        {
            pageDisabled = 0,
            pageEnabled = 1,
            pageAuthDisabled = 2,
            pageAuthEnabled = 3,
            pageDeleted = 4,
            pageunDeleted = 5
        }

        [UIAction]
        public SimpleModule GetSimpleModule(long id)
        {
            var service = ServiceFactory.GetService<IModuleService>();
            var module = service.GetModule(id);
            // Id echoes the requested ID, and Type is the page type's numeric ModuleTypeID, so the
            // page must have a ModuleType.
            return new SimpleModule()
            {
                Id = id,
                Code = module.ModuleCode,
                Name = module.ModuleName,
                Link = module.LinkUrl,
                Type = module.ModuleType.ModuleTypeID
            };
        }
    }


}
