/*
 * Implements banner listing, loading, deleting and saving on top of the base entity service,
 * refusing to delete a banner that the frame UI controller reports as referenced.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Services
{
    [BusinessAttribute("VALRELIO.Portal.Banner", MetadataRuntimeType.Service)]
    public class BannerService : AbstractBannerService
    {
        [GeneratedAttribute]
        protected override Banner[] LoadList(Criteria criteria)
        {
            // The as cast gives null unless the base returns a List<Banner>, so this method
            // expects that concrete list type.
            var list = GetEntityList(criteria) as List<Banner>;

            return list.ToArray();
        }

        [GeneratedAttribute]
        protected override Banner Load(KeyCriteria<long> keyCriteria)
        {
            return GetEntity(keyCriteria);
        }

        [GeneratedAttribute]
        protected override bool Delete(Banner entity)
        {
            // The reference check runs first, so a banner in use raises the exception and nothing
            // is deleted.
            if (FrameUIController.IsReferenced(entity))
            {
                throw new VALRELIOPortalBizException("当前标题区已经被使用，删除失败");
            }

            DeleteEntity(entity.ID);

            return true;
        }

        [GeneratedAttribute]
        protected override Banner Modify(Banner entity)
        {
            // A positive ID means an existing row to update; ID 0 or less means a new banner,
            // which gets the current user as Creator and takes the ID returned by the insert.
            if (entity.ID > 0)
            {
                SaveChanges(entity); //常规实体保存
            }
            else
            {
                entity.Creator = VALRELIOUser.CurrentUser;
                entity.ID = InsertEntity(entity);
            }

            return entity;
        }

        protected BannerService()
            : base(METADATA_NAME)
        {
        }

        protected BannerService(string entityName)
            : base(entityName)
        {
        }
    }
}
