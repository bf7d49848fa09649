/*
 * Edits the actual-run summary of one activity class, identified by the "acid" query value. On
 * first load it reads the class info row to fill the codes and names and to compute the attendance
 * and pass rates. It then fills the actual times, cost and hours from a saved summary when one
 * exists, or from the plan when none does. FillXGrid loads the channel and teacher grids with a
 * type value that matches that choice. Saving checks the times and cost and writes a new or
 * existing summary with the grids' XML. It then closes the window. Hidden fields carry the IDs and
 * the dates across the postback.
 */
using System;
using System.Data;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 课程总结
	/// </summary>
	public class TrainClassSumarryEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.WebControls.RegularExpressionValidator revEndTime;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBeginTime;
		protected System.Web.UI.WebControls.TextBox txtClassCode;
		protected System.Web.UI.WebControls.TextBox txtClassName;
		protected System.Web.UI.WebControls.TextBox txtActivityName;

		protected System.Web.UI.WebControls.TextBox txtBeginTime;
		protected System.Web.UI.WebControls.TextBox txtEndTime;
		protected System.Web.UI.WebControls.TextBox txtHours;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgTeacher;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgChannel;
		protected System.Web.UI.WebControls.TextBox txtNum;
		protected System.Web.UI.WebControls.TextBox txtDutyRate;
		protected System.Web.UI.WebControls.TextBox txtAvarageCredit;
		protected System.Web.UI.WebControls.TextBox txtPassRate;
		protected System.Web.UI.WebControls.TextBox txtClassOpinion;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		/// <summary>
		/// The date parts of the begin and end times; the time parts are in txtBeginTime and
		/// txtEndTime and are joined again when saving.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// Empty when no summary exists yet, which makes the save create one.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSummaryID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassID;
        protected System.Web.UI.WebControls.Label lblStatus;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
		protected System.Web.UI.WebControls.TextBox txtCost;
		protected System.Web.UI.WebControls.Literal ltScript;
		protected System.Web.UI.WebControls.RegularExpressionValidator revHours;
		protected System.Web.UI.WebControls.RegularExpressionValidator revCost;
        protected string ApproveStatus;
        /// <summary>
        /// Read on every request because FillXGrid and the save both need it after postback.
        /// </summary>
        protected string ActivityClassId;

		/// <summary>
		/// 初始化表格
		/// </summary>
		private void InitialXGrid()
		{
			// Column indexes must match the cell order built in FillXGrid: channel name, type,
			// cost; teacher name, cost.
			xgChannel.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称","009039044598");
			xgChannel.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("类型","009039045050");
			xgChannel.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("费用（元）","009039045051");

			xgTeacher.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名","009039044436");
			xgTeacher.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("费用（元）","009039045051");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(TrainClassSumarryEdit));
            ApproveStatus = Request["approvestatus"];
            ActivityClassId = Request["acid"];
			if(!IsPostBack)
			{
				revHours.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("数字有误！","009039045336");
				revCost.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("数字有误！","009039045336");

				InitialXGrid();
				revEndTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置","009039044526");
				revBeginTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置","009039044526");

				if(ActivityClassId!=null)
				{
					// A null row leaves every field blank.
					DataRow row=Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary.GetClassInfo(ActivityClassId);
                    if (row != null)
                    {
						hdActivityID.Value=row["ActivityID"].ToString();
						hdClassID.Value=row["ClassID"].ToString();
                        txtClassCode.Text = row["ClassCode"].ToString();
                        txtClassName.Text = row["ClassName"].ToString();
                        txtActivityName.Text = row["ActivityName"].ToString();
                        txtNum.Text = row["DutyNum"].ToString();
                        if (row["AvgMark"].ToString().Length == 0)
                        {
                            txtAvarageCredit.Text = "";
                        }
                        else
                        {
                            // A non-empty average is shown with two decimals, e.g. "85.5" becomes
                            // "85.50".
                            txtAvarageCredit.Text = decimal.Parse(row["AvgMark"].ToString()).ToString("0.00").ToString();
                        }
                        txtClassOpinion.Text = row["ClassMark"].ToString();
                        int pos = txtClassOpinion.Text.IndexOf(".");

                        // Cuts the class mark to two decimal places without rounding, e.g.
                        // "4.5678" has its dot at 1 and length 6 > 4, so it becomes "4.56".
                        if (pos >= 0 && txtClassOpinion.Text.Length > pos + 3)
                        {
                            txtClassOpinion.Text = txtClassOpinion.Text.Substring(0, pos + 3);
                        }

                        // Parsed as decimal so the division below is decimal division and not
                        // integer division.
                        decimal total = decimal.Parse(row["TotalNum"].ToString());
                        int sign = int.Parse(row["DutyNum"].ToString());
                        if (total == 0)
                        {
                            txtDutyRate.Text = "0%";
                        }
                        else
                        {
                            // Rounds attendance to a whole percent, e.g. 7 of 9: 700 / 9 = 77.77…
                            // rounds to 78, giving "78%".
                            txtDutyRate.Text = Math.Round((sign * 100) / total, 0).ToString() + "%";
                        }
                        pos = txtDutyRate.Text.IndexOf(".");

                        if (pos >= 0 && txtDutyRate.Text.Length > pos + 3)
                        {
                            txtDutyRate.Text = txtDutyRate.Text.Substring(0, pos + 3);
                        }

                        int exams = int.Parse(row["TotalExam"].ToString());
                        int pass = int.Parse(row["TotalPass"].ToString());
                        decimal v2;
                        // A zero pass count is handled here because the "#" format below would
                        // turn 0 into an empty string.
                        if (exams == 0 || pass == 0)
                        {
                            txtPassRate.Text = "0%";
                        }
                        else
                        {
                            // pass divided by one hundredth of exams gives the percentage as a
                            // double, e.g. 2 of 3: 2 / 0.03 = 66.66…, which "#" shows as "67%".
                            v2 = Convert.ToDecimal(pass / (exams * 0.01));
                            txtPassRate.Text = v2.ToString("#") + "%";
                        }
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary csum = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary(ActivityClassId);
                        // An empty ID means no summary has been saved for this activity class, so
                        // the plan values are used instead.
                        if (csum.ID != Guid.Empty)
                        {
							hdSummaryID.Value=csum.ID.ToString();
                            hdBeginDate.Value = csum.RealBeginDate.ToShortDateString();
                            // Times are shown in 24-hour "HH:mm" form, the form the begin and end
                            // validators ask for.
                            txtBeginTime.Text = csum.RealBeginDate.ToString("HH:mm");
                            hdEndDate.Value = csum.RealEndDate.ToShortDateString();
                            txtEndTime.Text = csum.RealEndDate.ToString("HH:mm");
							txtCost.Text=csum.RealCost.ToString();
							txtHours.Text=csum.RealHours.ToString();
							// Type 2 loads the channel and teacher lists for the saved summary;
							// type 1 below loads the planned lists.
							FillXGrid(2);

						}
						else
						{
							DateTime v1 = DateTime.Parse(row["PlanStartDate"].ToString());
                            hdBeginDate.Value = v1.ToShortDateString();
                            txtBeginTime.Text = v1.ToString("HH:mm");

							v1=DateTime.Parse(row["PlanEndDate"].ToString());
                            hdEndDate.Value = v1.ToShortDateString();
                            txtEndTime.Text = v1.ToString("HH:mm");
							txtCost.Text=row["Budget"].ToString();
							txtHours.Text=row["PlanHours"].ToString();
							FillXGrid(1);	
						}
					}
				}
			}
		}

		private void FillXGrid(int type)
		{
			// The type is passed through unchanged to both list queries.
			DataTable table=Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassChannel.GetChannelListByActivityClass(ActivityClassId,type);
			if (table!=null)
			{
				// Builds the grid XML by hand; SecurityElement.Escape escapes &, <, >, quotes and
				// apostrophes so values cannot break the single-quoted attributes.
				System.Text.StringBuilder aSB = new System.Text.StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow r in table.Rows)
				{
					// Only the first cell of a row carries the record ID in its value attribute.
					aSB.Append("<ROW><CELL text='" + System.Security.SecurityElement.Escape(r["Name"].ToString()) + "' value='" + System.Security.SecurityElement.Escape(r["ID"].ToString()) + "' tag=''></CELL>");
					aSB.Append("<CELL text='" + System.Security.SecurityElement.Escape(r["ChannelTypeName"].ToString()) + "' value='' tag=''></CELL>");
					aSB.Append("<CELL text='" + System.Security.SecurityElement.Escape(r["Cost"].ToString()) + "' value='' tag=''></CELL></ROW>");
				}
				aSB.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");

				xgChannel.DataXml=aSB.ToString();
			}
			// A null table leaves that grid's DataXml as it was.
			table=Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassTeacher.GetTeacherListByActivityClass(ActivityClassId,type);
            if (table != null)
            {
				System.Text.StringBuilder aSB = new System.Text.StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow r in table.Rows)
				{
					aSB.Append("<ROW><CELL text='" + System.Security.SecurityElement.Escape(r["Name"].ToString()) + "' value='" + System.Security.SecurityElement.Escape(r["ID"].ToString()) + "' tag=''></CELL>");
					aSB.Append("<CELL text='" + System.Security.SecurityElement.Escape(r["Cost"].ToString()) + "' value='' tag=''></CELL></ROW>");
				}
				aSB.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");

				xgTeacher.DataXml=aSB.ToString();		
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtn2.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
			this.imgBtnOk.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
		}
		#endregion

		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{	
			// Red is set once up front so every validation message below shows in red; the success
			// path closes the window instead.
			lblStatus.ForeColor = System.Drawing.Color.Red;

			//检查时间段
			DateTime realbegin=DateTime.Parse(hdBeginDate.Value + " " + txtBeginTime.Text );
			DateTime realend=DateTime.Parse(hdEndDate.Value + " " + txtEndTime.Text );
			// Equal times are rejected too, e.g. 09:00 to 09:00 on the same day.
			if(realbegin>=realend)
			{
				lblStatus.Text =Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际开始时间必须小于实际结束时间！","009039045647");
				return;
			} 

			//检查费用
			if(txtCost.Text.Trim()!="" && !Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary.IsCostReasonable(hdActivityID.Value ,ActivityClassId,decimal.Parse(txtCost.Text)))
			{
				lblStatus.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动课程的实际费用之和已经超出活动的实际费用，保存失败！","009039045648");
				return ;
			}


			Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary summary;
			if(hdSummaryID.Value!="")
			{
				summary=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary(new Guid(hdSummaryID.Value)) ;
			}
			else
			{
				summary=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassSummary() ;
				summary.ID=Guid.NewGuid();
				summary.ActivityClassID=new Guid(ActivityClassId);
			}

			// An empty participant count is saved as 0.
			summary.TakeInNum=(txtNum.Text==""? 0:int.Parse(txtNum.Text));
            summary.RealBeginDate = realbegin;
            summary.RealEndDate = realend;
            // Blank cost or hours leave those properties as loaded for an existing summary, or at
            // their defaults for a new one.
            if (txtCost.Text.Trim() != "")
            {
				summary.RealCost=decimal.Parse(txtCost.Text);
			}
			if(txtHours.Text.Trim()!="")
			{
				summary.RealHours=decimal.Parse(txtHours.Text);
			}

			// The grids' current DataXml is stored as the teacher and channel lists.
			summary.Teachers=xgTeacher.DataXml;
			summary.Channels=xgChannel.DataXml;
			summary.SaveWithTrans();

            hdRefresh.Value = "1";
            // Set after hdRefresh so the popup closes once the save has succeeded.
            ltScript.Text = "close();";
		}
	}
}
