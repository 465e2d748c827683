namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// DeptDTO类
    /// </summary>
    /// <remarks>
    /// 部门信息DTO
    /// </remarks>
    public class DeptDTO : IDCodeNameDTO
    {
        /// <summary>
        /// Gets or sets the full path.
        /// </summary>
        /// <value>The full path.</value>
        public string FullPath { get; set; }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        /// <value>The full name.</value>
        public string FullName { get; set; }
    }
}
