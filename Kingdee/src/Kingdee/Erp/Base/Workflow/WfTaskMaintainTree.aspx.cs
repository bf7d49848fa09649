/*
 * Builds a three-level tree of packages, their functions and their operations for a tree view
 * control. Page_Load asks the adapter of a new BOSManager for the package XML, parses it, and
 * passes the root element to CreateXml. CreateXml turns each package, function and operate element
 * into nested TreeNode markup and returns it as one string, which becomes KDTreeViewTask.DataXML.
 * If the fetch throws, the exception is shown instead. If the fetch returns nothing, the tree gets
 * no data.
 */
using System;
using System.Xml;
using System.Text;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfTaskMaintainTree 的摘要说明。
	/// </summary>
    public class WfTaskMaintainTree : KDBasePage
    {
        protected KDTreeView KDTreeViewTask;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfTaskMaintainTree));

            BOSManager bosManager = new BOSManager();
            string sAllPackagesXml;
            try
            {
                // The false argument is passed through to the adapter as given.
                sAllPackagesXml = bosManager.Adapter.GetPackagesXmlString(false);
            }
            catch (Exception ex)
            {
                // Returning here skips the parsing, so the tree stays without data after a failed
                // fetch.
                ShowException(ex);
                return;
            }
            // LoadXml throws on an empty string, so null or empty input is turned away before the
            // parse.
            if (sAllPackagesXml == null || sAllPackagesXml.Length == 0)
            {
                return;
            }

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(sAllPackagesXml);
            string strTree = CreateXml(xmldoc.DocumentElement);
            KDTreeViewTask.DataXML = strTree;
        }

        private string CreateXml(XmlElement xmlDoc)
        {
            StringBuilder sb = new StringBuilder("");
            // The path starts with "/", so it is evaluated from the document root whatever element
            // is passed in. The root must be k3system with packages/package below it, or the tree
            // comes out as an empty TreeViewData element.
            XmlNodeList nlPackages = xmlDoc.SelectNodes("/k3system/packages/package");
            int iPackageCount = nlPackages.Count;
            sb.Append("<TreeViewData>");

            string sName;
            string sID;
            for (int i = 0; i < iPackageCount; i++)
            {
                // GetNamedItem returns null for an absent attribute, so every package and function
                // element must carry both Alias and Id.
                sName = nlPackages[i].Attributes.GetNamedItem("Alias").InnerText;
                sID = nlPackages[i].Attributes.GetNamedItem("Id").InnerText;
                // Escape turns characters such as & and ' into entities, so an alias like "R&D"
                // becomes "R&amp;D" and cannot break the single-quoted attribute.
                sb.Append("<TreeNode Text='" + System.Security.SecurityElement.Escape(sName) + "' ID='" + System.Security.SecurityElement.Escape(sID) + "'>");

                XmlNodeList nlFunctions = nlPackages[i].SelectNodes("Functions/Function");
                for (int j = 0; j < nlFunctions.Count; j++)
                {
                    sName = nlFunctions[j].Attributes.GetNamedItem("Alias").InnerText;
                    sID = nlFunctions[j].Attributes.GetNamedItem("Id").InnerText;
                    sb.Append("<TreeNode Text='" + System.Security.SecurityElement.Escape(sName) + "' ID='" + System.Security.SecurityElement.Escape(sID) + "'>");

                    XmlNodeList nlOperates = nlFunctions[j].SelectNodes("Operates/Operate");
                    for (int k = 0; k < nlOperates.Count; k++)
                    {
                        sName = nlOperates[k].Attributes.GetNamedItem("Alias").InnerText;
                        // An operation with an empty Alias gets no node at all, and its Id is then
                        // never read.
                        if (sName != null && sName != "")
                        {
                            sID = nlOperates[k].Attributes.GetNamedItem("Id").InnerText;
                            // Only operation nodes carry the tree_wf.gif icon. Each one is closed
                            // at once, so they are always leaves.
                            sb.Append("<TreeNode Text='" + System.Security.SecurityElement.Escape(sName) + "' Src='tree_wf.gif' ID='" + System.Security.SecurityElement.Escape(sID) + "'>");
                            sb.Append("</TreeNode>");
                        }
                    }
                    // Closing the function node here, and the package node below, keeps the
                    // nesting balanced for each level.
                    sb.Append("</TreeNode>");
                }
                sb.Append("</TreeNode>");
            }
            sb.Append("</TreeViewData>");

            return sb.ToString();
        }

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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
