/*
 * Checks whether a collect solution, identified by the "id" query value, can start summary
 * calculation, and then runs it. On the first load, Page_Load checks the solution's formulas and
 * collect actors, then sets Status and either a blocking message in lbMsg or a confirmation prompt
 * in lbShowText. Clicking lbSure loads the solution again, calls StartCalculate and transfers to
 * the shared success or error page. Status lives in ViewState across postbacks, while _id is
 * parsed again from the query string on every request.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;



namespace HrWebUIV92.Appraisal
{
    public class CollectCalculate : KDBasePage
    {
        protected Label lbShowText;
        protected Label lbMsg;
        protected LinkButton lbSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel2;

        /// <summary>
        /// 状态  // ;用于控制按钮的状态
        /// load 初始化
        /// cannotstart 不能启动
        /// canstart 可以启动
        /// process 处理过一次，
        /// </summary>
        protected string Status
        {
            // Before any value is stored, for example on the first request, the status reads as
            // "load".
            get
            {
                if (this.ViewState["Status"] == null)
                    return "load";
                else
                    return this.ViewState["Status"].ToString();
            }
            set
            {
                this.ViewState["Status"] = value;
            }
        }

        /// <summary>
        /// 方案ID
        /// </summary>
        private Guid _id;

        #region 公用方法
        /// <summary>
        /// Handles the OnInit event. and initializes the controls
        /// on the form.
        /// </summary>
        /// <remarks>
        /// This method defines the event handlers for this form.
        /// </remarks>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN : 该 ASP.NET Web 窗体设计器需要此调用。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The InitializeComponent method performs the actual event
        /// handler binding and any additional user initialization you
        /// might choose to do
        /// </summary>
        /// <remarks>
        /// InitializeComponent Method DO NOT REMOVE or MODIFY the code
        /// found in this method.
        /// </remarks>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);

            this.Load += new EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");

            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            this.imgBtnCancel2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        #region 事件
        /// <summary>
        /// Runs on every request, so the id must be present on postbacks too, because lbSure_Click
        /// depends on _id being set here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CollectCalculate));

            #region 获取ID
            if (Request["id"] != String.Empty && Request["id"] != null)
            {
                // A value that is not in GUID form makes the Guid constructor throw a
                // FormatException before any check below runs.
                _id = new Guid(Request["id"]);
            }
            else
            {
                throw new ArgumentNullException("id");
            }
            #endregion

            if (!this.IsPostBack)
            {
                ArrayList lstFml = CollectFormula.List(_id);

                //如果所有给行都没有设置公式，则不允许启动
                int i = 0;
                foreach (CollectFormula info in lstFml)
                {
                    if (info.FormulaId == Guid.Empty)
                    {
                        i = i + 1;
                    }
                }
                // The count of rows without a formula is compared with the total number of rows.
                // For example, 3 rows with 3 empty formula ids give i = 3, which equals Count, so
                // the page blocks; 3 rows with one formula set give 2, so it continues. An empty
                // list gives 0 == 0 and also blocks.
                if (i == lstFml.Count)
                {
                    Status = "cannotstart";
                    this.lbMsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所有汇总项目都没有设置汇总公式，不可以启动！", "009036041900");
                    return;
                }


                CollectSolution solution = CollectSolution.GetCollectSolution(_id);

                bool isempValue = true; //默认为员工
                // Employees are the default. Only a trimmed, case-insensitive "false" switches to
                // false, so " FALSE " gives false and "0" or "no" give true.
                if (Request["isemp"] != null && Request["isemp"].Length > 0)
                {
                    if (Request["isemp"].Trim().ToLower() == "false")
                        isempValue = false;
                    else
                        isempValue = true;
                }



                // A solution with no actors of the chosen kind cannot start, even when its
                // formulas are set.
                if (CollectActor.List(_id, isempValue).Count <= 0)
                {
                    Status = "cannotstart";
                    this.lbMsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有设置汇总对象，不可以启动！", "009036041901");
                    return;
                }

                // Both branches allow starting; the prompt only warns that a recalculation
                // replaces the earlier results when the solution is already Calculated.
                switch (solution.Status)
                {
                    case CollectSolutionStatus.Calculated:
                        Status = "canstart";
                        lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该方案已经汇总计算过了，如果重新计算将删除上次的汇总结果，请确认是否进行？", "009036041902");
                        break;
                    default:
                        Status = "canstart";
                        lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("你确认要进行汇总吗？", "009036041903");
                        break;
                }
            }
        }

        /// <summary>
        /// 评估计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // 如果当前状态为开始
            if (Status == "canstart")
            {
                // 将状态改为进行中
                Status = "process";
            }

            #region 调配置页面显示的消息
            string msgSuccess = "";//成功
            string msgf = "";//失败
            msgSuccess = Kingdee.ERP.HRMS.Common.HRResource.GetResource("汇总数据成功！", "009036041904");
            msgf = Kingdee.ERP.HRMS.Common.HRResource.GetResource("汇总数据失败，请检查公式是否正确！", "009036041905");
            #endregion


            #region 汇总计算
            CollectSolution info;
            try
            {
                info = CollectSolution.GetCollectSolution(_id);
                info.StartCalculate();
            }
            catch (Exception ex)
            {
                string ErrMsg = Server.UrlEncode(msgf);
                string ErrMsg1 = "";
                // The inner exception's message is shown when there is one. Otherwise, any message
                // that contains "GUID" in any letter case maps to the formula-setting error text.
                if (ex.InnerException != null)
                {
                    ErrMsg1 = Server.UrlEncode(ex.InnerException.Message.ToString());
                }
                else if (ex.Message.ToString().ToUpper().IndexOf("GUID") >= 0)
                {
                    ErrMsg1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("汇总公式设置错误，请修改公式", "009036041906"));
                }
                else
                {
                    ErrMsg1 = Server.UrlEncode(ex.Message.ToString() + "<br>" + ex.StackTrace);
                }
                // The general failure text and the detail are URL-encoded separately and joined
                // with "~" in a single ErrMsg parameter.
                string strUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrMsg1;
                // Server.Transfer ends the current response, so after an error the success
                // transfer below is not reached.
                Server.Transfer(strUrl);
            }
            #endregion

            string msg = Server.UrlEncode(msgSuccess);
            string successUrl;
            successUrl = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + msg;
            // This transfer lies outside the try block, so its end-of-response abort is not caught
            // by the catch above.
            Server.Transfer(successUrl);
        }
        #endregion

        public CollectCalculate()
        {
        }
    }
}
