/*
 * Serves portal widget instances through the service's overridable hooks: it looks up one
 * instance's title, lists a column's instances sorted by OrderNo, and inserts or saves whole
 * arrays one entity at a time. After each batch, the operationInfo field holds a count message,
 * and OperationInfo returns it.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Services
{
  public partial class WidgetInstanceService
  {
    /// <summary>
    /// 最近一次批量操作的说明
    /// </summary>
    private string operationInfo = string.Empty;

    /// <summary>
    /// 获取门户组件实例的标题
    /// </summary>
    [Generated]
    protected override string GetWidgetInstanceName(long instanceId)
    {
      WidgetInstance instance = GetEntity(instanceId);
      // An id that GetEntity does not find gives a null title, not an exception.
      return instance == null ? null : instance.Title;
    }

    /// <summary>
    /// 按排序号获取列中的门户组件实例
    /// </summary>
    [Generated]
    protected override WidgetInstance[] GetWidgetInstancesByColumnID(long ColumnID)
    {
      Criteria criteria = new Criteria().SetFilter(Filter.Equal("Column", ColumnID)).AddSortsAsc("OrderNo");
      IList<WidgetInstance> list = GetEntityList(criteria);
      return list.ToArray();
    }

    /// <summary>
    /// 批量插入门户组件实例
    /// </summary>
    [Generated]
    protected override void InsertList(WidgetInstance[] lstwinstance)
    {
      foreach (WidgetInstance instance in lstwinstance)
      {
        // The key returned by InsertEntity is written back onto each instance, so the caller's
        // array holds the new ids after the call.
        instance.WInstanceId = InsertEntity(instance);
      }
      // The message replaces the previous one, so OperationInfo reports only the latest batch; an
      // empty array still sets it, with a count of 0, and a null array throws in the loop before
      // this line.
      operationInfo = "插入门户组件实例" + lstwinstance.Length + "个";
    }

    /// <summary>
    /// 批量保存门户组件实例
    /// </summary>
    [Generated]
    protected override void UpdateList(WidgetInstance[] lstwinstance)
    {
      foreach (WidgetInstance instance in lstwinstance)
      {
        SaveChanges(instance);
      }
      // As with inserts, the message is set only after every SaveChanges call has returned, so a
      // failure partway through leaves the previous batch's message in place.
      operationInfo = "更新门户组件实例" + lstwinstance.Length + "个";
    }

    /// <summary>
    /// 最近一次批量操作的说明
    /// </summary>
    [Generated]
    protected override string OperationInfo()
    {
      return operationInfo;
    }
  }
}
