/*
 * Portal business exception that keeps the message it was built with and returns it from Message,
 * and can pass an inner exception on to the base.
 */
using System;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Portal.Biz.Exceptions
{
    public class VALRELIOPortalBizException : VALRELIOBizException
    {
        private string errMsg;

        public VALRELIOPortalBizException(string errMsg)
            : base(errMsg)
        {
            this.errMsg = errMsg;
        }

        public VALRELIOPortalBizException(string errMsg, Exception ex)
            : base(errMsg, ex)
        {
            this.errMsg = errMsg;
        }

        public override string Message
        {
            get
            {
                return errMsg;
            }
        }
    }
}
