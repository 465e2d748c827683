/*
 * Keeps a default-settings record per user, holding the default frame with its department and the
 * default layout name. Both setters first look up the current user's record through GetDefaultDFD.
 * They then either insert a new record owned and created by that user, or change the existing
 * record and save it. Both return an empty BaseDTO.
 */
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Org.Services;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Query;
using System.Collections.Generic;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Services
{
  /// <summary>
  /// VALRELIO.Portal.UserDefDefine实体对应的服务类
  /// </summary>
  [Business("VALRELIO.Portal.UserDefDefine", MetadataRuntimeType.Service)]
  public class UserDefDefineService : AbstractUserDefDefineService
  {
    [Generated]
    protected override BaseDTO SetUserDefaultFrame(long frameId, long deptId)
    {
      BaseDTO result = new BaseDTO();
      User usr = VALRELIOUser.CurrentUser;
      // 查询是否存在用户指定的默认设置，如果没有，创建得到设置的默认记录
      UserDefDefine oDefDefine = GetDefaultDFD(usr);
      IFrameService frService = ServiceFactory.GetService<IFrameService>();
      Frame frame = frService.GetEntity(frameId);
      if (frame == null)
      {
        // The frame is checked before anything is written, so an unknown frame id leaves the
        // user's record untouched.
        throw new VALRELIOPortalBizException("门户不存在");
      }
      // A department is only loaded and required for organisation frames. For any other frame
      // type, null is stored, which clears any earlier department.
      Dept dept = null; 
      if (frame.FrameType == VALRELIO.Portal.Entities.FrameType.OrgFrame)
      {
        IDeptService deptSrv = ServiceFactory.GetService<IDeptService>();
        dept = deptSrv.GetEntity(deptId);
        if (dept == null)
        {
          throw new VALRELIOPortalBizException("组织界面对应的组织不能为空");
        }
      }
      if (oDefDefine == null)
      {
        oDefDefine = new UserDefDefine();
        // The ID is set to -1 before insertion and then overwritten with the id that InsertEntity
        // returns.
        oDefDefine.ID = -1;
        oDefDefine.Frame = frame;
        oDefDefine.User = usr;
        oDefDefine.Creator = usr;
        oDefDefine.Dept = dept;
        oDefDefine.ID = this.InsertEntity(oDefDefine);
      }
      else
      {
        oDefDefine.Frame = frame;
        oDefDefine.Dept = dept;
        this.SaveChanges(oDefDefine);
      }
      return result;
    }

    [Generated]
    protected override BaseDTO SetUserDefaultLayout(string layoutName)
    {
      BaseDTO result = new BaseDTO();
      User usr = VALRELIOUser.CurrentUser;
      // 查询是否存在用户指定的默认设置，如果没有，创建得到设置的默认记录
      UserDefDefine oDefDefine = GetDefaultDFD(usr);
      if (oDefDefine == null)
      {
        oDefDefine = new UserDefDefine();
        oDefDefine.ID = -1;
        oDefDefine.Layout = layoutName;
        oDefDefine.User = usr;
        oDefDefine.Creator = usr;
        // A record created here holds only the layout, user and creator. Frame and department stay
        // unset until SetUserDefaultFrame runs.
        this.InsertEntity(oDefDefine);
      }
      else
      {
        oDefDefine.Layout = layoutName;
        this.SaveChanges(oDefDefine);
      }
      return result;
    }

    [Generated]
    protected override UserDefDefine GetDefaultDFD(User usr)
    {
      Criteria criteria = new Criteria();
      // A user with a non-negative UserId is matched by the User reference. A null user or a
      // negative id selects records whose User is null, so both setters then work on that shared
      // record.
      if (usr != null && usr.UserId >= 0)
      {
        criteria.SetFilter(Filter.New("User", OperatorType.Equal, usr));
      }
      else
      {
        criteria.SetFilter(Filter.IsNull("User"));
      }
      List<UserDefDefine> defList = (this.GetEntityList(criteria)) as List<UserDefDefine>;
      UserDefDefine oDefDefine = null;
      // If several records match, the first one returned is used.
      if (defList != null && defList.Count > 0)
      {
        oDefDefine = defList[0];
      }
      return oDefDefine;
    }

    protected UserDefDefineService()
        : base("VALRELIO.Portal.UserDefDefine")
    { }

    protected UserDefDefineService(string entityName)
        : base(entityName)
    { }
  }
}
