/*
 * Confirms and deletes an appraisal solution named by the DeleteItemsID request parameter, using a
 * two-click confirmation. The first request refuses deletion if the solution is in use or any of
 * its periods is being or has been examined; otherwise it shows a prompt. Clicks reach
 * btSave_Click, which repeats the status check, asks once more on the first click and deletes on
 * the second. The view-state properties IsCanDelete and FirstDelete carry this state between
 * postbacks. The outcome goes back to the opener as script that sets m_dictReturn and closes the
 * window.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

using Kingdee.ERP.HRMS.BusinessFacade.MyFavorites;
using Kingdee.ERP.HRMS.Common.Data;
using Kingdee.ERP.HRMS.Util;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SolutionDrop 的摘要说明。
	/// </summary>
    public class SolutionDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btSave;
		protected System.Web.UI.WebControls.Label lbShowText;

        protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Defaults to true when view state holds no value, so only the period check in Page_Load
		/// can switch deletion off.
		/// </summary>
		protected bool IsCanDelete
		{
			set
			{
			    this.ViewState["IsCanDelete"] = value;

			}
			get
			{
                if (this.ViewState["IsCanDelete"] == null)
					return true;

                return (bool)this.ViewState["IsCanDelete"];
			}
		}
		protected string Status
		{
			set
			{
				this.ViewState["Status"] = value;

			}
			get
			{
				if(this.ViewState["Status"] != null)
				{
					return this.ViewState["Status"].ToString();
				}
				else
				{
					return "";
				}
			}
		}
		/// <summary>
		/// Reads false until Page_Load sets it on the first request; btSave_Click turns it off
		/// after the first confirmation.
		/// </summary>
		protected bool FirstDelete
		{
			set
			{
				this.ViewState["FirstDelete"] = value;

			}
			get
			{
				if(this.ViewState["FirstDelete"] != null)
				{
					return bool.Parse(this.ViewState["FirstDelete"].ToString());
				}
				else
				{
					return false;
				}
			}
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SolutionDrop));//准备资源

			if(!IsPostBack)
			{
				FirstDelete = true;
				btSave.Attributes.Add("onclick", "f_confirm();");
				string s = Request.Params["DeleteItemsID"];
				// new Guid throws when the parameter is missing or not in GUID form, so the page
				// needs a valid solution ID in the request.
				Solution sol = Solution.GetSolution(new Guid(s));
				Status	= sol.Status.ToString();
				// A solution in use is refused here, before the period scan. IsCanDelete stays
				// true in that case, but btSave_Click checks the status again on its own.
				if(sol.Status != SolutionStatus.UnUsed)
				{
                    lbShowText.Text = HRResource.GetResource("不可以删除“使用中”的方案，请先关闭方案！", "009036043674");
					return;
				}
                ArrayList periodAL = sol.Periods;
               foreach(Period peri in  periodAL)
               {
                   // A single period that is examining or examined is enough to forbid deletion.
                   if(peri.Status == PeriodStatus.HasExamed || peri.Status == PeriodStatus.Examing)
                   {
                       lbShowText.Text = HRResource.GetResource("考核方案中有考核完成的周期，该方案不能删除!", "009036043678");
                       IsCanDelete = false;
                       return;
                   }
               }
               // The solution name is HTML-encoded before it goes between the two localized pieces
               // of the prompt.
               lbShowText.Text = HRResource.GetResource("您真的要删除“", "009036043675") + HttpUtility.HtmlEncode(sol.Name) + HRResource.GetResource("”方案吗？注：删除的数据不可以恢复，请慎重考虑！", "009036043676");
			}
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{
			string s = Request.Params["DeleteItemsID"];
			// The solution is loaded again on every click rather than kept from the first request,
			// so a status change made in between still blocks deletion.
			Solution sol = Solution.GetSolution(new Guid(s));
			if(sol.Status != SolutionStatus.UnUsed || IsCanDelete == false)
			{
				ltscript.Text = "m_dictReturn = null;window.close();";
				return;
			}
			// Example: the first click finds FirstDelete true, flips it and asks again; the second
			// click passes this check and reaches Delete.
			if(FirstDelete)
			{
				FirstDelete = false;
                lbShowText.Text = HRResource.GetResource("请您再次确认要删除吗？", "009036043677");
				return;
			}
			sol.Delete();
			ltscript.Text = "m_dictReturn = true;window.close();";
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
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("取消","009036039579");
            this.btSave.Text = HRResource.GetResource("确定","009036039732");
		}
		#endregion
	}
}
