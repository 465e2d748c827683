/*
 * Base class for the TWidget service. It declares protected abstract operations to add, edit,
 * delete, enable or disable, list, and look up widgets by code. It also implements ITWidgetService
 * explicitly, and each interface member passes its arguments and return value unchanged to the
 * matching abstract method. TWidgetService only overrides the protected methods, and callers going
 * through the interface reach those overrides without them appearing on the class's public
 * surface.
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
  public abstract class AbstractTWidgetService : BaseEntityService<long, TWidget>, ITWidgetService
  {
    protected const string METADATA_NAME = "VALRELIO.Portal.TWidget";

    [Generated]
    protected abstract long AddTWidget(TWidget tWidget);
    [Generated]
    protected abstract long EditTWidget(TWidget tWidget);
    [Generated]
    protected abstract void DeleteTWidget(long tWidgetId);
    [Generated]
    protected abstract void OperateTWidget(long tWidgetId, string operateType);
    [Generated]
    protected abstract TWidget[] GetAllTWidget(Criteria criteria);
    [Generated]
    protected abstract TWidget[] GetUseredTWidgets(Criteria criteria);
    [Generated]
    protected abstract TWidget GetTWidget(string Tcode);

    /// <summary>
    /// The entity name goes straight to BaseEntityService. TWidgetService's parameterless
    /// constructor supplies the same string as METADATA_NAME.
    /// </summary>
    protected AbstractTWidgetService(string entityName)
            : base(entityName)
    {
    }

    /// <summary>
    /// This is an explicit implementation, so it can only be called through an ITWidgetService
    /// reference. The id produced by the override is returned as is.
    /// </summary>
    [Generated]
    long ITWidgetService.AddTWidget(TWidget tWidget)
    {
      return this.AddTWidget(tWidget);
    }

    [Generated]
    long ITWidgetService.EditTWidget(TWidget tWidget)
    {
      return this.EditTWidget(tWidget);
    }

    [Generated]
    void ITWidgetService.DeleteTWidget(long tWidgetId)
    {
      this.DeleteTWidget(tWidgetId);
    }

    [Generated]
    void ITWidgetService.OperateTWidget(long tWidgetId, string operateType)
    {
      this.OperateTWidget(tWidgetId, operateType);
    }

    [Generated]
    TWidget[] ITWidgetService.GetAllTWidget(Criteria criteria)
    {
      return this.GetAllTWidget(criteria);
    }

    [Generated]
    TWidget[] ITWidgetService.GetUseredTWidgets(Criteria criteria)
    {
      return this.GetUseredTWidgets(criteria);
    }

    [Generated]
    TWidget ITWidgetService.GetTWidget(string Tcode)
    {
      return this.GetTWidget(Tcode);
    }
  }
}
