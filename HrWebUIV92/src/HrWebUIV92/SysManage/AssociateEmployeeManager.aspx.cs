/*
 * Shows, in a spread grid, the users passed in by ID that can still be linked to employees. On
 * first load it stores the current user's range code in view state and reads a comma-separated ID
 * list from the "uids" request value, or from the posted "hdParam" field when "uids" is absent. It
 * then configures the spread's columns and binds the table the user facade returns for those IDs.
 * If that table is null or empty, an alert-and-close script is emitted instead. The confirm and
 * cancel buttons only get localized captions here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;


namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Summary description for AssociateEmployeeManager.
	/// </summary>
	public class AssociateEmployeeManager : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Kept in ViewState so it survives postbacks. It reads as "" when never set.
		/// </summary>
		protected string RangeCode
		{
			get{
					if (ViewState["RangeCode"] != null)
					{
						return ViewState["RangeCode"].ToString();
					}
					return "";
				}
			set{ ViewState["RangeCode"] = value;}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.SysManage.AssociateEmployeeManager));

			if(!IsPostBack)
			{
				string userName = Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName();
				RangeCode = SysManager.GetRangeCode(userName);		

				string uids = Request["uids"]; 
                // The fallback runs only when "uids" is null. An empty "uids" skips it and ends at
                // the exception below.
                if (uids == null)
                {
                    uids = Request.Form["hdParam"];
                }
				if(uids!=null && uids.Length>0)
				{				   
					Init_Spread(uids);

				}
				else
				{
					// A missing or empty ID list is a hard error on first load.
					throw new Exception("uids does not allow null");
				}
			}	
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
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027757");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027756");
		}
		#endregion

		private void Init_Spread(string uids)
		{
			KDSpread1.ExtentX = 0;
			KDSpread1.ExtentY = 0;
			KDSpread1.Width = "100%";
			KDSpread1.Height = "100%";
			KDSpread1.ShowSerialColumn = true ;
			KDSpread1.AllowSort = false ;
			KDSpread1.ShowColHeaders = true ;
			KDSpread1.AllowRowMove = false;
			KDSpread1.CtrlID = "KDSpread1";

			// The four pipe-separated lists are matched by position and must each have seven
			// entries. The first four columns (the IDs and the old employee values) get width 0,
			// so they are hidden but still carried per row. The last three are shown at width 20
			// each, and the field names must match the returned table's columns.
			string headerText = "" ;
            string fieldsText1 = "";	
			string cellType = "" ;
			string colsWidthsText = "" ;
            headerText = "UserID|EmpID|OldEmpID|OldEmpName|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户", "009019027750") + "|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员代码", "009019027751") + "|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员姓名", "009019027752");
            fieldsText1 = "UserID|EmpID|OldEmpID|OldEmpName" + "|userAccount|EmpCode|EmpName";
			cellType =  "UserID|EmpID|OldEmpID|OldEmpName|userAccount|EmpCode|EmpName" ;
			colsWidthsText = "0|0|0|0|20|20|20" ;

			KDSpread1.HeaderText=headerText;
			KDSpread1.FieldText=fieldsText1;
			KDSpread1.CellTypes=cellType;
			KDSpread1.ColsWidth=colsWidthsText;
		
			DataTable dt = GetDataTable(uids);
			// The data source is still assigned after the alert, so the grid binds to the null or
			// empty table while the script closes the window.
			if(dt==null || dt.Rows.Count==0)
			{
				ltscript.Text = string.Format("alert('{0}');window.close();",Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选用户皆已与职员建立了关联，无需再设置关联！", "009019027754"));
			}
			KDSpread1.DataSource =	dt;
			return;
		}


		private DataTable GetDataTable(string uids)
		{
			// The string is split on ',' without trimming. For example, "a,b" yields two IDs, and
			// "a,,b" passes an empty element through as is.
			string[] arrID = uids.Split(',');
			DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetAssociateEmployeeList(arrID);
			return dt;
		}
	}
}
