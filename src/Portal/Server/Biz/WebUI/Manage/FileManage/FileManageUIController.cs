/*
 * Lists and deletes files in upload folders, picking each folder by a key looked up in
 * UpLoadConfig.xml. getFullPath turns a key into an app-relative folder path, plus an optional
 * thumbnail folder path. Server.MapPath turns those into physical paths, and getVirtualPath turns
 * them into absolute URLs for the current request. LoadImages returns one FileInfoDTO per file.
 * DeleteImages removes a file from the main and thumbnail folders, after IsInsideFolder checks
 * that the resolved path stays inside them. Every path depends on HttpContext.Current, including
 * the PATH field set at construction, so the class only works inside a web request.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Portal.Biz.DTO;
using System.Web;
using System.IO;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.Core.Loaders;
using System.Xml;
namespace VALRELIO.Portal.Biz.WebUI.Manage.FileManage
{
    /// <summary>
    /// 文件管理的Web Ui Controller类
    /// </summary>
    [Business("VALRELIO.Portal.Biz.WebUI.Manage.FileManage", MetadataRuntimeType.WinWeb)]
    public class FileManageUIController
    {

        /// <summary>
        /// 配置文件路径
        /// </summary>
        private string PATH = HttpContext.Current.Server.MapPath("~/Portal/Manage/FileManage/UpLoadConfig.xml");

        /// <summary>
        /// 得到文件夹的完整路径
        /// </summary>
        /// <param name="key"></param>
        /// <param name="thumbPath"></param>
        /// <returns></returns>
        private string getFullPath(string key, ref string thumbPath)
        {
            // Reads the config file again on each call and takes the first Path element whose Key
            // matches. For example, TopDir "~/Upload" and Directory "Images" give
            // "~/Upload/Images". An unknown key or a missing file yields an empty string.
            // thumbPath is appended to, not replaced, so callers pass in an empty string.
            string result = string.Empty;
            if (!File.Exists(PATH))
            {
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(PATH);
            XmlNodeList nodeList= doc.GetElementsByTagName("Path");
            foreach (XmlNode node in nodeList)
            {
                // Each Path element checked up to the match must carry a Key attribute, and the
                // match must carry TopDir and Directory, because their values are read without a
                // null check.
                if (node.Attributes["Key"].Value == key)
                {
                    result += node.Attributes["TopDir"].Value;
                    result += "/";
                    result += node.Attributes["Directory"].Value;
                    // 如果【Path】有Thumb属性，赋值给thumb
                    if (node.Attributes["Thumb"] != null)
                    {
                        thumbPath += node.Attributes["TopDir"].Value;
                        thumbPath += "/";
                        thumbPath += node.Attributes["Thumb"].Value;
                    }
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 得到虚拟路径
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        private string getVirtualPath(string fullPath)
        {
            fullPath = fullPath.Replace("~/", "");
            Uri url = HttpContext.Current.Request.Url;
            if (url.Port != 80)
            {
            fullPath = url.Scheme + "://" + url.Host + ":" + url.Port + "/" + fullPath+ "/";
            }
            else
            {
                fullPath = url.Scheme + "://" + url.Host + "/" + fullPath+ "/";
            }
            return fullPath;
        }
        /// <summary>
        /// 根据【key】读取文件夹内的文件
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [UIAction]
        public List<FileInfoDTO> LoadImages(string key)
        {
            string thumb = string.Empty;
            string fullPath = getFullPath(key, ref thumb);
            // 没有配置该【key】的文件夹
            if (string.IsNullOrEmpty(fullPath))
            {
                return new List<FileInfoDTO>();
            }
            // The app-relative thumbnail path is kept here because thumb is overwritten with its
            // physical path below, and the URLs need the app-relative form.
            string thumbFullPath = thumb;
            string fullPathCheck = HttpContext.Current.Server.MapPath(fullPath);
            // 如果不存在，则进行创建。
            if (!Directory.Exists(fullPathCheck))
            {
                Directory.CreateDirectory(fullPathCheck);
            }
            if (!string.IsNullOrEmpty(thumb))
            {
                thumb = HttpContext.Current.Server.MapPath(thumb);
                // 如果不存在，则进行创建。
                if (!Directory.Exists(thumb))
                {
                    Directory.CreateDirectory(thumb);
                }
            }
            string[] fullFileNames;
            // 如果有缩略图的配置。
            if (!string.IsNullOrEmpty(thumb))
            {
                fullFileNames = Directory.GetFiles(thumb);
            }
            else
            {
                fullFileNames = Directory.GetFiles(fullPathCheck);
            }
            List<FileInfoDTO> dtos = new List<FileInfoDTO>(fullFileNames.Length);
            // relativeUrl has no trailing slash while url gets one from getVirtualPath, which is
            // why the loop joins one with "/" and the other without it.
            string relativeUrl = fullPath.Replace("~/", "");
            // 不能用【fullPathCheck】用于Url的拼接
            string url = getVirtualPath(fullPath);
            if (!string.IsNullOrEmpty(thumbFullPath))
            {
                thumbFullPath = thumbFullPath.Replace("~/", "");
                thumbFullPath = getVirtualPath(thumbFullPath);
            }
            foreach (string fullFileName in fullFileNames)
            {
                FileInfo info = new FileInfo(fullFileName);
                FileInfoDTO dtoInfo = new FileInfoDTO();
                dtoInfo.Name = info.Name;
                dtoInfo.RelativeUrl = relativeUrl+ "/" + info.Name;
                dtoInfo.Url = url + info.Name;
                if (!string.IsNullOrEmpty(thumbFullPath))
                {
                    dtoInfo.ThumbUrl = thumbFullPath + info.Name;
                }
                else
                {
                    dtoInfo.ThumbUrl = dtoInfo.Url;
                }
                dtoInfo.Size = (int)info.Length;
                dtoInfo.Lastmod = info.LastWriteTime;
                dtos.Add(dtoInfo);
            }
            return dtos;
        }
        /// <summary>
        /// 根据文件名和cookkie得到的参数删除图片
        /// </summary>
        /// <param name="key"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [UIAction]
        public BaseDTO DeleteImages(string key, string fileName)
        {
            FileDTO fileDTO = new FileDTO();
            fileDTO.FileName = fileName;
            fileDTO.Init();
            // Checks run in this order: empty name, then unknown key, then the containment test. A
            // file that does not exist is not treated as an error here.
            if (string.IsNullOrEmpty(fileName))
            {
                fileDTO.IsError = true;
                fileDTO.ErrorMsg = "删除文件失败：文件名为空";
                return fileDTO;
            }
            try
            {
                string thumb="";
                string fullPath = getFullPath(key, ref thumb);
                if (string.IsNullOrEmpty(fullPath))
                {
                    fileDTO.IsError = true;
                    fileDTO.ErrorMsg = "删除文件失败：没有配置该文件夹";
                    return fileDTO;
                }
                string folder = HttpContext.Current.Server.MapPath(fullPath);
                // For example, folder C:\site\Upload\Images with fileName "..\a.jpg" resolves to
                // C:\site\Upload\a.jpg. That path lies outside the folder, so the request is
                // refused.
                string deleteFullName = folder + "/" + fileName;
                if (!IsInsideFolder(folder, deleteFullName))
                {
                    fileDTO.IsError = true;
                    fileDTO.ErrorMsg = "删除文件失败：文件名无效";
                    return fileDTO;
                }
                if (File.Exists(deleteFullName))
                {
                    File.Delete(deleteFullName);
                }
                // The thumbnail copy is removed only when the same name resolves inside the
                // thumbnail folder and exists; otherwise it is skipped with no error.
                if (!string.IsNullOrEmpty(thumb))
                {
                    string thumbFolder = HttpContext.Current.Server.MapPath(thumb);
                    deleteFullName = thumbFolder + "/" + fileName;
                    if (IsInsideFolder(thumbFolder, deleteFullName) && File.Exists(deleteFullName))
                    {
                        File.Delete(deleteFullName);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from reading the config, mapping paths or deleting are reported
                // through ErrorMsg instead of reaching the caller.
                fileDTO.IsError = true;
                fileDTO.ErrorMsg = e.Message;
            }
            return fileDTO;
        }

        /// <summary>
        /// Both paths go through Path.GetFullPath, and the folder ends with exactly one separator.
        /// This stops a sibling such as "Images2" from passing a prefix test against "Images", and
        /// makes a path equal to the folder itself (fileName ".") fail. The comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
