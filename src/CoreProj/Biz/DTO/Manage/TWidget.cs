/*
 * Defines serializable transfer objects for layout fields, widget templates, widget catalogs and
 * widget lists, module categories and modules, module queries, module authorizations and module
 * metadata. The three result types each pair their data (entity lists, or a paged entity list for
 * widgets) with a BaseDTO in ResultInfo. ModuleCategoryInfo and ModuleInfo convert both ways
 * between DTOs and entities. Going to the DTO, referenced entities are flattened into ids and
 * names. Going back, a new entity is built and references are rebuilt only as id-holding stubs.
 * ModuleInfo also maps a whole IPagedList page into a PagedDTOList.
 */
using System;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// 布局列字段
    /// </summary>
    [Serializable]
    public class Field
    {
        /// <summary>
        /// 字段编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 字段名称（主要面向数据库表字段映射的实体字段）
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 字段显示名称(面向用户)
        /// </summary>
        public string showName { get; set; }

        /// <summary>
        /// 字段类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public string width { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool isUsed { get; set; }
    }

    /// <summary>
    /// Holds a TWidget record's names, view and edit urls, default setting and template text,
    /// creator, enabled flag, creation time and order number. Members keep their spelling as is
    /// (Tname, TwidgetUrl, Isused), so any bound or serialized form uses those exact names.
    /// </summary>
    [Serializable]
    public class TWidgetInfo : BaseDTO
    {
		   public long Id{ get; set; }
		   /// <summary>
		   ///名称
		   /// </summary>
		   public string Tname{ get; set; }
		
		   /// <summary>
		   ///url
		   /// </summary>
		   public string TwidgetUrl{ get; set; }
		
		   /// <summary>
		   ///编辑url
		   /// </summary>
		   public string TwidgetEditurl{ get; set; }
		
		   /// <summary>
		   ///创建人
		   /// </summary>
		   public User User{ get; set; }
		
		   /// <summary>
		   ///是否启用
		   /// </summary>
		   public bool Isused{ get; set; }
		
		   /// <summary>
		   ///编码
		   /// </summary>
		   public string Tcode{ get; set; }
		
		   /// <summary>
		   ///默认配置项
		   /// </summary>
		   public string DefaultSetting{ get; set; }
		
		   /// <summary>
		   ///默认模板
		   /// </summary>
		   public string DefaultTemplate{ get; set; }
		
		   /// <summary>
		   ///创建时间
		   /// </summary>
		   public System.DateTime Createdate{ get; set; }
		
		   /// <summary>
		   ///顺序号
		   /// </summary>
		   public int OrderNo{ get; set; }
    }

    /// <summary>
    /// Returns TWidget entities as they are, not converted to TWidgetInfo, next to the call outcome
    /// in ResultInfo.
    /// </summary>
    [Serializable]
    public class TWidgetInfoResult {
        public System.Collections.Generic.IList<VALRELIO.Portal.Entities.TWidget> ResultData { get; set; }
        public BaseDTO ResultInfo { get; set; }
    }

    /// <summary>
    /// Unlike most ids in this file, WidgetTypeId is a string. Widgets holds entities, not DTOs.
    /// </summary>
    public class WidgetCatalogInfo : BaseDTO
    {
        /// <summary>
        /// 部件类型ID
        /// </summary>
        public string WidgetTypeId { get; set; }
        /// <summary>
        /// 部件类型名称
        /// </summary>
        public string WidgetTypeName { get; set; }
        /// <summary>
        /// 部件分类下的部件列表
        /// </summary>
        public System.Collections.Generic.IList<VALRELIO.Portal.Entities.Widget> Widgets { get; set; }
        /// <summary>
        /// 顺序号
        /// </summary>
        public int Order { get; set; }
    }

    /// <summary>
    /// Same shape as TWidgetInfoResult, but the list holds WidgetCatalog entities.
    /// </summary>
    [Serializable]
    public class WidgetCatalogInfoResult
    {
        /// <summary>
        /// 数据结构
        /// </summary>
        public System.Collections.Generic.IList<VALRELIO.Portal.Entities.WidgetCatalog> ResultData { get; set; }
        /// <summary>
        /// 执行结果描述
        /// </summary>
        public BaseDTO ResultInfo { get; set; }
    }

    /// <summary>
    /// Combines a widget's id, title and type id with a page index and page size.
    /// </summary>
    [Serializable]
    public class WidgetInfo : BaseDTO
    {
        public long WidgetId { get; set; }
        public string Title { get; set; }
        public string WidgetTypeId { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int PageSize { get; set; }
    }

    [Serializable]
    public class WidgetInfoResult
    {
        /// <summary>
        /// A single page of widget entities plus the paging data the IPagedList carries: first/last
        /// flags, page count, index, size and total count.
        /// </summary>
        public VALRELIO.Runtime.Biz.Service.IPagedList<VALRELIO.Portal.Entities.Widget> ResultData { get; set; }
        public BaseDTO ResultInfo { get; set; }
    }

    /// <summary>
    /// Mirrors exactly four ModuleTree members: ID, PID, Code and Name. The two converters map only
    /// these, so any other data on the node is not carried across a round trip.
    /// </summary>
    public class ModuleCategoryInfo : BaseDTO
    {
        public long Id { get; set; }

        /// <summary>
        /// Parent node id, copied straight to and from ModuleTree.PID.
        /// </summary>
        public long PID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Reads category without a null check, so a null argument throws NullReferenceException.
        /// </summary>
        public static ModuleCategoryInfo ConvertToDTO(VALRELIO.Services.Common.Entities.ModuleTree category)
        {
            return new ModuleCategoryInfo
            {
                Code = category.Code,
                Name = category.Name,
                Id = category.ID,
                PID = category.PID
            };
        }
        /// <summary>
        /// Builds a new ModuleTree instance rather than loading the stored node, so members other
        /// than the four set here keep a new instance's defaults.
        /// </summary>
        public static VALRELIO.Services.Common.Entities.ModuleTree ConvertToEntity(ModuleCategoryInfo categoryInfo)
        {
            return new VALRELIO.Services.Common.Entities.ModuleTree()
            {
                ID = categoryInfo.Id,
                Code = categoryInfo.Code,
                Name = categoryInfo.Name,
                PID = categoryInfo.PID
            };
        }
    }


    /// <summary>
    /// Module data for the client. The ModuleType and CreateUser entities are kept as references,
    /// and the type's name and id and the category's id are also flattened so they can be read
    /// without walking references.
    /// </summary>
    [Serializable]
    public class ModuleInfo : BaseDTO
    {

        public long ModuleId { get; set; }

        public string ModuleCode { get; set; }

        public string ModuleName { get; set; }

        public string LinkUrl { get; set; }

        /// <summary>
        /// The entity reference itself; ConvertToDTO also copies its name and id into
        /// ModuleTypeName and ModuleTypeID.
        /// </summary>
        public VALRELIO.Portal.Entities.ModuleType ModuleType { get; set; }

        public int OrderNo { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Filled by ConvertToDTO but not written back by ConvertToEntity, as with CreateDate and
        /// IsCustom.
        /// </summary>
        public VALRELIO.Org.Entities.User CreateUser { get; set; }

        public string Description { get; set; }

        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// A round trip through ConvertToEntity leaves IsCustom at the new entity's default,
        /// whatever the DTO holds.
        /// </summary>
        public bool IsCustom { get; set; }

        /// <summary>
        /// 菜单分类
        /// </summary>
        public long CategoryId { get; set; }
        /// <summary>
        /// 业务构件全路径编码
        /// </summary>
        public string BizFullcode { get; set; }


        /// <summary>
        /// 菜单类型名字
        /// </summary>
        public string ModuleTypeName { get; set; }

        /// <summary>
        /// 菜单类型Id
        /// </summary>
        public long ModuleTypeID { get; set; }

        /// <summary>
        /// 导航地址
        /// </summary>
        public string Trustsetting { get; set; }

        /// <summary>
        /// 导航注册权限控制（是否进行用户权限数据过滤）
        /// </summary>
        public bool PermissionControl { get; set; }


        /// <summary>
        /// Copies the scalar members and references one by one. For a module without a type,
        /// ModuleTypeName stays null and ModuleTypeID stays 0. Without a category, CategoryId stays
        /// 0, which ConvertToEntity reads as "no category".
        /// </summary>
        public static ModuleInfo ConvertToDTO(VALRELIO.Portal.Entities.Module module)
        {
            ModuleInfo info = new ModuleInfo();
            info.ModuleId = module.ModuleId;
            info.ModuleCode = module.ModuleCode;
            info.ModuleName = module.ModuleName;
            info.BizFullcode = module.BizFullcode;
            info.LinkUrl = module.LinkUrl;
            info.ModuleType = module.ModuleType;
            info.OrderNo = module.OrderNo;
            info.Enabled = module.Enabled;
            info.CreateUser = module.CreateUser;
            info.Description = module.Description;
            info.CreateDate = module.CreateDate;
            info.IsCustom = module.IsCustom;
            info.Trustsetting = module.Trustsetting;
            info.PermissionControl = module.PermissionControl;
            // ModuleType is an entity reference that may be unset; without this guard, reading its
            // name would throw.
            if (module.ModuleType != null)
            {
                info.ModuleTypeName = module.ModuleType.ModuleTypeName;
                info.ModuleTypeID = module.ModuleType.ModuleTypeID;
            }
            // Only the category id reaches the DTO; the ModuleCategory object itself is not kept.
            if (module.ModuleCategory != null)
            {
                info.CategoryId = module.ModuleCategory.ID;
            }
            return info;
        }

        /// <summary>
        /// Copies the six paging values unchanged and converts each entity of the current page
        /// through ConvertToDTO, keeping their order. For example, a page of 20 modules with
        /// TotalCount 45 yields 20 ModuleInfo items and TotalCount 45. A null lst or lst.Entities
        /// throws.
        /// </summary>
        public static PagedDTOList<ModuleInfo> ConvertToPagedDTOList(VALRELIO.Runtime.Biz.Service.IPagedList<VALRELIO.Portal.Entities.Module> lst)
        {
            PagedDTOList<ModuleInfo> pagedDtoList = new PagedDTOList<ModuleInfo>();
            pagedDtoList.IsFirstPage = lst.IsFirstPage;
            pagedDtoList.IsLastPage = lst.IsLastPage;
            pagedDtoList.PageCount = lst.PageCount;
            pagedDtoList.PageIndex = lst.PageIndex;
            pagedDtoList.PageSize = lst.PageSize;
            pagedDtoList.TotalCount = lst.TotalCount;
            // Capacity is preset to the page's entity count because exactly one DTO is added per
            // entity.
            System.Collections.Generic.IList<ModuleInfo> moduleInfos = new System.Collections.Generic.List<ModuleInfo>(lst.Entities.Count);
            foreach (VALRELIO.Portal.Entities.Module item in lst.Entities)
            {
                moduleInfos.Add(ConvertToDTO(item));
            }
            pagedDtoList.Entities = moduleInfos;
            return pagedDtoList;
        }
        /// <summary>
        /// 导航实体化，业务字段无需修改时不用保留，某些业务要用的话需要改变参数值
        /// </summary>
        /// <param name="moduleInfo"></param>
        /// <param name="isModifyFullCode"></param>
        /// <returns></returns>
        public static VALRELIO.Portal.Entities.Module ConvertToEntity(ModuleInfo moduleInfo,bool isModifyFullCode=true)
        {
            // Creates a fresh Module rather than loading the stored one. CreateUser, CreateDate
            // and IsCustom are never set here, so they keep the defaults of a new entity.
            VALRELIO.Portal.Entities.Module moduleEntity = new VALRELIO.Portal.Entities.Module();
            moduleEntity.ModuleId = moduleInfo.ModuleId;
            moduleEntity.ModuleCode = moduleInfo.ModuleCode;
            moduleEntity.ModuleName = moduleInfo.ModuleName;
            // A null LinkUrl becomes an empty string and any other value is trimmed, so "  /a/b  "
            // is stored as "/a/b".
            moduleEntity.LinkUrl = moduleInfo.LinkUrl == null ? "" : moduleInfo.LinkUrl.Trim();
            moduleEntity.ModuleType = moduleInfo.ModuleType;
            moduleEntity.OrderNo = moduleInfo.OrderNo;
            moduleEntity.Enabled = moduleInfo.Enabled;
            moduleEntity.Description = moduleInfo.Description;
            // When the flag is false, both BizFullcode and ModuleCategory stay at their new-entity
            // defaults.
            if (isModifyFullCode)
            {
                moduleEntity.BizFullcode = moduleInfo.BizFullcode;
                // A CategoryId of 0 or less means "no category", matching the 0 that ConvertToDTO
                // leaves for modules without one. A positive id becomes a ModuleTree stub that
                // holds only that ID.
                if (moduleInfo.CategoryId > 0)
                {
                    moduleEntity.ModuleCategory = new VALRELIO.Services.Common.Entities.ModuleTree() { ID = moduleInfo.CategoryId };
                }
            }
            // These two are copied whatever isModifyFullCode is.
            moduleEntity.Trustsetting = moduleInfo.Trustsetting;
            moduleEntity.PermissionControl = moduleInfo.PermissionControl;
            return moduleEntity;
        }
    }
    /// <summary>
    /// 导航传输对象
    /// </summary>
    public class ModuleParamInfo {

        /// <summary>
        /// 查找关键字
        /// </summary>
        public string KeyValue { get; set; }
        /// <summary>
        /// 分页大小
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public long CategoryID{ get; set; }

        /// <summary>
        /// 分类Code
        /// </summary>
        public string Categorycode { get; set; }
        /// <summary>
        /// 是否只调用可用的菜单
        /// </summary> 
        public bool IsOnlyused { get; set; }

        public bool IsShowPortPage { get; set; }
    }
    /// <summary>
    /// 导航权限
    /// </summary>
    [Serializable]
    public class ModuleAuthInfo : BaseDTO
    {
        /// <summary>
        /// 导航权限授权集合
        /// </summary>
        public System.Collections.Generic.IList<ModuleAuth> lstModuleAuth { get; set; }
    };
    /// <summary>
    /// 导航授权类
    /// </summary>
    [Serializable]
    public class ModuleAuth {
        /// <summary>
        /// 组织架构编码
        /// </summary>
        public string OrgUnitCode { get; set; }
        /// <summary>
        /// 组织架构ID
        /// </summary>
        public long OrgUnitID { get; set; }
        /// <summary>
        /// 组织架构类型（1岗位2角色3用户4工作组5机构）
        /// </summary>
        public int OrgUnitType{ get; set; }
        /// <summary>
        /// 导航ID
        /// </summary>
        public long TargetID { get; set; }

    }

    /// <summary>
    /// 导航服务传输元数据
    /// </summary>
    [Serializable]
    public class ModuleMeta
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        public long ModuleId { get; set; }
        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }
        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// 模块链接
        /// </summary>
        public string LinkUrl { get; set; }
        /// <summary>
        /// 模块类型
        /// </summary>
        public long ModuleType { get; set; }
        /// <summary>
        /// 菜单排序
        /// </summary>
        public int OrderNo { get; set; }
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public long CreateUser { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public System.DateTime CreateDate { get; set; }
        /// <summary>
        /// 是否自定义
        /// </summary>
        public bool IsCustom { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// 业务构件全路径编码
        /// </summary>
        public string BizFullcode { get; set; }
        /// <summary>
        /// 菜单分类
        /// </summary>
        public long CategoryId { get; set; }

    }

    /// <summary>
    /// Holds a module's id, code, name and creator together with both its creation and deletion
    /// times.
    /// </summary>
    public class JunkModuleInfo : BaseDTO
    {

        public long ModuleId { get; set; }

        public string ModuleCode { get; set; }

        public string ModuleName { get; set; }

        public VALRELIO.Org.Entities.User CreateUser { get; set; }

        public System.DateTime CreateDate { get; set; }

        public System.DateTime DeleteDate { get; set; }
       
     }

}
