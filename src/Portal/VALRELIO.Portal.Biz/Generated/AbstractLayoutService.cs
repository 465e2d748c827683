/*
 * Base class for layout services. Each ILayoutService member is implemented explicitly and
 * forwards its arguments unchanged to a protected abstract method of the same name, so a subclass
 * supplies the behaviour while callers go through the interface. Storage of Layout entities keyed
 * by long ID comes from BaseEntityService, and a subclass passes its entity name to the
 * constructor.
 */
namespace VALRELIO.Portal.Services {
    using System;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Runtime.Biz.Query;
    using VALRELIO.Runtime.Biz.Service;
    using VALRELIO.Runtime.Core.Loaders;
    using VALRELIO.Runtime.DataObject.Entity;
    [VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
    [VALRELIO.Runtime.Core.Loaders.Generated()]
    public abstract class AbstractLayoutService : BaseEntityService<long, Layout>, ILayoutService, IBaseEntityService<long, Layout> {
        protected const string METADATA_NAME = "VALRELIO.Portal.Layout";
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Layout[] GetAllLayout(Criteria criteria);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Layout[] GetLayout(Criteria criteria);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Layout[] GetIsUserLayouts(Criteria criteria);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Layout GetSortLayout(KeyCriteria<long> keycriteria);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract long InsertLayout(Layout info);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract void EditLayout(Layout info);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract void RemoveLayout(Layout layout);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract void LayoutOperate(long layoutId, string OperateType);
        /// <summary>
        /// Passes the entity name to BaseEntityService unchanged.
        /// </summary>
        protected AbstractLayoutService(string entityName) : 
                base(entityName) {
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Layout[] ILayoutService.GetAllLayout(Criteria criteria) {
            return this.GetAllLayout(criteria);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Layout[] ILayoutService.GetLayout(Criteria criteria) {
            return this.GetLayout(criteria);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Layout[] ILayoutService.GetIsUserLayouts(Criteria criteria) {
            return this.GetIsUserLayouts(criteria);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Layout ILayoutService.GetSortLayout(KeyCriteria<long> keycriteria) {
            return this.GetSortLayout(keycriteria);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        long ILayoutService.InsertLayout(Layout info) {
            return this.InsertLayout(info);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        void ILayoutService.EditLayout(Layout info) {
            this.EditLayout(info);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        void ILayoutService.RemoveLayout(Layout layout) {
            this.RemoveLayout(layout);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        void ILayoutService.LayoutOperate(long layoutId, string OperateType) {
            // Forwards both arguments as given, so the subclass alone decides what happens with an
            // unrecognised OperateType.
            this.LayoutOperate(layoutId, OperateType);
        }
    }
}
