/*
 * Base class for the widget instance service. It declares protected abstract operations to read an
 * instance name, list the instances of a column, insert or update arrays of instances, return an
 * operation info string, and delete by filter. It implements IWidgetInstanceService explicitly,
 * passing each call and result through unchanged. WidgetInstanceService overrides
 * DeleteWidgetInstanceByFilter by handing the filter to EntityServiceUtils.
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
  public abstract class AbstractWidgetInstanceService : BaseEntityService<long, WidgetInstance>, IWidgetInstanceService
  {
    protected const string METADATA_NAME = "VALRELIO.Portal.WidgetInstance";

    [Generated]
    protected abstract string GetWidgetInstanceName(long instanceId);
    [Generated]
    protected abstract WidgetInstance[] GetWidgetInstancesByColumnID(long ColumnID);
    [Generated]
    protected abstract void InsertList(WidgetInstance[] lstwinstance);
    [Generated]
    protected abstract void UpdateList(WidgetInstance[] lstwinstance);
    [Generated]
    protected abstract string OperationInfo();
    [Generated]
    protected abstract int DeleteWidgetInstanceByFilter(Filter filter);

    protected AbstractWidgetInstanceService(string entityName)
            : base(entityName)
    {
    }

    [Generated]
    string IWidgetInstanceService.GetWidgetInstanceName(long instanceId)
    {
      return this.GetWidgetInstanceName(instanceId);
    }

    [Generated]
    WidgetInstance[] IWidgetInstanceService.GetWidgetInstancesByColumnID(long ColumnID)
    {
      return this.GetWidgetInstancesByColumnID(ColumnID);
    }

    /// <summary>
    /// The whole array goes to the override in a single call, and any per-item handling is left to
    /// the override.
    /// </summary>
    [Generated]
    void IWidgetInstanceService.InsertList(WidgetInstance[] lstwinstance)
    {
      this.InsertList(lstwinstance);
    }

    [Generated]
    void IWidgetInstanceService.UpdateList(WidgetInstance[] lstwinstance)
    {
      this.UpdateList(lstwinstance);
    }

    [Generated]
    string IWidgetInstanceService.OperationInfo()
    {
      return this.OperationInfo();
    }

    /// <summary>
    /// The int result comes straight from the override. In WidgetInstanceService it is the value
    /// returned by EntityServiceUtils.DeleteEntity.
    /// </summary>
    [Generated]
    int IWidgetInstanceService.DeleteWidgetInstanceByFilter(Filter filter)
    {
      return this.DeleteWidgetInstanceByFilter(filter);
    }
  }
}
