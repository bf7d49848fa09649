/*
 * Holds the employee name, frame name and employee ID passed in the query string. On first load it
 * stores them in view state so they persist across postbacks. Each property treats a missing or
 * empty view-state entry as unset and returns an empty string or Guid.Empty.
 */
using System;
using System.Web;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// HrTargetUserAuthorized_Main 的摘要说明。
    /// </summary>
    public class HrTargetUserAuthorized_Main : KDBasePage
    {
        //重新调整目标授权部分的显示  	在绩效包和组织绩效同时使用时的逻辑调整
        protected string EmplName; //当前员工姓名
        //显示哪个组件的变量
        public string FramebaseName
        {
            get
            {
                // Null and empty-string entries both read back as "".
                if ( this.ViewState["framebasename"] != null && this.ViewState["framebasename"].ToString()!="" )
                {
                    return this.ViewState["framebasename"].ToString();
                }
                else
                {
                    return "";

                }
            }
            set
            {
                this.ViewState["framebasename"] = value;
            }
        }

        public string EmployeeName
        {
            get
            {
                if (this.ViewState["EmployeeName"] != null && this.ViewState["EmployeeName"].ToString() != "")
                {
                    return this.ViewState["EmployeeName"].ToString();
                }
                else
                {
                    return string.Empty;

                }
            }
            set
            {
                this.ViewState["EmployeeName"] = value;
            }
        }

        public Guid EM_ID
        {
            get
            {
                // The value is stored as a Guid, so reading converts it to text and parses it
                // back; when unset the getter returns Guid.Empty.
                if (this.ViewState["EM_ID"] != null && this.ViewState["EM_ID"].ToString() != "")
                {
                    return new Guid(this.ViewState["EM_ID"].ToString());
                }
                else
                {
                    return Guid.Empty;

                }
            }
            set
            {
                this.ViewState["EM_ID"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            PrepareResources(typeof(HrTargetUserAuthorized_Main));
            //在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {

                // Query values are copied only on first load and postbacks rely on view state; an
                // empty parameter is skipped, leaving its property unset.
                if (Request.QueryString["EmployeeName"] != null && Request.QueryString["EmployeeName"] != "")
                {
                    this.EmployeeName = Request.QueryString["EmployeeName"].ToString();
                }
                if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
                {
                    this.FramebaseName = Request.QueryString["framebasename"].ToString();
                }
                if (Request.QueryString["EM_ID"] != null && Request.QueryString["EM_ID"] != "")
                {
                    // A value that is not a Guid makes the Guid constructor throw a
                    // FormatException, which fails the page load.
                    this.EM_ID = new Guid(Request.QueryString["EM_ID"].ToString());
                }
            }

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
