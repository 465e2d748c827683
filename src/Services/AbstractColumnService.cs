/*
 * Declares the column service base: the two IColumnService members are implemented explicitly and
 * only forward to protected abstract methods that ColumnService overrides, on top of
 * BaseEntityService with long keys and Column entities.
 */
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Services
{
    [VersionAttribute("1.0.0.0")]
    [GeneratedAttribute]
    public abstract class AbstractColumnService : BaseEntityService<long, VALRELIO.Portal.Entities.Column>, IColumnService
    {
        /// <summary>
        /// Entity name passed to the base by ColumnService's parameterless constructor.
        /// </summary>
        protected const string METADATA_NAME = "VALRELIO.Portal.Column";

        [GeneratedAttribute]
        protected abstract VALRELIO.Portal.Entities.Column GetColumnByPageIDOrder(long PageId, int OrderNo);

        [GeneratedAttribute]
        protected abstract int DeleteColumnByFilter(Filter filter);

        protected AbstractColumnService(string entityName)
            : base(entityName)
        {
        }

        /// <summary>
        /// Forwards page id and order number unchanged.
        /// </summary>
        [GeneratedAttribute]
        VALRELIO.Portal.Entities.Column IColumnService.GetColumnByPageIDOrder(long PageId, int OrderNo)
        {
            return GetColumnByPageIDOrder(PageId, OrderNo);
        }

        [GeneratedAttribute]
        int IColumnService.DeleteColumnByFilter(Filter filter)
        {
            return DeleteColumnByFilter(filter);
        }
    }
}
