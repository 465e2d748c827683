/*
 * Serves portal widget-instance settings and widget-template (TWidget) records to the page UI.
 * Every action fetches its services from ServiceFactory on each call and builds a fresh result
 * object; the controller declares no fields. Settings lookup tries the instance's Settings first
 * and falls back to the widget's DefaultSettings, returning an error flag and message when neither
 * record exists. Template actions list, filter, read by code or id, insert, edit, delete and apply
 * an operation type, copying entity fields into TWidgetInfo or wrapping lists in
 * TWidgetInfoResult. Success paths set IsError to false.
 */
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Util;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.WebUI.Controls;
using VALRELIO.Runtime.WebUI.Direct;
using System;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// GetInstanceSetting has no UIAction attribute, while GetWidgetInstance has one; apart from
    /// that the two bodies are identical.
    /// </summary>
    [Generated]
    [Business("VALRELIO.Portal.TWidet", MetadataRuntimeType.Controller)]
    [Version("1.0.0.0")]
    public class TWidetController : PageUIController
    {
        /// <summary>
        /// 查询门户组件实例信息
        /// </summary>
        /// <param name="widgetId">门户组件ID</param>
        /// <param name="insID">实例ID</param>
        /// <returns>门户组件实例信息</returns>
        public WidgetInstanceInfo GetInstanceSetting(long widgetId, long insID)
        {
            // Starts empty. Only the lookup that finds a record fills Settings, so the error path
            // leaves Settings at its default.
            WidgetInstanceInfo info = new WidgetInstanceInfo();
            IWidgetInstanceService insService = ServiceFactory.GetService<IWidgetInstanceService>();
            IWidgetService widService = ServiceFactory.GetService<IWidgetService>();
            //返回门户组件实例信息
            WidgetInstance widInstance = insService.GetEntityWithLob(insID, new string[] { "Settings" });
            // The string array names the LOB field to load with the entity. A found instance wins
            // outright, and widgetId is never consulted.
            if (null != widInstance)
            {
                info.Settings = widInstance.Settings;
                info.IsError = false;
                return info;
            }

            //如果实例信息不存在，则返回门户组件默认设置信息
            Widget widget = widService.GetEntityWithLob(widgetId, new string[] { "DefaultSettings" });
            // Fallback example: if insID matches no instance and widgetId 5 exists, the caller
            // gets widget 5's DefaultSettings with IsError false.
            if (null != widget)
            {
                info.Settings = widget.DefaultSettings;
                info.IsError = false;
                return info;
            }

            // Neither record exists, so the caller receives only the error flag and message.
            info.IsError = true;
            info.ErrorMsg = "没有对应的门户组件以及实例信息。";
            return info;
        }

        /// <summary>
        /// 根据门户组件ID获取门户组件实例
        /// </summary>
        /// <param name="widgetId">门户组件ID</param>
        /// <param name="insID">实例ID</param>
        /// <returns>门户组件实例信息</returns>
        [UIAction]
        public WidgetInstanceInfo GetWidgetInstance(long widgetId, long insID)
        {
            // Same resolution order as GetInstanceSetting. A change to the fallback must be made
            // in both methods to keep them consistent.
            WidgetInstanceInfo info = new WidgetInstanceInfo();

            IWidgetInstanceService insService = ServiceFactory.GetService<IWidgetInstanceService>();
            IWidgetService widService = ServiceFactory.GetService<IWidgetService>();
            //返回门户组件实例信息
            WidgetInstance widInstance = insService.GetEntityWithLob(insID, new string[] { "Settings" });
            if (null != widInstance)
            {
                info.Settings = widInstance.Settings;
                info.IsError = false;
                return info;
            }

            //如果实例信息不存在，则返回门户组件默认设置信息
            Widget widget = widService.GetEntityWithLob(widgetId, new string[] { "DefaultSettings" });
            if (null != widget)
            {
                info.Settings = widget.DefaultSettings;
                info.IsError = false;
                return info;
            }

            info.IsError = true;
            info.ErrorMsg = "没有对应的门户组件以及实例信息。";
            return info;
        }

        /// <summary>
        /// 查询所有门户组件
        /// </summary>
        [UIAction]
        public TWidgetInfoResult GetTWidgets()
        {
            TWidgetInfoResult resultInfo = new TWidgetInfoResult();
            // ResultInfo is created up front because the success flag is written onto it after the
            // query.
            resultInfo.ResultInfo = new BaseDTO();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();
            //查询条件
            Criteria oCriteria = new Criteria();
            // No filter is set, so every template is returned, ordered by ascending Id.
            oCriteria.AddSortsAsc("Id");
            resultInfo.ResultData = tWidgetService.GetAllTWidget(oCriteria);

            resultInfo.ResultInfo.IsError = false;
            return resultInfo;
        }


        /// <summary>
        /// 按条件查询所有门户组件
        /// </summary>
        [UIAction]
        public TWidgetInfoResult GetWidgetsByParam(TWidgetInfo param)
        {
            TWidgetInfoResult resultInfo = new TWidgetInfoResult();
            resultInfo.ResultInfo = new BaseDTO();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();
            //查询条件
            Criteria oCriteria = new Criteria();
            // param.Tname is passed as given. Unlike WidgetController.CreateFilter, no % wildcards
            // are added here, so the match depends on the pattern the caller sends.
            oCriteria.SetFilter(Filter.Like("Tname", param.Tname));
            resultInfo.ResultData = tWidgetService.GetAllTWidget(oCriteria);

            resultInfo.ResultInfo.IsError = false;
            return resultInfo;
        }


        [UIAction]
        public TWidgetInfo GetTWidgetbyCode(string code)
        {
            TWidgetInfo info = new TWidgetInfo();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();

            // Looks the template up by its code string. When nothing is found, the caller gets
            // only the error message and flag.
            TWidget entity = tWidgetService.GetTWidget(code);
            if (entity == null)
            {
                info.ErrorMsg = "获取门户组件模板信息错误:门户组件不存在";
                info.IsError = true;
                return info;
            }

            // This field copy is duplicated in GetTWidget, so a new TWidget field must be added in
            // both places.
            info.Id = entity.Id;
            info.Tname = entity.Tname;
            info.TwidgetUrl = entity.TwidgetUrl;
            info.OrderNo = entity.OrderNo;
            info.Createdate = entity.Createdate;
            info.Isused = entity.Isused;
            info.Tcode = entity.Tcode;
            info.DefaultSetting = entity.DefaultSetting;
            info.DefaultTemplate = entity.DefaultTemplate;
            info.TwidgetEditurl = entity.TwidgetEditurl;


            info.IsError = false;
            return info;
        }

        [UIAction]
        public TWidgetInfo GetTWidget(long TWidgetID)
        {
            TWidgetInfo info = new TWidgetInfo();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();

            // Looks the template up by primary key instead of by code. The result is built the
            // same way as in GetTWidgetbyCode.
            TWidget entity = tWidgetService.GetEntity(TWidgetID);
            if (entity != null)
            {
                info.Id = entity.Id;
                info.Tname = entity.Tname;
                info.TwidgetUrl = entity.TwidgetUrl;
                info.OrderNo = entity.OrderNo;
                info.Createdate = entity.Createdate;
                info.Isused = entity.Isused;
                info.Tcode = entity.Tcode;
                info.DefaultSetting = entity.DefaultSetting;
                info.DefaultTemplate = entity.DefaultTemplate;
                info.TwidgetEditurl = entity.TwidgetEditurl;


                info.IsError = false;
            }
            else
            {
                info.ErrorMsg = "获取门户组件模板信息错误:门户组件不存在";
                info.IsError = true;
            }
            return info;
        }


        [UIAction]
        public TWidgetInfo InsertTWidget(TWidget tWidget)
        {
            TWidgetInfo resultInfo = new TWidgetInfo();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();
            //数据传输对象
            tWidget.User = VALRELIOUser.CurrentUser;
            // Creation time and user are always set here on the server, so any Createdate sent by
            // the client is overwritten.
            tWidget.Createdate = DateTime.Now;
            // The new Id is taken from AddTWidget's return value rather than from the entity.
            resultInfo.Id = tWidgetService.AddTWidget(tWidget);

            resultInfo.IsError = false;
            return resultInfo;
        }

        [UIAction]
        public TWidgetInfo EditTWidget(TWidget tWidget)
        {
            TWidgetInfo resultInfo = new TWidgetInfo();

            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();

            //数据传输对象
            tWidget.User = VALRELIOUser.CurrentUser;

            // Createdate is not reset here, so whatever value the incoming object carries is
            // passed on to the service.
            tWidgetService.EditTWidget(tWidget);
            // The Id is echoed back from the input object.
            resultInfo.Id = tWidget.Id;

            resultInfo.IsError = false;
            return resultInfo;
        }


        [UIAction]
        public BaseDTO RemoveTWidget(string[] arrtID)
        {
            BaseDTO resultInfo = new BaseDTO();
            //应用服务
            ITWidgetService tWidgetService = ServiceFactory.GetService<ITWidgetService>();
            // Each string is parsed with Convert.ToInt64, and a null element parses to 0. A
            // non-numeric element throws FormatException mid-loop, and deletions already made by
            // then remain.
            foreach (string id in arrtID)
            {
                tWidgetService.DeleteTWidget(Convert.ToInt64(id));
            }
            resultInfo.IsError = false;
            return resultInfo;
        }

        [UIAction]
        public BaseDTO TWidgetOperate(string[] arrID, string OperateType)
        {
            BaseDTO resultInfo = new BaseDTO();
            //应用服务
            ITWidgetService itWidgetService = ServiceFactory.GetService<ITWidgetService>();
            foreach (string id in arrID)
            {
                // OperateType is passed through unchanged. What each value does is decided by
                // ITWidgetService.OperateTWidget.
                itWidgetService.OperateTWidget(Convert.ToInt64(id), OperateType);
            }
            resultInfo.IsError = false;
            return resultInfo;
        }
    }
}
