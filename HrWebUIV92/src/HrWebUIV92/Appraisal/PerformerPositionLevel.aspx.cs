/*
 * A pop-up picker for job levels belonging to the solutions named in the request. On the first
 * request it drops every level already in SelectedLevels, binds the rest on a single page, and
 * pre-ticks those listed in CurrentLevels. The select-all and clear-all links only change checkbox
 * states. lbtnGetSelectedItems joins the ticked level names with ';', hands them back to the
 * opener through window.returnValue, and closes the window. All lists are matched by exact string
 * comparison of level names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	public class PerformerPositionLevel : Kingdee.HR.Base.KDBasePage
	{      
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected global::System.Web.UI.WebControls.LinkButton lbtnSelectAll;
        protected global::System.Web.UI.WebControls.LinkButton lbtnClearAll;
        protected global::System.Web.UI.WebControls.LinkButton lbtnGetSelectedItems;
        protected global::System.Web.UI.WebControls.Literal ltrScript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PerformerPositionLevel));
			if (!IsPostBack)
			{
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职级名称", "009036042954");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("选择 ", "009036040976");
                this.dgItemList.ShowKDGridFooter = false;
                
                string solutionIds = this.Request["SolutionIds"];
                //所有已经添加的职位职级
                string[] currentLevels = this.Request["SelectedLevels"].Split(';');

                string[] currents = this.Request["CurrentLevels"].Split(';');

                DataTable jobLevels = AppraisalManager.GetJobLevelsBySolutionIDs(solutionIds);
                // Walks backwards so that RemoveAt does not shift rows still to be visited. For
                // rows A, B, C with "B" selected, index 2 is kept, index 1 is removed, and index 0
                // is still A.
                for (int level = jobLevels.Rows.Count - 1; level >= 0; level--)
                {
                    for (int t = currentLevels.Length - 1; t >= 0; t--)
                    {
                        if (currentLevels[t] == jobLevels.Rows[level]["JobClassName"].ToString())
                        {

                            jobLevels.Rows.RemoveAt(level);
                            // The row is gone, so the inner loop must stop before it reads
                            // jobLevels.Rows[level] again.
                            break;
                        }
                    }
                }

                //修改ggridpagercount信息
                if (jobLevels.Rows.Count > 0)
                {
                    // Page size equals the row count, so every level fits on one page and no pager
                    // is needed. With zero rows the grid's default page size is kept.
                    this.dgItemList.PageSize = jobLevels.Rows.Count;
                }

                this.dgItemList.DataSource = jobLevels;
                this.dgItemList.DataBind();


                // Pre-ticking runs after DataBind, because the rows and their checkboxes exist
                // only once binding is done.
                for (int ct = 0; ct < this.dgItemList.Items.Count; ct++)
                {
                    for (int t = currents.Length - 1; t >= 0; t--)
                    {
                        if (currents[t] == ((Label)this.dgItemList.Items[ct].FindControl("lblJobLevel")).Text)
                        {
                            ((CheckBox)this.dgItemList.Items[ct].FindControl("chkSelect")).Checked = true;
                        }
                    }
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
            this.lbtnSelectAll.Click += new System.EventHandler(this.lbtnSelectAll_Click);
            this.lbtnClearAll.Click += new System.EventHandler(this.lbtnClearAll_Click);
            this.lbtnGetSelectedItems.Click += new System.EventHandler(this.lbtnGetSelectedItems_Click);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036040611"); 
            this.imgBtnCancel .Text = HRResource.GetResource("取消", "009036040612");

		}
        #endregion
        #region 自己添加的代码
        /// <summary>
        /// Works on the posted-back grid rows, so it ticks only the levels currently shown.
        /// </summary>
        private void lbtnSelectAll_Click(object sender, System.EventArgs e)
        {
            int iCount = dgItemList.Items.Count;
            for (int i = 0; i < iCount; i++)
            {
                ((CheckBox)dgItemList.Items[i].FindControl("chkSelect")).Checked = true;
            }
        }

        private void lbtnClearAll_Click(object sender, System.EventArgs e)
        {
            int iCount = dgItemList.Items.Count;
            for (int i = 0; i < iCount; i++)
            {
                ((CheckBox)dgItemList.Items[i].FindControl("chkSelect")).Checked = false;
            }
        }

        /// <summary>
        /// For ticked rows "L1" and "L3" the result is "L1;L3". When nothing is ticked it is an
        /// empty string.
        /// </summary>
        private void lbtnGetSelectedItems_Click(object sender, System.EventArgs e)
        {
            int iCount = dgItemList.Items.Count;
            string strReturn = "";
            for (int i = 0; i < iCount; i++)
            {

                if (((CheckBox)dgItemList.Items[i].FindControl("chkSelect")).Checked)
                {
                    if (strReturn != string.Empty)
                    {
                        strReturn += ";";
                    }
                    strReturn += ((Label)dgItemList.Items[i].FindControl("lblJobLevel")).Text;

                }
            }
            // The value is returned through window.returnValue and the dialog closes at once.
            // JsEncode keeps the names from ending the quoted string or the script block.
            ltrScript.Text = "<script language=\"javascript\">window.returnValue = \"" + JsEncode(strReturn) + "\";window.close();</script>";
        }

        private static string JsEncode(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
