/*
 * Serves the portal page-layout management screen, turning UI actions into calls on the layout and
 * layout-column services. Reads build LayoutInfo objects, each carrying its column settings, or
 * return Layout entities directly. Insert and edit first reject a title already used by another
 * layout, then copy the submitted LayoutInfo and its ColumnInfo array onto a Layout entity and
 * pass it to the service. Remove and enable/disable take arrays of id strings and handle them one
 * at a time. No state is kept between calls; each action gets its services from ServiceFactory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Ext.Net;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.Util;
using VALRELIO.Portal.Util;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Client;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.WebUI.Directs;
using VALRELIO.Runtime.WebUI.Forms;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// 门户页面布局管理Controller扩展类
    /// </summary>  
    [Generated]
    [Version("1.0.0.0")]
    [Business("VALRELIO.Portal.Layout", MetadataRuntimeType.UIController)]
    public class LayoutController : PageUIController
    {
      
        /// <summary>
        /// 获取门户页面布局管理列表
        /// </summary>
        [UIAction]
        public LayoutInfoResult GetLayouts()
        {
            LayoutInfoResult result = new LayoutInfoResult();
            result.ResultInfo = new BaseDTO();
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            ILayoutColumnService layoutColumnService = ServiceFactory.GetService<ILayoutColumnService>();
            Criteria dbCriteria = new Criteria();
            // Layouts are fetched sorted on OrderNo, and the list keeps that order.
            dbCriteria.AddSort("OrderNo", false);
            Layout[] layoutList = layoutService.GetLayout(dbCriteria);
            IList<LayoutInfo> infoList = new List<LayoutInfo>();
            foreach (Layout item in layoutList)
            {
                // Each layout is reloaded by id through GetEntity, so its fields and LayoutColumn
                // collection come from that call rather than from the list query.
                Layout layout = layoutService.GetEntity(item.LayoutId);
                LayoutInfo info = new LayoutInfo();
                info.LayoutId = layout.LayoutId;
                info.Title = layout.Title;
                info.LayoutType = layout.LayoutType;
                info.IsForbidden = layout.IsForbidden;
                info.CreateUser = layout.CreateUser;
                info.CreateDate = layout.CreateDate;
                info.Columns = layout.ColumnCount;
                // Columns are queried separately by LayoutId and sorted on OrderNo, so cInfo[i]
                // follows that order, not the order of the entity's own collection.
                IList<LayoutColumn> colList = layoutColumnService.GetEntityList(new Criteria()
                 .SetFilter(Filter.Equal("LayoutId", layout.LayoutId))
                 .AddSort("OrderNo", false));
                // The array is sized from the queried column list, while the loop below is bounded
                // by the entity's LayoutColumn.Count.
                ColumnInfo[] cInfo = new ColumnInfo[colList.Count];
                for (int i = 0; i < layout.LayoutColumn.Count; i++)
                {
                    ColumnInfo column = new ColumnInfo();
                    column.ColumWidth = colList[i].ColumnWidth;
                    column.ColumnOrder = colList[i].OrderNo;
                    column.Rowspans = colList[i].Rowspan;
                    column.Colspans = colList[i].Colspan;
                    cInfo[i] = column;
                }
                info.LayoutColumn = cInfo;
                infoList.Add(info);
            }
            result.ResultData = infoList;
            result.ResultInfo.IsError = false;
            return result;
        }

        /// <summary>
        /// 获取可用布局列表
        /// </summary>
        [UIAction]
        public IList<Layout> GetIsUserLayouts()
        {
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            Criteria dbCriteria = new Criteria();
            // The criteria keep only rows whose IsForbidden equals the string "1", and that
            // criteria object goes to the service's GetIsUserLayouts.
            dbCriteria.SetFilter(Filter.Equal("IsForbidden", "1"));
            Layout[] layoutList = layoutService.GetIsUserLayouts(dbCriteria);
            return Converter.ConvertToList<Layout>(layoutList);
        }
        /// <summary>
        /// 获取布局
        /// </summary>
        [UIAction]
        public Layout GetLayout(long LayoutId)
        {
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            // The id is wrapped as a key criteria, and GetSortLayout looks the layout up by that
            // key.
            KeyCriteria<Int64> key = KeyCriteria<Int64>.FromValue(LayoutId);
            return layoutService.GetSortLayout(key);
        }

        /// <summary>
        /// 门户页面布局管理新增方法
        /// </summary>
        [UIAction]
        public LayoutInfo InsertLayout(LayoutInfo info)
        {
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            LayoutInfo result = new LayoutInfo();
            Criteria iCriteria = new Criteria();
            // The title is trimmed only for this lookup. Any existing layout with that title makes
            // the count positive, and the exception stops the insert before any entity is built.
            iCriteria.SetFilter(Filter.Equal("Title", info.Title.Trim()));
            int iCount = layoutService.GetEntityListCount(iCriteria);
            if (iCount > 0)
            {
                throw new VALRELIOPortalBizException("名称已存在！");
            }
            Layout layout = new Layout();
            layout.IsForbidden = info.IsForbidden;
            layout.OrderNo = info.OrderNo;
            layout.LayoutType = info.LayoutType;
            // ColumnCount comes from info.Columns and is not checked against the length of
            // info.LayoutColumn.
            layout.ColumnCount = info.Columns;
            layout.Title = info.Title;
            layout.CreateUser = VALRELIOUser.CurrentUser;
            // CreateUser and CreateDate come from the server side, the current user and local
            // time, not from the request.
            layout.CreateDate = DateTime.Now;
            // Each ColumnInfo becomes one LayoutColumn, added in array order. For example, two
            // entries with widths 0.5 and 0.5 give two child columns.
            for (int i = 0; i < info.LayoutColumn.Length; i++)
            {
                LayoutColumn column = new LayoutColumn();
                column.ColumnWidth = info.LayoutColumn[i].ColumWidth;
                column.Colspan = info.LayoutColumn[i].Colspans;
                column.Rowspan = info.LayoutColumn[i].Rowspans;
                column.OrderNo = info.LayoutColumn[i].ColumnOrder;
                layout.LayoutColumn.Add(column);
            }
            // InsertLayout returns the new key. Only that id and IsError go back to the caller,
            // not the rest of the record.
            layout.LayoutId = layoutService.InsertLayout(layout);
            result.IsError = false;
            result.LayoutId = layout.LayoutId;
            return result;
        }
        /// <summary>
        /// 门户页面布局管理修改方法
        /// </summary>
        [UIAction]
        public LayoutInfo EditLayout(LayoutInfo info)
        {
            LayoutInfo result = new LayoutInfo();
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            ILayoutColumnService columnService = ServiceFactory.GetService<ILayoutColumnService>();

            Criteria iCriteria = new Criteria();
            // The duplicate check leaves out this layout's own id, so saving with an unchanged
            // title passes, while a title used by any other layout throws.
            iCriteria.SetFilter(Filter.Equal("Title", info.Title.Trim()) & Filter.NotEqual("LayoutId", info.LayoutId));
            int iCount = layoutService.GetEntityListCount(iCriteria);

            if (iCount > 0)
            {
                throw new VALRELIOPortalBizException("名称已存在！");
            }

            Layout layout = layoutService.GetEntity(info.LayoutId);
            layout.LayoutId = info.LayoutId;
            layout.IsForbidden = info.IsForbidden;
            layout.LayoutType = info.LayoutType;
            layout.ColumnCount = info.Columns;
            layout.OrderNo = info.OrderNo;
            layout.Title = info.Title;
            // All stored columns of this layout are deleted before the submitted ones are
            // attached. The edit therefore replaces the column set as a whole rather than merging
            // it.
            columnService.DeleteColumnByFilter(Filter.Equal("LayoutId.LayoutId", info.LayoutId));
            for (int i = 0; i < info.LayoutColumn.Length; i++)
            {
                LayoutColumn column = new LayoutColumn();
                column.ColumnWidth = info.LayoutColumn[i].ColumWidth;
                column.Colspan = info.LayoutColumn[i].Colspans;
                column.Rowspan = info.LayoutColumn[i].Rowspans;
                column.OrderNo = info.LayoutColumn[i].ColumnOrder;
                // Each new column points back to the parent entity, so EditLayout can persist it
                // with the layout.
                column.LayoutId = layout;
                layout.LayoutColumn.Add(column);
            }
            layoutService.EditLayout(layout);
            result.IsError = false;
            result.LayoutId = info.LayoutId;
            return result;
        }
        /// <summary>
        /// 门户页面布局管理删除方法
        /// </summary>
        [UIAction]
        public BaseDTO RemoveLayout(string[] arrLayoutID)
        {
            BaseDTO result = new BaseDTO();
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            // Ids are handled in order. A string that Convert.ToInt64 cannot parse throws, and by
            // then the layouts earlier in the array have already been passed to RemoveLayout.
            foreach (string strLayoutID in arrLayoutID)
            {
                Layout entity = layoutService.GetEntity(Convert.ToInt64(strLayoutID));
                layoutService.RemoveLayout(entity);
            }
            result.IsError = false;
            return result;
        }

        /// <summary>
        /// 门户页面布局屏蔽、解除屏蔽方法
        /// </summary>
        [UIAction]
        public BaseDTO LayoutOperate(string[] arrID, string OperateType)
        {
            BaseDTO result = new BaseDTO();
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            foreach (string strid in arrID)
            {
                // OperateType is handed to the service unchanged for each id, and the service
                // decides what each value does. As in removal, a bad id string throws after the
                // earlier ids were processed.
                layoutService.LayoutOperate(Convert.ToInt64(strid), OperateType);
            }
            result.IsError = false;
            return result;
        }
    }

}
