/*
 * Bundles a portal page's current frame, frame list, fast menu items, all fast menus and current
 * user. PageDTO pairs a page id with a frame id.
 */
using System.Collections.Generic;

namespace VALRELIO.Portal.Biz.DTO.Manage
{
    public class PortalPageDTO : BaseDTO
    {
        public FrameInfoDTO FrameInfo { get; set; }
        public List<FrameInfoDTO> FrameList { get; set; }
        public List<FastMenuItemDTO> FastMenuList { get; set; }
        public List<FastMenuDTO> TotalFastMenu { get; set; }
        public IDCodeNameDTO CurrentUser { get; set; }
    }

    public class PageDTO : BaseDTO
    {
        public long pageId { get; set; }
        public long frameId { get; set; }
    }
}
