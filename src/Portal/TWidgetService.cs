/*
 * Concrete TWidget service. Add, edit and delete map directly onto the base entity operations.
 * Both list queries return every entity matching the criteria as an array, and the lookup by Tcode
 * returns the first match or null. OperateTWidget switches a widget's Isused flag and reports
 * failures as a portal business exception.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Application;
using VALRELIO.Runtime.Core.Loaders;
using System;

namespace VALRELIO.Portal.Services
{
  /// <summary>
  /// VALRELIO.Portal.TWidget实体对应的服务类
  /// </summary>
  [Business("VALRELIO.Portal.TWidget", MetadataRuntimeType.Service)]
  public class TWidgetService : AbstractTWidgetService
  {
    [Generated]
    protected override long AddTWidget(TWidget tWidget)
    {

      return this.InsertEntity(tWidget);
    }

    [Generated]
    protected override long EditTWidget(TWidget tWidget)
    {
      return this.UpdateEntity(tWidget);
    }

    [Generated]
    protected override void DeleteTWidget(long tWidgetId)
    {
      this.DeleteEntity(tWidgetId);
    }

    [Generated]
    protected override void OperateTWidget(long tWidgetId, string operateType)
    {
      // The prefix names the action in the error text: "forbidden" gives the disable wording, and
      // every other value gives the enable wording.
      string prefix = operateType == "forbidden" ? "停用" : "启用";
      TWidget twidget = GetEntity(tWidgetId);
      try
      {
        // Any operateType other than "forbidden" or "reuse" leaves Isused unchanged, yet the
        // entity is still passed to UpdateEntity.
        switch (operateType)
        {
          case "forbidden":
            twidget.Isused = false;
            break;
          case "reuse":
            twidget.Isused = true;
            break;
        }
        this.UpdateEntity(twidget);
      }
      catch (Exception ex)
      {
        // Only the message of the caught exception is carried into the new one, behind the action
        // prefix.
        throw new VALRELIOPortalBizException(prefix + "过程中发生错误:" + ex.Message);
      }

    }

    [Generated]
    protected override TWidget[] GetAllTWidget(Criteria criteria)
    {
      System.Collections.Generic.IList<TWidget> list = this.GetEntityList(criteria);
      return list.ToArray<TWidget>();
    }

    [Generated]
    protected override TWidget[] GetUseredTWidgets(Criteria criteria)
    {
      // This runs the same query as GetAllTWidget; the criteria alone decide which widgets come
      // back.
      IList<TWidget> list = this.GetEntityList(criteria);
      return list.ToArray<TWidget>();
    }


    protected override TWidget GetTWidget(string Tcode)
    {
      Criteria cri = new Criteria();
      cri.SetFilter(Filter.Equal("Tcode", Tcode));
      IList<TWidget> list = GetEntityList(cri);
      if (list != null && list.Count > 0)
      {
        return list[0];
      }
      else
      {
        return null;
      }
    }

    protected TWidgetService()
        : base("VALRELIO.Portal.TWidget")
    { }

    protected TWidgetService(string entityName)
        : base(entityName)
    { }
  }
}
