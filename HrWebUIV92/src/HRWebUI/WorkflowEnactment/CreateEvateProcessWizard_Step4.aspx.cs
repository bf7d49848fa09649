/*
 * Shows the parallel-branch step of the performance-integration process wizard. On the first
 * request it reads the `workFlowWizardInfo` session table that earlier wizard steps filled. From
 * that table it builds a map from level to its number of concurrent branches. The page markup then
 * calls the protected helpers, which query the map for each level.
 */
using System;
using System.Collections;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HRWebUI.WorkflowEnactment
{
    /// <summary>
    /// 管理层绩效整合流程向导.
    /// </summary>
    public class CreateEvateProcessWizard_Step4 : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_previous_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;
        /// <summary>
        /// Maps a level number string to its concurrent count string. It is filled only when
        /// `InitPage` runs.
        /// </summary>
        private Hashtable htConcurrent;
        private Hashtable htWorkflowInfo;
        /// <summary>
        /// The total number of levels, taken from `levelNum` when present; otherwise it stays 0.
        /// </summary>
        protected int counter;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CreateEvateProcessWizard_Step4));
            if (!IsPostBack)
            {
                this.InitPage();
            }
        }

        private void InitPage()
        {
            // The session table must already exist. Wizard pages store it through
            // `ClientGetData`'s `sessionAddValue`.
            this.htWorkflowInfo = (Hashtable)this.Session["workFlowWizardInfo"];
            if (this.htWorkflowInfo["levelNum"] != null)
            {
                counter = Int32.Parse(this.htWorkflowInfo["levelNum"].ToString());
            }

            // `concurrentNum` is required and counts the `concurrentN_level`/`concurrentN_num`
            // pairs. For example, `concurrentNum=2`, `concurrent1_level=3` and `concurrent1_num=2`
            // produce the entry `htConcurrent["3"]="2"`.
            int levelNum = Int32.Parse(this.htWorkflowInfo["concurrentNum"].ToString());

            //用于控制哪些层级是有并行设置的。
            htConcurrent = new Hashtable();
            for (int i = 1; i <= levelNum; i++)
            {
                string concurrentLevelName = "concurrent" + i + "_level";
                string concurrentNumName = "concurrent" + i + "_num";
                // `Hashtable.Add` throws on a duplicate level key or a null key, so each
                // concurrent entry needs a distinct level that is present.
                htConcurrent.Add(this.GetParameter(concurrentLevelName), this.GetParameter(concurrentNumName));
            }
        }

        /// <summary>
        /// Keys are strings, so the integer level is converted before lookup.
        /// </summary>
        protected bool IsExistConcurrent(int index)
        {
            if (htConcurrent[index.ToString()] == null)
                return false;

            return true;
        }

        /// <summary>
        /// Call this only after `IsExistConcurrent` returns true for the same index.
        /// </summary>
        protected int GetTheLevelConcurrentCount(int index)
        {
            return Int32.Parse(htConcurrent[index.ToString()].ToString());
        }

        /// <summary>
        /// Returns the trimmed session value, or null when the key is absent.
        /// </summary>
        protected string GetParameter(string varName)
        {
            if (htWorkflowInfo[varName] != null)
            {
                return htWorkflowInfo[varName].ToString().Trim();
            }
            return null;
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
        #endregion

        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            btn_previous_1.Text = HRResource.GetResource("上一步", "009036039557");
            btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
        #endregion
    }
}
