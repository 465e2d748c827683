/*
 * Handles portal frames on top of the entity service: listing by type, saving, copying, deleting,
 * and linking a menu and banner. Related services are fetched from ServiceFactory on each call.
 * Modify, Copy and Delete keep the frame's Menu, Banner, MenuItem, FastMenu and OrgFrameConfig
 * records in step with the frame. Copy finishes through Modify when the frame already exists, and
 * both Modify and Delete consult HasOrgFrameConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Controllers;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Enums;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Util;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Services
{
    [Business("VALRELIO.Portal.Frame", MetadataRuntimeType.UIController)]
    public class FrameService : AbstractFrameService
    {
        [Generated]
        protected override Frame[] LoadList(Criteria criteria, int type)
        {
            Filter filter = criteria.Filter;
            List<Frame> frames = null;

            // A type of zero or less means no type restriction. A positive type becomes a
            // FrameType equality filter, converted from its number by EnumFactory, ANDed with the
            // caller's filter and written back into the caller's criteria. For example, a Name
            // filter with type 2 becomes Name AND FrameType equal to the value for "2".
            if (type > 0)
            {
                if (filter == null)
                {
                    filter = Filter.New("FrameType", OperatorType.Equal, (FrameType)EnumFactory.ValueOf("VALRELIO.Portal.FrameType", type.ToString()));
                }
                else
                {
                    filter = filter & Filter.New("FrameType", OperatorType.Equal, (FrameType)EnumFactory.ValueOf("VALRELIO.Portal.FrameType", type.ToString()));
                }
                criteria.SetFilter(filter);
            }

            criteria.AddSorts(PropertySort.Asc("OrderNo"));
            // ID breaks ties between frames that share an OrderNo, which keeps the order stable.
            criteria.AddSorts(PropertySort.Asc("ID"));

            frames = this.GetEntityList(criteria) as List<Frame>;

            return frames.ToArray();
        }

        [Generated]
        protected override Frame Load(KeyCriteria<long> keyCriteria)
        {
            return this.GetEntity(keyCriteria);
        }

        [Generated]
        protected override Frame Modify(Frame entity)
        {
            // A positive ID means an existing frame to update; otherwise the frame is inserted as
            // a new row.
            if (entity.ID > 0)
            {
                // A frame referenced by an OrgFrameConfig may not be saved with any type other
                // than OrgFrame. The exception is thrown before anything is saved.
                if (entity.FrameType.Value != FrameType.OrgFrame.Value && this.HasOrgFrameConfig(entity))
                {
                    throw new VALRELIOPortalBizException("当前门户【" + entity.Name + "】" + "已经配置了组织门户类型无法更改");
                }
                else
                {
                    this.SaveChanges(entity);
                }
            }
            else
            {
                // A new frame always gets a menu. If none is supplied, one named after the frame
                // is created and inserted first, so the frame can reference it.
                var ms = ServiceFactory.GetService<IMenuService>();
                if (entity.Menu == null)
                {
                    var menu = new VALRELIO.Portal.Entities.Menu();
                    menu.Name = entity.Name + "菜单";
                    menu.Creator = entity.Creator;
                    ms.InsertEntity(menu);
                    entity.Menu = menu;
                }
                entity.ID = this.InsertEntity(entity);
            }
            // Reloads the frame so the caller gets the stored state.
            return this.GetEntity(entity.ID);
        }

        [Generated]
        protected override Frame Copy(Frame entity)
        {
            // Gives the frame its own new banner and menu records, cloned from the ones it
            // currently points at, instead of sharing them.
            var banner = entity.Banner;
            var menu = entity.Menu;

            if (banner != null)
            {
                IBannerService bs = ServiceFactory.GetService<IBannerService>();
                banner = bs.Load(banner.ID);
                // Resetting the ID to -1 makes InsertEntity store the reloaded banner as a new
                // row.
                banner.ID = -1;
                banner.Name = entity.Name;
                banner.Creator = VALRELIOUser.CurrentUser;
                banner.ID = bs.InsertEntity(banner);
            }

            if (menu != null)
            {
                IMenuService ms = ServiceFactory.GetService<IMenuService>();
                menu = ms.Load(menu.ID);
                var mis = new List<MenuItem>();
                // Items are sorted into a separate list by Level, OrderNo and ID, and the menu's
                // own collection is cleared. This way the menu is inserted without them, and the
                // items follow one by one, parents first when parents have a lower Level.
                mis.AddRange(menu.MenuItems.OrderBy(item => item.Level).ThenBy(item => item.OrderNo).ThenBy(item => item.ID).ToList());
                menu.MenuItems.Clear();
                menu.ID = -1;
                menu.Name = entity.Name;
                menu.Creator = VALRELIOUser.CurrentUser;
                menu.ID = ms.InsertEntity(menu);
                var menuItemService = ServiceFactory.GetService<IMenuItemService>();
                for (int j = 0; j < mis.Count; j++) 
                {
                    var mi = mis[j];
                    var oldId = mi.ID;
                    mi.ID = -1;
                    mi.Code = mi.Name + "$" + menu.ID;
                    mi.Menu = menu;
                    long newId = menuItemService.InsertEntity(mi);
                    // Points later items at the parent's new ID. For example, an item with old ID
                    // 10 inserted as 50 turns a later child's PID of 10 into 50. Only items after
                    // the current one are checked, so a child sorted before its parent keeps its
                    // old PID.
                    for (int t = j + 1; t < mis.Count; t++) 
                    {
                        if (mis[t].PID == oldId)
                        {
                            mis[t].PID = newId;
                        }
                    }
                }
            }

            entity.Menu = menu;
            entity.Banner = banner;
            // A frame with a positive ID is updated in place through Modify rather than
            // duplicated. Otherwise it becomes a new row, and the passed object is returned rather
            // than a reloaded one.
            if (entity.ID > 0)
            {
                return this.Modify(entity);
            }
            entity.ID = this.InsertEntity(entity);

            return entity;
        }

        [Generated]
        protected override bool Delete(Frame entity)
        {
            // Reloading means the checks below use stored values, not what the caller sent.
            entity = this.GetEntity(entity.ID);

            if (entity.FrameType.Value == FrameType.OrgFrame.Value && this.HasOrgFrameConfig(entity))
            {
                throw new VALRELIOPortalBizException("当前门户【" + entity.Name + "】" + "已经配置了组织门户类型无法删除");
            }

            if (entity.Released)
            {
                throw new VALRELIOPortalBizException("当前门户【" + entity.Name + "】" + "已经启用，无法删除");
            }
            // Menus and banners may be shared by several frames. The count still includes this
            // frame, because the frame is deleted last. So a count of 1 or less means no other
            // frame uses the menu, and it is deleted too.
            if (entity.Menu != null)
            {
                Criteria c = new Criteria();
                Filter filter = null;
                filter = Filter.New("Menu", OperatorType.Equal, entity.Menu);
                c.SetFilter(filter);
                int count = this.GetEntityListCount(c);
                if (count <= 1)
                {
                    IMenuService menuservice = ServiceFactory.GetService<IMenuService>();
                    menuservice.DeleteEntity(entity.Menu.ID);
                }
            }
            if (entity.Banner != null)
            {

                Criteria c = new Criteria();
                Filter filter = null;
                filter = Filter.New("Banner", OperatorType.Equal, entity.Banner);
                c.SetFilter(filter);
                int count = this.GetEntityListCount(c);
                if (count <= 1)
                {
                    IBannerService bannerservice = ServiceFactory.GetService<IBannerService>();
                    bannerservice.DeleteEntity(entity.Banner.ID);
                }
            }
            // FastMenu entries that reference the frame are deleted one by one.
            IFastMenuService fms = ServiceFactory.GetService<IFastMenuService>();
            Criteria cri = new Criteria();
            Filter fs = Filter.New("Frame", OperatorType.Equal, entity);
            cri.SetFilter(fs);
            List<FastMenu> fmlist = fms.GetEntityList(cri) as List<FastMenu>;
            if (fmlist != null)
            {
                foreach (var fm in fmlist)
                {
                    fms.DeleteEntity(fm.ID);
                }
            }

            // Portal pages are removed before the frame row. The method returns true unless an
            // exception is thrown.
            PortalPageController portalpagecontroller = new PortalPageController();
            portalpagecontroller.RemovePortalPage(entity.ID);

            this.DeleteEntity(entity.ID);

            return true;
        }

        [Generated]
        protected override void ModifyMenu(Frame entity, long menuID)
        {
            // Loads the menu by ID, attaches it and saves. The previous menu record is left as it
            // is.
            IMenuService MS = ServiceFactory.GetService<IMenuService>();
            Menu menu = MS.Load(menuID);
            entity.Menu = menu;
            this.SaveChanges(entity);
        }

        [Generated]
        protected override void ModifyBanner(Frame entity, long bannerID)
        {
            IBannerService BS = ServiceFactory.GetService<IBannerService>();
            Banner banner = BS.Load(bannerID);
            entity.Banner = banner;
            this.SaveChanges(entity);
        }

        private bool HasOrgFrameConfig(Frame entity)
        {
            IOrgFrameConfigService orgFrameConfigService = ServiceFactory.GetService<IOrgFrameConfigService>();
            Criteria c = new Criteria();
            Filter filter = null;
            filter = Filter.New("Frame", OperatorType.Equal, entity);
            c.SetFilter(filter);
            // A null list from the service counts as no configuration.
            IList<OrgFrameConfig> orgFrameConfigs = orgFrameConfigService.GetEntityList(c);
            if (orgFrameConfigs != null && orgFrameConfigs.Count > 0)
            {
                return true;
            }
            return false;
        }

        [Generated]
        protected override ModuleMenuItemMappingDTO[] GetMenuItemByModule(long FrameID, long[] ModuleIDs)
        {
            // Builds one DTO for each pair of requested module ID and matching menu item, in
            // ModuleIDs order. A null or empty ModuleIDs, or an unknown FrameID, gives an empty
            // array, and a repeated module ID repeats its pairs.
            List<ModuleMenuItemMappingDTO> list = new List<ModuleMenuItemMappingDTO>();
            if (ModuleIDs != null && ModuleIDs.Length > 0)
            {
                var frame = this.GetEntity(FrameID);
                if (frame == null)
                {
                    return list.ToArray();
                }
                // The menu's loaded items are used first; only when none are loaded are the menu's
                // leaf items queried.
                List<MenuItem> menuitems = frame.Menu.MenuItems.ToList();
                if (menuitems.Count <= 0)
                {
                    IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();
                    var criteria = new Criteria();
                    var filter = Filter.New("Menu", OperatorType.Equal, frame.Menu);
                    filter &= Filter.New("IsLeaf", OperatorType.Equal, true);
                    criteria.SetFilter(filter);
                    menuitems = menuItemService.GetEntityList(criteria).ToList();
                }
                foreach (var moduleID in ModuleIDs)
                {
                    foreach (var item in menuitems)
                    {
                        if (item.Module != null)
                        {
                            if (item.Module.ModuleId == moduleID)
                            {
                                list.Add(new ModuleMenuItemMappingDTO()
                                {
                                    ModuleID = moduleID,
                                    ModuleName = item.Module.ModuleName,
                                    MenuItemName = item.Name,
                                    MenuItemID = item.ID
                                });
                            }
                        }
                    }
                }
            }
            return list.ToArray();
        }

        protected FrameService() : base("VALRELIO.Portal.Frame") { }

        protected FrameService(string entityName) : base(entityName) { }
    }
}
