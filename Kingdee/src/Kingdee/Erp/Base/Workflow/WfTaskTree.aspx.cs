/*
 * Turns the package list from the BOS adapter into the XML a KDTreeView renders: a three-level
 * tree of packages, their functions and each function's operates. Page_Load fetches the packages
 * as an XML string on every request, postbacks included. It then passes the parsed document root
 * to CreateXml, which writes nested TreeNode elements. A failed fetch is shown through
 * ShowException, and an empty string leaves the tree without data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using System.Xml;
using Kingdee.ERP.Web.UI.WebControls;
using System.Text;
using System.Security.Cryptography;
namespace Kingdee.Erp.Base.Workflow
{
    public class WfTaskTree : KDBasePage
    {
        /// <summary>
        /// Holds the raw "actType" request value, null when absent; it is set on each load and not
        /// read elsewhere in this class.
        /// </summary>
        protected string actType = "";
        protected XmlNode _root;
        protected Kingdee.ERP.Web.UI.WebControls.KDTreeView KDTreeViewTask;
      
        #region Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            WfAdapter.BOSManager _BOSManager = new BOSManager();
            actType = Request["actType"];
            string sPackages="";
            try
            {
                sPackages = _BOSManager.Adapter.GetPackagesXmlString(false);
            }
            catch (Exception ex)
            {
                ShowException(ex);
                return;
            }

            if (sPackages == null || sPackages.Length <= 0)
                return;

            XmlDocument xmlApp = new XmlDocument();
            // LoadXml throws on malformed text, and that case is not caught here.
            xmlApp.LoadXml(sPackages);
            string treestring = this.CreateXml(xmlApp.DocumentElement);
            KDTreeViewTask.DataXML = treestring;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each node takes its Text from the element's Alias attribute and its ID from the Id
        /// attribute. Both pass through SecurityElement.Escape, so quotes, ampersands and angle
        /// brackets cannot break the single-quoted attributes. Every package, function and operate
        /// element must carry both attributes, because GetNamedItem returns null for a missing one
        /// and the InnerText access then throws.
        /// </summary>
        private string CreateXml(XmlElement xmlDoc)
        {
            StringBuilder sb = new StringBuilder("");
            string s= xmlDoc.OuterXml;

            //加载包列表XML
            XmlNodeList packagelist = xmlDoc.SelectNodes("/k3system/packages/package");
            // The path is absolute, so only package elements under a k3system root are found; a
            // root with another name gives an empty TreeViewData.
            int pcount = packagelist.Count;
            
            sb.Append("<TreeViewData>");
            //生成包节点
            for (int p = 0; p < pcount; p++)
            { 
                string Name = packagelist[p].Attributes.GetNamedItem("Alias").InnerText;
                string Id = packagelist[p].Attributes.GetNamedItem("Id").InnerText;

                sb.Append("<TreeNode Text='"+System.Security.SecurityElement.Escape(Name)+"' ID='" +System.Security.SecurityElement.Escape(Id)+ "'>");
                //添加包下的功能节点
                XmlNodeList functionlist = packagelist[p].SelectNodes("Functions/Function");
                // The function and operate paths are relative, so they match only direct
                // Functions/Function and Operates/Operate children of the current element.
                for (int f = 0; f < functionlist.Count; f++)
                {
                    Name = functionlist[f].Attributes.GetNamedItem("Alias").InnerText;
                    Id = functionlist[f].Attributes.GetNamedItem("Id").InnerText;

                    sb.Append("<TreeNode Text='" + System.Security.SecurityElement.Escape(Name) + "' ID='" + System.Security.SecurityElement.Escape(Id) + "'>");
                    //添加功能下的操作节点
                    XmlNodeList operatorlist = functionlist[f].SelectNodes("Operates/Operate");
                    for (int o = 0; o < operatorlist.Count; o++)
                    {
                        Name = operatorlist[o].Attributes.GetNamedItem("Alias").InnerText;
                        Id = operatorlist[o].Attributes.GetNamedItem("Id").InnerText;

                        // Operate nodes are the leaves and the only ones given the tree_wf.gif
                        // image. For example, a package with one function holding two operates
                        // yields package > function > two empty operate TreeNode elements.
                        sb.Append("<TreeNode Text='"+System.Security.SecurityElement.Escape(Name)+"' Src='tree_wf.gif' ID='" +System.Security.SecurityElement.Escape(Id)+ "'>");
                        sb.Append("</TreeNode>");
                    }

                    sb.Append("</TreeNode>");
                }

                // Closing tags are appended in reverse order of opening, so the nesting follows
                // the package, function and operate loops.
                sb.Append("</TreeNode>");
            }

            sb.Append("</TreeViewData>");

            return sb.ToString();
        }

        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
