/*
 * Adds a course to a training plan, or edits one that is already in the plan. The mode is set on
 * every request by whether the query string has PlanClassID: without it, a new record is built;
 * with it, the stored record is loaded. Page_Load fills the form, and btnOK_Click checks the
 * dates, a duplicate course in the plan, the fixed-cost minimum and the plan's remaining budget
 * before saving. After saving, the form is either cleared for another add or a script closes the
 * window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Personnel;
using Kingdee.ERP.HRMS.BusinessFacade.CW;
using Kingdee.ERP.HRMS.BusinessFacade.InterfaceVerify;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainPlanClassEdit 的摘要说明。
	/// </summary>
    public class TrainPlanClassEdit : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        /// <summary>
        /// Start and end dates travel as short date strings and are parsed back in btnOK_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planstartdate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planenddate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
        /// <summary>
        /// Set to "true" after a save that keeps the window open for adding more.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        protected System.Web.UI.WebControls.TextBox txtPlanHours;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.RegularExpressionValidator PlanHours_REV;
        protected System.Web.UI.WebControls.Panel pnSubmit;
        protected System.Web.UI.WebControls.TextBox txtClassName;
        protected System.Web.UI.WebControls.RequiredFieldValidator ClassName_RFV;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.CheckBox ckbContinue;
        protected System.Web.UI.WebControls.Label lbSuccess;
        protected System.Web.UI.WebControls.TextBox txtCost;
        protected System.Web.UI.WebControls.TextBox txtExecTimes;
        protected System.Web.UI.WebControls.RequiredFieldValidator Cost_RFV;
        protected System.Web.UI.WebControls.RequiredFieldValidator ExecTimes;
        protected System.Web.UI.WebControls.RegularExpressionValidator Cost_REV;
		protected System.Web.UI.WebControls.RegularExpressionValidator ExecTimes_REV;
        /// <summary>
        /// Receives the script that ends the dialog after a save without continuing.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        
        #region Web 窗体设计器生成的代码
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainPlanClassEdit));
            if (!IsPostBack)
            {
                this.ckbContinue.Text = HRResource.GetResource("连续添加", "009039044254");
                this.ExecTimes_REV.ErrorMessage = HRResource.GetResource("输入有误，必须为正整数！", "009039045948");
                this.Cost_REV.ErrorMessage = HRResource.GetResource("输入有误，必须为非负数！", "009039045945");
                this.PlanHours_REV.ErrorMessage = HRResource.GetResource("输入有误，必须为非负数！", "009039045945");
                this.ExecTimes.ErrorMessage = HRResource.GetResource("必填", "009039045162");
                this.Cost_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
                this.ClassName_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            }
            if (!this.Page.IsPostBack)
            {
                hdPlanId.Value = Request["PlanID"];
                // Add mode defaults both dates to today.
                if (Request["PlanClassID"] == null) //如果传递过来的课程ID为空 那么则为自动添加
                {
                    this.h_planstartdate.Value = System.DateTime.Now.ToShortDateString();
                    this.h_planenddate.Value = System.DateTime.Now.ToShortDateString();
                }
                else
                {
                    Guid planClassId = new Guid(Request["PlanClassID"]);
                    // Continued adding applies only to new records, so edit mode hides the
                    // checkbox.
                    ckbContinue.Visible = false;
                    TrainPlanClass classInfo = new TrainPlanClass(planClassId);
                    this.txtClassName.Text = classInfo.ClassName;
                    hdClassId.Value = classInfo.ClassID.ToString();
                    // A zero PlanHours shows as an empty box. btnOK_Click assigns PlanHours only
                    // when the box is non-empty.
                    if (classInfo.PlanHours == 0)
                    {
                        this.txtPlanHours.Text = string.Empty;
                    }
                    else
                    {
                        this.txtPlanHours.Text = classInfo.PlanHours.ToString();
                    }
                    this.h_planstartdate.Value = classInfo.PlanStartDate.ToShortDateString();
                    this.h_planenddate.Value = classInfo.PlanEndDate.ToShortDateString();
                    this.txtRemark.Text = classInfo.Remark;
                    // A course with ExecuteStatus 1 gets no submit panel, so it cannot be saved
                    // from here.
                    if (classInfo.ExecuteStatus == 1) //如果是已执行的课程 那么将具有课程计划编辑中 那么则取消保存按钮
                    {
                        pnSubmit.Visible = false;
                    }
                    // Shown to two decimals with decimal rounding to even, e.g. 12.345 shows as
                    // 12.34.
                    this.txtCost.Text =System.Math.Round(classInfo.AverageCost,2).ToString();
                    this.txtExecTimes.Text = classInfo.ExecuteTimes.ToString();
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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");


		}
		#endregion

        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // These defaults are always either replaced by the parsed dates or discarded by the
            // early return.
            DateTime _planstart = System.DateTime.Now;
            DateTime _planend = System.DateTime.Now;
            
            //预计的起止时间作为课程添加的时间；
            if (h_planstartdate.Value != "" && h_planenddate.Value != "")
            {
                // DateTime.Parse throws on an unreadable value, and nothing catches it at this
                // point.
                _planstart = DateTime.Parse(h_planstartdate.Value);
                _planend = DateTime.Parse(h_planenddate.Value);
            }
            else
            {
                string strMessage = HRResource.GetResource("时间不能为空，请先设置时间！", "009039045949");
                string strFrom = string.Empty;
                if (h_planstartdate.Value == "")
                {
                    strFrom = HRResource.GetResource("开始时间", "009039044398");
                }
                else if (h_planenddate.Value == "")
                {
                    strFrom = HRResource.GetResource("结束时间", "009039044399");
                }
                else
                {
                    strFrom = HRResource.GetResource("开始时间，结束时间", "009039045171");
                }
                // A fresh Guid key keeps each warning script from colliding with another
                // registration.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", strMessage, strFrom));
                return;
            }
            // A start later than the end is rejected before any data is read.
            if (_planstart > _planend)
            {
                string strMessage = HRResource.GetResource("结束时间不能小于开始时间！", "009039045170");
                string strFrom = HRResource.GetResource("开始时间，结束时间", "009039045171");
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", strMessage, strFrom));
                return;
            }
            
            try
            {
                string[] strControl = "TrainPlanID,ClassID".Split(',');
                // The plan id and class id pair with TrainPlanID and ClassID by position, so
                // neither value may contain a comma.
                string[] strValue = (hdPlanId.Value + "," + hdClassId.Value).Split(',');
                bool exist = TrainPlanClass.Exist(strControl, strValue);
                
                TrainPlanClass tpClass;
                if (Request["PlanClassID"] == null)
                {
                    tpClass = new TrainPlanClass();
                    tpClass.ID = Guid.NewGuid();
                    tpClass.TrainPlanID = new Guid(hdPlanId.Value);
                    tpClass.IsObjSaved = 0;
                    tpClass.ExecuteStatus = 0;
                }
                else
                {
                    Guid planClassId = new Guid(Request["PlanClassID"]);
                    tpClass = new TrainPlanClass(planClassId);
                    // In edit mode, a match counts as a duplicate only when the chosen class
                    // differs from the record's current class. Resaving the same course therefore
                    // passes, but switching it to a course already in the plan does not.
                    exist = exist && hdClassId.Value.ToLower() != tpClass.ClassID.ToString().ToLower();
                }

                if (exist)
                {
                    string strMessage = HRResource.GetResource("本课程已经在当前培训规划中，不能添加！", "009039045950");
                    string strFrom = txtClassName.Text;
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", strMessage, strFrom));
                    return;
                }
                //验证培训费用

                //当前规划总费用
                Guid currentTrainPlanId = new Guid(hdPlanId.Value);
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainPlan currentTPInfo = new TrainPlan(currentTrainPlanId);
                // Only the weighted share of the plan budget is available, e.g. budget 10000 with
                // weight 30 gives 3000.
                decimal budget = currentTPInfo.Budget * currentTPInfo.Weight / 100;
                //规划中，课程已经使用的总成本费用
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainPlanClassCollection TPClasses = TrainPlanClass.GetPlanClassCollection(currentTrainPlanId);
                decimal usedCost = 0;
                foreach (TrainPlanClass _tpc in TPClasses)
                {
                    // Sums the stored total of every course in the plan, e.g. 200×3 plus 150×2
                    // gives 900.
                    usedCost += _tpc.AverageCost * _tpc.ExecuteTimes;
                }
                if (Request["PlanClassID"] != null)//如果为编辑状态，那么已经用掉的费用需要减去当前课程的总费用
                {
                    // The edited record is already in the collection with its stored values, so it
                    // is removed here before its new total is checked.
                    usedCost -= tpClass.AverageCost * tpClass.ExecuteTimes;
                }
                //课程固定成本费用
                TrainClass currentClassInfo = new TrainClass(new Guid(hdClassId.Value));
                // The per-run cost cannot be below the course's fixed cost. Text that
                // decimal.Parse cannot read throws and ends in the catch below.
                if (currentClassInfo.FixedCost > decimal.Parse(this.txtCost.Text.Trim()))
                {
                    string strMessage = HRResource.GetResource("每次课程费用不得小于课程的固定成本费用！", "009039045951");
                    string strFrom = HRResource.GetResource("本课程的固定成本费用：", "009039045952") + Math.Round( currentClassInfo.FixedCost,2).ToString();
                    strFrom = strFrom + HRResource.GetResource("\n所填每次课程费用：", "009039045953") + this.txtCost.Text;
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", strMessage, strFrom));
                    return;
                }
                //本课程的总费用
                decimal classCost = decimal.Parse(this.txtCost.Text.Trim()) * int.Parse(this.txtExecTimes.Text.Trim());
                // With 3000 available and 900 used, a course costing 250×4 = 1000 fits, because
                // 1000 is not more than 2100.
                if (classCost > budget - usedCost)
                {
                    string strMessage = HRResource.GetResource("本课程的总成本费用已经超过规划的剩余费用，不能添加！", "009039045954");
                    string strFrom = HRResource.GetResource("规划课程总成本费用：", "009039045955") + Math.Round(budget, 2).ToString();
                    strFrom = strFrom + HRResource.GetResource("\n规划剩余课程成本费用：", "009039045956") + Math.Round(budget - usedCost, 2).ToString();
                    strFrom = strFrom + HRResource.GetResource("\n本课程的总成本费用：", "009039045957") + Math.Round(classCost, 2).ToString();
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", strMessage, strFrom));
                    return;
                }
                // hdClassId must hold a Guid here; an empty value throws and is reported by the
                // catch.
                tpClass.ClassID = new Guid(hdClassId.Value);
                if (txtPlanHours.Text.Trim() != string.Empty)
                {
                    tpClass.PlanHours = decimal.Parse(txtPlanHours.Text.Trim());
                }
                tpClass.PlanStartDate = _planstart;
                tpClass.PlanEndDate = _planend;
                // CreateDate is reset to the current time on every save, edits included.
                tpClass.CreateDate = System.DateTime.Now;
                tpClass.Remark = this.txtRemark.Text;
                tpClass.AverageCost = decimal.Parse(txtCost.Text.Trim());
                tpClass.ExecuteTimes = int.Parse(txtExecTimes.Text.Trim());
                tpClass.Save();
                // Continuing clears the course, hours and cost fields but keeps the dates and
                // remark. The next save builds another new record with a fresh ID.
                if (ckbContinue.Checked)
                {
                    txtClassName.Text = string.Empty;
                    hdClassId.Value = string.Empty;
                    this.txtPlanHours.Text = string.Empty;
                    txtCost.Text = "";
                    txtExecTimes.Text = "";
                    this.lbSuccess.Text = HRResource.GetResource("添加成功！", "009039045958");
                    this.hdRefresh.Value = "true";
                }
                else
                {
                    // Tells the opener the dialog succeeded and closes the window.
                    ltscript.Text = "m_dictReturn = true; window.close();";
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the try, including parse failures and errors from Save, is
                // shown as a warning holding only its message.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }
    }
}
