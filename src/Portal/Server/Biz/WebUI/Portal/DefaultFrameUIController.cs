/*
 * Builds the data for the portal's frame page and handles the user settings around it.
 * LoadFrameByUser gathers the frames the current user can pick: system frames, the user's own
 * frames and department-bound frames. It then chooses the frame to show, loads its menu and
 * banner, and collects fast menus for it and for the other frames. Other actions pass fast-menu
 * edits and default frame or layout choices to services, turning most exceptions into error DTOs.
 * GetMenuItemByFrameId, GetPortalURL and GetHtmlTitle read a frame's menu items, the layout page
 * URL and the page title. VALRELIOUser.CurrentUser may be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Portal.Util;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Core.Log;
using VALRELIO.Runtime.Config.Runtime;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Enums;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Config;

namespace VALRELIO.Portal.Biz.WebUI.Portal
{
    /// <summary>
    /// Portal默认Frame的Web Ui Controller类
    /// </summary>
    [Business("VALRELIO.Portal.Biz.WebUI.Portal.DefaultFrame", MetadataRuntimeType.WinWeb)]
    public class DefaultFrameUIController
    {
        /// <summary>
        /// 加载一个Frame
        /// </summary>
        /// <param name="frameId"></param>
        /// <param name="deptId"></param>
        /// <returns></returns>
        [UIAction]
        public PortalPageDTO LoadFrameByUser(long frameId,long deptId=-1)
        {
            // All lists and nested DTOs are created up front so the early return below still hands
            // back non-null, empty collections.
            PortalPageDTO dto = new PortalPageDTO();
            dto.FrameList = new List<FrameInfoDTO>();
            dto.FrameInfo = new FrameInfoDTO();
            dto.FastMenuList = new List<FastMenuItemDTO>();
            dto.TotalFastMenu = new List<VALRELIO.Portal.Biz.DTO.FastMenuDTO>();
            dto.CurrentUser = new IDCodeNameDTO();
            if (VALRELIOUser.CurrentUser != null)
            {
                dto.CurrentUser.ID = VALRELIOUser.CurrentUser.UserId;
                dto.CurrentUser.Code = VALRELIOUser.CurrentUser.Code;
                dto.CurrentUser.Name = VALRELIOUser.CurrentUser.Name;
            }
            else
            {
                // An anonymous caller gets ID -1, and that same ID is later passed as the user to
                // the fast-menu lookups.
                dto.CurrentUser.ID = -1;
                dto.CurrentUser.Code = "未登陆用户";
                dto.CurrentUser.Name = "未登陆用户";
            }
            #region 找出默认Frame
            // A frame ID of zero or less asks for the user's saved default frame and department.
            // If none is saved, frameId stays as passed, and unless a listed frame has that ID the
            // first listed frame is used below.
            if (frameId <= 0)
            {
                IUserDefDefineService userDefDefineService = ServiceFactory.GetService<IUserDefDefineService>();
                UserDefDefine defDefine = userDefDefineService.GetDefaultDFD(VALRELIOUser.CurrentUser);
                if (defDefine != null && defDefine.Frame != null)
                {
                    frameId = defDefine.Frame.ID;
                    deptId = defDefine.Dept == null ? -1 : defDefine.Dept.DeptId;
                }
            }
            #endregion
            #region 找到FrameList
            Filter frameTypeFilter = Filter.New("FrameType",OperatorType.Equal,FrameType.SystemFrame);
            Filter userFrameFilter = Filter.New("FrameType",OperatorType.Equal,FrameType.UserFrame);
            //找到当前登录用户的情况，个人页面中需要登陆后才可以访问
            long creatorId=-1;
            if(VALRELIOUser.CurrentUser!=null)
            {
                creatorId = VALRELIOUser.CurrentUser.UserId;
            }
            // The filter is: SystemFrame, or UserFrame created by the current user (creator -1
            // when anonymous), and in every case Released = true. Results are sorted by FrameType
            // descending, then ID ascending.
            userFrameFilter = userFrameFilter & Filter.New("Creator",OperatorType.Equal,creatorId);
            frameTypeFilter = frameTypeFilter | userFrameFilter;
            frameTypeFilter = frameTypeFilter & Filter.New("Released", OperatorType.Equal, true);
            Criteria criteria = new Criteria().SetFilter(frameTypeFilter).AddSorts(PropertySort.Desc("FrameType"));
            criteria = criteria.AddSorts(PropertySort.Asc("ID"));
            IFrameService frameService = ServiceFactory.GetService<IFrameService>();
            // The as-cast gives null when the result is not a List<Frame>, and then no system or
            // user frames are listed.
            List<Frame> frames = frameService.GetEntityList(criteria) as List<Frame>;
            int currentFrameIndex = 0;
            if (frames!=null&&frames.Count>0)
            {
                foreach (Frame frame in frames)
                {
                    dto.FrameList.Add(FrameInfoDTO.Convert(frame,false,false));
                }
            }
            #region 构建组织结构的FrameList
            IOrgFrameConfigService orgFrameConfigService = ServiceFactory.GetService<IOrgFrameConfigService>();
            criteria = new Criteria();
            frameTypeFilter = Filter.IsNotNull("Frame");
            criteria.SetFilter(frameTypeFilter);
            List<OrgFrameConfig> orgFrameConfigs = orgFrameConfigService.GetEntityList(criteria) as List<OrgFrameConfig>;
            if (orgFrameConfigs != null && orgFrameConfigs.Count > 0)
            {
                foreach (OrgFrameConfig orgFrameConfig in orgFrameConfigs)
                {
                    // A department frame is listed once per config row that has a released frame
                    // and a department. The entry is renamed to the department's name and tagged
                    // with its DeptId in RelationDept, so one frame ID can appear several times
                    // with different departments.
                    if (orgFrameConfig.Frame != null && orgFrameConfig.Frame.Released && orgFrameConfig.Dept != null)
                    {
                        FrameInfoDTO infoDTO = FrameInfoDTO.Convert(orgFrameConfig.Frame, false, false);
                        infoDTO.Name = orgFrameConfig.Dept.Name;
                        infoDTO.RelationDept = orgFrameConfig.Dept.DeptId;
                        dto.FrameList.Add(infoDTO);

                    }
                }
            }
            #endregion
            // With no frame at all, the DTO is returned with only the current user filled in.
            if (dto.FrameList.Count <= 0)
            {
                return dto;
            }
            #endregion
            #region 找到当前的FrameInfo
                // The first entry with the requested frame ID is chosen; when deptId is 0 or more,
                // its RelationDept must match too. With no match, index 0 stays selected, so an
                // unlisted frameId of 9 shows the first frame in sort order.
                for(int j=0;j<dto.FrameList.Count;j++)
                {
                    if (frameId == dto.FrameList[j].ID)
                    {
                        if (deptId >= 0)
                        {
                            if (deptId == dto.FrameList[j].RelationDept)
                            {
                                currentFrameIndex = j;
                                break;
                            }
                        }
                        else
                        {
                            currentFrameIndex = j;
                            break;
                        }
                    }
                }
            #endregion
            #region 根据FrameList找到当前显示的frame
            // The list entry is converted back to a Frame so that its menu and banner can be
            // reloaded in full by ID. The frame must reference both, since their IDs are read
            // without a null check.
            Frame currentFrame = FrameInfoDTO.Convert(dto.FrameList[currentFrameIndex]);
            IMenuService menuService = ServiceFactory.GetService<IMenuService>();
            Menu menu = menuService.GetEntity(currentFrame.Menu.ID);
            currentFrame.Menu = menu;
            IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
            Banner banner = bannerService.GetEntity(currentFrame.Banner.ID);
            currentFrame.Banner = banner;
            FrameInfoDTO currentFrameInfoDTO = FrameInfoDTO.Convert(currentFrame, true, true);
            // RelationDept is copied from the selected list entry so the department chosen above
            // carries over to the shown frame.
            currentFrameInfoDTO.RelationDept = dto.FrameList[currentFrameIndex].RelationDept;
            #endregion
            dto.FrameInfo = currentFrameInfoDTO;
            // From here on, frameId and deptId describe the frame actually shown, which can differ
            // from the arguments after the fallbacks above.
            frameId = currentFrameInfoDTO.ID;
            deptId = currentFrameInfoDTO.RelationDept;
            #region 加载快捷菜单
                IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
                FastMenuItem[] items = fastMenuItemService.GetFastMenuItem(new Criteria(), frameId, dto.CurrentUser.ID, deptId);
                dto.FastMenuList = new List<FastMenuItemDTO>();
                foreach(FastMenuItem item in items)
                {
                    dto.FastMenuList.Add(FastMenuItemDTO.Convert(item));
                }
            #endregion
            #region 加载快捷菜单(全部)
                IFastMenuService fastMenuService = ServiceFactory.GetService<IFastMenuService>();
                FastMenu fastMenu = fastMenuService.GetFastMenu(new Criteria(), frameId, dto.CurrentUser.ID, deptId);
                FastMenuDTO fastMenuDTO = FastMenuDTO.Convert(fastMenu);
                // The shown frame's fast menu is added first, and only if it has items. Its frame
                // name is set to the shown frame's name, which for a department frame is the
                // department name.
                if (fastMenuDTO != null && fastMenuDTO.FastMenuItems != null && fastMenuDTO.FastMenuItems.Count > 0)
                {
                    fastMenuDTO.Frame.Name = dto.FrameInfo.Name;
                    dto.TotalFastMenu.Add(fastMenuDTO);
                }
                foreach (FrameInfoDTO frameInfo in dto.FrameList)
                {
                    // Every other list entry gets its own fast-menu lookup. An entry is skipped
                    // only when it has the shown frame ID and its RelationDept is 0 or less or
                    // equals deptId. For example, with frame 5 shown for department 3, entry (5,
                    // dept 7) is loaded but (5, dept 3) is not.
                    if (frameInfo.ID != frameId || (frameInfo.RelationDept>0 && frameInfo.RelationDept != deptId))
                    {
                        fastMenu = fastMenuService.GetFastMenu(new Criteria(), frameInfo.ID, dto.CurrentUser.ID, frameInfo.RelationDept);
                        fastMenuDTO = FastMenuDTO.Convert(fastMenu);
                        if (fastMenuDTO != null && fastMenuDTO.FastMenuItems != null && fastMenuDTO.FastMenuItems.Count > 0)
                        {
                            // Department frames were renamed to their department earlier, so that
                            // name replaces the frame name in the fast menu.
                            if (frameInfo.Type == FrameType.OrgFrame.Value)
                            {
                                fastMenuDTO.Frame.Name = frameInfo.Name;
                            }
                            dto.TotalFastMenu.Add(fastMenuDTO);
                        }
                    }
                }
            #endregion
            return dto;
        }
        /// <summary>
        /// 保存快捷菜单
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="frameId"></param>
        /// <returns></returns>
        [UIAction]
        public FastMenuItemDTO AddFastMenu(long menuItemId, long frameId,long deptId=-1)
        {
            FastMenuItemDTO dto;
            try
            {
                IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
                dto = fastMenuItemService.AddFastMenuItem(menuItemId, frameId,deptId);
            }
            catch (Exception e)
            {
                // On failure a new DTO is returned with IsError set. Its message comes from the
                // inner exception (one level down) when there is one, otherwise from the exception
                // itself. SetUserDefaultFrame, SetUserDefaultLayout and GetUserDefaultLayout
                // follow the same pattern.
                dto = new FastMenuItemDTO();
                dto.IsError = true;
                if (e.InnerException != null)
                {
                    dto.ErrorMsg = e.InnerException.Message;
                }
                else
                {
                    dto.ErrorMsg = e.Message;
                }
            }
            return dto;
        }
        /// <summary>
        /// 移除快捷菜单
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="frameId"></param>
        [UIAction]
        public void RemoveFastMenuItem(long menuItemId, long frameId, long deptId = -1)
        {
            // Unlike the other actions here, exceptions from the service are not caught and reach
            // the caller.
            IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
            fastMenuItemService.RemoveFastMenuItem(menuItemId, frameId, deptId);
        }
        
        /// <summary>
        /// 设置默认的Frame
        /// </summary>
        /// <returns></returns>
        [UIAction]
        public BaseDTO SetUserDefaultFrame(long frameId,long deptId=-1)
        {
            BaseDTO dto;
            try
            {
                IUserDefDefineService userDefDefineService = ServiceFactory.GetService<IUserDefDefineService>();
                dto = userDefDefineService.SetUserDefaultFrame(frameId, deptId);
            }
            catch (Exception e)
            {
                dto = new BaseDTO();
                dto.IsError = true;
                if (e.InnerException != null)
                {
                    dto.ErrorMsg = e.InnerException.Message;
                }
                else
                {
                    dto.ErrorMsg = e.Message;
                }
            }
            return dto;
        }
        /// <summary>
        /// 设置用户默认页面视图
        /// </summary>
        /// <param name="layoutName"></param>
        /// <returns></returns>
        [UIAction]
        public BaseDTO SetUserDefaultLayout(string layoutName)
        {
            BaseDTO dto;
            try
            {
                IUserDefDefineService userDefDefineService = ServiceFactory.GetService<IUserDefDefineService>();
                dto = userDefDefineService.SetUserDefaultLayout(layoutName);
            }
            catch (Exception e)
            {
                dto = new BaseDTO();
                dto.IsError = true;
                if (e.InnerException != null)
                {
                    dto.ErrorMsg = e.InnerException.Message;
                }
                else
                {
                    dto.ErrorMsg = e.Message;
                }
            }
            return dto;
        }

        private long[] GetDeptsByFrameId(long frameId)
        {
            // Collects the department IDs of org configs bound to frameId whose frame is released
            // and whose department is set, the same checks LoadFrameByUser applies. The result is
            // an empty array when none match, and a department appears once per matching config
            // row.
            List<long> deptIdList = new List<long>();
            IOrgFrameConfigService orgFrameConfigService = ServiceFactory.GetService<IOrgFrameConfigService>();
            Criteria criteria = new Criteria();
            Filter FilterIsOrgFrame = Filter.IsNotNull("Frame") & Filter.Equal("Frame.ID", frameId);
            criteria.SetFilter(FilterIsOrgFrame);
            List<OrgFrameConfig> orgFrameConfigs = orgFrameConfigService.GetEntityList(criteria) as List<OrgFrameConfig>;
            if (orgFrameConfigs != null && orgFrameConfigs.Count > 0)
            {
                foreach (OrgFrameConfig orgFrameConfig in orgFrameConfigs)
                {
                    if (orgFrameConfig.Frame != null && orgFrameConfig.Frame.Released && orgFrameConfig.Dept!=null)
                    {
                        deptIdList.Add(orgFrameConfig.Dept.DeptId);
                    }
                }
            }
            return deptIdList.ToArray();
        }
        /// <summary>
        /// 根据Frame的ID得到菜单的列表
        /// </summary>
        /// <param name="frameId"></param>
        /// <returns></returns>
        [UIAction]
        public IList<SimpleMenuItem> GetMenuItemByFrameId(long frameId)
        {
            // Only menu items that open one module are returned; that module is found by this
            // fixed code, and the first match is used.
            string defFullCode = "VALRELIO.Portal.PortalPageManage$VALRELIO.Portal.PortalPageManage.DefaultPage";
            IList<SimpleMenuItem> result = new List<SimpleMenuItem>();
            IFrameService frameService = ServiceFactory.GetService<IFrameService>();
            IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();
            IModuleService moduleService = ServiceFactory.GetService<IModuleService>();
            Frame frame = frameService.GetEntity(frameId);
            if (frame == null || frame.Menu == null)
            {
                // Null, not an empty list, is returned when the frame, its menu, the module or
                // every matching menu item is missing.
                return null;
            }
            long[] depts = null;
            // Only department frames fill DeptIds, and the same array instance is shared by every
            // item returned.
            if(frame.FrameType==FrameType.OrgFrame)
            {
                depts = GetDeptsByFrameId(frameId);
            }
            long menuId = frame.Menu.ID;
            Criteria criteria = new Criteria();
            criteria.SetFilter( Filter.Equal("ModuleCode", defFullCode));
            IList<Module> modules = moduleService.GetEntityList(criteria);
            if (modules == null || modules.Count == 0)
            {
                return null;
            }
            long moduleId = modules[0].ModuleId;
            string url = modules[0].LinkUrl;
            string bizFullCode = modules[0].BizFullcode;
            criteria = new Criteria();
            // The items are those in the frame's menu that point at the module found above, and
            // each copies that module's LinkUrl and BizFullcode.
            criteria.SetFilter(Filter.Equal("Menu.ID", menuId) & Filter.Equal("Module.ModuleId", moduleId));
            IList<MenuItem> menuItems = menuItemService.GetEntityList(criteria);
            if (menuItems == null || menuItems.Count == 0)
            {
                return null;
            }
            foreach (MenuItem menuItem in menuItems)
            {
                SimpleMenuItem item = new SimpleMenuItem();
                item.FrameId = frameId;
                item.MenuItemId = menuItem.ID;
                item.MenuItemName = menuItem.Name;
                item.Url = url;
                item.ModuleBizFullName = bizFullCode;
                if (depts != null)
                {
                    item.DeptIds = depts;
                }
                result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// 得到用户默认的视图页面的URL
        /// </summary>
        /// <returns></returns>
        public string GetPortalURL()
        {
            // The layout is chosen in this order: the user's saved layout, then the
            // Portal_DefaultLayout setting, then "LayoutB". With no saved layout and an empty
            // setting the result is "~/Portal/Frame/LayoutB/Default.aspx". This method carries no
            // UIAction attribute.
            IUserDefDefineService service = ServiceFactory.GetService<IUserDefDefineService>();
            UserDefDefine defDefine = service.GetDefaultDFD(VALRELIOUser.CurrentUser);
            SystemConfigSection section = VALRELIOConfigurationManager.GetSection<SystemConfigSection>();
            string layout = section.AppSettings["Portal_DefaultLayout"].Value;
            if (layout == null || layout == string.Empty)
            {
                layout = "LayoutB";
            }
            if (defDefine != null && !string.IsNullOrEmpty(defDefine.Layout))
            {
                layout = defDefine.Layout;
            }
            return "~/Portal/Frame/" + layout + "/Default.aspx";
        }
        /// <summary>
        /// 获得用户设置的首页视图
        /// </summary>
        /// <returns></returns>
        [UIAction]
        public IDCodeNameDTO GetUserDefaultLayout()
        {
            IDCodeNameDTO dto = new IDCodeNameDTO();
            try
            {
                IUserDefDefineService service = ServiceFactory.GetService<IUserDefDefineService>();
                UserDefDefine defDefine = service.GetDefaultDFD(VALRELIOUser.CurrentUser);
                SystemConfigSection section = VALRELIOConfigurationManager.GetSection<SystemConfigSection>();
                string layout = section.AppSettings["Portal_DefaultLayout"].Value;
                if (layout == null || layout == string.Empty)
                {
                    layout = "LayoutB";
                }
                // With a saved definition, its ID is returned. Code and Name both hold the layout
                // chosen in the same order as in GetPortalURL.
                if (defDefine != null)
                {
                    dto.ID = defDefine.ID;
                    if (string.IsNullOrEmpty(defDefine.Layout))
                    {
                        dto.Code = dto.Name = layout;
                    }
                    else
                    {
                        dto.Code = dto.Name = defDefine.Layout;
                    }
                }
                else
                {
                    dto.Code = dto.Name = layout;
                }
            }
            catch (Exception e)
            {
                dto = new IDCodeNameDTO();
                dto.IsError = true;
                if (e.InnerException != null)
                {
                    dto.ErrorMsg = e.InnerException.Message;
                }
                else
                {
                    dto.ErrorMsg = e.Message;
                }
            }
            return dto;
        }

        /// <summary>
        /// 获得HTML的Title
        /// </summary>
        /// <returns></returns>
        [UIAction]
        public string GetHtmlTitle()
        {
            IUserDefDefineService service = ServiceFactory.GetService<IUserDefDefineService>();
            UserDefDefine defDefine = service.GetDefaultDFD(VALRELIOUser.CurrentUser);
            SystemConfigSection section = VALRELIOConfigurationManager.GetSection<SystemConfigSection>();
            // The title is the Portal_DefaultPageTitle setting, or an empty string when its value
            // is null.
            string title = "";
            if (section.AppSettings["Portal_DefaultPageTitle"].Value != null)
            {
                title = section.AppSettings["Portal_DefaultPageTitle"].Value;
            }
            return title;
        }
    }
}
