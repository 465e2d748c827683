/*
 * Base class for frame services. Every IFrameService member is implemented explicitly and forwards
 * unchanged to a protected abstract method of the same name, so FrameService supplies the
 * behaviour while callers see only the interface. Entity storage keyed by long ID comes from
 * BaseEntityService. A subclass must pass its entity name to the constructor; FrameService passes
 * the same string as METADATA_NAME.
 */
namespace VALRELIO.Portal.Services {
    using VALRELIO.Portal.Biz.DTO;
    using VALRELIO.Portal.Controllers;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Util;
    using VALRELIO.Runtime.Biz.Query;
    using VALRELIO.Runtime.Biz.Service;
    using VALRELIO.Runtime.Core.Loaders;
    using VALRELIO.Runtime.DataObject.Entity;
    [VALRELIO.Runtime.Core.Loaders.Generated()]
    [VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
    public abstract class AbstractFrameService : BaseEntityService<long, Frame>, IFrameService, IBaseEntityService<long, Frame> {
        protected const string METADATA_NAME = "VALRELIO.Portal.Frame";
        /// <summary>
        /// Each abstract member below is reached only through the matching explicit interface
        /// member further down, which passes arguments and return values straight through.
        /// </summary>
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Frame[] LoadList(Criteria criteria, int type);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Frame Load(KeyCriteria<long> keyCriteria);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Frame Modify(Frame entity);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract bool Delete(Frame entity);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract void ModifyMenu(Frame entity, long menuID);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract void ModifyBanner(Frame entity, long bannerID);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract Frame Copy(Frame entity);
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        protected abstract ModuleMenuItemMappingDTO[] GetMenuItemByModule(long FrameID, long[] ModuleIDs);
        /// <summary>
        /// Hands the entity name to BaseEntityService unchanged.
        /// </summary>
        protected AbstractFrameService(string entityName) : 
                base(entityName) {
        }
        /// <summary>
        /// Explicit implementations cannot be called through a FrameService reference; code holding
        /// the concrete type must cast to IFrameService.
        /// </summary>
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Frame[] IFrameService.LoadList(Criteria criteria, int type) {
            return this.LoadList(criteria, type);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Frame IFrameService.Load(KeyCriteria<long> keyCriteria) {
            return this.Load(keyCriteria);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Frame IFrameService.Modify(Frame entity) {
            return this.Modify(entity);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        bool IFrameService.Delete(Frame entity) {
            return this.Delete(entity);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        void IFrameService.ModifyMenu(Frame entity, long menuID) {
            this.ModifyMenu(entity, menuID);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        void IFrameService.ModifyBanner(Frame entity, long bannerID) {
            this.ModifyBanner(entity, bannerID);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        Frame IFrameService.Copy(Frame entity) {
            return this.Copy(entity);
        }
        [VALRELIO.Runtime.Core.Loaders.Generated()]
        ModuleMenuItemMappingDTO[] IFrameService.GetMenuItemByModule(long FrameID, long[] ModuleIDs) {
            return this.GetMenuItemByModule(FrameID, ModuleIDs);
        }
    }
}
