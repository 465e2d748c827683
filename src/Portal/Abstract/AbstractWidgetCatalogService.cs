/*
 * Base class for the widget catalog service. It declares protected abstract methods to list
 * catalogs by criteria, fetch one by key, insert, edit and remove. Explicit IWidgetCatalogService
 * members forward arguments and results unchanged, so WidgetCatalogService provides the behaviour
 * and interface callers never see the protected methods directly.
 */
using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;

namespace VALRELIO.Portal.Services
{
  [Generated]
  [VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
  public abstract class AbstractWidgetCatalogService : BaseEntityService<long, WidgetCatalog>, IWidgetCatalogService
  {
    protected const string METADATA_NAME = "VALRELIO.Portal.WidgetCatalog";

    [Generated]
    protected abstract WidgetCatalog[] GetWidgetCatalogs(Criteria criteria);
    [Generated]
    protected abstract WidgetCatalog GetWidgetCatalog(KeyCriteria<long> keycriteria);
    [Generated]
    protected abstract long InsertWidgetCatalog(WidgetCatalog oWidgetCatalog);
    [Generated]
    protected abstract void EditWidgetCatalog(WidgetCatalog oWidgetCatalog);
    [Generated]
    protected abstract void RemoveWidgetCatalog(long catalogId);

    protected AbstractWidgetCatalogService(string entityName)
            : base(entityName)
    {
    }

    [Generated]
    WidgetCatalog[] IWidgetCatalogService.GetWidgetCatalogs(Criteria criteria)
    {
      return this.GetWidgetCatalogs(criteria);
    }

    [Generated]
    WidgetCatalog IWidgetCatalogService.GetWidgetCatalog(KeyCriteria<long> keycriteria)
    {
      return this.GetWidgetCatalog(keycriteria);
    }

    /// <summary>
    /// Returns whatever id the override produces. In WidgetCatalogService that is the value from
    /// InsertEntity, after the creator and creation date have been stamped.
    /// </summary>
    [Generated]
    long IWidgetCatalogService.InsertWidgetCatalog(WidgetCatalog oWidgetCatalog)
    {
      return this.InsertWidgetCatalog(oWidgetCatalog);
    }

    [Generated]
    void IWidgetCatalogService.EditWidgetCatalog(WidgetCatalog oWidgetCatalog)
    {
      this.EditWidgetCatalog(oWidgetCatalog);
    }

    /// <summary>
    /// Forwarded as is. WidgetCatalogService throws instead of deleting when any widget still
    /// refers to the catalog.
    /// </summary>
    [Generated]
    void IWidgetCatalogService.RemoveWidgetCatalog(long catalogId)
    {
      this.RemoveWidgetCatalog(catalogId);
    }
  }
}
