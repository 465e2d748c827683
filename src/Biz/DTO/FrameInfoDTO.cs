/*
 * Maps a Frame entity to this flat DTO and back. Going out, the banner, menu and creator
 * references collapse into ids and names, with -1 and empty strings marking a missing reference,
 * and IsAll also nests full banner and menu DTOs. Coming back, only ids are kept: the banner and
 * menu become stub entities holding just an ID, and a positive id is required, so the -1 markers
 * turn into nulled references. A frame whose ID is not positive gets the current user as its
 * creator.
 */
using System;
using System.Text;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Biz.DTO
{
    using VALRELIO.Portal.Entities;

    /// <summary>
    /// 框架结构数据传输对象
    /// </summary>
    [Serializable]
    public class FrameInfoDTO : BaseDTO
    {
        /// <summary>
        /// 框架id
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 框架名称
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 横幅id
        /// </summary>
        public long BannerID { get; set; }

        /// <summary>
        /// 横幅名称
        /// </summary>
        public String BannerName { get; set; }

        /// <summary>
        /// 菜单id
        /// </summary>
        public long MenuID { get; set; }

        /// <summary>
        /// 菜单名称
        /// </summary>
        public String MenuName { get; set; }


        /// <summary>
        /// 序号
        /// </summary>
        public int OrderNo { get; set; }

        /// <summary>
        /// 版式id
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 版式名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 创建者id
        /// </summary>
        public long Creator { get; set; }

        /// <summary>
        /// 创建者姓名
        /// </summary>
        public string CreatorName { get; set; }

        /// <summary>
        /// 隐藏横幅
        /// </summary>
        public Boolean HideBanner { get; set; }

        /// <summary>
        /// 发布状态
        /// </summary>
        public Boolean Released
        {
            get;
            set;
        }

        /// <summary>
        /// 框架菜单权限关联组织id
        /// </summary>
        public long RelationDept { get; set; }

        /// <summary>
        /// 是否复制菜单
        /// </summary>
        public bool CopyMenu { get; set; }

        /// <summary>
        /// 菜单的创建者，用于定义菜单是否为当前用户创建
        /// </summary>
        public string MenuCreatorName { get; set; }

        /// <summary>
        /// 横幅对象
        /// </summary>
        public BannerInfoDTO BannerInfo { get; set; }

        /// <summary>
        /// 菜单对象
        /// </summary>
        public MenuDTO MenuInfo { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameInfoDTO" /> class.
        /// </summary>
        public FrameInfoDTO()
        {
            // Neither Convert method sets RelationDept, so it stays -1 unless a caller assigns it.
            RelationDept = -1;
        }

        /// <summary>
        /// Converts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="IsAll">if set to <c>true</c> [is all].</param>
        /// <param name="IsCollectMenuItemTree">if set to <c>true</c> [is collect menu item tree].</param>
        /// <returns>FrameInfoDTO.</returns>
        public static FrameInfoDTO Convert(Frame entity, bool IsAll = false, bool IsCollectMenuItemTree = false)
        {
            // The base constructor leaves IsCurrentUser true; it is only turned off further down
            // when the creator differs.
            FrameInfoDTO dto = new FrameInfoDTO();
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            dto.OrderNo = entity.OrderNo;
            if (entity.FrameType != null)
            {
                dto.Type = entity.FrameType.Value;
                // Type codes "1", "2" and "3" each get a fixed display name; any other code leaves
                // TypeName as the empty string.
                string typeStr = "";
                switch (dto.Type)
                {
                    case "1": typeStr = "系统门户"; break;
                    case "2": typeStr = "个人门户"; break;
                    case "3": typeStr = "组织门户"; break;
                }
                dto.TypeName = typeStr;
            }
            else
            {
                // With no frame type, both fields become empty strings, not null.
                dto.Type = string.Empty;
                dto.TypeName = string.Empty;
            }

            if (entity.Banner != null)
            {
                dto.BannerID = entity.Banner.ID;
                dto.BannerName = entity.Banner.Name;
                // Without IsAll, BannerInfo stays null and only the banner id and name are filled.
                if (IsAll)
                {
                    dto.BannerInfo = BannerInfoDTO.Convert(entity.Banner);
                }
            }
            else
            {
                // -1 means no banner; the reverse Convert checks BannerID > 0, so -1 or 0 ends in
                // SetNull("Banner").
                dto.BannerID = -1;
                dto.BannerName = string.Empty;
            }

            if (entity.Menu != null)
            {
                dto.MenuID = entity.Menu.ID;
                dto.MenuName = entity.Menu.Name;
                if (entity.Menu.Creator != null)
                {
                    // MenuCreatorName is only set when the menu has a creator; otherwise it stays
                    // null rather than empty.
                    dto.MenuCreatorName = entity.Menu.Creator.Name;
                }
                if (IsAll)
                {
                    // Passing true for IsCard makes MenuDTO build the permission-filtered item
                    // tree, and IsCollectMenuItemTree is forwarded so that category nodes without
                    // children get pruned.
                    dto.MenuInfo = MenuDTO.Convert(entity.Menu, true, IsCollectMenuItemTree);
                }
            }
            else
            {
                dto.MenuID = -1;
                dto.MenuName = string.Empty;
            }

            if (entity.Creator != null)
            {
                // IsCurrentUser is cleared only when a user is logged in and is not the creator;
                // with no current user it stays true.
                if ((VALRELIOUser.CurrentUser != null) && (VALRELIOUser.CurrentUser.UserId != entity.Creator.UserId))
                {
                    dto.IsCurrentUser = false;
                }
                dto.Creator = entity.Creator.UserId;
                dto.CreatorName = entity.Creator.Name;
            }
            else
            {
                dto.Creator = -1;
                dto.CreatorName = string.Empty;
            }

            dto.HideBanner = entity.HideBanner;
            dto.Released = entity.Released;

            // The fresh DTO is marked as neither changed nor deleted.
            dto.IsChanged = false;
            dto.IsDelete = false;
            return dto;
        }


        /// <summary>
        /// Converts the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <returns>Frame.</returns>
        public static Frame Convert(FrameInfoDTO dto)
        {
            // Only ids are carried back: names, creator, RelationDept and CopyMenu from the DTO
            // are not copied.
            Frame entity = new Frame();
            entity.ID = dto.ID;
            entity.Name = dto.Name;

            entity.OrderNo = dto.OrderNo;
            // The Type string is turned back into a FrameType through EnumFactory, looked up by
            // the enum's full name.
            entity.FrameType = (FrameType)Runtime.DataObject.Enums.EnumFactory.ValueOf("VALRELIO.Portal.FrameType", dto.Type);
            // BannerID 12 gives a stub Banner with ID 12 and nothing else; BannerID -1 goes to the
            // else branch.
            if (dto.BannerID > 0)
            {
                Banner banner = new Banner();
                banner.ID = dto.BannerID;
                entity.Banner = banner;
            }
            else
            {
                // The reference is cleared through SetNull on the named property instead of being
                // left unassigned.
                entity.SetNull("Banner");
            }
            if (dto.MenuID > 0)
            {
                Menu menu = new Menu();
                menu.ID = dto.MenuID;
                entity.Menu = menu;
            }
            else
            {
                entity.SetNull("Menu");
            }
            // A new frame (ID 0 or below) takes the current user as creator; for an existing frame
            // Creator is left unset.
            if (entity.ID <= 0)
            {
                entity.Creator = VALRELIOUser.CurrentUser;
            }
            entity.HideBanner = dto.HideBanner;
            entity.Released = dto.Released;
            return entity;
        }
    }
}
