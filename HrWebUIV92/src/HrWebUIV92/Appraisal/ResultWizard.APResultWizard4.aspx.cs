/*
 * Final step of the result import wizard: on first load, if the session holds the rows that failed
 * validation, it writes the counts of imported and failed rows, followed by the row number and
 * reason for each failure, into the status box. It then clears those session entries and drops the
 * stored upload document.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using System.Collections;

namespace HrWebUIV92.Appraisal
{
	public partial class APResultWizard4 : KDBasePage
	{
        #region Controls

        protected global::System.Web.UI.WebControls.TextBox txtStatus;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl message;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        #endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources( typeof(APResultWizard4) );

			// 在此处放置用户代码以初始化页面
			if(!IsPostBack && Session["NotValidToSave"]!=null)
			{
				// The table comes from the session if present, otherwise it is reloaded from the
				// stored document id.
				DataTable dt=(DataTable)Session["UploadFile"];
				Guid docId=(Guid)Session["UploadFileId"];
				if(dt==null)
				{
					dt = DocumentLoader.LoadFromID(docId);
				}
				
				if(dt==null)
				{
                    message.InnerHtml = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前会话中没有要导入的信息", "009036040916");   
					// This early return leaves the session entries and the stored document in
					// place.
					return;
				}
				ArrayList problemRows=(ArrayList)Session["NotValidToSave"];
				// Success count is total rows minus failed rows, e.g. 50 rows with 3 problems
				// reports 47 imported and 3 failed.
				int cnt=dt.Rows.Count-problemRows.Count;
                string statusStr = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效个人考核结果信息导入完成。", "009036041587") + "\r\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("导入统计结果:导入成功", "009036040921") + " {0} " + Kingdee.ERP.HRMS.Common.HRResource.GetResource("行, 导入失败", "009036040922") + " {1} " + Kingdee.ERP.HRMS.Common.HRResource.GetResource("行", "009036041586") + "\r\n";
				txtStatus.Text = string.Format(statusStr,cnt,problemRows.Count);
				if(problemRows.Count>0)
				{
					System.Text.StringBuilder sb=new System.Text.StringBuilder(txtStatus.Text);
					// Each entry is a Triplet whose First is the row number and Third the failure
					// reason; Second is not used here.
					foreach(System.Web.UI.Triplet t in problemRows)
					{
                        sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("导入失败记录：", "009036040917"));
						sb.Append(Environment.NewLine);
                        sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("行", "009036041586") + " ");
						sb.Append(t.First);
                        sb.Append(" " + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未能导入。原因：", "009036040919"));
						sb.Append(t.Third);
						sb.Append(Environment.NewLine);
					}
					txtStatus.Text=sb.ToString();
				}
				// With NotValidToSave removed, a later fresh load skips this whole block and
				// leaves the status box empty.
				Session.Remove("UploadFileId");
				Session.Remove("NotValidToSave");
				DocumentLoader.Drop(docId);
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
            ImageNext.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("完成", "009036041585");

		}
		#endregion
	}

}
