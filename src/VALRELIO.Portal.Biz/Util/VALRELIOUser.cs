/*
 * Resolves the current user from the session's user id and keeps the last resolved user in one
 * static field. On each read it reuses that cached user when the ids match, and otherwise reloads
 * from the user service. It clears the cache when the session has no id and returns null on any
 * failure.
 */
using System;
using System.Web;
using VALRELIO.Org.Entities;
using VALRELIO.Services.Identification;
using VALRELIO.Org.Services;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;

namespace VALRELIO.Portal.Util
{
    public class VALRELIOUser
    {
        /// <summary>
        /// A single static field shared by every caller; each read of CurrentUser overwrites it
        /// with the user it resolved.
        /// </summary>
        private static User usr;
        public static User CurrentUser
        {
            get
            {
                try
                {
                    string uId = SessionContext.Current.UserID;
                    // A missing id becomes -1, which skips loading; a non-numeric id makes
                    // Convert.ToInt64 throw, and the catch turns that into null.
                    long userId = string.IsNullOrEmpty(uId) ? -1 : Convert.ToInt64(uId);
                    User current = usr;
                    if (current == null)
                    {
                        if (userId >= 0)
                        {
                            IUserService us = ServiceFactory.GetService<IUserService>();
                            current = us.GetEntity(userId);
                        }
                    }
                    else
                    {
                        // A cached user is reused only when its UserId matches the session id;
                        // otherwise it is reloaded, or set to null when the id is -1.
                        if (userId != current.UserId)
                        {
                            if (userId >= 0)
                            {
                                IUserService us = ServiceFactory.GetService<IUserService>();
                                current = us.GetEntity(userId);
                            }
                            else
                            {
                                current = null;
                            }
                        }
                    }
                    usr = current;
                    return current;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
