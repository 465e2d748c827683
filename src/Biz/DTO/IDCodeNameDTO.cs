namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// IDCodeNameDTO
    /// </summary>
    /// <remarks>
    /// 含有姓名和编码的对应实体的简单DTO
    /// 组织、部门、岗位、员工信息DTO
    /// </remarks>
    public class IDCodeNameDTO : BaseDTO
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
    }
}
