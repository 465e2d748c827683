/*
 * Provides page UI actions for widget catalogs (categories): list all, read one by key, insert,
 * edit and bulk delete. Insert and edit first count catalogs with the same trimmed name and throw
 * VALRELIOPortalBizException on a clash instead of returning an error DTO. The service comes from
 * ServiceFactory on each call. List results are converted with Converter.ConvertToList and wrapped
 * in WidgetCatalogInfoResult.
 */
using System;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controls;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Util;
using VALRELIO.Portal.Biz.Exceptions;

namespace VALRELIO.Portal.Controllers
{
    [Generated]
    [Version("1.0.0.0")]
    [Business("VALRELIO.Portal.WidgetCatalog", MetadataRuntimeType.Controller)]
    public class WidgetCatalogController : PageUIController
    {
        #region 查询

        /// <summary>
        /// 获取门户组件所有分类信息
        /// </summary>
        [UIAction]
        public WidgetCatalogInfoResult GetWidgetCatalogs()
        {
            WidgetCatalogInfoResult resultInfo = new WidgetCatalogInfoResult();
            resultInfo.ResultInfo = new BaseDTO();

            IWidgetCatalogService widgetCatalogService = ServiceFactory.GetService<IWidgetCatalogService>();
            Criteria criteria = new Criteria();
            // Catalogs come back in ascending OrderNo, with no filter applied.
            criteria.AddSortsAsc("OrderNo");

            var result = widgetCatalogService.GetWidgetCatalogs(criteria);

            // The service result is turned into a list of WidgetCatalog before it is placed in the
            // wrapper.
            resultInfo.ResultData = Converter.ConvertToList<WidgetCatalog>(result);
            resultInfo.ResultInfo.IsError = false;
            return resultInfo;
        }

        /// <summary>
        /// 获取门户组件分类信息（此函数供表格编辑器使用）
        /// </summary>
        [UIAction]
        public WidgetCatalog GetWidgetCatalog(long WidgetTypeID)
        {
            IWidgetCatalogService widgetCatalogService = ServiceFactory.GetService<IWidgetCatalogService>();
            // The id is wrapped in a KeyCriteria for the keyed lookup. The entity is returned
            // directly, without a DTO wrapper.
            KeyCriteria<long> key = KeyCriteria<long>.FromValue(WidgetTypeID);
            return widgetCatalogService.GetWidgetCatalog(key);
        }
        #endregion

        #region 删改增
        /// <summary>
        /// 插入门户组件分类信息
        /// </summary>
        [UIAction]
        public WidgetCatalogInfo InsertWidgetCatalog(WidgetCatalog oWidgetCatalog)
        {
            WidgetCatalogInfo resultInfo = new WidgetCatalogInfo();

            IWidgetCatalogService widgetCatalogService = ServiceFactory.GetService<IWidgetCatalogService>();
            Criteria criteria = new Criteria();
            // The name is trimmed before comparison, so " News " collides with an existing "News".
            // A null WidgetTypeName throws NullReferenceException at Trim.
            criteria.SetFilter(Filter.Equal("WidgetTypeName", oWidgetCatalog.WidgetTypeName.Trim(), null));
            int count = widgetCatalogService.GetEntityListCount(criteria);
            if (count > 0)
            {
                // A duplicate stops the insert with an exception, so nothing is written.
                throw new VALRELIOPortalBizException("分类已存在！");
            }

            // The object is inserted as received; only the duplicate check used the trimmed name.
            widgetCatalogService.InsertWidgetCatalog(oWidgetCatalog);
            resultInfo.IsError = false;
            // WidgetTypeID is read after InsertWidgetCatalog, so it reflects whatever id the
            // object holds once the service returns.
            resultInfo.WidgetTypeId = oWidgetCatalog.WidgetTypeID.ToString();
            return resultInfo;
        }

        /// <summary>
        /// 编辑门户组件分类信息
        /// </summary>
        [UIAction]
        public WidgetCatalogInfo EditWidgetCatalog(WidgetCatalog oWidgetCatalog)
        {
            WidgetCatalogInfo resultInfo = new WidgetCatalogInfo();

            //应用服务
            IWidgetCatalogService widgetCatalogService = ServiceFactory.GetService<IWidgetCatalogService>();
            Criteria criteria = new Criteria();
            // The catalog's own id is excluded, so saving an unchanged name passes. Example:
            // editing id 3 to "News" while id 7 is already named "News" gives a count of 1 and
            // throws.
            criteria.SetFilter(Filter.Equal("WidgetTypeName", oWidgetCatalog.WidgetTypeName.Trim(), null) 
                & Filter.NotEqual("WidgetTypeID", oWidgetCatalog.WidgetTypeID, null));
            int count = widgetCatalogService.GetEntityListCount(criteria);
            if (count > 0)
            {
                throw new VALRELIOPortalBizException("分类已存在！");
            }

            widgetCatalogService.EditWidgetCatalog(oWidgetCatalog);
            resultInfo.IsError = false;
            resultInfo.WidgetTypeId = oWidgetCatalog.WidgetTypeID.ToString();
            return resultInfo;
        }

        /// <summary>
        /// 删除门户组件分类信息
        /// </summary>

        [UIAction]
        public BaseDTO RemoveWidgetCatalog(string[] arrCateTypeID)
        {
            BaseDTO resultInfo = new BaseDTO();

            //应用服务
            IWidgetCatalogService widgetCatalogService = ServiceFactory.GetService<IWidgetCatalogService>();
            // Ids arrive as strings and are parsed one at a time. A bad value throws partway
            // through, leaving earlier removals in place.
            foreach (string CateTypeID in arrCateTypeID)
            {
                widgetCatalogService.RemoveWidgetCatalog(Convert.ToInt64(CateTypeID));
            }
            resultInfo.IsError = false;
            return resultInfo;
        }
        #endregion
    }
}
