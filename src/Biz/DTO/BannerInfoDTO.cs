using System;
using VALRELIO.Portal.Entities;
using VALRELIO.Org.Entities;

namespace VALRELIO.Portal.Biz.DTO
{
    using VALRELIO.Org.Entities;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Runtime.DataObject.Entity;

    /// <summary>
    /// 门户对象类
    /// </summary>
    /// <remarks>
    /// 门户包括门户信息，框架信息，菜单信息等
    /// </remarks>
    [Serializable]
    public class BannerInfoDTO : BaseDTO
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public String Title { get; set; }

        /// <summary>
        /// Gets or sets the width of the logo.
        /// </summary>
        /// <value>The width of the logo.</value>
        public int LogoWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the logo.
        /// </summary>
        /// <value>The height of the logo.</value>
        public int LogoHeight { get; set; }

        /// <summary>
        /// Gets or sets the left of the logo.
        /// </summary>
        /// <value>The left of the logo.</value>
        public int LogoLeft { get; set; }

        /// <summary>
        /// Gets or sets the top of the logo.
        /// </summary>
        /// <value>The top of the logo.</value>
        public int LogoTop { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the logo img URL.
        /// </summary>
        /// <value>The logo img URL.</value>
        public String LogoImgUrl { get; set; }

        /// <summary>
        /// Gets or sets the left bg img URL.
        /// </summary>
        /// <value>The left bg img URL.</value>
        public String LeftBgImgUrl { get; set; }

        /// <summary>
        /// Gets or sets the bg img URL.
        /// </summary>
        /// <value>The bg img URL.</value>
        public String BgImgUrl { get; set; }

        /// <summary>
        /// Gets or sets the width of the right bg.
        /// </summary>
        /// <value>The width of the right bg.</value>
        public int RightBgWidth { get; set; }

        /// <summary>
        /// Gets or sets the right bg img URL.
        /// </summary>
        /// <value>The right bg img URL.</value>
        public String RightBgImgUrl { get; set; }

        /// <summary>
        /// Gets or sets the creator.
        /// </summary>
        /// <value>The creator.</value>
        public long Creator { get; set; }

        /// <summary>
        /// Set only when the banner has a creator, so with no creator it stays null, unlike the
        /// string fields that Convert turns into string.Empty. The reverse Convert never copies it
        /// back.
        /// </summary>
        public String CreatorName { get; set; }

        /// <summary>
        /// Converts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>BannerInfoDTO.</returns>
        public static BannerInfoDTO Convert(Banner entity)
        {
            // The entity must not be null, since it is read without a check. Null Name, Title and
            // image URLs become string.Empty, so callers can read them without null checks.
            BannerInfoDTO dto = new BannerInfoDTO();
            dto.ID = entity.ID;
            dto.Name = (entity.Name == null) ? string.Empty : entity.Name;
            dto.Title = (entity.Title == null) ? string.Empty : entity.Title;
            dto.LogoWidth = entity.LogoWidth;
            dto.LogoHeight = entity.LogoHeight;
            dto.LogoLeft = entity.LogoLeft;
            dto.LogoTop = entity.LogoTop;
            dto.Height = entity.Height;
            dto.LeftBgImgUrl = (entity.LeftBgImgUrl == null) ? string.Empty : entity.LeftBgImgUrl;
            dto.LogoImgUrl = (entity.LogoImgUrl == null) ? string.Empty : entity.LogoImgUrl;
            dto.BgImgUrl = (entity.BgImgUrl == null) ? string.Empty : entity.BgImgUrl;
            dto.RightBgWidth = entity.RightBgWidth;
            dto.RightBgImgUrl = (entity.RightBgImgUrl == null) ? string.Empty : entity.RightBgImgUrl;

            // With no creator, -1 is stored. The reverse Convert treats any Creator of 0 or below
            // as "no creator", so -1 round-trips to an entity without one.
            if (entity.Creator != null)
            {
                dto.Creator = entity.Creator.UserId;
                dto.CreatorName = entity.Creator.Name;
            }
            else
            {
                dto.Creator = -1;
            }

            // A DTO freshly built from stored data starts out neither changed nor deleted.
            dto.IsChanged = false;
            dto.IsDelete = false;
            return dto;
        }


        /// <summary>
        /// Converts the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <returns>Banner.</returns>
        public static Banner Convert(BannerInfoDTO dto)
        {
            // Strings are copied as they are, so empty strings written by the forward Convert stay
            // empty rather than going back to null.
            Banner entity = new Banner();
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            entity.Title = dto.Title;
            entity.LogoWidth = dto.LogoWidth;
            entity.LogoHeight = dto.LogoHeight;
            entity.LogoLeft = dto.LogoLeft;
            entity.LogoTop = dto.LogoTop;
            entity.Height = dto.Height;
            entity.LeftBgImgUrl = dto.LeftBgImgUrl;
            entity.LogoImgUrl = dto.LogoImgUrl;
            entity.BgImgUrl = dto.BgImgUrl;
            entity.RightBgWidth = dto.RightBgWidth;
            entity.RightBgImgUrl = dto.RightBgImgUrl;
            // A User holding only UserId is attached as a reference. Creator values of 0 or -1
            // leave entity.Creator unassigned.
            if (dto.Creator > 0)
            {
                entity.Creator = new User();
                entity.Creator.UserId = dto.Creator;
            }
            return entity;
        }
    }
}
