/*
 * Shows the holding history of one position in a KDGrid. Page_Load sets localized headers for
 * columns 1 to 4 on every request. On the first request it also stores the position id and an
 * admin flag in view state, then calls DataBind. The GetDataSource handler supplies the position's
 * recorder list, or an empty list when there is no id. ConvertDate formats date cells as
 * yyyy-MM-dd, or as a dash.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PositionChangingHistory2 的摘要说明。
	/// </summary>
	public class PositionChangingHistory2 : KDBasePage
	{
	    
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// The Guid is stored as a value in view state and cast back directly; it is Guid.Empty
        /// when unset.
        /// </summary>
        protected Guid PositionID
        {
            get
            {
                if (this.ViewState["PositionID"] != null)
                    return (Guid)this.ViewState["PositionID"];
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["PositionID"] = value;
            }
        }
        /// <summary>
        /// Holds the text "true" or "false"; it is empty when unset.
        /// </summary>
        protected string IsAdmin
        {
            get
            {
                if (this.ViewState["IsAdmin"] != null && this.ViewState["IsAdmin"].ToString() != "")
                    return this.ViewState["IsAdmin"].ToString();
                else
                    return "";
            }
            set
            {
                this.ViewState["IsAdmin"] = value;
            }
        }
    
	

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PositionChangingHistory2));
            ((DataGrid)dgItemList).Columns[1].HeaderText = HRResource.GetResource("曾任职人姓名", "009019030349");
            ((DataGrid)dgItemList).Columns[2].HeaderText = HRResource.GetResource("任职起始日期", "009019030351");
            ((DataGrid)dgItemList).Columns[3].HeaderText = HRResource.GetResource("任职终止日期", "009019030352");
            ((DataGrid)dgItemList).Columns[4].HeaderText = HRResource.GetResource("变动原因", "009019030353");
            if(!IsPostBack)
            {
                if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != "")
                {
                    PositionID = new Guid(Request.QueryString["PositionID"]);                   
                }    
                string LoginUserName = WebUtils.GetCurrentUserName();
                // Matching is case-insensitive through ToLower, so "Admin" and "ADMINISTRATOR"
                // both set the flag.
                if (LoginUserName.ToLower() == "administrator" || LoginUserName.ToLower() == "admin")
                {
                    IsAdmin = "true";
                }
                else
                {
                    IsAdmin = "false";
                }
                dgItemList.DataBind();
                dgItemList.DisplayIndexColumn = true;
            }
		}

        /// <summary>
        /// Without a position id it returns an empty list and does not call the recorder.
        /// </summary>
        private ArrayList GetData()
        {
            if (PositionID == Guid.Empty)
            {
                return new ArrayList();
            }

            return Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.PositionRecorder.List(PositionID); 

        }

        /// <summary>
        /// Null, empty and unparseable input, and the minimum DateTime that formats as
        /// "0001-01-01", all render as "-". Any other parsed value shows as a four-digit year,
        /// month and day.
        /// </summary>
        protected string ConvertDate(object inputDate)
        {
            if (inputDate == null || inputDate.ToString() == string.Empty)
                return "-";
            string returnString = "-";
            try
            {
                returnString = DateTime.Parse(inputDate.ToString()).ToString("yyyy-MM-dd");
                if (returnString == "0001-01-01")
                    returnString = "-";
            }
            catch
            {
                return "-";
            }
            return returnString;
        }

		/// <summary>
		/// Sets the grid's rows from GetData and its key field to "ID".
		/// </summary>
		private void dgItemList_GetDataSource(object sender,System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			dg.DataSource = GetData();
			dg.DataKeyField = "ID";   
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion    
	}
}
