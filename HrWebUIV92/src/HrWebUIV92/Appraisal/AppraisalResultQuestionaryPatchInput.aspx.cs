/*
 * Lets a user enter a patched-in score for one survey employee record, identified by the ItemID
 * query value. Both the first load and the OK click check the same two conditions before doing
 * anything. The period's operate_to date must not have passed. The record must have a zero total
 * score or be a patched record. Otherwise an alert shows a resource message and the window closes
 * with m_dictReturn 'true'. The first load stores an HTML-encoded name and position line in
 * ViewState "pMsg", and every request copies it into personMessage. OK parses txtTop as a decimal
 * and passes it to SetScoreOfPathed.
 */
namespace HrWebUIV92.Appraisal{
	using System;
	using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;


	public class AppraisalResult_Questionary_PatchInput : Kingdee.HR.Base.KDBasePage
	{
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.LinkButton OKBtn;
		protected System.Web.UI.WebControls.Label lbError;
		protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
		protected System.Web.UI.WebControls.TextBox txtTop;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected string personMessage;

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion		
		private void Page_Load(object sender, System.EventArgs e)
		{
            //退数据字典: HR
            PrepareResources(typeof(AppraisalResult_Questionary_PatchInput));
			if(!IsPostBack)
			{
				// The hidden field carries ItemID across postbacks, and OKBtn_Click reads the ID
				// from here.
				itemid.Value=Request["ItemID"];

				//获得考核周期截至日期
				string sql = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID='" + (itemid.Value ?? "").Replace("'", "''") + "'";
				// Only the date part is compared below. An operate_to of today still passes;
				// yesterday is refused.
				DateTime operateTo = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql), DateTime.Now);
				//判断：考核周期的截至日期是否已过
				if (operateTo.Date < DateTime.Today)
				{
					ltscript.Text = "alert('" + Resources["1060023"] + "');m_dictReturn = 'true';window.close();"; //应该调用JS关闭窗体
					return;
				}

				SurveyEmployee se =SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

				//总分不等于零,且是非补入

				if (se.TotalScore !=0 && !se.PatchedType)
				{
					// A record with a non-zero score that is not patched is refused. A zero score,
					// or any patched record, passes.
					ltscript.Text = "alert('" + Resources["1060024"] + "'); m_dictReturn = 'true';window.close();"; //应该调用JS关闭窗体
					return;
				}
				// Name and position are HTML-encoded before they go into markup. The key is set
				// only on first load, and only when both checks passed.
				this.ViewState["pMsg"]="<font color=blue><b>"+System.Web.HttpUtility.HtmlEncode(se.EmployeeName)+"</b></font>"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("－", "009036039775")+System.Web.HttpUtility.HtmlEncode(se.EmployeePosition)+Kingdee.ERP.HRMS.Common.HRResource.GetResource("－", "009036039775");

			}
			// The early returns above leave Page_Load before this line, so it runs only after pMsg
			// has been set on some earlier or current load.
			personMessage=this.ViewState["pMsg"].ToString();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			//获得考核周期截至日期
			string sql = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID = ?";
			// The checks repeat at submit so that the period and score as they stand now decide,
			// not as they stood when the dialog opened.
			DateTime operateTo = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql, Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", new Guid(itemid.Value))), DateTime.Now);
			//判断：考核周期的截至日期是否已过
			if (operateTo.Date < DateTime.Today)
			{
				ltscript.Text = "alert('" + Resources["1060023"] + "');m_dictReturn = 'true';window.close();";
				return;
			}

			SurveyEmployee se =SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

			//总分不等于零,且是非补入
			if (se.TotalScore !=0 && !se.PatchedType)
			{
				ltscript.Text = "alert('" + Resources["1060024"] + "'); m_dictReturn = 'true';window.close();";
				return;
			}
			// decimal.Parse throws on empty or non-numeric text, and nothing here catches it.
			se.SetScoreOfPathed(decimal.Parse(txtTop.Text));
			

			this.ltscript.Text="m_dictReturn = 'true'; window.close();";
		}

	}
}
