/*
 * Holds only a user's id and whether that user is an administrator.
 */
using System;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// 用于传递用户信息到前台
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public bool IsAdmin { get; set; }
        public long UserId { get; set; }
    }
}
