/*
 * Hosts the tabbed percentage-scored objective evaluation for one APConfigureItemScheme. Each
 * request reads schemeid from the query string and asks the scheme facade whether that scheme is
 * the default and whether it is in use. The answers go into the protected IsDefault and IsUsed
 * fields, where the page can read them. On the first load the tab strip is labelled with localized
 * captions.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MyHRWork;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.MyWork;
using Microsoft.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 工作目标百分制考核
    /// <see cref="Kingdee.ERP.HRMS.BusinessFacade.Appraisal.APConfigureItemScheme"/>
    /// </summary>
    public partial class ObjectiveEvaluate : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodSummaryXML;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdItemChangeXML;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTabStripIndex;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Status;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodConfirmXML;

        /// <summary>
        /// Both flags are recomputed on every request, postbacks included, so they always reflect
        /// the scheme's current state.
        /// </summary>
        protected bool IsDefault;
        protected bool IsUsed;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.Appraisal.ObjectiveEvaluate));
            // 在此处放置用户代码以初始化页面
            ltscript.Text = "";

            // schemeid is required: a missing value throws when ToString is called, and text that
            // is not a GUID makes the Guid constructor throw.
            Guid schemeId = new Guid(Request.QueryString["schemeid"].ToString());
            APConfigureItemScheme entity = new APConfigureItemScheme();
            IsDefault = entity.IsDefault(schemeId);
            IsUsed = entity.IsUsed(schemeId);

            if (!IsPostBack)
            {
                // Set only on the first load, together with the captions.
                this.KDTabStrip1.HiddenMoreIcon = false;

                InitKDTabStrip();
            }

        }

        /// <summary>
        /// Only items 1, 3 and 5 get captions, and the even-indexed items are left as they are, so
        /// the tab strip must have at least six items or index 5 throws. Each tab's tooltip uses
        /// the same resource key as its text.
        /// </summary>
        private void InitKDTabStrip()
        {
            this.KDTabStrip1.NumTabShow = 3;
            this.KDTabStrip1.Items[1].Text = HRResource.GetResource("目标评估表", "009036040700");
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("目标评估表", "009036040700");
            this.KDTabStrip1.Items[3].Text = HRResource.GetResource("阶段总结", "009036040701");
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("阶段总结", "009036040701");
            this.KDTabStrip1.Items[5].Text = HRResource.GetResource("面谈确认", "009036040707");
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("面谈确认", "009036040707");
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
        }
        #endregion
    }
}
