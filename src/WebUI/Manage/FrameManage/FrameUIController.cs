/*
 * Exposes portal frame operations as UI actions. Each action gets a service from ServiceFactory,
 * builds a Criteria filter where needed, and calls the frame, fast-menu or org-frame-config
 * services. Results are converted to FrameInfoDTO, or an empty BaseDTO is returned. Load and
 * Modify pair through FrameInfoDTO.Convert, with a negative id marking a new frame.
 * LoadFastMenuFrameList walks from the user's fast menus to their items and frames, expanding org
 * frames per department. The static IsReferenced and AddUserFrame check whether a banner or menu
 * is used by a frame, and create or update the current user's own frame.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Util;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataService.Query;
using VALRELIO.Runtime.WebUI.Direct;

namespace VALRELIO.Portal.Biz.WebUI.Manage.FrameManage
{
    /// <summary>
    /// 门户框架UIController
    /// </summary>
    [Business("VALRELIO.Portal.Biz.WebUI.Manage.FrameManage", MetadataRuntimeType.UIController)]
    public class FrameUIController
    {
        private const string ENTITY_NAME = "VALRELIO.Portal.Frame";

        #region ...Methods...

        /// <summary>
        /// 加载框架列表
        /// </summary>
        [UIAction]
        public List<FrameInfoDTO> LoadList(int type)
        {
            // An empty Criteria applies no filter, so which frames come back depends only on how
            // the service handles type.
            List<FrameInfoDTO> list = new List<FrameInfoDTO>();
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            Criteria c = new Criteria();
            Frame[] frames = service.LoadList(c, type);
            foreach (Frame f in frames)
            {
                list.Add(FrameInfoDTO.Convert(f, false, false));
            }
            return list;
        }


        /// <summary>
        /// 加载常用菜单关联框架列表
        /// </summary>
        [UIAction]
        public List<FrameInfoDTO> LoadFastMenuFrameList(int type)
        {
            List<FrameInfoDTO> list = new List<FrameInfoDTO>();
            IFastMenuService service = ServiceFactory.GetService<IFastMenuService>();
            Criteria c = new Criteria();
            // Fast menus are scoped to the current user; with no user logged in, only menus whose
            // User is null match, not all menus.
            Filter filter = null;
            if (VALRELIOUser.CurrentUser != null)
            {
                filter = Filter.New("User", OperatorType.Equal, VALRELIOUser.CurrentUser);
                c.SetFilter(filter);
            }
            else
            {
                filter = Filter.IsNull("User");
                c.SetFilter(filter);
            }
            // The as-cast yields null if the service returns another collection type, and the
            // check below then treats it the same as having no menus.
            List<FastMenu> fastMenus = service.GetEntityList(c) as List<FastMenu>;
            if (fastMenus != null)
            {
                IFrameService frameService = ServiceFactory.GetService<IFrameService>();
                IFastMenuItemService fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
                foreach (FastMenu fastMenu in fastMenus)
                {
                    c = new Criteria();
                    filter = Filter.New("FastMenu", OperatorType.Equal, fastMenu);
                    c.SetFilter(filter);
                    List<FastMenuItem> fastMenuItems = fastMenuItemService.GetEntityList(c) as List<FastMenuItem>;
                    // A fast menu with no items contributes no frame, even if its frame is
                    // released.
                    if (fastMenuItems != null && fastMenuItems.Count > 0)
                    {
                        Frame frame = frameService.GetEntity(fastMenu.Frame.ID);
                        // A frame passes when it exists, is released, and type is zero or negative
                        // or equals its FrameType value as a string; e.g. type 3 matches only a
                        // FrameType whose Value is "3". The Exists check stops a frame shared by
                        // several fast menus from being added again.
                        if (frame != null && (type <= 0 || frame.FrameType.Value == type.ToString()) && frame.Released && !list.Exists(o => o.ID == frame.ID))
                        {
                            //分支机构有关联多个分支机构框架
                            if (frame.FrameType == FrameType.OrgFrame)
                            {
                                // An org frame yields one DTO per OrgFrameConfig, each renamed to
                                // its department and tagged with the department id, so the list
                                // can hold several entries with the same frame ID; an org frame
                                // with no configs adds nothing.
                                IOrgFrameConfigService orgFrameConfigService = ServiceFactory.GetService<IOrgFrameConfigService>();
                                c = new Criteria();
                                filter = Filter.New("Frame", OperatorType.Equal, frame);
                                c.SetFilter(filter);
                                List<OrgFrameConfig> orgFrameConfigs = orgFrameConfigService.GetEntityList(c) as List<OrgFrameConfig>;
                                if (orgFrameConfigs != null && orgFrameConfigs.Count > 0)
                                {
                                    foreach (OrgFrameConfig orgFrameConfig in orgFrameConfigs)
                                    {
                                        FrameInfoDTO o = FrameInfoDTO.Convert(frame, false, false);
                                        o.Name = orgFrameConfig.Dept.Name;
                                        o.RelationDept = orgFrameConfig.Dept.DeptId;
                                        list.Add(o);
                                    }
                                }
                            }
                            else
                            {
                                FrameInfoDTO o = FrameInfoDTO.Convert(frame, false, false);
                                list.Add(o);
                            } 
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 加载门户框架
        /// </summary>
        [UIAction]
        public FrameInfoDTO Load(long id)
        {
            FrameInfoDTO dto;
            // A negative id asks for a blank DTO for a new frame, prefilled with the current user
            // as creator when one is logged in.
            if (id < 0)
            {
                dto = new Biz.DTO.FrameInfoDTO();
                User user = VALRELIOUser.CurrentUser;
                if (user != null)
                {
                    dto.Creator = user.UserId;
                    dto.CreatorName = user.Name;
                }
            }
            else
            {
                IFrameService service = ServiceFactory.GetService<IFrameService>();
                KeyCriteria<long> k = new KeyCriteria<long>(id);
                Frame frame = service.Load(k);
                // A frame that cannot be loaded yields a null DTO rather than an exception.
                dto = frame == null ? null : FrameInfoDTO.Convert(frame, false, false);
            }
            return dto;
        }

        /// <summary>
        /// 修改门户框架信息
        /// </summary>
        [UIAction]
        public FrameInfoDTO Modify(FrameInfoDTO dto)
        {
            Frame frame = FrameInfoDTO.Convert(dto);
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            // With CopyMenu set the converted frame goes to Copy instead of Modify; in both cases
            // the entity the service returns is what gets converted back.
            if (dto.CopyMenu)
            {
                frame = service.Copy(frame);
            }
            else
            {
                frame = service.Modify(frame);
            }
            
            return FrameInfoDTO.Convert(frame, false, false);
        }

        /// <summary>
        /// 删除框架信息
        /// </summary>
        [UIAction]
        public FrameInfoDTO Delete(long[] ids)
        {
            // The returned DTO is always empty. Each id is deleted through a new Frame carrying
            // only that ID, and an exception from Delete stops the loop with later ids left
            // undeleted.
            FrameInfoDTO dto = new Biz.DTO.FrameInfoDTO();
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            foreach (long id in ids)
            {
                Frame frame = new Frame();
                frame.ID = id;
                service.Delete(frame);
            }
            return dto;
        }

        /// <summary>
        /// 设置门户工具栏菜单
        /// </summary>
        [UIAction]
        public BaseDTO ModifyMenu(long frameid, long menuid)
        {
            BaseDTO dto = new BaseDTO();
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            // The frame is loaded first so the service receives the full entity together with the
            // menu id; the returned BaseDTO carries no result.
            Frame f = service.Load(frameid);
            service.ModifyMenu(f, menuid);
            return dto;
        }

        /// <summary>
        /// 设置门户标题区
        /// </summary>
        [UIAction]
        public BaseDTO ModifyBanner(long frameid, long bannerid)
        {
            BaseDTO dto = new BaseDTO();
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            // Same pattern as ModifyMenu, applied to the banner id.
            Frame f = service.Load(frameid);
            service.ModifyBanner(f, bannerid);
            return dto;
        }

        /// <summary>
        /// 门户启用状态
        /// </summary>
        [UIAction]
        public BaseDTO ModifyRelease(List<long> frameList, bool released)
        {
            BaseDTO dto = new BaseDTO();
            foreach (long item in frameList)
            {
                IFrameService service = ServiceFactory.GetService<IFrameService>();
                Frame f = service.Load(item);
                // Frames already in the requested state are skipped and not saved again.
                if (f.Released != released)
                {
                    // Enabling requires both a banner and a menu with a non-negative ID, while
                    // disabling has no checks. The first frame lacking either throws, by which
                    // time earlier frames in the list have already been saved.
                    if (released && (f.Banner == null || f.Banner.ID < 0))
                    {
                        throw new VALRELIOPortalBizException("门户没有设置标题区，启用失败");
                    }
                    if (released && (f.Menu == null || f.Menu.ID < 0))
                    {
                        throw new VALRELIOPortalBizException("门户没有设置菜单，启用失败");
                    }
                    f.Released = released;
                    service.Modify(f);
                }
            }
            
            return dto;
        }
        #endregion

        #region ...Methods...
        /// <summary>
        /// 被门户引用
        /// </summary>
        public static bool IsReferenced(VALRELIOEntity entity)
        {
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            Criteria c = new Criteria();
            // Only Banner and Menu entities add a filter to the count query.
            if (entity is Banner)
            {
                c.SetFilter(Filter.New("Banner", OperatorType.Equal, entity));
            }
            else if (entity is Menu)
            {
                c.SetFilter(Filter.New("Menu", OperatorType.Equal, entity));
            }
            int count = service.GetEntityListCount(c);
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Creates or refreshes the current user's personal frame from the frame given by frameId
        /// and returns the personal frame's ID.
        /// </summary>
        public static long AddUserFrame(long frameId)
        {
            IFrameService service = ServiceFactory.GetService<IFrameService>();
            Frame sourceFrame = service.Load(frameId);

            Criteria c = new Criteria();
            Filter filter;
            // The lookup matches frames created by the current user, or frames with no creator
            // when nobody is logged in.
            if (VALRELIOUser.CurrentUser != null)
            {
                filter = Filter.New("Creator", OperatorType.Equal, VALRELIOUser.CurrentUser);
            }
            else
            {
                filter = Filter.IsNull("Creator");
            }
            c.SetFilter(filter);
            // Frames are loaded with type 2, and only the first one returned is reused, so at most
            // one frame is updated per call.
            Frame[] frames = service.LoadList(c, 2);
            Frame userFrame = null;
            if (frames != null && frames.Length > 0)
            {
                userFrame = frames[0];
            }
            else
            {
                // With none found, a new frame is built with ID -1 as the insert marker. It copies
                // banner, banner visibility and release state from the source frame.
                userFrame = new Frame();
                userFrame.ID = -1;
                userFrame.Banner = sourceFrame.Banner;
                userFrame.Name = "个人门户";
                userFrame.FrameType = FrameType.UserFrame;
                userFrame.HideBanner = sourceFrame.HideBanner;
                userFrame.Creator = VALRELIOUser.CurrentUser;
                userFrame.Released = sourceFrame.Released;
            }
            // Order and menu are copied from the source in both branches. Calling again with
            // another frameId therefore repoints an existing personal frame's menu and order.
            userFrame.OrderNo = sourceFrame.OrderNo;
            userFrame.Menu = sourceFrame.Menu;
            long result = -1;
            // An ID of -1 routes to InsertEntity, whose return value becomes the result; an
            // existing frame keeps its ID and is saved through SaveChanges.
            if (userFrame.ID < 0)
            {
                result = service.InsertEntity(userFrame);
            }
            else
            {
                result = userFrame.ID;
                service.SaveChanges(userFrame);
            }
            return result;
        }
    }
}
