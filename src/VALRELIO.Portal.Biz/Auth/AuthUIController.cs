/*
 * Answers UI permission checks for the current session user. It returns false when the auth item
 * code is empty or no user is resolved, and otherwise delegates either to the operation-permission
 * service or to the id-based permission service.
 */
using VALRELIO.Auth.Service;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Util;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Biz.WebUI.Auth
{
    [Business("VALRELIO.Portal.Biz.WebUI.Auth")]
    public class AuthUIController
    {
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public bool GetAuth(string bizFormCode, string authItemCode)
        {
            // An empty item code and a missing user both give false without any service call.
            if (string.IsNullOrEmpty(authItemCode))
                return false;
            User usr = VALRELIOUser.CurrentUser;
            if (usr == null)
                return false;
            AuthOptService aos = new AuthOptService();
            // The permission is checked under a composite key of form code and item code joined by
            // a dot. For example, form "F" with item "Save" becomes "F.Save".
            return aos.GetUserOptPermission(usr.UserId.ToString(), bizFormCode + "." + authItemCode);
        }
        /// <summary>
        /// 根据业务实体ID校验服务器端按钮权限
        /// </summary>
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public bool GetAuthById(string bizFormCode, string authItemCode, long id)
        {
            if (string.IsNullOrEmpty(authItemCode))
                return false;
            User usr = VALRELIOUser.CurrentUser;
            if (usr == null)
                return false;
            // The id-based check goes through the service factory and passes the form code, item
            // code and entity id separately.
            VALRELIO.Services.Common.Services.IPermissionService ips = ServiceFactory.GetService<VALRELIO.Services.Common.Services.IPermissionService>();    
             
            return ips.AuthItemDemandById(bizFormCode, authItemCode, id);
        }
    }
}
