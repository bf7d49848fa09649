/*
 * A confirmation dialog for deleting appraisal periods, whose ids arrive comma-separated in
 * DeleteItemsID. The first request loads each period and sorts its name into a deletable list
 * (status Executing) or a non-deletable list, then picks the prompt that fits that mix. The
 * confirm button reads the same ids again and deletes each Executing period through the owning
 * solution, one RunInTransaction call per period. WindowClose then writes the script that sets
 * m_dictReturn for the opener and closes the window. A hidden field carries the "nothing
 * deletable" state from the first request to the click.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
namespace HrWebUIV92.Appraisal
{
	public class PeriodDrop : Kingdee.HR.Base.KDBasePage
	{
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected global::System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected global::System.Web.UI.WebControls.Literal ltscript;
        protected global::System.Web.UI.WebControls.Literal ltPrompt;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdToRefresh;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PeriodDrop));

			if (!IsPostBack)
			{

                // The default prompt, which remains only if none of the ids resolves to a period;
                // each branch below replaces it.
                ltPrompt.Text = HRResource.GetResource("请确认“高级”中列出的可删除的考核周期是否确定要删除，点击“确定”系统将删除所选可删除的考核周期并同时将该周期的所有绩效目标删除。", "009036043001"); 
                //显示信息
                string deleteitemsid;
                string canDel = "";
                string canNotDel = "";
                deleteitemsid = Request.Params["DeleteItemsID"];
                string[] deleteitemsids = deleteitemsid.Split(',');
                Period period;
                // For example, three ids where two periods are Executing and one is not fill both
                // lists, which leads to the combined prompt in the first branch below.
                foreach (string perid in deleteitemsids)
                {
                    if (perid != string.Empty)
                    {
                        period = Period.GetPeriod(new Guid(perid));
                        // Ids with no matching period are left out of both lists.
                        if (period != null)
                        {
                            if (period.Status == PeriodStatus.Executing)
                            {
                                if (canDel != "")
                                {
                                    canDel += ",";
                                }
                                // Names are HTML-encoded because the literals write their text
                                // into the page as raw markup.
                                canDel += HttpUtility.HtmlEncode(period.Name);
                            }
                            else
                            {
                                if (canNotDel != "")
                                {
                                    canNotDel += ",";
                                }
                                canNotDel += HttpUtility.HtmlEncode(period.Name);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("TODO");
                    }

                }

                if (canNotDel != "" && canDel != "")
                {
                    ltPrompt.Text = HRResource.GetResource("您所选择的多个考核周期中有部分考核周期已经进行过考核评估，不可删除。", "009036043000") + "<br>" + HRResource.GetResource("请确认“高级”中列出的可删除的考核周期是否确定要删除，点击“确定”系统将删除所选可删除的考核周期并同时将该周期的所有绩效目标删除。", "009036043001"); 
                    ltDeleteItemInfo.Text = HRResource.GetResource("可删除的考核周期列表", "009036043004") + HRResource.GetResource(" 【", "009036043003")+ canDel + HRResource.GetResource("】", "009036041531");
                    ltDeleteItemInfo.Text += "<br>" + HRResource.GetResource("考核周期", "009036041331") + HRResource.GetResource(" 【", "009036043003") + canNotDel + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("已经考核过，不可删除!", "009036043006");
                    return;
                }
                else if (canDel != "")
                {
                    ltPrompt.Text =HRResource.GetResource("请确认是否要删除所选的考核周期，点击“确定”系统将删除所选考核周期并同时将该周期的所有绩效目标删除。", "009036042998"); 
                    ltDeleteItemInfo.Text = HRResource.GetResource("可删除的考核周期列表", "009036043004") + HRResource.GetResource(" 【", "009036043003")+ canDel + HRResource.GetResource("】", "009036041531");
                    return;
                }
                else if (canNotDel != "")
                {
                    ltPrompt.Text = HRResource.GetResource("您所选择的考核周期已经进行过考核评估，不可删除。", "009036042999"); 
                    ltDeleteItemInfo.Text =  HRResource.GetResource("考核周期", "009036041331") +HRResource.GetResource(" 【", "009036043003") + canNotDel + HRResource.GetResource("】", "009036041531") +HRResource.GetResource("已经考核过，不可删除!", "009036043006");
                    // A hidden input, so "null" is posted back with the form and lets WindowClose
                    // tell the opener that nothing was deleted.
                    hdToRefresh.Value = "null";
                    return;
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");

        }
		#endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
           
            string deleteitemsid;
            deleteitemsid = Request.Params["DeleteItemsID"];
            string[] deleteitemsids = deleteitemsid.Split(',');
            Period period;
            // The solution from the "solutionid" request value owns DeletePeriod, which performs
            // every deletion below.
            Solution solution = Solution.GetSolution(new Guid(Request["solutionid"])); //当前方案，如果有载入方案，则绩效目标需要关闭
            bool  b=true;
            foreach (string perid in deleteitemsids)
            {
                if (perid != string.Empty)
                {
                    period = Period.GetPeriod(new Guid(perid));
                    // The status is checked again at click time, so a period that is no longer
                    // Executing is skipped rather than deleted.
                    if (period.Status == PeriodStatus.Executing)
                    {
                        try
                        {

                            // Each period gets its own Run call, with the solution and the period
                            // id passed in the order that DoDelete unpacks them.
                            RunInTransaction rit = new RunInTransaction();
                            RunInTransactionWithParamsDelegate rd = new RunInTransactionWithParamsDelegate(DoDelete);
                            rit.Run(rd, solution, period.Id);
                        }
                        catch (Exception ec)
                        {
                            // The message and stack trace are shown as a warning. Returning here
                            // skips WindowClose, so the dialog stays open and later periods in the
                            // list are not processed.
                            Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ec.Message, ec.StackTrace));
                            return;
                        }


                    }
                }
                else
                {
                    throw new Exception("TODO");
                }
            }



            if (b)
            {
                //处理完成，则刷新父页面,再关闭
                WindowClose();
            }
        }

        /// <summary>
        /// Writes JavaScript into ltscript: m_dictReturn becomes null when the first request found
        /// nothing deletable, and true otherwise.
        /// </summary>
        private void WindowClose()
        {
            if (hdToRefresh.Value == "null")
            {
                ltscript.Text = "m_dictReturn = null;window.close();";
            }
            else
            {
                ltscript.Text = "m_dictReturn = true;window.close();";
            }

        }

        /// <summary>
        /// Matches the params delegate used by RunInTransaction: list[0] must be the Solution and
        /// list[1] the period's Guid, or the casts throw.
        /// </summary>
        private void DoDelete(params object[] list)
        {
            Solution solution = (Solution)list[0];
            Guid msid = (Guid)list[1];
            solution.DeletePeriod(msid);
            
        }
	}
}
