/*
 * Turns a stored fast-menu item into a transfer object. It copies the item's id and order, the
 * owning fast menu's id and, when that menu has a frame, the frame id.
 */
using System;


namespace VALRELIO.Portal.Biz.DTO
{
    public class FastMenuItemDTO:BaseDTO
    {
        /// <summary>
        /// 快捷菜单Id
        /// </summary>
        public long FastMenuID { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }
        public long MenuItemID { get; set; }
        public string MenuItemName { get; set; }
        public int Order { get; set; }
        public long FrameID { get; set; }

        /// <summary>
        /// The menu item id and name come from a fresh lookup through IMenuItemService.
        /// entity.MenuItem and entity.FastMenu are dereferenced without checks, so a null in either
        /// throws NullReferenceException.
        /// </summary>
        public static FastMenuItemDTO Convert(VALRELIO.Portal.Entities.FastMenuItem entity)
        {
            var dto=new FastMenuItemDTO();
            dto.ID = entity.ID;
            // The service is resolved on every call. The name is taken from the entity the service
            // returns, not from entity.MenuItem.
            var service = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Portal.Services.IMenuItemService>();
            var item = service.GetEntity(entity.MenuItem.ID);
            dto.MenuItemID = item.ID;
            dto.MenuItemName = item.Name;
            dto.FastMenuID = entity.FastMenu.ID;
            dto.Order = entity.OrderNo;
            // Without a frame, FrameID keeps its default of 0.
            if (entity.FastMenu.Frame != null)
            {
                dto.FrameID = entity.FastMenu.Frame.ID;
            }
            
            return dto;
        }
    }
}
