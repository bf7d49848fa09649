/*
 * Lets the user switch between three history views for one employee and exposes the chosen page
 * URL in m_IframeSrc for the markup to load. The employee id is read from the query string on the
 * first request and kept in view state. Without it, the welcome page is used. The constructor
 * hooks Page_Init, which wires the events. Changing the dropdown selection on a postback sets
 * m_IframeSrc from the selected item.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    ///		EmployeeChangingHistoryMain 的摘要说明。
    /// </summary>
    public class EmployeeChangingHistoryMain : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList ddl_info;
		/// <summary>
		/// Set only on the first request or when the selection changes; on other requests it stays
		/// null.
		/// </summary>
		protected System.String m_IframeSrc;
		
		#region 公共属性

		/// <summary>
		/// 员工的FID
		/// </summary>
		protected Guid EmployeeID
		{
			set { this.ViewState["EmployeeID"] = value; }
			get 
			{
				if (ViewState["EmployeeID"] != null)
				{
					return (Guid)ViewState["EmployeeID"];
				}
				else
				{
					return Guid.Empty;
				}
			}
		}
        /// <summary>
        /// Holds "true" or "false" as text, or "" when nothing has been stored.
        /// </summary>
        protected string IsAdmin
        {
            set { this.ViewState["IsAdmin"] = value; }
            get
            {
                if (ViewState["IsAdmin"] != null && ViewState["IsAdmin"].ToString()!="")
                {
                    return ViewState["IsAdmin"].ToString();
                }
                else
                {
                    return "";
                }
            }
        }

		#endregion
		#region Web 窗体设计器生成的代码
		/// <remarks>
		/// 设计器支持所需的方法。
		/// </remarks>
		private void InitializeComponent()
		{    
			this.ddl_info.SelectedIndexChanged += new System.EventHandler(this.ddl_info_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region Page_Load 与 Page_Init
        /// <summary>
        /// 
        /// </summary>
        public EmployeeChangingHistoryMain()
        {
            // this.Page is this page itself, so event wiring happens in the Init event instead of
            // an OnInit override.
            this.Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        #endregion
        void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(EmployeeChangingHistoryMain));
			if (!this.IsPostBack)
			{
				// A non-empty EmployeeID that is not a Guid throws FormatException.
				if(this.Request.QueryString["EmployeeID"] != null && this.Request.QueryString["EmployeeID"] != "")
				{
					EmployeeID = new Guid(this.Request.QueryString["EmployeeID"]);
				}
				if(EmployeeID == Guid.Empty)
				{
					m_IframeSrc = "Welcome.aspx";
					return;
				}

                string strLoginName = Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName(); // 获取目前的登录用户
                // The login name is compared without regard to case against two fixed names.
                if( strLoginName.ToLower() == "administrator" || strLoginName.ToLower() == "admin" )
                    IsAdmin = "true";
                else
                    IsAdmin = "false";

                DDL_Init();
            }
        }

        #region 自定义方法
        /// <summary>
        /// Each item's value is a relative URL that ends with the employee id. The first item,
        /// training history, becomes the initial frame.
        /// </summary>
        private void DDL_Init()
        {
            //培训历史
            ddl_info.Items.Add(new ListItem(HRResource.GetResource("培训历史","009019028002"), "../TRManage/EmpTrainingLogList.aspx?EmployeeID=" + EmployeeID.ToString()));
            //任职历史
            ddl_info.Items.Add(new ListItem(HRResource.GetResource("任职历史","009019028003"), "../HumanManage/EmpPositionHistoryInfo.aspx?EmployeeID=" + EmployeeID.ToString()));
            //评估历史
            ddl_info.Items.Add(new ListItem(HRResource.GetResource("评估历史","009019028018"), "../Appraisal/EmployeeEvaluationHistory.aspx?EmployeeID=" + EmployeeID.ToString()));


            m_IframeSrc = ddl_info.Items[0].Value.ToString();
        }
		#endregion

        /// <summary>
        /// Takes the first selected item, which is the current selection of a single-choice
        /// dropdown.
        /// </summary>
        protected void ddl_info_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.ddl_info.Items.Count; i++)
            {
                if (this.ddl_info.Items[i].Selected)
                {
                    m_IframeSrc = this.ddl_info.Items[i].Value.ToString();
                    break;
                }
            }
        }

	}
}
