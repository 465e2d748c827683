/*
 * Defines the widget business service in two layers. An abstract base maps each IWidgetService
 * member explicitly onto a protected abstract method. A concrete service implements those methods
 * on top of the generic entity-service helpers. Callers that go through the interface reach the
 * overrides below. Inserts and edits stamp audit fields before persisting. Removal is refused
 * while widget instances still reference the widget. Lock operations wrap any failure in a portal
 * business exception.
 */
using System.Collections.Generic;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Util;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Services.Common.Services;

namespace VALRELIO.Portal.Services
{

    /// <summary>
    /// Interface calls are forwarded to protected abstract methods, so a subclass supplies
    /// behaviour only by overriding those methods, never by re-implementing the interface.
    /// </summary>
    [Generated]
    [Version("1.0.0.0")]
    public abstract class AbstractWidgetService : BaseEntityService<long, Widget>, VALRELIO.Runtime.Biz.Service.IBaseEntityService<long, VALRELIO.Portal.Entities.Widget>, VALRELIO.Portal.Services.IWidgetService
    {
        protected const string METADATA_NAME = "VALRELIO.Portal.Widget";

        [Generated]
        protected abstract Widget[] GetWidgetsByTypeId(long widtypeid);
        [Generated]
		protected abstract IPagedList<Widget> GetPageListWidgets(Criteria criteria,int PageIndex,int PageSize);
        [Generated]
		protected abstract Widget[] GetWidgetByCatalog(Criteria criteria);
        [Generated]
		protected abstract Widget GetWidget(long WidgetID);
        [Generated]
		protected abstract Widget[] GetUsedWidgetByCatalog(Criteria criteria);
        [Generated]
		protected abstract long InsertWidget(Widget oWidget);
        [Generated]
		protected abstract void EditWidget(Widget oWidget);
        [Generated]
		protected abstract void RemoveWidget(long widgetId);
        [Generated]
		protected abstract void WidgetOperate(long widgetId, string OperateType);
    /// <summary>
    /// The entity name is passed through to BaseEntityService, which uses it to identify the entity
    /// type being served.
    /// </summary>
    protected AbstractWidgetService(string entityName)
            : base(entityName)
        {
        }
        /// <summary>
        /// Explicit interface implementations like this one are reachable only through an
        /// IWidgetService reference, and each simply delegates to the matching override.
        /// </summary>
        [Generated]
        Widget[] IWidgetService.GetWidgetsByTypeId(long widtypeid)
        {
			return GetWidgetsByTypeId(widtypeid);
        }

        [Generated]
		IPagedList<Widget> IWidgetService.GetPageListWidgets(Criteria criteria,int PageIndex,int PageSize)
		{
			return GetPageListWidgets(criteria,PageIndex,PageSize);
        }

        [Generated]
		Widget[] IWidgetService.GetWidgetByCatalog(Criteria criteria)
		{
			return GetWidgetByCatalog(criteria);
        }

        [Generated]
		Widget IWidgetService.GetWidget(long WidgetID)
		{
			return GetWidget(WidgetID);
        }

        [Generated]
		Widget[] IWidgetService.GetUsedWidgetByCatalog(Criteria criteria)
		{
			return GetUsedWidgetByCatalog(criteria);
        }

        [Generated]
		long IWidgetService.InsertWidget(Widget oWidget)
		{
			return InsertWidget(oWidget);
        }

        [Generated]
		void IWidgetService.EditWidget(Widget oWidget)
		{
			EditWidget(oWidget);
		}

        [Generated]
		void IWidgetService.RemoveWidget(long widgetId)
		{
			RemoveWidget(widgetId);
		}

        [Generated]
		void IWidgetService.WidgetOperate(long widgetId, string OperateType)
		{
			WidgetOperate(widgetId, OperateType);
        }
    }

    [Business("VALRELIO.Portal.Widget", MetadataRuntimeType.Service)]
    public class WidgetService : AbstractWidgetService
    {
        /// <summary>
        /// The parameterless constructor binds the service to the same entity name that the
        /// Business attribute declares.
        /// </summary>
        protected WidgetService()
            : base("VALRELIO.Portal.Widget")
        {
        }

        protected WidgetService(string entityName)
            : base(entityName)
        {
        }

        #region 虚方法实现
        [Generated]
        protected override Widget[] GetWidgetsByTypeId(long widtypeid)
        {
            throw new NotSupportedException();
        }

        [Generated]
        protected override Widget GetWidget(long WidgetID)
        {
            return GetEntity(WidgetID);
        }

        /// <summary>
        /// Sets the creator to the current session user and stamps the creation time, then persists
        /// the widget and returns the id from InsertEntity.
        /// </summary>
        [Generated]
        protected override long InsertWidget(Widget oWidget)
        {
            oWidget.CreateUser = VALRELIOUser.CurrentUser;
            oWidget.CreateDate = DateTime.Now;
            // The update date is copied from the creation date, so a new widget starts with both
            // stamps equal.
            oWidget.UpdateDate = oWidget.CreateDate;
            return InsertEntity(oWidget);
        }

        [Generated]
        protected override void EditWidget(Widget oWidget)
        {
            // Only the update stamp is refreshed; the creator and creation date stay as they were
            // on the incoming object.
            oWidget.UpdateDate = DateTime.Now;
            SaveChanges(oWidget);
        }

        [Generated]
        protected override IPagedList<Widget> GetPageListWidgets(Criteria criteria, int PageIndex, int PageSize)
        {
            return GetPagedEntityList(criteria, PageSize, PageIndex, true);
        }

        [Generated]
        protected override Widget[] GetWidgetByCatalog(Criteria criteria)
        {
            // The IList returned by the base query is copied into a List so that it can be
            // returned as an array.
            IList<Widget> list = GetEntityList(criteria);
            return new List<Widget>(list).ToArray();
        }

        [Generated]
        protected override Widget[] GetUsedWidgetByCatalog(Criteria criteria)
        {
            // The body is the same as the catalog query above, so the caller's criteria alone
            // decide which widgets count as used.
            IList<Widget> list = GetEntityList(criteria);
            return new List<Widget>(list).ToArray();
        }

        [Generated]
        protected override void RemoveWidget(long widgetId)
        {
            // Counts widget instances whose WidgetID.WidgetId equals this id; any count above zero
            // aborts the delete before DeleteEntity runs.
            IWidgetInstanceService widgetInstanceService = ServiceFactory.GetService<IWidgetInstanceService>();
            int instanceCount= widgetInstanceService.GetEntityListCount(new Criteria().SetFilter(Filter.Equal("WidgetID.WidgetId", widgetId)));
            if (instanceCount > 0)
            {
                throw new VALRELIOPortalBizException( "不能删除正在使用的门户组件!");
            }
            DeleteEntity(widgetId);
        }

        [Generated]
        protected override void WidgetOperate(long widgetId, string OperateType)
        {
            // The description stays empty until a case matches, so a failure in GetEntity produces
            // a message with no operation prefix.
            string OperatorDesc = string.Empty;
            try
            {
                Widget oWidget = GetEntity(widgetId);
                switch (OperateType)
                {
                    case "forbidden":
                        oWidget.IsLocked = false;
                        OperatorDesc = "停用";
                        break;
                    case "reuse":
                        oWidget.IsLocked = true;
                        OperatorDesc = "启用";
                        break;
                    default:
                        break;
                }
                SaveChanges(oWidget);
            }
            catch (Exception ex)
            {
                // Every exception, including one thrown by SaveChanges, is rethrown as a portal
                // business exception that carries the original message.
                throw new VALRELIOPortalBizException(OperatorDesc + "操作过程中失败:" + ex.Message);
            }
        }
        #endregion
    }
}
