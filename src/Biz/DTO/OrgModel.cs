using System.Collections.Generic;
namespace VALRELIO.Portal.Biz.DTO
{
    using System.Collections.Generic;
    using VALRELIO.Portal.Biz.DTO;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Util;

    /// <summary>
    /// A tree node for an org frame config. Children and FrameInfo are never null after
    /// construction.
    /// </summary>
    public class OrgModel : IDCodeNameDTO
    {
        public OrgModel()
        {
            Children = new List<OrgModel>();
            FrameInfo = new FrameInfoDTO();
        }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>The children.</value>
        public List<OrgModel> Children { get; set; }

        /// <summary>
        /// Gets or sets the frame info.
        /// </summary>
        /// <value>The frame info.</value>
        public FrameInfoDTO FrameInfo { get; set; }

        /// <summary>
        /// Gets or sets the P ID.
        /// </summary>
        /// <value>The P ID.</value>
        public long PID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [leaf].
        /// </summary>
        /// <value><c>true</c> if [leaf]; otherwise, <c>false</c>.</value>
        public bool Leaf { get; set; }

        /// <summary>
        /// Gets or sets the type of the node.
        /// </summary>
        /// <value>The type of the node.</value>
        public string NodeType { get; set; }

        /// <summary>
        /// Converts the specified org frame config.
        /// </summary>
        /// <param name="pId">The parent id.</param>
        /// <param name="entity">The entity.</param>
        /// <returns>OrgModel.</returns>
        public static OrgModel Convert(long pId, OrgFrameConfig entity)
        {
            OrgModel dto = new OrgModel();
            var dept = entity.Dept;
            dto.ID = dept.DeptId;
            // A pId of 0 or less marks the root: PID is forced to 0 and NodeType to "Root". The
            // dept's NodeType is read only for non-root nodes.
            if (pId > 0)
            {
                dto.PID = pId;
                dto.NodeType = dept.NodeType.Value;
            }
            else
            {
                dto.PID = 0;
                dto.NodeType = "Root";
            }
            dto.Code = dept.Code;
            dto.Name = dept.Name;
            dto.Leaf = dept.IsLeaf;
            // Without a frame, an empty FrameInfoDTO is set so callers can read it without a null
            // check.
            if (entity.Frame != null)
            {
                dto.FrameInfo = FrameInfoDTO.Convert(entity.Frame);
            }
            else
            {
                dto.FrameInfo = new FrameInfoDTO();
            }
            return dto;
        }

        /// <summary>
        /// ID -1 marks a new config. Dept and Frame are stubs that carry only their keys. Frame is
        /// set only when FrameInfo.ID is positive.
        /// </summary>
        public static OrgFrameConfig Convert(OrgModel dto)
        {
            OrgFrameConfig entity = new OrgFrameConfig();
            entity.ID = -1;
            var dept = new Org.Entities.Dept();
            dept.DeptId = dto.ID;
            entity.Dept = dept;
            if (dto.FrameInfo != null && dto.FrameInfo.ID>0)
            {
                Frame fKey = new Frame();
                fKey.ID = dto.FrameInfo.ID;
                entity.Frame = fKey;
            }
            entity.Creator = VALRELIOUser.CurrentUser;
            return entity;
        }
        
    }
}
