/*
 * Declares the banner service base, whose explicit IBannerService members each forward to a
 * protected abstract method, so interface callers reach whatever a subclass such as BannerService
 * overrides. It derives from BaseEntityService with long keys and Banner entities.
 */
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
    [GeneratedAttribute]
    [VersionAttribute("1.0.0.0")]
    public abstract class AbstractBannerService : BaseEntityService<long, Banner>, IBannerService
    {
        /// <summary>
        /// Entity name for subclasses to pass to the constructor; BannerService's parameterless
        /// constructor uses it.
        /// </summary>
        protected const string METADATA_NAME = "VALRELIO.Portal.Banner";

        [GeneratedAttribute]
        protected abstract Banner[] LoadList(Criteria criteria);

        [GeneratedAttribute]
        protected abstract Banner Load(KeyCriteria<long> keyCriteria);

        [GeneratedAttribute]
        protected abstract bool Delete(Banner entity);

        [GeneratedAttribute]
        protected abstract Banner Modify(Banner entity);

        protected AbstractBannerService(string entityName)
            : base(entityName)
        {
        }

        /// <summary>
        /// Explicit implementation, reachable only through the interface; it adds no logic beyond
        /// the call.
        /// </summary>
        [GeneratedAttribute]
        Banner[] IBannerService.LoadList(Criteria criteria)
        {
            return LoadList(criteria);
        }

        [GeneratedAttribute]
        Banner IBannerService.Load(KeyCriteria<long> keyCriteria)
        {
            return Load(keyCriteria);
        }

        [GeneratedAttribute]
        bool IBannerService.Delete(Banner entity)
        {
            return Delete(entity);
        }

        [GeneratedAttribute]
        Banner IBannerService.Modify(Banner entity)
        {
            return Modify(entity);
        }
    }
}
