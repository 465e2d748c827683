/*
 * Base class for layout column services. The three ILayoutColumnService operations are implemented
 * explicitly, and each one forwards to a protected abstract method, so callers reach the
 * subclass's logic only through the interface. Entity storage keyed by long ID comes from
 * BaseEntityService.
 */
namespace VALRELIO.Portal.Services {
    using VALRELIO.Portal.Entities;
    using VALRELIO.Runtime.Biz.Query;
    using VALRELIO.Runtime.Biz.Service;
    using VALRELIO.Runtime.Core.Loaders;
    using VALRELIO.Runtime.DataObject.Entity;
    [VALRELIO.Runtime.Core.Loaders.Generated()]
    [VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
    public abstract class AbstractLayoutColumnService : BaseEntityService<long, LayoutColumn>, ILayoutColumnService, IBaseEntityService<long, LayoutColumn> {
        protected const string METADATA_NAME = "VALRELIO.Portal.LayoutColumn";
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract LayoutColumn[] GetlayoutColumnByLayout(decimal layoutid);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract bool RemoveByLayoutId(long layoutId);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract int DeleteColumnByFilter(Filter filter);
        /// <summary>
        /// Passes the entity name to BaseEntityService unchanged. LayoutColumnService supplies the
        /// same string as METADATA_NAME.
        /// </summary>
        protected AbstractLayoutColumnService(string entityName) : 
                base(entityName) {
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        LayoutColumn[] ILayoutColumnService.GetlayoutColumnByLayout(decimal layoutid) {
            return this.GetlayoutColumnByLayout(layoutid);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        bool ILayoutColumnService.RemoveByLayoutId(long layoutId) {
            return this.RemoveByLayoutId(layoutId);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        int ILayoutColumnService.DeleteColumnByFilter(Filter filter) {
            return this.DeleteColumnByFilter(filter);
        }
    }
}
