/*
 * Fills the score range and help-image path that the page reads through its protected fields. The
 * range comes from the minScore and maxScore query values and falls back to 0–100. ExamType "1"
 * selects the unit help image; any other value, or none, selects the employee image.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	using Kingdee.ERP.HRMS.Common;
	
	
	/// <summary>
	/// [批量考核评分帮助文档]
	/// </summary>
	public class BatchAppraisalHelp : KDBasePage
	{
		#region 变量定义
		/// <summary>
		/// 评分范围：最小值
		/// </summary>
		protected string _min;

		/// <summary>
		/// 评分范围：最大值
		/// </summary>
		protected string _max;

		/// <summary>
		/// 附图：图片地址
		/// </summary>
		protected string imgsrc;

		protected KDErpButton btn_close;
		#endregion

		#region  处理页面事件

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(BatchAppraisalHelp));
            //得到评分范围
            if (Request.QueryString["minScore"] != null && Request.QueryString["minScore"] != string.Empty)
				{
					// Only minScore is tested; whenever it is present, maxScore is copied as given
					// without a check of its own.
					_min = Request.QueryString["minScore"];
					_max = Request.QueryString["maxScore"];
				}
				else
				{
					// Without minScore both bounds default, so the range reads 0 to 100 even if
					// maxScore was sent.
					_min = "0";
					_max = "100";
				}

			if (Request.QueryString["ExamType"] != null && Request.QueryString["ExamType"] != string.Empty)
			{
				if (Request.QueryString["ExamType"] == "1")
				{
					// For example, ExamType=1 gives "../" + ImagePackURL + "/UnitBatchHelp.gif";
					// the path is relative to the page's folder.
					imgsrc =  "../" + ImagePackURL + "/UnitBatchHelp.gif";
				}
				else
				{
					imgsrc =  "../" + ImagePackURL + "/EmpBatchHelp.gif";
				}
			}
			else
			{
				// A missing or empty ExamType is handled like any value other than "1".
				imgsrc =  "../" + ImagePackURL + "/EmpBatchHelp.gif";
			}
			
			
		}
		#endregion 页面事件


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
            btn_close.Text = HRResource.GetResource("关闭", "009036039599");//关闭
		}
		#endregion
	}
}
