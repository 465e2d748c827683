/*
 * Deletes widget instances that match a filter. It converts the filter to a condition, passes it
 * with this service's data source and entity name to EntityServiceUtils.DeleteEntity, and returns
 * the int that call yields.
 */
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataService;
using VALRELIO.Runtime.EntityService;

namespace VALRELIO.Portal.Services
{
  [Business("VALRELIO.Portal.WidgetInstance", MetadataRuntimeType.Service)]
  public partial class WidgetInstanceService : AbstractWidgetInstanceService
  {
    [Generated]
    protected override int DeleteWidgetInstanceByFilter(Filter filter)
    {
      return EntityServiceUtils.DeleteEntity(this.DataSourceName, this.EntityName, filter.ToCondition());
    }

    protected WidgetInstanceService()
        : base("VALRELIO.Portal.WidgetInstance")
    { }

    protected WidgetInstanceService(string entityName)
        : base(entityName)
    { }
  }
}
