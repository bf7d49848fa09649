/*
 * Records a result score for one objective process instance in a dialog. On first load with
 * ObjectiveProcInstsId, Page_Load loads the instance and refuses entry once the period's
 * OperationToDate has passed. Otherwise it shows the performer, their primary position and the
 * current score, and keeps the solution maximum in SumSystem. The confirm button reloads the
 * instance from the same query value, sets the typed score and the result-entered status, and
 * drops the instance's message. It then returns true to the opener through m_dictReturn and
 * closes.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResult_Objective_PatchInput : KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalResult_Objective_PatchInput));
            // Cleared on each request so a script from an earlier one is not sent again.
            ltscript.Text = "";
            //如果不为空，则是补录的想象
            if (!IsPostBack && Request["ObjectiveProcInstsId"] != null && Request["ObjectiveProcInstsId"] != string.Empty)
            {
                //加载绩效目标
                ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(Request["ObjectiveProcInstsId"]));
                Period period = objectiveProcInsts.Period;
                
                //如果当前时间大于考核时间，则不能录了
                if (DateTime.Compare(period.OperationToDate, DateTime.Now) < 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 考核评估期已经结束，不可以进行补录！", "009036041359") + "');m_dictReturn=null;window.close();";
                    return;
                }
                //获取目标值范围
                SumSystem = period.Solution.SolutionMaxScore;
                //取得员工信息
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = objectiveProcInsts.Performer;
                // PerformerName and PositionFullName are plain fields, so they are filled only on
                // this first load and are empty on postback.
                PerformerName = emp.Name;
                //所任职位
                PositionFullName = emp.PrimaryPosition.FullName;
                // The score is shown with two decimals, e.g. 87.5 as 87.50.
                txtTop.Text = objectiveProcInsts.Score.ToString("0.00");
            }
        }

        /// <summary>
        /// Kept in ViewState; 100 until set.
        /// </summary>
        public decimal MaxWeight
        {
            set
            {
                this.ViewState["MaxWeight"] = value;
            }
            get
            {
                if (this.ViewState["MaxWeight"] != null)
                {
                    return decimal.Parse(this.ViewState["MaxWeight"].ToString());
                }
                else
                {
                    return 100;
                }
            }
        }

        /// <summary>
        /// Kept in ViewState; 0 until set.
        /// </summary>
        public decimal MinWeight
        {
            set
            {
                this.ViewState["MinWeight"] = value;
            }
            get
            {
                if (this.ViewState["MinWeight"] != null)
                {
                    return decimal.Parse(this.ViewState["MinWeight"].ToString());
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Holds the solution maximum score from Page_Load across postbacks; 0 until set.
        /// </summary>
        public decimal SumSystem
        {
            set
            {
                this.ViewState["SumSystem"] = value;
            }
            get
            {
                if (this.ViewState["SumSystem"] != null)
                {
                    return decimal.Parse(this.ViewState["SumSystem"].ToString());
                }
                else
                {
                    return 0;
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
        ///	设计器支持所需的方法 -
        ///	不要使用代码编辑器修改这个初始化函数的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            //判断目标值不为空
            if (txtTop.Text != null && txtTop.Text != string.Empty)
            {
                //加载绩效目标
                ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(Request["ObjectiveProcInstsId"]));
                // Only empty text is rejected above; decimal.Parse throws FormatException for
                // non-numeric input.
                objectiveProcInsts.Score = decimal.Parse(txtTop.Text);
                objectiveProcInsts.Status = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums.ObjectiveProcInstsType.录入绩效结果;
                //将目前Message 设置为无效
                Message.MessageDrop(objectiveProcInsts.Id);
                // The opener sees true in m_dictReturn only after the score, status and message
                // drop have run without throwing.
                ltscript.Text = "m_dictReturn=true;window.close();";
            }
        }

        #region 定义

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected string PerformerName;
        protected string PositionFullName;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.HtmlControls.HtmlInputHidden projectId;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtTop;
        #endregion
    }
}
