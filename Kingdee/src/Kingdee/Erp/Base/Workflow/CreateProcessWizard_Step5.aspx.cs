/*
 * Runs the fifth step of the process-creation wizard. On the first request it takes the wizard
 * state that earlier steps left in session under workFlowWizardInfo and picks a set of ids from
 * the service id and the examtype request value. It then sets RangesCode and binds the variables
 * defined for the chosen service into a repeater. The wizard hashtable is loaded only on the first
 * request and is not kept across postbacks.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Util.Caching;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.BOS.SystemFramework;

using Kingdee.ERP.HRMS.Human;

using Kingdee.ERP.HRMS.CommonLibrary;

#endregion //using

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 文件名：CreateProcessWizard_Step5.aspx.cs
    /// 文件功能描述：创建新流程第五步
    /// </summary>
    public class CreateProcessWizard_Step5 : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Holds the session wizard hashtable only during the first request; it is null on
        /// postbacks, so InitPage depends on Page_Load loading it first.
        /// </summary>
        private Hashtable htWorkflowInfo;
        /// <summary>
        /// Kept in view state so it survives postbacks; reads as an empty string until set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;                
            }
        }
        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(CreateProcessWizard_Step5), true);
            if (!IsPostBack)
            {
                htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];

                Guid[] ids;

                // 如果业务为考核业务（流程中有“部门考核人审批”活动）
                if ("149AD230-9097-4428-B344-C830E8F0734F" == this.htWorkflowInfo["ServiceId"].ToString().ToUpper())
                {
                    // 需查询12项集团部门考核人，8项分公司考核人设置
                    ids = new Guid[1];
                    // Any examtype other than exactly "1", including a missing one, selects the
                    // second id.
                    if (Request["examtype"] == "1")
                    {
                        ids[0] = new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1");
                    }
                    else
                    {
                        ids[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");
                    }//end if
                }
                else
                {
                    // 其他不需要
                    ids = new Guid[0];
                }//end if

                RangesCode = "KD01";

                // Must run after htWorkflowInfo is loaded above, since it reads ProcessStep and
                // ServiceId from it.
                InitPage();
            }
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void InitPage()
        {
            // Without a ProcessStep entry nothing is bound and counter keeps its default of zero.
            if (htWorkflowInfo["ProcessStep"] != null)
            {
                this.counter = int.Parse(htWorkflowInfo["ProcessStep"].ToString());

                // ServiceId must be a valid GUID string, otherwise the Guid constructor throws
                // before any binding.
                DataTable dt = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantInfo(new Guid(htWorkflowInfo["ServiceId"].ToString()));

                variableRepeater.DataSource = dt.DefaultView;
                variableRepeater.DataBind();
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
            this.Load += new System.EventHandler(this.Page_Load);
            btnCancel.Text = HRResource.GetResource("取消", "009001024330");
            btnPre.Text = HRResource.GetResource("上一步", "009001024500");
            btnNext.Text = HRResource.GetResource("下一步", "009001024426");
        }
        #endregion

        protected int counter;
        protected System.Web.UI.WebControls.Repeater variableRepeater;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnPre;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnNext;
    }
}
