/*
 * Exposes the portal-page UI actions: a page ties a menu item and a frame to a layout, the layout
 * gives the page its columns, and widget instances sit in those columns. Reads go through
 * GetPortalPageByMenuID. It flattens the rows from PortalPageSQLUtils into a PortalPageDetailInfo
 * of columns and widget instances. For org frames it can fall back to the page of an ancestor
 * department. Writes in InsertPortalPage and ClonePortalPage first save the page entity, then
 * build its columns, then write widget instances, because widgets find their column by page ID and
 * column order. Instances marked Inherit are copied into pages of child-department frames and
 * linked back through ParentInstance; clearing Inherit deletes those copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Portal.Utils;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Org.Services;
using VALRELIO.Portal.Util;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// Holds no fields. Each method fetches the services it needs from ServiceFactory on every
    /// call, so methods share state only through the stored entities.
    /// </summary>
    [Generated]
    [Business("VALRELIO.Portal.PortalPage", MetadataRuntimeType.DataService)]
    [Version("1.0.0.0")]
    public class PortalPageController : PageUIController
    {
        /// <summary>
        /// Passes no criteria, unlike the frame overload below, which narrows the list to a single
        /// frame.
        /// </summary>
        [UIAction]
        public IList<PortalPage> GetPortalPages()
        {
            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            return _service.GetEntityList(null);
        }

        /// <summary>
        /// Has no [UIAction] attribute, unlike the parameterless overload. Returns only pages whose
        /// Frame.ID equals frameId.
        /// </summary>
        public IList<PortalPage> GetPortalPages(long frameId)
        {

            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            Criteria c = new Criteria();
            c.SetFilter(Filter.Equal("Frame.ID", frameId));
            return _service.GetEntityList(c);
        }

        /// <summary>
        /// Lists pages that belong to other menu items, as MenuPortalPageInfo, the same type
        /// ClonePortalPage takes as its source description.
        /// </summary>
        [UIAction]
        public IList<MenuPortalPageInfo> GetMenuPortalPages(long menuid)
        {
            IMenuItemService _menuService = ServiceFactory.GetService<IMenuItemService>();
            var oMenu = _menuService.GetEntity(menuid);
            // The menu ID is checked before any page query, so an unknown ID fails fast with a
            // business exception instead of returning an empty list.
            if (oMenu == null)
            {
                throw new VALRELIOPortalBizException("菜单项ID不存在");
            }
            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            Criteria c = new Criteria();
            // NotEqual excludes the requested menu's own pages. For example, with pages on menus
            // 3, 5 and 7 and menuid 5, only the pages of menus 3 and 7 come back.
            c.SetFilter(Filter.NotEqual("MenuItemId.ID", menuid));
            IList<PortalPage> pagelist = _service.GetEntityList(c);
            IList<MenuPortalPageInfo> lstMenuPage = new List<MenuPortalPageInfo>();
            MenuPortalPageInfo menuPortalPage;

            // Each page's MenuItemId and Frame are dereferenced, so every page returned needs
            // both. Only MenuName, FrameId and PageId are filled in; MenuId is left at its
            // default.
            foreach (PortalPage page in pagelist)
            {
                menuPortalPage = new MenuPortalPageInfo();
                menuPortalPage.MenuName = page.MenuItemId.Name;
                menuPortalPage.FrameId = page.Frame.ID;
                menuPortalPage.PageId = page.PageId;
                lstMenuPage.Add(menuPortalPage);
            }
            return lstMenuPage;
        }


        public IList<PortalPage> GetPortalPageByMenu(decimal MenuItemID, decimal FrameID)
        {

            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            // The two filters are joined with &, so a page must match both the menu item and the
            // frame.
            Criteria c = new Criteria().SetFilter
                    (
                        Filter.Equal("MenuItemId.ID", MenuItemID)
                        & Filter.Equal("Frame.ID", FrameID)

                    );

            return _service.GetEntityList(c);
        }

        /// <summary>
        /// Loads the page stored for this menu and frame first, with isOwnPage true. If the frame
        /// does not exist, that result is returned without FrameType. For an org frame whose own
        /// lookup failed or gave no widgets, it looks for the page of an ancestor department. It
        /// then reloads that page with isOwnPage false, so only that page's inheritable widgets are
        /// kept.
        /// </summary>
        [UIAction]
        public PortalPageDetailInfo GetPortalPageByMenuID(long MenuID, long Frame, long Dept)
        {
            PortalPageDetailInfo portalinfo = GetPortalPageByMenuID(MenuID, Frame, Dept, true);
            IFrameService _service = ServiceFactory.GetService<IFrameService>();
            Frame currentFrame = _service.GetEntity(Frame);
            if (currentFrame == null)
            {
                return portalinfo;
            }
            if (currentFrame.FrameType == FrameType.OrgFrame)
            {
                // A page with no layout row comes back with IsError false and Instances null, so
                // it also triggers the ancestor lookup, not only real errors.
                if (portalinfo.IsError || portalinfo.Instances == null || portalinfo.Instances.Count == 0)
                {
                    var oPage = GetPortalPageByDept(MenuID, Frame, Dept);
                    if (oPage != null)
                    {
                        // The ancestor's own menu and frame IDs are used here, not the requested
                        // ones. The department ID stays the same.
                        portalinfo = GetPortalPageByMenuID(oPage.MenuItemId.ID, oPage.Frame.ID, Dept,false);
                    }
                }
            }
            // Set only on paths that passed the frame check; the early return above leaves
            // FrameType at its default.
            portalinfo.FrameType = Convert.ToInt32(currentFrame.FrameType.Value);
            return portalinfo;
         
        }

        /// <summary>
        /// Builds the page detail from the flat rows of PortalPageSQLUtils.selectPortalPageInfo.
        /// Each row carries column fields and, where ZoneID is not 0, one widget's fields. -1 for
        /// the menu or the frame marks a missing value and yields IsError true with a message.
        /// Layout fields are taken from the first row. The widget list is built by
        /// GetWidgetInstanceByPage according to isOwnPage.
        /// </summary>
        private PortalPageDetailInfo GetPortalPageByMenuID(long MenuID, long FrameID, long DeptID, bool isOwnPage)
        {
            PortalPageDetailInfo portalinfo = new PortalPageDetailInfo();
            if (MenuID == -1)
            {
                portalinfo.IsError = true;
                portalinfo.ErrorMsg = "没有配置菜单项";
                return portalinfo;
            }
            if (FrameID == -1)
            {
                portalinfo.IsError = true;
                portalinfo.ErrorMsg = "没有对应界面信息";
                return portalinfo;
            }

            IList<SimplePageInfo> lstSimplePage = PortalPageSQLUtils.selectPortalPageInfo(MenuID, FrameID, "default");

            // No rows, or a first row with LayoutId 0, means no layout is set. This is not an
            // error, but Columns and Instances stay null.
            if (lstSimplePage == null || lstSimplePage.Count < 1 || lstSimplePage[0].LayoutId == 0)
            {
                portalinfo.IsError = false;
                portalinfo.ErrorMsg = "";
                return portalinfo;
            }

            if (lstSimplePage[0] == null)
            {
                portalinfo.IsError = false;
                portalinfo.ErrorMsg = "";
                return portalinfo;
            }
            SimplePageInfo simplePage = lstSimplePage[0];
            // A fresh object replaces the one above, so none of the error fields set earlier carry
            // over.
            portalinfo = new PortalPageDetailInfo();
            portalinfo.LayoutId = simplePage.LayoutId;
            portalinfo.LayoutType = simplePage.LayoutType;
            portalinfo.ColumnCount = simplePage.ColumnCount;
            portalinfo.Columns = new List<ColumnInfo>();
            //按布局格式创建栏目信息
            ColumnInfo oColumn;
            // Rows repeat their column's fields once per widget. Each pass builds a new
            // ColumnInfo, so Contains merges repeats only as far as ColumnInfo's own equality
            // treats them as the same.
            foreach (SimplePageInfo page in lstSimplePage)
            {
                oColumn = new ColumnInfo();
                oColumn.ColumnID = page.ColumnID;
                oColumn.ColumnOrder = page.ColumnOrder;
                oColumn.Colspans = page.Colspans;
                oColumn.Rowspans = page.Rowspans;
                oColumn.ColumWidth = page.ColumWidth;
                if (!portalinfo.Columns.Contains(oColumn))
                {
                    portalinfo.Columns.Add(oColumn);
                }
            }
            //插入小窗体数据
            portalinfo.Instances = GetWidgetInstanceByPage(lstSimplePage, isOwnPage);

            return portalinfo;
        }

        //排序
        private IList<Column> SortColums(IList<Column> iList)
        {
            if (iList.Count == 0)
                return iList;

            // Selection sort in place, ascending by OrderNo. It returns the same list it was
            // given, and an empty list passes straight through. Example: OrderNo [3,1,2]; i=0
            // finds the 1 at index 1 and swaps, giving [1,3,2]; i=1 finds the 2 at index 2 and
            // swaps, giving [1,2,3]. Equal OrderNo values may change their relative order.
            for (int i = 0; i < iList.Count - 1; i++)
            {
                Column temp;
                int k = i;
                for (int j = i + 1; j < iList.Count; j++)
                {
                    if (iList[k].OrderNo > iList[j].OrderNo)
                    {
                        k = j;
                    }
                }
                if (k != i)
                {
                    temp = iList[i];
                    iList[i] = iList[k];
                    iList[k] = temp;
                }
            }
            return iList;
        }

        /// <summary>
        /// Turns the widget-bearing rows into WidgetInstanceInfo objects. On the user's own page
        /// every widget is kept. On an ancestor's page (isOwnPage false) only widgets marked
        /// Inherit are kept, and they are flagged as coming from the parent.
        /// </summary>
        private IList<WidgetInstanceInfo> GetWidgetInstanceByPage(IList<SimplePageInfo> lstSimplePage, bool isOwnPage)
        {
            IList<WidgetInstanceInfo> lstWidgetInstance = new List<WidgetInstanceInfo>();

            WidgetInstanceInfo oWidget;
            foreach (SimplePageInfo page in lstSimplePage)
            {
                // A ZoneID of 0 marks a row that only describes a column with no widget in it.
                if (page.ZoneID != 0)
                {
                    oWidget = new WidgetInstanceInfo();
                    oWidget.Title = page.Title;
                    oWidget.ZoneID = page.ZoneID;
                    oWidget.WidgetID = page.WidgetID;
                    oWidget.Url = page.Url;
                    // A null EditUrl is sent as an empty string, so the client always gets a
                    // string.
                    oWidget.EditUrl = (page.EditUrl == null) ? "" : page.EditUrl;
                    oWidget.Height = page.Height;
                    oWidget.SmallIcon = page.SmallIcon;
                    oWidget.ColumnID = page.ColumnID;
                    oWidget.Inherit = page.Inherit;
                    oWidget.OrderNo = page.OrderNo;
                    oWidget.TemplateContent = page.TemplateContent;
                    if (isOwnPage)
                    {
                        // On the own page, a non-zero ParentInstanceID means this instance is a
                        // copy made by CloneWidgetInstance from a parent department's widget.
                        if (page.ParentInstanceID != 0)
                        {
                            oWidget.ParentInstanceID = page.ParentInstanceID;
                            oWidget.IsFromParent = true;
                        }
                        else
                        {
                            oWidget.ParentInstanceID = 0;
                            oWidget.IsFromParent = false;
                        }
                        lstWidgetInstance.Add(oWidget);
                    }
                    else
                    {
                        if (page.Inherit)
                        {
                            oWidget.IsFromParent = true;
                            // On an ancestor page the ZoneID is the ancestor's own instance ID.
                            // Storing it as ParentInstanceID lets a later save through
                            // InsertWidgetInstances link a new instance back to it.
                            oWidget.ParentInstanceID = page.ZoneID;
                            oWidget.IsFromParent = true;
                            // Contains depends on WidgetInstanceInfo equality; each row builds a
                            // new object.
                            if (!lstWidgetInstance.Contains(oWidget))
                            {
                                lstWidgetInstance.Add(oWidget);
                            }

                        }
                    }
                }
            }
            return lstWidgetInstance;
        }


        [UIAction]
        public UserInfo GetCurrentUser()
        {
            // With no signed-in user the result is UserId -1 and not admin. Otherwise a user
            // counts as admin only when UserId is 0, the same rule IsAdmin uses.
            UserInfo currentUser = new UserInfo();
            if (VALRELIOUser.CurrentUser == null)
            {
                currentUser.IsAdmin = false;
                currentUser.UserId = -1;
            }
            else
            {
                currentUser.UserId = VALRELIOUser.CurrentUser.UserId;
                currentUser.IsAdmin = (VALRELIOUser.CurrentUser.UserId == 0) ? true : false;
            }
            return currentUser;
        }



        [UIAction]
        public PortalPage GetPortalPage(long PageId)
        {
            // Returns the stored page by ID. Any exception from the service is thrown on to the
            // caller.
            try
            {
                IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();

                return _service.GetEntity(PageId);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        [UIAction]
        public bool ClonePortalPage(MenuPortalPageInfo PageInfo)
        {
            // Copies the source page's layout, columns and widget instances to the menu and frame
            // named in PageInfo. Any page already stored there is removed first, together with its
            // instances and columns. Throws if the source page does not exist.
            IWidgetInstanceService widgetInstanceService = ServiceFactory.GetService<IWidgetInstanceService>();
            IPortalPageService portalPageService = ServiceFactory.GetService<IPortalPageService>();

            //获取copy的首页对象
            PortalPage oCopyPage = portalPageService.GetEntity(PageInfo.PageId);
            if (oCopyPage != null)
            {
                //插入首页信息
                PortalPage oOldPage = portalPageService.GetPortPage(Convert.ToDecimal(PageInfo.MenuId), Convert.ToDecimal(PageInfo.FrameId));
                // The target menu and frame hold at most the one page found here. It is replaced,
                // not merged with the copy.
                if (oOldPage != null)
                {
                    // The entity passed to RemovePortalPage is the one loaded by GetEntity, not
                    // the object returned by GetPortPage.
                    var oldPage = portalPageService.GetEntity(oOldPage.PageId);
                    RemovePortalPage(portalPageService, widgetInstanceService, oldPage);
                }
                PortalPage page = new PortalPage();
                page.LayoutID = oCopyPage.LayoutID;
                page.MenuItemId = new MenuItem { ID = PageInfo.MenuId };
                page.Frame = new VALRELIO.Portal.Entities.Frame { ID = PageInfo.FrameId };
                page.CreateDate = DateTime.Now;
                // With no signed-in user the creator is recorded as 0.
                page.CreateUser = (VALRELIOUser.CurrentUser == null) ? 0 : VALRELIOUser.CurrentUser.UserId;
                portalPageService = ServiceFactory.GetService<IPortalPageService>();
                // The ID returned by InsertEntity is stored on the page before columns and widgets
                // reference it.
                page.PageId = portalPageService.InsertEntity(page);

                //插入栏目信息
                CloneLayoutColumns(page, oCopyPage);
                //插入控件实例信息
                CloneWidgets(page, oCopyPage);

                return true;
            }
            throw new VALRELIOPortalBizException("要复制的首页不存在！");
        }

        /// <summary>
        /// Copies every instance found in the source page's columns into the new page. Each copy
        /// goes to the new column with the same OrderNo, found by GetColumnByPageIDOrder, so
        /// CloneLayoutColumns must run first. For example, an instance in the source column with
        /// OrderNo 2 lands in the new page's column with OrderNo 2. ParentInstance, Inherit and
        /// Settings are copied unchanged, so a copied child keeps the same parent.
        /// </summary>
        private void CloneWidgets(PortalPage newPage, PortalPage page)
        {
            IWidgetInstanceService widgetInstanceService = ServiceFactory.GetService<IWidgetInstanceService>();
            IColumnService colService = ServiceFactory.GetService<IColumnService>();
            string[] columnArray = new string[page.LinkPageToColumn.Count];
            for (int i = 0; i < columnArray.Length; i++)
            {
                // Column IDs are passed as strings to the In filter on Column.Column_Id.
                columnArray[i] = page.LinkPageToColumn[i].Column_Id.ToString();
            }
            Criteria c = new Criteria();
            c.SetFilter(Filter.In("Column.Column_Id", columnArray));
            IList<WidgetInstance> widgetList = widgetInstanceService.GetEntityList(c);
            foreach (WidgetInstance widget in widgetList)
            {
                WidgetInstance widgetInstance = new WidgetInstance();
                widgetInstance.Title = widget.Title;
                widgetInstance.WidgetID = widget.WidgetID;
                widgetInstance.Column = colService.GetColumnByPageIDOrder(newPage.PageId, widget.Column.OrderNo);
                widgetInstance.PortalPage = newPage;
                widgetInstance.Createdate = DateTime.Now;
                widgetInstance.Inherit = widget.Inherit;
                widgetInstance.ParentInstance = widget.ParentInstance;
                widgetInstance.Height = widget.Height;
                widgetInstance.Width = widget.Width;
                widgetInstance.OrderNo = widget.OrderNo;
                widgetInstance.Settings = widget.Settings;
                widgetInstanceService.InsertEntity(widgetInstance);
            }
        }

        /// <summary>
        /// Reads CurrentUser without a null check, so it needs a signed-in user. UserId 0 is the
        /// admin.
        /// </summary>
        private bool IsAdmin()
        {
            if (VALRELIOUser.CurrentUser.UserId == 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns the frame ID that FrameUIController.AddUserFrame gives for FrameId.
        /// InsertPortalPage uses it in place of the shared frame when a non-admin edits a page.
        /// </summary>
        private long GetPersonalFrameID(long FrameId)
        {
            return FrameUIController.AddUserFrame(FrameId);
        }


        /// <summary>
        /// Saves a page layout and its widgets for the menu and frame in portal. It updates the
        /// page already stored for that pair, or inserts a new one. It then rebuilds the columns
        /// from the layout and writes the submitted widget instances. The returned DTO carries the
        /// page ID and the frame ID actually used.
        /// </summary>
        [UIAction]
        public PageDTO InsertPortalPage(PortalPageInfo portal)
        {
            PageDTO _pageDTO = new PageDTO();

            // Runs before the LayoutID check, so even the no-op call with LayoutID 0 needs a
            // signed-in user.
            bool bIsAdmin = IsAdmin();

            // LayoutID 0 returns success without saving anything.
            if (portal.LayoutID == 0)
            {
                _pageDTO.IsError = false;
                return _pageDTO;
            }
            ILayoutService _serviceLayout = ServiceFactory.GetService<ILayoutService>();
            VALRELIO.Portal.Entities.Layout _Layout = _serviceLayout.GetEntity(portal.LayoutID);
            if (_Layout == null)
            {
                throw new VALRELIOPortalBizException("保存失败：所选布局已被删除，请刷新网站重新选择！");
            }

            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            IWidgetInstanceService _winsService = ServiceFactory.GetService<IWidgetInstanceService>();
            IWidgetService _widgetService = ServiceFactory.GetService<IWidgetService>();


            // Example: a non-admin sends FrameID "8" with Settable 0. FrameID becomes the string
            // form of AddUserFrame(8). The page is then looked up, saved and reported under that
            // personal frame.
            if (!bIsAdmin && portal.Settable == 0)
            {
                portal.FrameID = GetPersonalFrameID(Convert.ToInt64(portal.FrameID)).ToString();
            }

            PortalPage _entity;
            PortalPage oOldPage = _service.GetPortPage(Convert.ToDecimal(portal.MenuID), Convert.ToDecimal(portal.FrameID));
            if (oOldPage != null)
            {
                _entity = _service.GetEntity(oOldPage.PageId);
                _entity.MenuItemId = new MenuItem { ID = Convert.ToInt64(portal.MenuID) };
                _entity.Frame = new VALRELIO.Portal.Entities.Frame { ID = Convert.ToInt64(portal.FrameID) };
                // "-1" means no department. On update the page keeps whatever Dept it already had.
                if (portal.DeptID != "-1")
                {
                    _entity.Dept = new Dept { DeptId = Convert.ToInt64(portal.DeptID) };
                }

                // CreateDate and CreateUser are overwritten on every save, not kept from the first
                // insert.
                _entity.CreateDate = DateTime.Now;
                _entity.CreateUser = (VALRELIOUser.CurrentUser == null) ? 0 : VALRELIOUser.CurrentUser.UserId;
                _entity.LayoutID = portal.LayoutID;
                _service.SaveChanges(_entity);
                // Runs only on the update path, after the save. It removes stored instances that
                // the submission no longer lists; a new page has none.
                DeleteOutdatedInstance(_winsService, _entity, portal);
            }
            else
            {
                _entity = new PortalPage();
                _entity.MenuItemId = new MenuItem { ID = Convert.ToInt64(portal.MenuID) };
                _entity.Frame = new VALRELIO.Portal.Entities.Frame { ID = Convert.ToInt64(portal.FrameID) };
                if (portal.DeptID != "-1")
                {
                    _entity.Dept = new Dept { DeptId = Convert.ToInt64(portal.DeptID) };
                }
                _entity.CreateDate = DateTime.Now;
                // No null check on CurrentUser here; IsAdmin above has already required a
                // signed-in user.
                _entity.CreateUser = VALRELIOUser.CurrentUser.UserId;
                _entity.LayoutID = portal.LayoutID;
                _entity.PageId = _service.InsertEntity(_entity);
            }

            // Columns are rebuilt before widgets are written, because InsertWidgetInstances places
            // each widget by looking up the new column by page ID and order.
            _pageDTO.pageId = _entity.PageId;
            //插入栏目信息
            CloneLayoutColumns(_entity, portal);
            //插入控件实例信息
            InsertWidgetInstances(_service, _widgetService, _winsService, _entity, portal);

            _pageDTO.IsError = false;
            // Reports the frame after any switch to the personal frame.
            _pageDTO.frameId = Convert.ToInt64(portal.FrameID);

            return _pageDTO;
        }

        /// <summary>
        /// Creates one column per LayoutColumn of the new page's layout. The width comes from the
        /// layout, while OrderNo, Colspan and Rowspan come from the source page's column at the
        /// same index. The source page therefore needs at least as many columns as the layout, in
        /// matching order. Nothing is deleted first, because the target page has just been
        /// inserted.
        /// </summary>
        private void CloneLayoutColumns(PortalPage newPage, PortalPage oldPage)
        {
            ILayoutService _serviceLayout = ServiceFactory.GetService<ILayoutService>();
            VALRELIO.Portal.Entities.Layout _Layout = _serviceLayout.GetEntity(newPage.LayoutID);

            IColumnService colService = ServiceFactory.GetService<IColumnService>();
            for (int i = 0; i < _Layout.LayoutColumn.Count; i++)
            {
                LayoutColumn layoutCol = _Layout.LayoutColumn[i];
                VALRELIO.Portal.Entities.Column col = new VALRELIO.Portal.Entities.Column();
                col.Column_width = layoutCol.ColumnWidth;
                col.OrderNo = oldPage.LinkPageToColumn[i].OrderNo;
                col.Colspan = oldPage.LinkPageToColumn[i].Colspan;
                col.Rowspan = oldPage.LinkPageToColumn[i].Rowspan;
                col.PortalPageId = newPage;
                colService.InsertEntity(col);
            }
        }


        /// <summary>
        /// Replaces the instance's Settings. It then pushes the change to child copies, or deletes
        /// them if Inherit is off, and finally saves the instance.
        /// </summary>
        [UIAction]
        public BaseDTO UpdateInstanceContent(long instanceId, string settings)
        {
            BaseDTO oBaseDTO = new BaseDTO();
            IWidgetInstanceService winsService = ServiceFactory.GetService<IWidgetInstanceService>();
            WidgetInstance oInstance = winsService.GetEntity(instanceId);
            if (oInstance == null)
            {
                oBaseDTO.ErrorMsg = "没找对对应的门户组件！";
                oBaseDTO.IsError = true;
                return oBaseDTO;
            }
            else
            {
                // The child copies take their Settings from this in-memory object, so they get the
                // new value even though the instance itself is saved afterwards.
                oInstance.Settings = settings;
                //更新子组件
                UpdateChildInstance(oInstance);
                winsService.SaveChanges(oInstance);
                oBaseDTO.IsError = false;
            }

            return oBaseDTO;

        }

        /// <summary>
        /// Expects four entries. Entry 0 is an underscore-separated token whose third part is the
        /// instance ID, for example "x_y_42" gives 42. Entry 1 is the title, entry 2 the height and
        /// entry 3 the Inherit flag as a bool string such as "True". Fewer entries, or fewer parts
        /// in the token, throw before anything is saved.
        /// </summary>
        [UIAction]
        public BaseDTO UpdateInstanceSetting(string[] settings)
        {
            BaseDTO oBaseDTO = new BaseDTO();
            IWidgetInstanceService winsService = ServiceFactory.GetService<IWidgetInstanceService>();

            long instanceId = Convert.ToInt64(settings[0].Split('_')[2]);
            WidgetInstance oInstance = winsService.GetEntity(instanceId);
            if (oInstance == null)
            {
                oBaseDTO.ErrorMsg = "没有相应实体！";
                oBaseDTO.IsError = true;
            }
            else
            {
                oInstance.Title = settings[1];
                oInstance.Height = Convert.ToDecimal(settings[2]);
                // The new Inherit value decides whether UpdateChildInstance copies this widget
                // into child-department pages or deletes its existing copies.
                oInstance.Inherit = Convert.ToBoolean(settings[3]);
                //更新子组件
                UpdateChildInstance(oInstance);
                winsService.SaveChanges(oInstance);
                oBaseDTO.IsError = false;
            }
            return oBaseDTO;
        }


        private Criteria CreateDeptCondition(Dept[] arrDept)
        {
            // Builds an In filter on Dept.DeptId from the given departments' IDs, in array order.
            long[] deptArray = new long[arrDept.Length];
            for (int i = 0; i < arrDept.Length; i++)
            {
                deptArray[i] = arrDept[i].DeptId;
            }
            Criteria c = new Criteria();
            c.SetFilter(Filter.In("Dept.DeptId", deptArray));
            return c;
        }

        private Criteria CreatePageCondition(IList<OrgFrameConfig> lstOrg)
        {
            // Builds an In filter on Frame.ID from the frames of the given org configurations.
            long[] frameIds = new long[lstOrg.Count];
            for (int i = 0; i < lstOrg.Count; i++)
            {
                frameIds[i] = lstOrg[i].Frame.ID;
            }
            Criteria c = new Criteria();
            c.SetFilter(Filter.In("Frame.ID", frameIds));
            return c;
        }

        //自动更新子组件
        private void UpdateChildInstance(WidgetInstance oInstance)
        {
            //如果勾选继承子部门。则更新子部门
            if (oInstance.Inherit)
            {
                // With Inherit set, the targets are the pages of frames configured for child
                // departments of the department that owns this page's frame. Null means there is
                // nothing to copy into.
                Frame parentFrame = oInstance.PortalPage.Frame;
                IList<PortalPage> lstPages = GetChildFramePagesByFrameId(parentFrame.ID);
                if (lstPages == null)
                {
                    return;
                }
                else
                {
                    CloneWidgetInstance(lstPages, oInstance);
                }
            }
            else
            {
                //如果取消勾选子部门。则删除该组件相关实例。
                RemoveWidgetInstance(oInstance);
            }
        }

        private void RemoveWidgetInstance(WidgetInstance oInstance)
        {

            IWidgetInstanceService _winsService = ServiceFactory.GetService<IWidgetInstanceService>();

            // Deletes only the instances whose ParentInstance is this one, which are its direct
            // copies.
            _winsService.DeleteWidgetInstanceByFilter(Filter.Equal("ParentInstance.WInstanceId", oInstance.WInstanceId));
        }

        /// <summary>
        /// For each target page it looks for an existing copy of this instance. If there is none,
        /// it creates one in the page's first listed column, provided the page has columns. If
        /// copies exist, only Title, Height and Settings are refreshed; WidgetID, Inherit and
        /// OrderNo keep their old values.
        /// </summary>
        private void CloneWidgetInstance(IList<PortalPage> lstPages, WidgetInstance oInstance)
        {
            IWidgetInstanceService _winsService = ServiceFactory.GetService<IWidgetInstanceService>();
            IColumnService colService = ServiceFactory.GetService<IColumnService>();
            foreach (PortalPage page in lstPages)
            {
                try
                {
                    IList<WidgetInstance> lstChildInstances = _winsService.GetEntityList(new Criteria().
                        SetFilter(Filter.Equal("PortalPage.PageId", page.PageId) & Filter.Equal("ParentInstance.WInstanceId", oInstance.WInstanceId)));

                    if (lstChildInstances == null || lstChildInstances.Count == 0)
                    {

                        // A page with no columns gets no copy, because a new instance needs a
                        // column.
                        IList<Column> lstColumns = colService.GetEntityList(new Criteria().SetFilter(Filter.Equal("PortalPageId.PageId", page.PageId)));
                        if (lstColumns != null && lstColumns.Count > 0)
                        {
                            WidgetInstance childInstance = new WidgetInstance();
                            childInstance.PortalPage = page;
                            childInstance.Title = oInstance.Title;
                            childInstance.WidgetID = oInstance.WidgetID;
                            childInstance.Height = oInstance.Height;
                            childInstance.Inherit = oInstance.Inherit;
                            // The ParentInstance link is what later updates and
                            // RemoveWidgetInstance use to find this copy.
                            childInstance.ParentInstance = oInstance;
                            childInstance.Settings = oInstance.Settings;
                            // The first column in the order the service returns them.
                            childInstance.Column = lstColumns[0];
                            childInstance.Createdate = DateTime.Now;
                            childInstance.OrderNo = oInstance.OrderNo;
                            _winsService.InsertEntity(childInstance);
                        }
                    }
                    else
                    {
                        foreach (WidgetInstance childInstance in lstChildInstances)
                        {
                            childInstance.Title = oInstance.Title;
                            childInstance.Height = oInstance.Height;
                            childInstance.Settings = oInstance.Settings;
                            _winsService.SaveChanges(childInstance);
                        }
                    }
                }
                catch
                {
                    // A failure on one page skips only that page; the remaining pages are still
                    // processed.
                    continue;
                }
            }
        }

        /// <summary>
        /// Removes the page's existing columns, then inserts one per LayoutColumn of the page's
        /// current layout, with the layout's width, order and spans. Calling it again rebuilds the
        /// columns instead of adding duplicates.
        /// </summary>
        private void CloneLayoutColumns(PortalPage page, PortalPageInfo portal)
        {
            ILayoutService _serviceLayout = ServiceFactory.GetService<ILayoutService>();
            VALRELIO.Portal.Entities.Layout _Layout = _serviceLayout.GetEntity(page.LayoutID);

            IColumnService colService = ServiceFactory.GetService<IColumnService>();
            colService.DeleteColumnByFilter(Filter.Equal("PortalPageId", page.PageId));
            for (int i = 0; i < _Layout.LayoutColumn.Count; i++)
            {
                LayoutColumn layoutCol = _Layout.LayoutColumn[i];
                VALRELIO.Portal.Entities.Column col = new VALRELIO.Portal.Entities.Column();
                col.Column_width = layoutCol.ColumnWidth;
                col.OrderNo = layoutCol.OrderNo;
                col.PortalPageId = page;
                col.Colspan = layoutCol.Colspan;
                col.Rowspan = layoutCol.Rowspan;
                colService.InsertEntity(col);
            }
        }

        /// <summary>
        /// Each submitted widget's ZoneID names a stored instance, if any. If none is found, or it
        /// belongs to another page, a new instance is created on this page. An instance inherited
        /// from a parent page is such a case: its settings are copied, falling back to the widget's
        /// DefaultSettings. Otherwise the stored instance is updated in place. Each written
        /// instance then has its Inherit change pushed to child pages. Any exception is wrapped in
        /// a business exception carrying the original message.
        /// </summary>
        private void InsertWidgetInstances(IPortalPageService _service, IWidgetService _widgetService, IWidgetInstanceService _winsService, PortalPage page, PortalPageInfo portal)
        {
            try
            {
                IColumnService colService = ServiceFactory.GetService<IColumnService>();
                WidgetInstance _wInstanceEntity;
                foreach (WidgetInstanceInfo widget in portal.Instances)
                {
                    // Loads the Settings large object along with the entity, so the settings can
                    // be carried over to a new instance.
                    _wInstanceEntity = _winsService.GetEntityWithLob(widget.ZoneID, "Settings");
                    string settings = "";
                    if (_wInstanceEntity != null && _wInstanceEntity.Settings != null)
                    {
                        settings = _wInstanceEntity.Settings;
                    }
                    if (_wInstanceEntity == null || _wInstanceEntity.PortalPage.PageId != page.PageId)
                    {
                        // An unknown WidgetID creates nothing for this entry.
                        var oWidget = _widgetService.GetEntity(widget.WidgetID);

                        if (oWidget != null)
                        {
                            _wInstanceEntity = new WidgetInstance();

                            _wInstanceEntity.Title = widget.Title;
                            _wInstanceEntity.WidgetID = oWidget;
                            _wInstanceEntity.Height = widget.Height;
                            // WidgetZoneIndex is matched against column OrderNo on this page. This
                            // only works because the columns were rebuilt just before this call.
                            _wInstanceEntity.Column = colService.GetColumnByPageIDOrder(page.PageId, widget.WidgetZoneIndex);
                            _wInstanceEntity.Createdate = DateTime.Now;
                            _wInstanceEntity.Inherit = widget.Inherit;
                            _wInstanceEntity.PortalPage = page;
                            _wInstanceEntity.ParentInstance = _winsService.GetEntity(widget.ParentInstanceID);
                            _wInstanceEntity.OrderNo = widget.OrderNo;
                            // Default settings apply only when nothing was carried over from an
                            // existing instance.
                            if (settings == "" && _wInstanceEntity.WidgetID != null && _wInstanceEntity.WidgetID.DefaultSettings != null)
                            {
                                settings = _wInstanceEntity.WidgetID.DefaultSettings;
                            }
                            _wInstanceEntity.Settings = settings;
                            _wInstanceEntity.WInstanceId = _winsService.InsertEntity(_wInstanceEntity);
                        }

                    }
                    else
                    {
                        _wInstanceEntity.Title = widget.Title;
                        _wInstanceEntity.Height = widget.Height;
                        _wInstanceEntity.Column = colService.GetColumnByPageIDOrder(page.PageId, widget.WidgetZoneIndex);
                        _wInstanceEntity.Inherit = widget.Inherit;
                        _wInstanceEntity.OrderNo = widget.OrderNo;
                        _wInstanceEntity.PortalPage = page;
                        _wInstanceEntity.ParentInstance = _winsService.GetEntity(widget.ParentInstanceID);
                        _winsService.SaveChanges(_wInstanceEntity);
                    }
                    // Runs for both new and updated instances, so child copies follow every save.
                    if (_wInstanceEntity != null)
                    {
                        UpdateChildInstance(_wInstanceEntity);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new VALRELIOPortalBizException("插入widgetInstance实例失败:" + exp.Message, exp);
            }
        }

        /// <summary>
        /// If the submission lists no instances, nothing is deleted, so an empty submission keeps
        /// all stored instances. Otherwise every stored instance of the page whose ID matches no
        /// submitted ZoneID is removed. Example: stored 10, 11 and 12 with submitted zones 10 and
        /// 12 removes 11. Child copies are deleted before the instance itself.
        /// </summary>
        private void DeleteOutdatedInstance(IWidgetInstanceService _winsService, PortalPage page, PortalPageInfo portal)
        {
            if (portal == null || portal.Instances == null || portal.Instances.Count == 0)
            {
                return;
            }

            IList<WidgetInstance> instances = _winsService.GetEntityList(new Criteria().SetFilter(Filter.Equal("PortalPage", page.PageId)));
            if (instances == null || instances.Count == 0)
            {
                return;
            }

            bool matched;
            foreach (WidgetInstance instance in instances)
            {
                matched = false;
                foreach (WidgetInstanceInfo widget in portal.Instances)
                {
                    if (instance.WInstanceId == widget.ZoneID)
                    {
                        matched = true;
                        break;
                    }
                }
                if (!matched)
                {
                    _winsService.DeleteWidgetInstanceByFilter(Filter.Equal("ParentInstance", instance.WInstanceId));
                    _winsService.DeleteWidgetInstanceByFilter(Filter.Equal("WInstanceId", instance.WInstanceId));
                }
            }
        }

        /// <summary>
        /// Has no [UIAction] attribute. Removes every page stored for the frame, each with its
        /// instances and columns.
        /// </summary>
        public void RemovePortalPage(long frameId)
        {
            //删除首页布局及其控件信息
            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            IWidgetInstanceService _winsService = ServiceFactory.GetService<IWidgetInstanceService>();

            Criteria c = new Criteria();
            c.SetFilter(Filter.Equal("Frame.ID", frameId));
            IList<PortalPage> lstPages = _service.GetEntityList(c);
            if (lstPages != null)
            {
                foreach (PortalPage page in lstPages)
                {
                    RemovePortalPage(_service, _winsService, page);
                }
            }
        }

        /// <summary>
        /// Deletes in dependency order: first the child copies of each of the page's instances,
        /// which may sit on other pages, then the page's own instances, then its columns, and last
        /// the page itself. Rows that refer to others are always deleted before the rows they refer
        /// to.
        /// </summary>
        private void RemovePortalPage(IPortalPageService _service, IWidgetInstanceService _winsService, PortalPage page)
        {
            IList<Column> columns = page.LinkPageToColumn;
            //删除子组件实例信息
            IList<WidgetInstance> instances = _winsService.GetEntityList(new Criteria().
                       SetFilter(Filter.Equal("PortalPage.PageId", page.PageId)));
            foreach (WidgetInstance instance in instances)
            {
                _winsService.DeleteWidgetInstanceByFilter(Filter.Equal("ParentInstance.WInstanceId", instance.WInstanceId));
            }

            _winsService.DeleteWidgetInstanceByFilter(Filter.Equal("PortalPage.PageId", page.PageId));
            ServiceFactory.GetService<IColumnService>().DeleteColumnByFilter(Filter.Equal("PortalPageId.PageId", page.PageId));

            _service.DeleteEntity(page.PageId);
        }


        [UIAction]
        public BaseDTO RemovePortalPage(string[] arrpageID)
        {
            // Takes page IDs as strings, and each one must parse as a long. Instances are deleted
            // column by column, then the columns, then the pages. The result always reports
            // success; failures surface as exceptions.
            BaseDTO oBaseDTo = new BaseDTO();

            IPortalPageService _service = ServiceFactory.GetService<IPortalPageService>();
            IColumnService colService = ServiceFactory.GetService<IColumnService>();
            IWidgetInstanceService _winsService = ServiceFactory.GetService<IWidgetInstanceService>();
            Criteria c = new Criteria();
            c.SetFilter(Filter.In("PortalPageId.PageId", arrpageID));
            IList<Column> listCol = colService.GetEntityList(c);
            foreach (Column column in listCol)
            {
                _winsService.DeleteWidgetInstanceByFilter(Filter.In("Column.Column_Id", new string[] { column.Column_Id.ToString() }));
            }
            colService.DeleteColumnByFilter(Filter.In("PortalPageId.PageId", arrpageID));
            for (int i = 0; i < arrpageID.Length; i++)
            {
                _service.DeleteEntity(Convert.ToInt64(arrpageID[i]));
            }
            oBaseDTo.IsError = false;
            return oBaseDTo;
        }


        //获取frame的自部门默认的桌面
        //1、父组织默认后的页面框架
        //2、子组织配置的页面
        private IList<PortalPage> GetChildFramePagesByFrameId(long frameID)
        {
            // Only the first org configuration for the frame, and its department, is used. Null is
            // returned when the frame has no configuration with a department, when that department
            // has no children, or when no child department has a configured frame. Otherwise the
            // result is all pages of the child departments' frames.
            IOrgFrameConfigService _frameConfService = ServiceFactory.GetService<IOrgFrameConfigService>();
            IDeptService _deptService = ServiceFactory.GetService<IDeptService>();
            IPortalPageService _pageService = ServiceFactory.GetService<IPortalPageService>();

            IList<OrgFrameConfig> lstOrg = _frameConfService.GetEntityList(new Criteria().SetFilter(Filter.Equal("Frame.ID", frameID)));
            if (lstOrg == null || lstOrg.Count < 1 || lstOrg[0].Dept == null)
            {
                return null;
            }

            Dept[] depts = _deptService.GetChildDepts(lstOrg[0].Dept.DeptId, true, true, false);
            if (depts.Length == 0)
            {
                return null;
            }

            Criteria c = CreateDeptCondition(depts);

            lstOrg = _frameConfService.GetEntityList(c);
            if (lstOrg == null || lstOrg.Count == 0)
            {
                return null;
            }

            c = CreatePageCondition(lstOrg);
            return _pageService.GetEntityList(c);
        }


        private void SortDeptByLevel(DeptQuery[] arrDept)
        {
            // Selection sort in place by NodeLevel, highest first. Example: levels [1,3,2] become
            // [3,1,2] after i=0 and [3,2,1] after i=1.
            if (arrDept == null)
            {
                return;
            }
            DeptQuery temp;
            int k;
            for (int i = 0; i < arrDept.Length - 1; i++)
            {
                k = i;
                for (int j = i + 1; j < arrDept.Length; j++)
                {
                    if (arrDept[k].NodeLevel < arrDept[j].NodeLevel)
                        k = j;
                }
                if (i != k)
                {
                    temp = arrDept[i];
                    arrDept[i] = arrDept[k];
                    arrDept[k] = temp;
                }
            }
        }

        /// <summary>
        /// Returns null when DeptID is -1 or the department has no parents. Otherwise it visits the
        /// parent departments from highest NodeLevel down. It returns the first page of the first
        /// department whose first org configuration's frame has a page. MenuID and FrameID play no
        /// part in the search.
        /// </summary>
        private PortalPage GetPortalPageByDept(long MenuID, long FrameID, long DeptID)
        {
            IOrgFrameConfigService _frameConfService = ServiceFactory.GetService<IOrgFrameConfigService>();
            IDeptService _deptService = ServiceFactory.GetService<IDeptService>();
            IPortalPageService _pageService = ServiceFactory.GetService<IPortalPageService>();

            if (DeptID == -1)
            {
                return null;
            }

            DeptQuery[] depts = _deptService.GetAllParentDepts(DeptID);

            if (depts == null || depts.Length < 1)
            {
                return null;
            }

            SortDeptByLevel(depts);
            PortalPage _pageEntity = null;
            for (int i = 0; i < depts.Length; i++)
            {
                IList<OrgFrameConfig> lstOrg = _frameConfService.GetEntityList(new Criteria().SetFilter(Filter.Equal("Dept.DeptId", depts[i].DeptId)));
                if (lstOrg == null || lstOrg.Count < 1)
                {
                    continue;
                }
                Frame orgFrame = lstOrg[0].Frame;
                IList<PortalPage> lstPages = _pageService.GetEntityList(new Criteria().SetFilter(Filter.Equal("Frame.ID", orgFrame.ID)));
                if (lstPages != null && lstPages.Count >= 1)
                {
                    _pageEntity = lstPages[0];
                    break;
                }
            }
            return _pageEntity;
        }
    }

}
