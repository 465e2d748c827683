/*
 * Implements the column service's two operations: finding a page's column by order number and
 * deleting columns by filter.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.EntityService;
using VALRELIO.Runtime.DataObject.Condition;
namespace VALRELIO.Portal.Services
{
    [BusinessAttribute("VALRELIO.Portal.Column", MetadataRuntimeType.Service)]
    public class ColumnService : AbstractColumnService
    {
        [GeneratedAttribute]
        protected override VALRELIO.Portal.Entities.Column GetColumnByPageIDOrder(long PageId, int OrderNo)
        {

            // Matches on both PortalPageId and OrderNo, joined with the & operator; for page 5 and
            // order 2 only columns with both values qualify.
            Criteria criteria = new Criteria().SetFilter(VALRELIO.Runtime.Biz.Query.Filter.Equal("PortalPageId", PageId, null) & VALRELIO.Runtime.Biz.Query.Filter.Equal("OrderNo", OrderNo, null));

            IList<VALRELIO.Portal.Entities.Column> list = GetEntityList(criteria);
            // Returns the first match when several exist, or null when none do, so callers must
            // check for null.
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        [GeneratedAttribute]
        protected override int DeleteColumnByFilter(VALRELIO.Runtime.Biz.Query.Filter filter)
        {
            // Converts the filter to a condition and deletes through EntityServiceUtils using this
            // service's data source and entity name, returning that call's int result.
            return EntityServiceUtils.DeleteEntity(DataSourceName, EntityName, filter.ToCondition());
        }

        protected ColumnService()
            : base(METADATA_NAME)
        {
        }

        protected ColumnService(string entityName)
            : base(entityName)
        {
        }
    }
}
