/*
 * Portal page operations built on the generic entity service: finding the page for a menu item and
 * frame, rebuilding the columns of every page that uses a layout, and copying a page together with
 * its columns and widget instances. Pages go through this service's own GetEntityList, GetEntity
 * and InsertEntity. Columns and widget instances are written through IColumnService and
 * IWidgetInstanceService obtained from ServiceFactory.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using Ext.Net;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Util;
using VALRELIO.Auth.Func;
using VALRELIO.Services.Common.TreeClient;
using VALRELIO.Services.Common.Biz.DTO;
using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Services.TrustLogin.Context;
using VALRELIO.Portal.Biz;
using VALRELIO.Runtime.DataObject.Enums;

namespace VALRELIO.Portal.Services
{
  [Business("VALRELIO.Portal.PortalPage", MetadataRuntimeType.Service)]
  public class PortalPageService : AbstractPortalPageService
  {
    [Generated]
    protected override PortalPage GetPortPage(decimal MenuItemID, decimal FrameID)
    {
      // The two conditions are joined with &, so a page must match both the menu item and the
      // frame. If several pages match, the first one returned wins; if none match, the method
      // returns null.
      VALRELIO.Runtime.Biz.Query.Criteria criteria = new Criteria().SetFilter(Filter.Equal("MenuItemId.ID", MenuItemID) & Filter.Equal("Frame.ID", FrameID));
      IList<PortalPage> list = GetEntityList(criteria);
      if (list.Count > 0)
      {
        return list[0];
      }
      return null;
    }

    /// <summary>
    /// 按布局的列重新生成使用该布局的首页的列
    /// </summary>
    [Generated]
    protected override void GenerateColumns(Layout layout)
    {
      IColumnService colService = ServiceFactory.GetService<IColumnService>();
      IList<PortalPage> pages = GetEntityList(new Criteria().SetFilter(Filter.Equal("LayoutID", layout.LayoutId)));
      foreach (PortalPage page in pages)
      {
        // The page's existing columns are deleted before the layout's columns are inserted, so
        // each call replaces the columns rather than adding to them.
        colService.DeleteColumnByFilter(Filter.Equal("PortalPageId", page.PageId));
        // One column is created per layout column, copying width, order, colspan and rowspan. For
        // example, a layout with two columns leaves every matching page with exactly two new
        // columns.
        foreach (LayoutColumn layoutCol in layout.LayoutColumn)
        {
          Column col = new Column();
          col.Column_width = layoutCol.ColumnWidth;
          col.OrderNo = layoutCol.OrderNo;
          col.PortalPageId = page;
          col.Colspan = layoutCol.Colspan;
          col.Rowspan = layoutCol.Rowspan;
          colService.InsertEntity(col);
        }
      }
    }

    /// <summary>
    /// 复制首页及其列和门户组件实例
    /// </summary>
    [Generated]
    protected override PortalPage[] ClonePortalPage(PortalPage sourcepage)
    {
      // The source page is reloaded by id so its columns come from the store. An unknown id
      // returns an empty array instead of throwing.
      PortalPage source = GetEntity(sourcepage.PageId);
      if (source == null)
      {
        return new PortalPage[0];
      }
      IColumnService colService = ServiceFactory.GetService<IColumnService>();
      IWidgetInstanceService winsService = ServiceFactory.GetService<IWidgetInstanceService>();
      PortalPage page = new PortalPage();
      page.LayoutID = source.LayoutID;
      page.MenuItemId = source.MenuItemId;
      page.Frame = source.Frame;
      page.Dept = source.Dept;
      page.CreateDate = System.DateTime.Now;
      // When there is no current user, the creator is stored as 0.
      page.CreateUser = (VALRELIOUser.CurrentUser == null) ? 0 : VALRELIOUser.CurrentUser.UserId;
      // The new page is inserted first so that its id exists before any columns or instances point
      // at it.
      page.PageId = InsertEntity(page);
      foreach (Column sourceCol in source.LinkPageToColumn)
      {
        Column col = new Column();
        col.Column_width = sourceCol.Column_width;
        col.OrderNo = sourceCol.OrderNo;
        col.Colspan = sourceCol.Colspan;
        col.Rowspan = sourceCol.Rowspan;
        col.PortalPageId = page;
        colService.InsertEntity(col);
        // Instances are selected by the source column's id, so each column's instances are copied
        // under the matching new column. ParentInstance and Settings are copied as the same
        // values, not remapped to the new page.
        foreach (WidgetInstance sourceIns in winsService.GetEntityList(new Criteria().SetFilter(Filter.Equal("Column", sourceCol.Column_Id))))
        {
          WidgetInstance ins = new WidgetInstance();
          ins.Title = sourceIns.Title;
          ins.WidgetID = sourceIns.WidgetID;
          ins.Height = sourceIns.Height;
          ins.Width = sourceIns.Width;
          ins.OrderNo = sourceIns.OrderNo;
          ins.Inherit = sourceIns.Inherit;
          ins.ParentInstance = sourceIns.ParentInstance;
          ins.Settings = sourceIns.Settings;
          ins.Createdate = System.DateTime.Now;
          ins.Column = col;
          ins.PortalPage = page;
          winsService.InsertEntity(ins);
        }
      }
      return new PortalPage[] { page };
    }

    protected PortalPageService()
        : base("VALRELIO.Portal.PortalPage")
    { }

    protected PortalPageService(string entityName)
        : base(entityName)
    { }
  }
}
