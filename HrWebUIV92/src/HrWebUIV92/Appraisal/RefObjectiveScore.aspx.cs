/*
 * Fills a list of history solutions once the client has chosen a gather period and performer type.
 * Client script puts those choices into hdGatherPeriodId and hdperformerType and then triggers
 * lbSelectGatherPeriod, which posts back. The click handler reloads ddlSolutions from
 * HistorySolution.GetHistorySolutionList and copies the first entry's ID into hdsolutionId, so a
 * default is set even if the user never touches the list. Page_Load only prepares resources; all
 * data loading happens in the click handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// RefObjectiveScore 的摘要说明。
    /// </summary>
    public class RefObjectiveScore : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList ddlSolutions;
        protected System.Web.UI.WebControls.TextBox txtGatherPeriodName;
        protected System.Web.UI.WebControls.TextBox txtObjectName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdsolutionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdObjectid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdperformerType;
        protected System.Web.UI.WebControls.LinkButton lbSelectGatherPeriod;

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
            this.lbSelectGatherPeriod.Click += new System.EventHandler(this.lbSelectGatherPeriod_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
                 
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RefObjectiveScore));  // :HR:
        }

        /// <summary>
        /// Both hidden fields must hold valid values, because int.Parse and the Guid constructor
        /// throw on empty or malformed text. The list is cleared first so repeated clicks do not
        /// pile up items.
        /// </summary>
        private void lbSelectGatherPeriod_Click(object sender, System.EventArgs e)
        {
                ddlSolutions.Items.Clear();
                
                System.Collections.ArrayList instances = HistorySolution.GetHistorySolutionList(int.Parse(hdperformerType.Value), new Guid(hdGatherPeriodId.Value));
                System.Web.UI.WebControls.ListItem li;
                foreach (HistorySolution item in instances)
                {
                    // Each item shows the solution name and carries its Id as text, which is the
                    // form hdsolutionId receives below.
                    li = new ListItem(item.Name, item.Id.ToString());
                    ddlSolutions.Items.Add(li);
                }
                // When no solution matches, the list stays empty and hdsolutionId keeps whatever
                // value it already had.
                if (ddlSolutions.Items.Count > 0)
                {
                    hdsolutionId.Value = ddlSolutions.Items[0].Value;
                }
            
         }
    }
}
