/*
 * Provides page UI actions for portal widgets. These include a paged search by title and category
 * list, a list of one category's widgets with IsLocked true, and a grouping of such widgets into
 * catalog DTOs. Single widgets are read with either their TemplateContent or DefaultSettings LOB.
 * Insert and edit reject a trimmed title already used by another widget and clear the template
 * link when CreateType is 0. Bulk remove and bulk operate take id strings. Each action fetches
 * IWidgetService from ServiceFactory, and list actions reload every widget by id to pull in its
 * template content.
 */
using System;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using System.Collections.Generic;

namespace VALRELIO.Portal.Controllers
{
    [Generated]
    [Version("1.0.0.0")]
    [Business("VALRELIO.Portal.Widget", MetadataRuntimeType.Controller)]
    public class WidgetController : PageUIController
    {
        /// <summary>
        /// 组合查询条件
        /// </summary>
        private Filter CreateFilter(long WidgetId, string Title, string WidgetTypeId)
        {
            // The category filter starts from WidgetId IS NULL and ORs each category match onto
            // it. For types "1,2" the result is Title LIKE %t% AND (WidgetId IS NULL OR type 1 OR
            // type 2).
            Filter filter = Filter.IsNull("WidgetId");

            // An empty string skips the category part entirely. A null WidgetTypeId passes this
            // test and then throws NullReferenceException at IndexOf.
            if (WidgetTypeId != "")
            {
                string[] WidgetType;
                // A value without a comma becomes a one-element array. Any comma triggers Split,
                // which keeps empty parts and surrounding spaces, so "1, 2" yields " 2".
                if (WidgetTypeId.IndexOf(',') != -1)
                {
                    WidgetType = WidgetTypeId.Split(',');
                }
                else
                {
                    WidgetType = new string[1];
                    WidgetType[0] = WidgetTypeId;
                }

                for (int i = 0; i < WidgetType.Length; i++)
                {
                    // Each category id is matched as a string through the widget's WidgetTypeId
                    // reference.
                    filter = filter | Filter.Equal("WidgetTypeId.WidgetTypeID", WidgetType[i]);
                }

                // Title is wrapped in % for a contains match. A null Title concatenates to "%%",
                // which places no restriction on the title.
                return Filter.Like("Title", "%" + Title + "%") & filter;
            }
            else
            {
                return Filter.Like("Title", "%" + Title + "%");
            }          
        }

        /// <summary>
        /// 按分页和条件查询门户组件
        /// </summary>
        [UIAction]
        public WidgetInfoResult GetPageListWidgets(WidgetInfo param)
        {
            WidgetInfoResult resultInfo = new WidgetInfoResult();
            resultInfo.ResultInfo = new BaseDTO();

            try
            {
                IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
                Criteria criteria = new Criteria();
                criteria.SetFilter(CreateFilter(param.WidgetId, param.Title, param.WidgetTypeId));
                // PageIndex and PageSize are handed to the service unchanged. Whether paging is
                // zero- or one-based is decided there.
                IPagedList<Widget> widgets = widgetService.GetPageListWidgets(criteria, param.PageIndex, param.PageSize);
                resultInfo.ResultData = widgets;
                resultInfo.ResultInfo.IsError = false;
                return resultInfo;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 按分类查询并且为启用的门户组件
        /// </summary>
        [UIAction]
        public IList<Widget> GetWidgetByCatalog(long WidgetTypeID)
        {
            IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
            Criteria oCriteria = new Criteria();
            // Only widgets in the given category with IsLocked true are returned, ordered by
            // OrderNo.
            oCriteria.SetFilter(Filter.Equal("WidgetTypeId.WidgetTypeID", WidgetTypeID) 
                & Filter.Equal("IsLocked", true));
            oCriteria.AddSortsAsc("OrderNo");

            var widgetList = widgetService.GetWidgetByCatalog(oCriteria);
            IList<Widget> widgetsWithTemplate = new List<Widget>();
            for (int i = 0; i < widgetList.Length; i++)
            {
                // The list query does not carry TemplateContent, so each widget is reloaded by id
                // with that LOB. This costs one extra service call per widget.
                var widget = widgetService.GetEntityWithLob(widgetList[i].WidgetId, new string[] { "TemplateContent" });
                widgetsWithTemplate.Add(widget);
                widget = null;
            }
            return widgetsWithTemplate;
        }

        /// <summary>
        /// 获取门户组件所有分类及每个分类下的门户组件
        /// </summary>
        [UIAction]
        public IList<WidgetCatalogInfo> GetWidgetsByCatalog()
        {
            try
            {
                //获取所有门户组件服务
                IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();

                Criteria oCriteria = new Criteria();
                oCriteria.SetFilter(Filter.Equal("IsLocked", true));

                // Only widgets with IsLocked true are fetched, and they are then grouped by
                // catalog below.
                Widget[] widgetList = widgetService.GetUsedWidgetByCatalog(oCriteria);
                //建立门户组件分类的列表
                IList<WidgetCatalogInfo> widgetCatalogList = new List<WidgetCatalogInfo>();
                // Catalogs appear in the order their first widget is met, not sorted by Order. The
                // linear search makes grouping quadratic in the number of catalogs.
                foreach (Widget widget in widgetList)
                {
                    WidgetCatalogInfo widgetCatalog = new WidgetCatalogInfo();
                    widgetCatalog.WidgetTypeId = widget.WidgetTypeId.WidgetTypeID.ToString();
                    widgetCatalog.WidgetTypeName = widget.WidgetTypeId.WidgetTypeName;
                    widgetCatalog.Order = widget.WidgetTypeId.OrderNo;

                    int indexOfCatalog = -1;
                    for (int i = 0; i < widgetCatalogList.Count; i++)
                    {
                        // A catalog matches only when both its id string and its name are equal.
                        if (widgetCatalogList[i].WidgetTypeId == widgetCatalog.WidgetTypeId && widgetCatalogList[i].WidgetTypeName == widgetCatalog.WidgetTypeName)
                        {
                            indexOfCatalog = i;
                            break;
                        }

                    }

                    if (indexOfCatalog != -1)
                    {
                        // A catalog seen before gets the reloaded widget appended. This relies on
                        // its Widgets list having been created in the else branch.
                        Widget widgetEntity = widgetService.GetEntityWithLob(widget.WidgetId, new string[] { "TemplateContent" });
                        widgetCatalogList[indexOfCatalog].Widgets.Add(widgetEntity);
                    }
                    else
                    {
                        // A Widgets list is created only for catalogs that are new to the result.
                        IList<Widget> tempList = new List<Widget>();
                        Widget widgetEntity = widgetService.GetEntityWithLob(widget.WidgetId, new string[] { "TemplateContent" });
                        tempList.Add(widgetEntity);
                        widgetCatalog.Widgets = tempList;
                        widgetCatalogList.Add(widgetCatalog);
                    }
                }
                return widgetCatalogList;
            }
            catch (Exception err)
            {
                // Any failure is rethrown as VALRELIOPortalBizException, with the message prefixed
                // and the original exception kept as the inner exception.
                throw new VALRELIOPortalBizException("获取门户组件分类信息失败：" + err.Message, err);
            }
        }

        /// <summary>
        /// 获取门户组件
        /// </summary>
        [UIAction]
        public Widget GetWidget(long WidgetID)
        {
            try
            {
                IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
                // Returns the widget together with its TemplateContent LOB. Failures are wrapped
                // the same way as in GetWidgetsByCatalog.
                return widgetService.GetEntityWithLob(WidgetID, new string[] { "TemplateContent" });
            }
            catch (Exception err)
            {
                throw new VALRELIOPortalBizException("获取门户组件失败：" + err.Message, err);
            }
        }

        /// <summary>
        /// 获取门户组件设置
        /// </summary>
        [UIAction]
        public Widget GetWidgetSetting(long WidgetID)
        {
            IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
            // Loads only the DefaultSettings LOB. No exception wrapping is done here.
            return widgetService.GetEntityWithLob(WidgetID, new string[] { "DefaultSettings" });
        }

        #region 增删改


        /// <summary>
        /// 插入门户组件
        /// </summary>
        [UIAction]
        public WidgetInfo InsertWidget(Widget oWidget)
        {
            WidgetInfo resultInfo = new WidgetInfo();
            //当门户组件创建方式为不使用模板被创建时，门户组件对象不应该包含模板信息。
            if (oWidget.CreateType == 0)
            {
                // CreateType 0 means the widget is built without a template, so any TWidget link
                // sent by the client is dropped before saving.
                oWidget.TWidget = null;
            }
            IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
            Criteria criteria = new Criteria();
            // The title is trimmed before comparison, and a duplicate throws before anything is
            // inserted. A null Title throws NullReferenceException.
            criteria.SetFilter(Filter.Equal("Title", oWidget.Title.Trim(), null));
            int count = widgetService.GetEntityListCount(criteria);
            if (count > 0)
            {
                throw new VALRELIOPortalBizException("门户组件名称已存在！");
            }
            // The returned WidgetId comes from InsertWidget's return value.
            resultInfo.WidgetId = widgetService.InsertWidget(oWidget);
            resultInfo.IsError = false;

            return resultInfo;
        }

        /// <summary>
        /// 编辑门户组件
        /// </summary>
        [UIAction]
        public WidgetInfo EditWidget(Widget oWidget)
        {
            WidgetInfo resultInfo = new WidgetInfo();
            IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
            Criteria criteria = new Criteria();
            // The widget's own id is excluded, so saving an unchanged title does not count as a
            // duplicate.
            criteria.SetFilter(Filter.Equal("Title", oWidget.Title.Trim(), null)
                & Filter.NotEqual("WidgetId", oWidget.WidgetId, null));
            int count = widgetService.GetEntityListCount(criteria);
            if (count > 0)
            {
                throw new VALRELIOPortalBizException("门户组件名称已存在！");
            }

            // The template link is cleared after the uniqueness check. That check reads only Title
            // and WidgetId, so the order of these two steps does not change its result.
            if (oWidget.CreateType == 0)
            {
                oWidget.TWidget = null;
            }           
            widgetService.EditWidget(oWidget);
            // The id is echoed from the input object.
            resultInfo.WidgetId = oWidget.WidgetId;
            resultInfo.IsError = false;
            return resultInfo;
        }

        /// <summary>
        /// 删除门户组件信息
        /// </summary>
        [UIAction]
        public BaseDTO RemoveWidget(string[] arrWidgetID)
        {
            BaseDTO resultInfo = new BaseDTO();
            IWidgetService widgetService = ServiceFactory.GetService<IWidgetService>();
            foreach (string WidgetID in arrWidgetID)
            {
                // Each string is parsed with Convert.ToInt64. A non-numeric entry throws mid-loop,
                // leaving earlier removals done.
                widgetService.RemoveWidget(Convert.ToInt64(WidgetID));
            }       
            resultInfo.IsError = false;
            return resultInfo;
        }

        /// <summary>
        /// 操作门户组件
        /// </summary>
        [UIAction]
        public BaseDTO WidgetOperate(string[] arrID, string OperateType)
        {
            BaseDTO resultInfo = new BaseDTO();
                  
            IWidgetService oWidgetService = ServiceFactory.GetService<IWidgetService>();
            foreach (string id in arrID)
            {
                // OperateType is passed through as given. Its meaning is decided by
                // IWidgetService.WidgetOperate.
                oWidgetService.WidgetOperate(Convert.ToInt64(id), OperateType);
            }
            resultInfo.IsError = false;
            return resultInfo;
        }
        #endregion


    }
}
