/*
 * Exposes the menu administration actions to the UI layer, turning Menu entities from IMenuService
 * into MenuDTO trees and back. Edits arrive as a DTO tree. ModifyDTO gives new nodes temporary
 * negative IDs, resets parent IDs from tree position, gathers only changed or deleted items and
 * hands them to IMenuService.Modify on one entity. SynchronizeModulePage reuses that path to
 * mirror a module page's add, rename or delete into the menu with key 1, creating missing category
 * nodes along the module tree path. CopyMenu clones a menu row by row, remapping parent IDs as new
 * item IDs come back, and points a frame at the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Util;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Services.Common.Services;

namespace VALRELIO.Portal.Biz.WebUI.Manage.MenuManage{
	/// <summary>
	/// Menu业务处理Controller
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.Biz.WebUI.Manage.MenuManage", MetadataRuntimeType.UIController)]
	public class MenuUIController
    {
		#region Name Const
		private const string ENTITY_NAME = "VALRELIO.Portal.Menu";
		#endregion

		/// <summary>
		/// Converts every menu matched by an empty Criteria, calling Convert with false. Failures
		/// are not thrown to the caller but reported as a list holding one DTO with IsError set.
		/// </summary>
		[UIActionAttribute]
		public List<MenuDTO> LoadList()
		{
			List<MenuDTO> dtoList = new List<MenuDTO>();
            try 
            {
                IMenuService service = ServiceFactory.GetService<IMenuService>();
                Menu[] entities = service.LoadList(new Criteria());
                foreach (Menu entity in entities)
                {
                    dtoList.Add(MenuDTO.Convert(entity, false));
                }
            }
            catch (Exception ex)
            {
                // Any items converted before the failure are discarded, so the caller sees only
                // the error entry.
                dtoList = new List<MenuDTO>();
                MenuDTO errMsg = new MenuDTO();
                errMsg.IsError = true;
                // Only one level of InnerException is read, and its message is preferred over the
                // outer one.
                if (ex.InnerException != null)
                {
                    errMsg.ErrorMsg = ex.InnerException.Message;
                }
                else
                {
                    errMsg.ErrorMsg = ex.Message;
                }

                dtoList.Add(errMsg);
            }
            return dtoList;
		}

		/// <summary>
		/// A negative id means a new menu. A blank DTO is returned, filled with the current user as
		/// creator when a user is signed in, and the service is not called.
		/// </summary>
		[UIActionAttribute]
		public MenuDTO Load(long id)
		{
            MenuDTO dto;
            if (id < 0)
            {
                dto = new MenuDTO();
                User user = VALRELIOUser.CurrentUser;
                if (user != null)
                {
                    dto.Creator = user.UserId;
                    dto.CreatorName = user.Name;
                }
            }
            else
            {
                IMenuService service = ServiceFactory.GetService<IMenuService>();
                KeyCriteria<long> cri = new KeyCriteria<long>(id);
                Menu entity = service.Load(cri);
                dto = MenuDTO.Convert(entity);
            }
            return dto;	
 		}
		
		[UIActionAttribute]
        public MenuDTO Modify(MenuDTO dto)
		{
			
			return ModifyDTO(dto);
		}

        /// <summary>
        /// Persists an edited DTO tree. The root node (dto.MenuItem) is never saved itself. Each of
        /// its direct children gets PID "0" and is numbered and walked in turn, sharing one index
        /// so temporary IDs stay distinct across the whole tree. Only nodes flagged IsDelete or
        /// IsChanged are attached to the entity, keyed to the menu's ID. With no MenuItem the menu
        /// is saved without item changes.
        /// </summary>
        private MenuDTO ModifyDTO(MenuDTO dto)
        {
            int index = -1;
            List<MenuItemDTO> list = new List<MenuItemDTO>();
            if (dto.MenuItem != null)
            {
                foreach (MenuItemDTO child in dto.MenuItem.ChildItem)
                {
                    child.PID = "0";
                    calcMenuItem(child, ref index);
                    list.AddRange(collectChangedMenuItemDTO(child));
                }
            }

            Menu entity = MenuDTO.Convert(dto);
            foreach (MenuItemDTO itemDTO in list)
            {
                entity.MenuItems.Add(MenuItemDTO.Convert(itemDTO, entity.ID));
            }

            IMenuService service = ServiceFactory.GetService<IMenuService>();

            entity = service.Modify(entity);

            // The caller receives the entity returned by the service, converted back to a DTO, not
            // the DTO it sent in.
            return MenuDTO.Convert(entity);
        }

        /// <summary>
        /// Pre-order walk that returns the node itself when it is flagged for delete or change,
        /// then the flagged nodes of each subtree. An unflagged parent does not hide flagged
        /// children.
        /// </summary>
        private List<MenuItemDTO> collectChangedMenuItemDTO(MenuItemDTO dto)
        {
            List<MenuItemDTO> list = new List<MenuItemDTO>();
            if (dto.IsDelete || dto.IsChanged)
            {
                list.Add(dto);
            }
            foreach (MenuItemDTO child in dto.ChildItem)
            {
                list.AddRange(collectChangedMenuItemDTO(child));
            }
            return list;
        }

        /// <summary>
        /// Gives each node whose ID is not numeric a temporary negative ID by pre-decrementing the
        /// shared counter. Starting from -1, the first such node becomes "-2", the next "-3", and
        /// so on in pre-order. Each child's PID is then set from its parent's possibly new ID, and
        /// a deleted parent marks all of its descendants deleted before they are visited.
        /// </summary>
        private void calcMenuItem(MenuItemDTO dto, ref int index)
        {
            if (!BaseDTO.IsNumber(dto.ID))
            {
                dto.ID = (--index).ToString();
            }

            if (dto.ChildItem != null && dto.ChildItem.Count > 0)
            {
                foreach (MenuItemDTO child in dto.ChildItem)
                {
                    child.PID = dto.ID;
                    if (dto.IsDelete)
                    {
                        child.IsDelete = true;
                    }
                    calcMenuItem(child, ref index);
                }
            }


        }

        /// <summary>
        /// Collects every node in the subtree whose Module equals the id, including the start node.
        /// The result is an empty list, not null, when nothing matches.
        /// </summary>
        private List<MenuItemDTO> findMenuItem(MenuItemDTO pmiDTO,long moduleID)
        {
            List<MenuItemDTO> list = new List<MenuItemDTO>();
            if (pmiDTO.Module == moduleID)
            {
                list.Add(pmiDTO);
            }
            foreach (MenuItemDTO dto in pmiDTO.ChildItem)
            {
                list.AddRange(findMenuItem(dto, moduleID));
            }
            return list;
        }

        /// <summary>
        /// Depth-first search returning the first category node with the given name, or null.
        /// </summary>
        private MenuItemDTO findMenuItem(MenuItemDTO pmiDTO, string nodeName)
        {
            if (pmiDTO.Name == nodeName && pmiDTO.IsCategory)
            {
                return pmiDTO;
            }
            MenuItemDTO tmi;
            foreach (MenuItemDTO dto in pmiDTO.ChildItem)
            {
                tmi = findMenuItem(dto, nodeName);
                if (tmi != null)
                {
                    return tmi;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first node at exactly nodeLevel with the given name. A subtree is cut off
        /// once a node's Level passes nodeLevel, which assumes Level grows with depth.
        /// </summary>
        private MenuItemDTO findMenuItem(MenuItemDTO pmiDTO, string nodeName, int nodeLevel)
        {
            if (pmiDTO.Level > nodeLevel)
            {
                return null;
            }
            if (pmiDTO.Name == nodeName && pmiDTO.Level == nodeLevel)
            {
                return pmiDTO;
            }
            MenuItemDTO tmi;
            foreach (MenuItemDTO dto in pmiDTO.ChildItem)
            {
                tmi = findMenuItem(dto, nodeName, nodeLevel);
                if (tmi != null)
                {
                    return tmi;
                }
            }
            return null;
        }

		[UIActionAttribute]
		public MenuDTO Delete(long[] ids)
		{
            // The returned DTO is empty and carries no error flag. Each id is sent to the service
            // as a Menu holding only its ID.
            MenuDTO msg = new MenuDTO();

            foreach (long id in ids)
            {
                IMenuService service = ServiceFactory.GetService<IMenuService>();
                Menu entity = new Menu();
                entity.ID = id;
                service.Delete(entity);
            }
            
			return msg;
		}

        [UIActionAttribute]
        public MenuDTO LoadFastMenu(long frameId, long deptId = -1)
        {
            IFastMenuItemService service = ServiceFactory.GetService<IFastMenuItemService>();
            return service.LoadFastMenu(frameId, deptId);
        }

        [UIActionAttribute]
        public MenuDTO ModifyFastMenu(MenuDTO dto, long deptId = -1)
        {
            IFastMenuItemService service = ServiceFactory.GetService<IFastMenuItemService>();
            return service.ModifyFastMenu(dto, deptId);
        }

        /// <summary>
        /// Mirrors one module page change into the menu stored under key 1 and saves it through
        /// ModifyDTO. Input with no name or a non-positive ID is rejected with false. Otherwise
        /// true is returned, including for UnChanged, where nothing is saved.
        /// </summary>
        public bool SynchronizeModulePage(ModulePageDTO modulePageDTO)
        {
            if (modulePageDTO == null) return false;
            if (string.IsNullOrEmpty(modulePageDTO.Name)) return false;
            if (modulePageDTO.ID <= 0) return false;

            Menu menu = ServiceFactory.GetService<IMenuService>().Load(new KeyCriteria<long>(1));
            MenuDTO myDTO = MenuDTO.Convert(menu);
            List<MenuItemDTO> nodeList = new List<MenuItemDTO>();
            // Items are ordered by Level, then OrderNo, then ID, before buildDTOTree sets the root
            // node that every search below starts from.
            myDTO.MenuItem = MenuDTO.buildDTOTree(menu.MenuItems.OrderBy(item => item.Level).ThenBy(item => item.OrderNo).ThenBy(item => item.ID).ToList(), ref nodeList);

            if (myDTO == null)
            {
                return true;
            }

            if (modulePageDTO.PageStatus ==VALRELIO.Portal.Biz.DTO.Manage.ModulePageStatusEnum.UnChanged)
            {
                return true;
            }

            if (modulePageDTO.PageStatus == VALRELIO.Portal.Biz.DTO.Manage.ModulePageStatusEnum.Delete)
            {
                // A delete flags every item bound to the page's module. calcMenuItem in ModifyDTO
                // then extends the flag to their children.
                List<MenuItemDTO> listDTO = findMenuItem(myDTO.MenuItem, modulePageDTO.ID);
                if (listDTO != null)
                {
                    foreach (MenuItemDTO dto in listDTO)
                    {
                        dto.IsDelete = true;
                    }
                }
            }
            else if (modulePageDTO.PageStatus == VALRELIO.Portal.Biz.DTO.Manage.ModulePageStatusEnum.Modify)
            {
                // Every item bound to the module is renamed to the page name and flagged as
                // changed so that ModifyDTO saves it.
                List<MenuItemDTO> listDTO = findMenuItem(myDTO.MenuItem, modulePageDTO.ID);
                if (listDTO != null)
                {
                    foreach (MenuItemDTO dto in listDTO)
                    {
                        dto.IsChanged = true;
                        dto.Name = modulePageDTO.Name;
                        dto.Module = modulePageDTO.ID;

                    }
                }
            }

            else if (modulePageDTO.PageStatus == VALRELIO.Portal.Biz.DTO.Manage.ModulePageStatusEnum.Add)
            {

                List<MenuItemDTO> list = null;

                IModuleTreeService service = ServiceFactory.GetService<IModuleTreeService>();

                Criteria cri = new Criteria();

                // The page's BizFullCode locates its module tree node. When no node matches, no
                // item is added, but the menu still goes through ModifyDTO.
                cri.SetFilter(Filter.Equal("FullCode",modulePageDTO.BizFullCode));


                IList<VALRELIO.Services.Common.Entities.ModuleTree> matchingNodes = service.GetEntityList(cri);

                if (matchingNodes.Count > 0)
                {

                    VALRELIO.Services.Common.Entities.ModuleTree entity = matchingNodes[0];

                    List<VALRELIO.Services.Common.Entities.ModuleTree> categoryPath = new List<VALRELIO.Services.Common.Entities.ModuleTree>();

                    categoryPath.Add(entity);

                    // Climbs parent links up to a Level 1 node, inserting each ancestor at the
                    // front so categoryPath runs from the top level down to the matched node.
                    while (entity.Level > 1)
                    {
                        entity = service.GetEntity(new KeyCriteria<long>(entity.PID));
                        if (entity != null)
                        {
                            categoryPath.Insert(0, entity);
                        }
                    }
                    MenuItemDTO fatherDTO = null;
                    MenuItemDTO grandDTO = null;
                    // Walks the path one level at a time: path position i is looked for at menu
                    // Level i + 1, first under the root and then under the category found or
                    // created at the previous step.
                    for (int i = 0; i < categoryPath.Count; i++)
                    {
                        VALRELIO.Services.Common.Entities.ModuleTree pathNode = categoryPath[i];
                        if (fatherDTO == null)
                        {
                            fatherDTO = findMenuItem(myDTO.MenuItem, pathNode.Name, i + 1);
                            grandDTO = myDTO.MenuItem;
                        }
                        else
                        {
                            grandDTO = fatherDTO;
                            fatherDTO = findMenuItem(fatherDTO, pathNode.Name, i + 1);
                        }

                        if (fatherDTO == null)
                        {
                            // A missing category is created as a changed node with ID "-1" and
                            // appended after its siblings. ModifyDTO later resets its PID from its
                            // place in the tree.
                            fatherDTO = new MenuItemDTO();
                            fatherDTO.IsChanged = true;
                            fatherDTO.ID = "-1";
                            fatherDTO.Name = pathNode.Name;
                            fatherDTO.Level = i + 1;
                            fatherDTO.PID = pathNode.PID.ToString();
                            fatherDTO.IsCategory = true;

                            fatherDTO.Order = grandDTO.ChildItem.Count + 1;
                            grandDTO.ChildItem.Add(fatherDTO);
                        }
                    }

                    // After the loop, fatherDTO is the category for the module node itself. An
                    // item already bound to the page anywhere under it is reused instead of adding
                    // a new one.
                    list = findMenuItem(fatherDTO, modulePageDTO.ID);

                    if (list == null || list.Count == 0)
                    {
                        string mName = modulePageDTO.Name;
                        string mSuffix = string.Empty;
                        int suffix = 0;

                        // Picks a numeric suffix so the new leaf's name differs from siblings that
                        // start with the page name. With siblings "Page" then "Page2" in that
                        // order, the first sets suffix to 1. The second has remainder "2", which
                        // matches the integer pattern, so suffix rises to 3 and the name becomes
                        // "Page3".
                        foreach (MenuItemDTO dto in fatherDTO.ChildItem)
                        {
                            if (!string.IsNullOrEmpty(dto.Name) && dto.Name.IndexOf(mName) == 0)
                            {
                                if (dto.Name == mName)
                                {
                                    suffix = 1;
                                }
                                else
                                {
                                    mSuffix = dto.Name.Substring(mName.Length);
                                }

                                if (!string.IsNullOrEmpty(mSuffix))
                                {
                                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[-]?[1-9]{1}\d*$|^[0]{1}$");
                                    if (r.IsMatch(mSuffix))
                                    {
                                        int tsuffix = Convert.ToInt32(mSuffix);
                                        if (suffix <= tsuffix)
                                        {
                                            suffix = tsuffix + 1;
                                        }
                                    }
                                }
                            }
                        }
                        
                        list = new List<MenuItemDTO>();
                        // The new leaf goes one level below fatherDTO and last among its children,
                        // flagged as changed so that ModifyDTO inserts it.
                        MenuItemDTO pageMenuDTO = new MenuItemDTO();
                        pageMenuDTO.IsChanged = true;
                        pageMenuDTO.ID = "-1";
                        pageMenuDTO.Name = modulePageDTO.Name;
                        if (suffix > 0)
                        {
                            pageMenuDTO.Name = pageMenuDTO.Name + suffix;
                        }
                        pageMenuDTO.Level = fatherDTO.Level + 1;
                        pageMenuDTO.IsLeaf = true;
                        pageMenuDTO.PID = fatherDTO.ID;
                        pageMenuDTO.Order = fatherDTO.ChildItem.Count + 1;
                        
                        fatherDTO.ChildItem.Add(pageMenuDTO);
                        list.Add(pageMenuDTO);
                    
                    }
                    // Both a reused item and a newly created leaf are bound to the page's module.
                    foreach (MenuItemDTO dto in list)
                    {
                        dto.Module = modulePageDTO.ID;
                    }
                }

                
            }

            ModifyDTO(myDTO);      

            return true;
        }
     
        /// <summary>
        /// 拷贝菜单
        /// </summary>
        /// <param name="frameId">框架主键</param>
        /// <param name="oldMenuId">原菜单主键</param>
        /// <returns>新菜单主键</returns>
        [UIActionAttribute]
        public long CopyMenu(long frameId, long oldMenuId)
        {
            // 1.仅拷贝当前选择菜单子结点信息
            // 2.记录所有菜单子结点ID和新菜子结点ID映射表
            // 3.调整所有菜单子结点的父结点ID
            
            IFrameService frameService = ServiceFactory.GetService<IFrameService>();
            IMenuService menuService = ServiceFactory.GetService<IMenuService>();

            Frame frame = frameService.GetEntity(frameId);
            Menu menu = menuService.Load(oldMenuId);

            // 主菜子结点按Level-OrderNo-ID排序
            List<MenuItem> itemList = new List<MenuItem>();
            // Items are snapshotted sorted by Level first, so a parent is always inserted before
            // any child that points to it. The menu itself is then inserted with an empty item
            // collection, and items are added one by one below.
            itemList.AddRange(menu.MenuItems.OrderBy(item => item.Level).ThenBy(item => item.OrderNo).ThenBy(item => item.ID).ToList());
            menu.MenuItems.Clear();

            // Resetting ID to -1 stores the loaded menu as a new row. menu.ID then holds the new
            // key, used for item codes and as the return value.
            menu.ID = -1;
            menu.Creator = VALRELIOUser.CurrentUser;
            menu.ID = menuService.InsertEntity(menu);

            IMenuItemService mItemService = ServiceFactory.GetService<IMenuItemService>();
            for (int i = 0; i < itemList.Count; ++i)
            {
                MenuItem mItem = itemList[i];
                long oldMenuItemID = mItem.ID;
                mItem.ID = -1;
                // Code joins the item name with the new menu ID. For example, an item named "Home"
                // gets "Home$42" when the copy's ID is 42.
                mItem.Code = mItem.Name + "$" + menu.ID;
                mItem.Menu = menu;
                long newMenuItemID = mItemService.InsertEntity(mItem);

                // Once an item has its new ID, every later item whose PID still holds the old ID
                // is repointed. Because later items are at the same or a deeper Level, each child
                // is fixed before it is inserted. For example, an item copied from ID 10 to 57
                // changes its child's PID from 10 to 57.
                for (int j = i+1; j < itemList.Count; ++j)
                {
                    if (itemList[j].PID==oldMenuItemID)
                    {
                        itemList[j].PID = newMenuItemID;
                    }
                }
            }
            
            // The frame is switched to the copy, and the original menu stays in place.
            frame.Menu = menu;
            frameService.SaveChanges(frame);
            
            return menu.ID;
        }
    }

}
