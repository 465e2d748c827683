using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using Ext.Net;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Util;
using VALRELIO.Auth.Func;
using VALRELIO.Services.Common.TreeClient;
using VALRELIO.Services.Common.Biz.DTO;
using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Services.TrustLogin.Context;
using VALRELIO.Portal.Biz;
using VALRELIO.Runtime.DataObject.Enums;

namespace VALRELIO.Portal.Services
{
  [Business("VALRELIO.Portal.PortalPage", RT.Service)]
  public class PortalPageService : AbstractPortalPageService
  {
    [Generated]
    protected override PortalPage GetPortPage(decimal MenuItemID, decimal FrameID)
    {
      VALRELIO.Runtime.Biz.Query.Criteria filter = new Criteria().SetFilter(Filter.Equal("MenuItemId.ID", MenuItemID) & Filter.Equal("Frame.ID", FrameID));
      IList<PortalPage> list = GetEntityList(filter);
      if (list.Count > 0)
      {
        return list[0];
      }
      return null;
    }

    protected PortalPageService()
        : base("VALRELIO.Portal.PortalPage")
    { }

    protected PortalPageService(string entityName)
        : base(entityName)
    { }
  }
}
