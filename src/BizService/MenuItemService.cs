/*
 * Removes the menu items tied to a module. The abstract class routes the IMenuItemService call to
 * the protected RemoveByModule override. The concrete class loads the module, lists its menu
 * items, and either detaches or deletes each one depending on the module's type id.
 */
using System;
using VALRELIO.Portal.Entities;
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.Biz.DataObject.Validations;
using VALRELIO.Runtime.Biz.Service.Query;
using VALRELIO.Runtime.Core.Loaders;


namespace VALRELIO.Portal.Services
{
    [Version("1.0.0.0")]
    [Generated]
    public abstract class AbstractMenuItemService : TreeService<MenuItem>, IMenuItemService
    {
        protected const string METADATA_NAME = "VALRELIO.Portal.MenuItem";

        [Generated]
        protected abstract void RemoveByModule(long ModuleID);

        protected AbstractMenuItemService(string entityName) : base(entityName)
        {
        }

        [Generated]
        void IMenuItemService.RemoveByModule(long ModuleID)
        {
            RemoveByModule(ModuleID);
        }
    }

    [Business("VALRELIO.Portal.MenuItem", MetadataRuntimeType.Service)]
    public class MenuItemService : AbstractMenuItemService
    {
        #region IMenuItemService Members
        [Generated]
        protected override void RemoveByModule(long ModuleID)
        {
            IModuleService moduleService = ServiceFactory.GetService<IModuleService>();
            Module module = moduleService.GetEntity(ModuleID);
            // An unknown module id does nothing. The same holds if GetEntityList returns something
            // other than a List<MenuItem>, since the as cast then yields null.
            if ( module != null )
            {
                Criteria criteria = new Criteria();
                Filter filter = Filter.New( "Module", OperatorType.Equal, module );
                criteria.SetFilter( filter );
                List<MenuItem> menuItems = GetEntityList( criteria ) as List<MenuItem>;
                if ( menuItems != null )
                {
                    IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
                    foreach ( MenuItem menuItem in menuItems )
                    {
                        // For module type id 100 the items are kept and only lose their module
                        // reference. For any other type, each item's fast menu entries are deleted
                        // before the item itself, so no FastMenuItem is left pointing at a removed
                        // item.
                        if ( module.ModuleType.ModuleTypeID == 100 )
                        {
                            menuItem.Module = null;
                            SaveChanges(menuItem);
                        }
                        else
                        {
                            // The criteria and filter variables are reused for the per-item
                            // FastMenuItem query; the outer item list has already been loaded.
                            criteria = new Criteria();
                            filter = Filter.New( "MenuItem", OperatorType.Equal, menuItem );
                            criteria.SetFilter( filter );
                            List<FastMenuItem> entities = fastMenuItemService.GetEntityList( criteria ) as List<FastMenuItem>;
                            if ( entities != null )
                            {
                                foreach ( FastMenuItem entity in entities )
                                {
                                    fastMenuItemService.DeleteEntity( entity.ID );
                                }
                            }
                            DeleteEntity( menuItem.ID );
                        }
                    }
                }
            }
        }
        #endregion

        protected MenuItemService() : base("VALRELIO.Portal.MenuItem")
        {
        }

        protected MenuItemService(string entityName) : base(entityName)
        {
        }
    }
}
