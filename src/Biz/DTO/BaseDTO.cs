using System.Text.RegularExpressions;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// BaseDTO类
    /// </summary>
    /// <remarks>
    /// 一些父类DTO
    /// </remarks>
    public class BaseDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDTO" /> class.
        /// </summary>
        public BaseDTO()
        {
            // A new DTO starts as unchanged, not deleted, with no error and an empty message.
            // IsCurrentUser starts true, and only conversion code switches it off.
            IsChanged = false;
            IsDelete = false;
            IsError = false;
            ErrorMsg = string.Empty;
            IsCurrentUser = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is changed.
        /// </summary>
        /// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is delete.
        /// </summary>
        /// <value><c>true</c> if this instance is delete; otherwise, <c>false</c>.</value>
        public bool IsDelete { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is error.
        /// </summary>
        /// <value><c>true</c> if this instance is error; otherwise, <c>false</c>.</value>
        public bool IsError { get; set; }

        /// <summary>
        /// Gets or sets the error MSG.
        /// </summary>
        /// <value>The error MSG.</value>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is current user.
        /// </summary>
        /// <value><c>true</c> if this instance is current user; otherwise, <c>false</c>.</value>
        public bool IsCurrentUser { get; set; }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        public void Init()
        {
            // This resets only the status flags and the message. IsCurrentUser is left alone, so a
            // value set during conversion survives this call.
            IsChanged = false;
            IsDelete = false;
            IsError = false;
            ErrorMsg = string.Empty;
        }

        /// <summary>
        /// Determines whether the specified id STR is number.
        /// </summary>
        /// <param name="idStr">The id STR.</param>
        /// <returns><c>true</c> if the specified id STR is number; otherwise, <c>false</c>.</returns>
        public static bool IsNumber(string idStr)
        {
            // The pattern matches the leading run of digits, which may be empty. The method is
            // true only when that run covers the whole string: "123" gives true, and "12a" gives
            // false because the match is "12". A null argument throws on Length.
            Regex r = new Regex("([0-9]*)");

            // The length check makes an empty string return false, even though the pattern matches
            // it.
            if (idStr.Length > 0 && r.Match(idStr).ToString().Length == idStr.Length)
            {
                return true;
            }
            return false;
        }
    }
}
