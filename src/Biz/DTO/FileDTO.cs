namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// FileDTO类
    /// </summary>
    /// <remarks>
    /// 上传文件DTO
    /// </remarks>
    public class FileDTO : BaseDTO
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }
    }
}
