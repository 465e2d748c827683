/*
 * Loads, saves and deletes menus together with their menu items, and the abstract class forwards
 * each IMenuService call to a protected override. Modify first saves or inserts the menu so its id
 * exists. It then walks the item list once, inserting or updating live items from the front and
 * deleting flagged items from the back, and finally reloads the menu. Delete refuses menus the
 * frame UI still references and removes the menu's fast menus before the menu.
 */
using System;
using System.Collections.Generic;
using System.Web;

using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.WebUI;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;

namespace VALRELIO.Portal.Services
{
    [Version("1.0.0.0")]
    [Generated]
    public abstract class AbstractMenuService : BaseEntityService<long, Menu>, IMenuService
    {
        protected const string METADATA_NAME = "VALRELIO.Portal.Menu";

        [Generated]
        protected abstract Menu[] LoadList( Criteria criteria );

        [Generated]
        protected abstract Menu Load( KeyCriteria<long> keyCriteria );

        [Generated]
        protected abstract Menu Modify( Menu entity );

        [Generated]
        protected abstract bool Delete( Menu entity );

        protected AbstractMenuService( string entityName ) : base( entityName )
        {
        }

        [Generated]
        Menu[] IMenuService.LoadList( Criteria criteria )
        {
            return LoadList( criteria );
        }

        [Generated]
        Menu IMenuService.Load( KeyCriteria<long> keyCriteria )
        {
            return Load( keyCriteria );
        }

        [Generated]
        Menu IMenuService.Modify( Menu entity )
        {
            return Modify( entity );
        }

        [Generated]
        bool IMenuService.Delete( Menu entity )
        {
            return Delete( entity );
        }
    }

    ///<summary>
    ///手动编写业务服务类的实现部分
    ///</summary>
    [Business("VALRELIO.Portal.Menu", MetadataRuntimeType.Service)]
    public class MenuService : AbstractMenuService
    {
        #region IMenuService Members

        /// <summary>
        /// 从数据库加载菜单列表
        /// </summary>
        [Generated]
        protected override Menu[] LoadList( Criteria criteria )
        {
            List<Menu> menus = GetEntityList( criteria ) as List<Menu>;
            return menus.ToArray();
        }

        /// <summary>
        /// 从数据库中加载菜单
        /// </summary>
        /// <param name="keyCriteria"></param>
        /// <returns></returns>
        [Generated]
        protected override Menu Load( KeyCriteria<long> keyCriteria )
        {
            return GetEntity( keyCriteria );
        }

        /// <summary>
        /// 修改菜单,该菜单包含了菜单项，对菜单包含的菜单项进行修改
        /// </summary>
        /// <param name="entity">菜单对象</param>
        /// <returns></returns>
        [Generated]
        protected override Menu Modify( Menu entity )
        {
            // The items are copied before the menu is saved because a new menu has its MenuItems
            // collection cleared so it is inserted without items. This copy is what drives the
            // item loop.
            List<MenuItem> menuItems = new List<MenuItem>();
            menuItems.AddRange( entity.MenuItems );

            // A positive ID marks a menu already stored, which is updated. Any other value causes
            // an insert, and the returned key becomes the ID used for every item below.
            long menuId = entity.ID;

            //标识菜单是否已经保存到数据库
            if ( menuId > 0 )
            {
                SaveChanges( entity );
            }
            else
            {
                entity.MenuItems.Clear();


                entity.ID = InsertEntity( entity );
                menuId = entity.ID;
            }

            entity.ID = menuId;

            //对原来的菜单删除
            int menuItemNum = menuItems.Count;
            IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();

            // One pass serves two walks: menuItem goes front to back for inserts and updates, and
            // reversedMenuItem goes back to front for deletions, so each item is visited once in
            // each direction. With parents listed before children, children are deleted before
            // their parents.
            for ( int i = 0 ; i < menuItemNum ; i++ )
            {
                MenuItem menuItem = menuItems[i];
                MenuItem reversedMenuItem = menuItems[menuItemNum - 1 - i];

                #region 操作菜单项

                //插入/修改菜单
                if ( !menuItem.IsDelete )
                {
                    long keyId = menuItem.ID;

                    menuItem.Menu = entity;

                    if ( keyId > 0 )
                    {
                        menuItemService.SaveChanges( menuItem );
                    }
                    else
                    {
                        // New items get a Code made of their Name, a dollar sign and the menu id,
                        // e.g. "Home$15".
                        menuItem.Code = menuItem.Name + "$" + entity.ID;
                        // After the insert, later items whose PID equals this item's old unsaved
                        // ID are repointed to the new key. For example, old ID -1 inserted as 57
                        // turns every later PID of -1 into 57. This reaches only children listed
                        // after their parent.
                        long newKeyId = menuItemService.InsertEntity( menuItem );
                        //更新子菜单的父ID
                        for ( int j = i + 1 ; j < menuItemNum ; j++ )
                        {
                            if ( menuItems[j].PID == keyId )
                            {
                                menuItems[j].PID = newKeyId;
                            }
                        }
                    }
                }
                //删除菜单
                if ( reversedMenuItem.IsDelete && reversedMenuItem.ID > 0 )
                {
                    // Fast menu items referring to the flagged item are deleted before the item
                    // itself.
                    IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
                    Criteria criteria = new Criteria();
                    criteria.SetFilter( Filter.New( "MenuItem", OperatorType.Equal, reversedMenuItem ) );
                    IList<FastMenuItem> entities = fastMenuItemService.GetEntityList( criteria );
                    if ( entities != null && entities.Count > 0 )
                    {
                        foreach ( FastMenuItem fastMenuItem in entities )
                        {
                            fastMenuItemService.DeleteEntity( fastMenuItem.ID );
                        }
                    }
                    menuItemService.DeleteEntity( reversedMenuItem.ID );
                }
                #endregion
            }

            //最后加载该菜单
            return Load( menuId );
        }

        /// <summary>
        /// 删除菜单 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        [Generated]
        protected override bool Delete( Menu entity )
        {
            // A menu still referenced by the frame UI throws before anything is deleted.
            if ( VALRELIO.Portal.Biz.WebUI.Manage.FrameManage.FrameUIController.IsReferenced( entity ) )
            {
                throw new VALRELIOPortalBizException( "当前菜单已经被使用，删除失败" );
            }
            // Fast menus with this MenuID are removed before the menu row, and the method returns
            // true on every path that does not throw.
            IFastMenuService fastMenuService = ServiceFactory.GetService<IFastMenuService>();
            Criteria criteria = new Criteria();
            criteria.SetFilter( Filter.New( "MenuID", OperatorType.Equal, entity.ID ) );
            IList<FastMenu> entities = fastMenuService.GetEntityList( criteria );
            if ( entities != null && entities.Count > 0 )
            {
                foreach ( FastMenu fastMenu in entities )
                {
                    fastMenuService.DeleteEntity( fastMenu.ID );
                }
            }
            DeleteEntity( entity.ID );
            return true;
        }
        #endregion

        protected MenuService() : base( "VALRELIO.Portal.Menu" )
        {
        }

        protected MenuService( string entityName ) : base( entityName )
        {
        }
    }
}
