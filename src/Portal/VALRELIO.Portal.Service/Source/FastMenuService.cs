/*
 * Loads one shortcut menu for a frame, a user id and a department, and fills its FastMenuItem
 * collection from IFastMenuItemService.GetFastMenuItem. The attached items are therefore ordered
 * and exclude missing or disabled modules. Returns null when no FastMenu matches.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Org.Entities;
using VALRELIO.Org.Services;

using VALRELIO.Portal.Services;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
    #region Using directives



    #endregion

    /// <summary>
    /// FastMenuService 的摘要说明
    /// </summary>
    ///<remarks>由<see cref="AbstractFastMenuService"/>作为基类生成</remarks>
    [Business("VALRELIO.Portal.FastMenu", MetadataRuntimeType.Service)]
    public class FastMenuService : AbstractFastMenuService
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        protected FastMenuService() : base(METADATA_NAME) { }

        /// <summary>
        /// 按实体名构造
        /// </summary>
        protected FastMenuService(string entityName) : base(entityName) { }
        #endregion

        #region IFastMenuService成员

        /// <summary>
        /// 快捷菜单查询
        /// </summary>
        /// <param name="criteria">查询条件</param>
        /// <param name="frameId">幕帐Id</param>
        /// <param name="usrId">用户Id</param>
        /// <param name="deptId">部门Id</param>
        /// <returns>快捷菜单实体</returns>
        [GeneratedAttribute]
        protected override VALRELIO.Portal.Entities.FastMenu GetFastMenu(VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId)
        {
            // The loaded Frame entity is used in the condition. Unlike the item service, the
            // department condition below applies to any frame type.
            IFrameService frameService = ServiceFactory.GetService<IFrameService>();
            Frame frame = frameService.GetEntity(frameId);

            VALRELIO.Runtime.Biz.Query.Filter filter = VALRELIO.Runtime.Biz.Query.Filter.New("Frame", OperatorType.Equal, frame);

            User user = null;
            // A usrId below 0 selects only the FastMenu whose User is null. An id of 0 or more
            // builds a bare User holding that id.
            if (usrId >= 0)
            {
                user = new User();
                user.UserId = usrId;
            }
            if (user != null)
            {
                filter &= VALRELIO.Runtime.Biz.Query.Filter.New("User",OperatorType.Equal , user);
            }
            else
            {
                filter &= VALRELIO.Runtime.Biz.Query.Filter.IsNull("User");
            }

            if (deptId >= 0)
            {
                IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                Dept dept = deptService.GetEntity(deptId);
                // A department id that does not load adds no condition.
                if (dept != null)
                {
                    filter &= VALRELIO.Runtime.Biz.Query.Filter.New("Dept", OperatorType.Equal, dept);
                }   
            }

            criteria.SetFilter(filter);

            List<FastMenu> menulist = this.GetEntityList(criteria) as List<FastMenu>;
            if (menulist != null && menulist.Count > 0)
            {
                // Only the first match is returned.
                FastMenu menu = menulist[0];

                IFastMenuItemService itemService = ServiceFactory.GetService<IFastMenuItemService>();
                // Items come from GetFastMenuItem with the same ids. That method runs its own
                // FastMenu lookup rather than using this menu's id.
                FastMenuItem[] items = itemService.GetFastMenuItem(new Criteria(), frameId, usrId, deptId);
                foreach (FastMenuItem item in items)
                {
                    // Items are appended to whatever the loaded entity's collection already holds.
                    menu.FastMenuItem.Add(item);
                }

                return menu;
            }
            return null;
        }
        #endregion
    }
}
