/*
 * Concrete widget catalog service. Inserts stamp the current user and time before storing, and
 * edits save the passed object. Reads return catalogs by criteria or by key. Removal is refused
 * while any widget still refers to the catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Application;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Services
{

  /// <summary>
  /// VALRELIO.Portal.WidgetCatalog实体对应的服务类
  /// </summary>
  [Business("VALRELIO.Portal.WidgetCatalog", MetadataRuntimeType.Service)]
  public class WidgetCatalogService : AbstractWidgetCatalogService
  {
    [Generated]
    protected override long InsertWidgetCatalog(WidgetCatalog oWidgetCatalog)
    {
      // The creator and creation date are always overwritten here, so any values set by the caller
      // are replaced.
      oWidgetCatalog.CreateUser = VALRELIOUser.CurrentUser;
      oWidgetCatalog.CreateDate = DateTime.Now;
      return this.InsertEntity(oWidgetCatalog);
    }

    [Generated]
    protected override void EditWidgetCatalog(WidgetCatalog oWidgetCatalog)
    {
      // SaveChanges stores the object as given; the creator and date are not stamped again.
      this.SaveChanges(oWidgetCatalog);
    }

    [Generated]
    protected override WidgetCatalog[] GetWidgetCatalogs(Criteria criteria)
    {
      IList<WidgetCatalog> oList = this.GetEntityList(criteria);
      return oList.ToArray();
    }

    [Generated]
    protected override WidgetCatalog GetWidgetCatalog(KeyCriteria<long> keycriteria)
    {
      return this.GetEntity(keycriteria);
    }

    [Generated]
    protected override void RemoveWidgetCatalog(long catalogId)
    {

      //首先查询该目录是否被使用，不能被使用时才被删除
      IWidgetService service = ServiceFactory.GetService<IWidgetService>();
      Criteria cri = new Criteria();
      // Widgets are matched where WidgetTypeId's WidgetTypeID equals the catalog id. A single
      // match is enough to throw and skip the delete.
      cri.SetFilter(Filter.Equal("WidgetTypeId.WidgetTypeID", catalogId));
      IList<Widget> list = service.GetEntityList(cri);
      if (list != null && list.Count > 0)
      {
        throw new VALRELIOPortalBizException("分类正在使用中，不能删除。");
      }
      this.DeleteEntity(catalogId);
    }

    protected WidgetCatalogService()
        : base("VALRELIO.Portal.WidgetCatalog")
    { }

    protected WidgetCatalogService(string entityName)
        : base(entityName)
    { }
  }
}
