/*
 * Third step of a workflow-creation wizard: on the first request it reads the table that earlier
 * steps left in the session, resolves a permission code for one of two appraisal ranges picked by
 * the examtype query value, and builds a table of concurrent settings by level. The markup then
 * reads counter, RangesCode and the two lookup methods. RangesCode lives in view state and
 * survives postbacks, while counter and htConcurrent are filled only during the first request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;

namespace HRWebUI.WorkflowEnactment
{
    public class CreateEvateProcessWizard_Step3 : KDBasePage
    {
        /// <summary>
        /// Maps a trimmed level string to its trimmed concurrent count string; filled only by
        /// InitPage.
        /// </summary>
        private System.Collections.Hashtable htConcurrent;
        private System.Collections.Hashtable htWorkflowInfo;
        /// <summary>
        /// Number of levels from levelNum; stays 0 when levelNum is absent.
        /// </summary>
        protected int counter;
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set { this.ViewState["RangesCode"] = value; }
        }
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_previous_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CreateEvateProcessWizard_Step3));
            if (!this.IsPostBack)
            {
                InitPage();
            }
        }

        private void InitPage()
        {
            // Earlier wizard steps must have stored this table under "workFlowWizardInfo".
            htWorkflowInfo = (System.Collections.Hashtable)Session["workFlowWizardInfo"];
            if (htWorkflowInfo["levelNum"] != null)
            {
                Guid[] rangeCodes = new Guid[1];
                string examtype = Request["examtype"];
                // Only the exact value "0" picks the first range; a missing or other value picks
                // the second.
                if (!string.IsNullOrEmpty(examtype) && examtype.Equals("0"))
                {
                    rangeCodes[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161"); //人员考评
                }
                else
                {
                    rangeCodes[0] = new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1"); //组织考评
                }
                RangesCode = WebUtils.GetPermissionCode(rangeCodes);
                counter = int.Parse(htWorkflowInfo["levelNum"].ToString());
            }
            int concurrentNum = int.Parse(htWorkflowInfo["concurrentNum"].ToString());
            htConcurrent = new System.Collections.Hashtable();
            // For concurrentNum 2 it reads concurrent1_level/concurrent1_num and
            // concurrent2_level/concurrent2_num; level "3" with num "2" gives entry "3" -> "2". A
            // repeated level makes Hashtable.Add throw.
            for (int i = 1; i <= concurrentNum; i++)
            {
                String levelKey = "concurrent" + i + "_level";
                String numKey = "concurrent" + i + "_num";
                htConcurrent.Add(GetParameter(levelKey), GetParameter(numKey));
            }
        }

        protected bool IsExistConcurrent(int index)
        {
            // Keys are strings, so the int is turned into text to match; for the entry above,
            // IsExistConcurrent(3) is true.
            if (htConcurrent[index.ToString()] == null)
            {
                return false;
            }
            return true;
        }
        protected int GetTheLevelConcurrentCount(int index)
        {
            // Callers check IsExistConcurrent first; for a missing level the indexer gives null
            // and ToString throws.
            return int.Parse(htConcurrent[index.ToString()].ToString());
        }

        private string GetParameter(string varName)
        {
            if (htWorkflowInfo[varName] != null)
                return htWorkflowInfo[varName].ToString().Trim();
            else
                return null;
        }

        override protected void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            this.btn_previous_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("上一步", "009036039557");
            this.btn_next_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下一步", "009036039622");
        }
    }
}
