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

        public static FastMenuItemDTO Convert(VALRELIO.Portal.Entities.FastMenuItem entity)
        {
            var mode=new FastMenuItemDTO();
            mode.ID = entity.ID;
            var service = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Portal.Services.IMenuItemService>();
            var item = service.GetEntity(entity.MenuItem.ID);
            mode.MenuItemID = item.ID;
            mode.MenuItemName = item.Name;
            mode.FastMenuID = entity.FastMenu.ID;
            mode.Order = entity.OrderNo;
            if (entity.FastMenu.Frame != null)
            {
                mode.FrameID = entity.FastMenu.Frame.ID;
            }
            
            return mode;
        }
    }
}
