/*
 * Base class for the per-user default settings service. It declares protected abstract operations
 * to set a user's default frame, set a default layout and fetch the user's stored record. It
 * implements IUserDefDefineService explicitly by forwarding each call and result unchanged, so
 * UserDefDefineService supplies all the behaviour.
 */
using System;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Org.Entities;

namespace VALRELIO.Portal.Services
{
  [Generated]
  [VALRELIO.Runtime.Core.Loaders.Version("1.0.0.0")]
  public abstract class AbstractUserDefDefineService : BaseEntityService<long, UserDefDefine>, IUserDefDefineService
  {
    protected const string METADATA_NAME = "VALRELIO.Portal.UserDefDefine";

    [Generated]
    protected abstract BaseDTO SetUserDefaultFrame(long frameId, long deptId);
    [Generated]
    protected abstract UserDefDefine GetDefaultDFD(User usr);
    [Generated]
    protected abstract BaseDTO SetUserDefaultLayout(string layoutName);

    protected AbstractUserDefDefineService(string entityName)
            : base(entityName)
    {
    }

    [Generated]
    BaseDTO IUserDefDefineService.SetUserDefaultFrame(long frameId, long deptId)
    {
      return this.SetUserDefaultFrame(frameId, deptId);
    }

    /// <summary>
    /// GetDefaultDFD is also exposed through the interface, so outside callers can read the same
    /// record that both setters look up first.
    /// </summary>
    [Generated]
    UserDefDefine IUserDefDefineService.GetDefaultDFD(User usr)
    {
      return this.GetDefaultDFD(usr);
    }

    [Generated]
    BaseDTO IUserDefDefineService.SetUserDefaultLayout(string layoutName)
    {
      return this.SetUserDefaultLayout(layoutName);
    }
  }
}
