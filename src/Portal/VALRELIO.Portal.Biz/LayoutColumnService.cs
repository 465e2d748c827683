/*
 * RemoveByLayoutId builds a LayoutId equality filter and hands it to DeleteColumnByFilter. That
 * method deletes the matching rows directly through EntityServiceUtils in this service's data
 * source.
 */
using System;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Runtime.EntityService;

using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Services
{
    [Business("VALRELIO.Portal.LayoutColumn", MetadataRuntimeType.UIController)]
    public partial class LayoutColumnService : AbstractLayoutColumnService
    {
        /// <summary>
        /// layout删除操作后的Layout列删除操作
        /// </summary>
        [Generated]
        protected override bool RemoveByLayoutId(long layoutId)
        {
            // Any failure is rethrown as VALRELIOPortalBizException, with the original message
            // appended and the original exception kept as the inner exception. Otherwise the
            // method returns true.
            try
            {
                LayoutColumn info = new LayoutColumn();
                var filter = Filter.Equal("LayoutId", layoutId);
                DeleteColumnByFilter(filter);
                SaveChanges(info);
                return true;
            }
            catch (Exception e)
            {
                throw new VALRELIOPortalBizException("删除Layout相关列失败" + e.Message, e);
            }
        }

        [Generated]
        protected override int DeleteColumnByFilter(Filter filter)
        {
            // The Filter is converted to a condition first, and the count reported by
            // EntityServiceUtils is returned.
            return EntityServiceUtils.DeleteEntity(DataSourceName, EntityName, filter.ToCondition());
        }

        protected LayoutColumnService() : base("VALRELIO.Portal.LayoutColumn") { }

        protected LayoutColumnService(string entityName) : base(entityName) { }
    }
}
