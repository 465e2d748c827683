/*
 * Exposes UI actions for cross-platform trust. They build trust-login links, look up a platform by
 * code, list the platforms related to the current one, and fetch a remote module tree. Lookups
 * that find nothing come back as result objects with IsError and ErrorMsg set rather than as
 * thrown exceptions. The tree action sorts the flat node list by level and order, then nests each
 * node under its parent through a recursive search starting from a synthetic root with id 0.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using VALRELIO.Services.Common.TreeClient;
using VALRELIO.Services.Common.TreeClient.VALRELIOWs;
using VALRELIO.Services.TrustLogin;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Services.TrustManagement.Entities;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controllers;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// 跨平台通讯
    /// </summary>
    [Version("1.0.0.0")]
    [Business("VALRELIO.Portal.Trust", MetadataRuntimeType.Controller)]
    [Generated]
    public class TrustController : PageUIController
    {
        /// <summary>
        /// 获取对应的互信地址
        /// </summary>
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public TrustLink GetTrustLink(string platforCode,string url)
        {
            TrustLink result = new TrustLink();
            result.IsError = false;
            result.LinkUrl = TrustLinkManager.Instance.MakeTrustLoginUrl(platforCode, url);
            // Only an empty string is treated as failure here; any other returned value is passed
            // through as the link.
            if (result.LinkUrl == "")
            {
                result.IsError = true;
                result.ErrorMsg = "获取互信连接页面地址为空";
            }
            return result;
        }

        /// <summary>
        /// 获取对应的互信平台对象
        /// </summary>
        /// <param name="platformInfo">平台标识</param>
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public PlatFormInfo GetTrustPlatform(string platformInfo)
        {
            PlatFormInfo result = new PlatFormInfo();
            // A null platform for the given code is reported through IsError instead of an
            // exception.
            Platform p = VALRELIO.Services.TrustManagement.Services.PlatformFactory.GetPlatformByCode(platformInfo);
            if (p != null)
            {
                result.Platform = p;
                result.IsError = false;
            }else
            {
                result.IsError = true;
                result.ErrorMsg = "无相关的互信平台信息";
            }
            return result;
        }
        /// <summary>
        /// 获取地址管理
        /// </summary>
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public TrustInfo GetTrustAddress()
        {
             TrustInfo trustInfo = new TrustInfo();
             trustInfo.ResultInfo = new BaseDTO();
             try
             {
                 string currentPlatformCode = VALRELIO.Services.TrustManagement.Services.PlatformFactory.Current.PlatformCode;//人员互信的当前平台ID
                 IList<Platform> lst = VALRELIO.Services.TrustManagement.Services.PlatformFactory.Current.PlatRelationList;//人员互信的对应平台列表
                 // A null or empty relation list both produce the same error result.
                 if (lst != null && lst.Count > 0)
                 {
                     trustInfo.ResultData = lst;
                     trustInfo.ResultInfo.IsError = false;
                 }
                 else 
                 {
                     trustInfo.ResultInfo.IsError = true;
                     trustInfo.ResultInfo.ErrorMsg = "没有建立互信关系的平台";
                 }
                 return trustInfo;
             }
             catch
             {
                 // Any exception while reading the current platform is replaced by a business
                 // exception, so the original error details are not passed on.
                 throw new VALRELIOPortalBizException("没有建立互信关系的平台");
             }
        }

        /// <summary>
        /// 根据平台编号获取模块树
        /// </summary>
        [VALRELIO.Runtime.WebUI.Direct.UIAction]
        public TreeModelInfo GetTreeModel(string platformUrl)
        {
            TreeModelInfo tree = new TreeModelInfo();
            TreeClient tc = new TreeClient();
            // Nodes are requested for the "portal" category on the given platform URL; a null or
            // empty array yields an error result.
            ModelTree[] list = tc.QueryAllNodes(platformUrl, "portal");//根据平台获取变量集合
            if (list == null || list.Length < 1)
            {
                tree.IsError = true;
                tree.ErrorMsg = "没有获取互信平台的模块信息";
            }
            else
            {
                // initTree returns a new root object, so the error flag has to be set afterwards
                // on that returned object.
                tree = initTree(list);
                tree.IsError = false;
            }
            return tree;
        }
        /// <summary>
        /// Orders nodes by Level ascending and then by OrderNo ascending; nodes equal in both
        /// compare as 0.
        /// </summary>
        private class ModelTreeCompare : IComparer<ModelTree>
        {

            #region IComparer<ModelTree> 成员

            public int Compare(ModelTree x, ModelTree y)
            {
                if (x.Level > y.Level)
                {
                    return 1;
                }
                else if (x.Level == y.Level)
                {
                    if (x.OrderNo > y.OrderNo)
                    {
                        return 1;
                    }
                    else if (x.OrderNo == y.OrderNo)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }

            
            #endregion

        }
        /// <summary>
        /// Builds the tree by attaching each sorted node to its parent, and throws if a node's
        /// parent is not yet in the tree.
        /// </summary>
        private TreeModelInfo initTree(ModelTree[] moduleTrees)
        {
            List<ModelTree> lst = new List<ModelTree>();
            foreach (ModelTree item in moduleTrees)
            {
                lst.Add(item);
            }
            // The sort places lower levels first. For example, with A (Id 5, PId 0, Level 1) and B
            // (Id 7, PId 5, Level 2), A attaches to the root before B looks for Id 5.
            lst.Sort(new ModelTreeCompare());
            TreeModelInfo rootTree = new TreeModelInfo();
            // Top-level nodes must carry PId 0 to attach to this synthetic root.
            rootTree.Id = 0;
            rootTree.Name = "根节点";
            for (int i = 0; i < lst.Count; i++)
            {
                TreeModelInfo tmpTree = new TreeModelInfo();

                tmpTree.Id = lst[i].Id;
                tmpTree.PId = lst[i].PId;
                tmpTree.FullCode = lst[i].FullCode;
                tmpTree.Name = lst[i].Name;
                tmpTree.IsLeaf = lst[i].IsLeaf;
                tmpTree.IsSystem = lst[i].IsSystem;
                tmpTree.IsBizComponent = lst[i].IsBizComponent;
                tmpTree.Code = lst[i].Code;
                tmpTree.Level = lst[i].Level;
                TreeModelInfo parentModelTree = findModelTreeById(rootTree, lst[i].PId);
                if (parentModelTree != null)
                {
                    parentModelTree.Children.Add(tmpTree);
                }
                else
                {
                    throw new VALRELIOPortalBizException("构造树形结构出错");
                }
            }
            return rootTree;
        }


        /// <summary>
        /// Does a depth-first search that returns the first node whose Id matches, or null when
        /// none does. Each call walks the whole built tree in the worst case.
        /// </summary>
        private TreeModelInfo findModelTreeById(TreeModelInfo tree, long id)
        {
            if (tree.Id == id)
            {
                return tree;
            }
            foreach (TreeModelInfo item in tree.Children)
            {
                TreeModelInfo findTree = findModelTreeById(item, id);
                if (findTree != null)
                {
                    return findTree;
                }
            }
            return null;//不存在的id
        }
    }
}
