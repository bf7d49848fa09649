/*
 * Shows the fields of one business object as a two-level tree, with the object as the root and
 * each field as a child. On the first request Page_Load reads the object's name and display text
 * from the request. It then loads the object's field list for the current culture and hands the
 * XML built by CreateXml to the tree control. Any failure in that sequence is shown through
 * ShowException instead of the tree.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// BOPropertyList 的摘要说明。业务对象属性列表
    /// </summary>
    public class BOPropertyList : Kingdee.HR.Base.KDBasePage
    {
        
        //业务对象的名字
        protected string BOName;
        //业务对象的名称
        protected string BOText;
        //提示
        protected string Tip;
        //标题
        protected string Info;
        //属性结构树
        protected Kingdee.ERP.Web.UI.WebControls.KDTreeView trv;
        //页面标题
        protected string PageTitle;

        //业务对象的字段列表
        protected FieldInfo[] fieldList = null;

        protected string sObjectImagePath;
        protected string sPropertyImagePath;
        /// <summary>
        /// Reassigned by CreateXml for each field in turn; after building, it holds the icon of the
        /// last field.
        /// </summary>
        protected string sImagePath;
      
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                PrepareResources(typeof(BOPropertyList), true);
                PageTitle = HRResource.GetResource("信息提示","009001024354");
                Tip = HRResource.GetResource("请正确选择对象属性！","009001024345");

                // A missing sObjName or sObjText becomes an empty string, so the lookup and the
                // root node still get a non-null value.
                BOName = Request["sObjName"] == null ? "" : Request["sObjName"].ToString();
                BOText = Request["sObjText"] == null ? "" : Request["sObjText"].ToString();

                sObjectImagePath = HRResource.GetResource("../../IMAGES/tree_wf.gif","009001024356").ToString();
                sPropertyImagePath = HRResource.GetResource("../../IMAGES/tree_man.gif","009001024357").ToString();

                BOSManager s = new BOSManager();
                try
                {
                    // fieldList must be filled before CreateXml runs, because CreateXml reads it
                    // directly; the culture name is lowercased for the lookup.
                    fieldList = s.Adapter.GetBusinessObjFieldListByName(BOName, CultureName.ToLower());
                   
                    trv.DataXML = CreateXml();
                    trv.ExpandLevel = 100;
                    trv.ExpImage = "tree_object.gif";
                    trv.ColImage ="tree_object.gif";
                    
                }
                catch (Exception sException)
                {
                    ShowException(sException);
                }
            }
        }

        private string CreateXml()
        {
            System.Text.StringBuilder Xml = new System.Text.StringBuilder("");

            // Only the root's text and ID pass through SecurityElement.Escape, which replaces
            // characters such as <, & and quotes. All attribute values are written in single
            // quotes.
            Xml.Append("<TreeViewData><TreeNode Text='" + System.Security.SecurityElement.Escape(BOText) + "' ID='" + System.Security.SecurityElement.Escape(BOName) + "' Src='tree_object.gif' Tag=''>");
            // An empty field list yields a tree that contains only the root node.
            for (int i = 0; i < fieldList.Length; i++)
            {
                string fn = fieldList[i].Name.ToString();
                string fa = fieldList[i].Alias.ToString();
                string ft = fieldList[i].FieldType.ToString();

                // A field whose type text contains OCMObject gets the object icon and any other
                // field gets the property icon; the full type text is also stored in Tag.
                if (ft.IndexOf("OCMObject")>-1)
                {
                    sImagePath = "tree_object.gif"; 
                }
                else
                {
                    sImagePath = "tree_property.gif"; 
                }
                
                Xml.Append("<TreeNode Text='" + fa + "' ID='" + fn + "' Src='" + this.sImagePath + "' Tag='" + ft + "'></TreeNode>");
            }
            Xml.Append("</TreeNode></TreeViewData>");
            return Xml.ToString();
        }

        #region Web Form Designer generated code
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
