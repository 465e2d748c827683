using System;
using System.Collections.Generic;
using System.Text;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Biz.DTO
{
    using System.Collections.Generic;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Util;

    /// <summary>
    /// FastMenuDTO类
    /// </summary>
    /// <remarks>
    /// 快捷菜单
    /// </remarks>
    public class FastMenuDTO : BaseDTO
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>The user.</value>
        public IDCodeNameDTO User { get; set; }

        /// <summary>
        /// Gets or sets the frame.
        /// </summary>
        /// <value>The frame.</value>
        public FrameInfoDTO Frame { get; set; }

        /// <summary>
        /// Gets or sets the fast menu items.
        /// </summary>
        /// <value>The fast menu items.</value>
        public List<FastMenuItemDTO> FastMenuItems { get; set; }

        /// <summary>
        /// Gets or sets the relation dept.
        /// </summary>
        /// <value>The relation dept.</value>
        public long RelationDept { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FastMenuDTO" /> class.
        /// </summary>
        public FastMenuDTO()
        {
            // -1 means no related department. Convert keeps it whenever the entity has no Dept.
            RelationDept = -1;
        }

        /// <summary>
        /// Converts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>FastMenuDTO.</returns>
        public static FastMenuDTO Convert(FastMenu entity)
        {
            // A null entity gives a null DTO rather than an exception.
            if (entity == null)
            {
                return null;
            }
            FastMenuDTO dto = new FastMenuDTO();
            dto.ID = entity.ID;
            // FrameInfoDTO.Convert reads the entity without a null check, so the menu's Frame must
            // be present.
            dto.Frame = FrameInfoDTO.Convert(entity.Frame);
            // User is never null here. With no entity user it keeps ID 0 and null Code and Name.
            dto.User = new IDCodeNameDTO();
            if (entity.User != null)
            {
                dto.User.ID = entity.User.UserId;
                // Code and Name both take the user's name.
                dto.User.Code = dto.User.Name = entity.User.Name;
            }
            if (entity.Dept != null)
            {
                dto.RelationDept = entity.Dept.DeptId;
            }

            dto.FastMenuItems = new List<FastMenuItemDTO>();
            // FastMenuItem must not be null. An empty collection gives an empty list.
            foreach (var item in entity.FastMenuItem)
            {
                dto.FastMenuItems.Add(FastMenuItemDTO.Convert(item));
            }
            return dto;
        }
    }
}
