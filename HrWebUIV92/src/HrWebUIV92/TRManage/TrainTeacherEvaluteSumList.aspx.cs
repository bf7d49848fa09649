/*
 * Shows, in a KDGrid, each evaluator's feedback for one questionnaire instance, given by the
 * qninstanceid query value. The grid asks for its data through the GetDataSource event. The
 * handler builds a per-employee table and fills each row's EvaluteSumString with that employee's
 * evaluation texts joined by commas. Grid headers are set and the grid is bound only on the first
 * request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base ;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
    public class TrainTeacherEvaluteSumList : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;

		/// <summary>
		/// Only columns 1 to 4 get localized header text; column 0 keeps the header from the
		/// markup.
		/// </summary>
		private void InitialGrid()
		{
            this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价人", "009039044782");
            this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属组织单元", "009039044783");
            this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("反馈分数", "009039044784");
            this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价内容", "009039044785");
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(TrainTeacherEvaluteSumList));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("调查评价列表", "009039044786");

            if (!IsPostBack)
			{	
				InitialGrid();										

				try
				{
					KDGrid1.DataBind();
				}
                catch (Exception error)
				{
                    // A binding failure is shown to the user as a warning that includes the
                    // exception's stack trace, and the page still renders.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009039044410"), error.StackTrace));
                }
			}
		}

		protected DataTable dgItemList_DataSource() 
		{
            // A missing qninstanceid, or one shorter than 12 characters, yields an empty table, so
            // the grid shows no rows and no query is run.
            if ((Request["qninstanceid"] == null) || (Request["qninstanceid"].Length < 12))
            {
                return new DataTable();
            }
            DataTable dt = QuestionEmpReply.GetEvaluteListSumByEmp(Request["qninstanceid"]);//获取评价分数
			DataTable dtReply = QuestionEmpReply.GetEvaluteList(Request["qninstanceid"]);//获取评价内容
			if(dt.Rows.Count>0)
			{
                string empid;
				// Each employee row from the score table gets the joined evaluation texts from the
				// reply table, matched by EmpID.
				foreach(DataRow dr in dt.Rows)
				{
					empid = dr["EmpID"].ToString();
					dr["EvaluteSumString"] = GetEvaluteSumString(empid, dtReply);
				}
			}
			return dt;
		}

		private string GetEvaluteSumString(string empid , DataTable dtReply)
		{
            string evalSum = "";
			// The filter selects reply rows for this employee, and the rows are sorted by the
			// Number column.
			string filter = "EmpID='"+empid+"'";
            DataRow[] rows = dtReply.Select(filter, "Number");
			foreach(DataRow rowReply in rows)
			{
				evalSum=evalSum+","+rowReply["Evalute"].ToString();
			}
			// Every value is added with a leading comma, and this strips the first one. For
			// example, "good" and "clear" give ",good,clear", then "good,clear"; with no rows the
			// result is an empty string.
			if(evalSum.StartsWith(","))
			{
                evalSum = evalSum.Remove(0, 1);
			}
			return evalSum;
		}

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			this.KDGrid1.DataSource = this.dgItemList_DataSource();
			// EmpID is set as the key field, so each grid row is keyed by the evaluator's employee
			// id.
			this.KDGrid1.DataKeyField ="EmpID";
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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}

        #endregion

    }
}
