/*
 * Shows one work-plan process record as read-only text. Its id comes from the "RecordID" query
 * value and is looked up through ProcessManager.FindRecord. Display fills the task, report, remark
 * and mark boxes and the executor and superior labels. It then shows the period label and the
 * frequency drop-down from the record's frequency and start time. timeChange sends the start date
 * to one of four period formatters, each of which writes a bracketed range into lbPeriod1. The
 * drop-down items must exist before Display runs, because Display selects among them by index.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Kingdee.HR.Base;
using HrWebUIV92;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;

namespace HrWebUIV92.MyPlan
{
    public class MyPlanContentView : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected TextBox tbPlanSelf;
        protected TextBox tbPlanUp;
        protected Label lbTitleExecutorName;
        protected Label lbPeriod;
        protected Label lbPeriod1;
        protected Label lbExecutorName;
        protected Label lbSuperiorName;
        protected Label lbExecutorJobName;
        protected Label lbSuperiorJobName;
        protected Label lbMarkType;
        protected LinkButton lbPreTime;
        protected LinkButton lbNextTime;
        protected LinkButton lbEventRecord;
        protected DropDownList drpEmp;
        protected DropDownList drpExmMode;
        protected Panel PanelYes;
        protected Panel PanelInfo;
        protected HtmlInputHidden isOver;
        protected TextBox tbPlanComplete;
        protected TextBox tbMeanUp;
        protected TextBox tbMarkUp;
        protected Label lbPlan;
        protected Label lbExecutor;
        protected Label lbSuperior;
        protected Label lbExecutorJob;
        protected Label lbSuperiorJob;
        protected Label lbPlanSelf;
        protected Label lbPlanUp;
        protected Label lbPlanComplete;
        protected Label lbMeanUp;
        protected Label lbMarkUp;
        protected Label lbMarkTypeSet;
        protected Label lbMarkTypeShow;
        protected decimal SolutionMarkScore;
      
        /// <summary>
        /// Captions are set on every request, but the drop-down items and the record display are
        /// built only on the first GET. ViewState then keeps them across postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(MyPlanContentView));
            this.lbPlan.Text = HRResource.GetResource("工作计划管理", "009036039852");
            this.lbExecutor.Text = HRResource.GetResource("执行人姓名", "009036039887");
            this.lbSuperior.Text = HRResource.GetResource("上级姓名", "009036039888");
            this.lbExecutorJob.Text = HRResource.GetResource("执行人职位", "009036039889");
            this.lbSuperiorJob.Text = HRResource.GetResource("上级职位", "009036039890");
            this.lbPlanSelf.Text = HRResource.GetResource("本次工作计划:（执行人填写）", "009036039891");
            this.lbPlanUp.Text = HRResource.GetResource("本次工作计划:（上级下达）", "009036039892");
            this.lbPlanComplete.Text = HRResource.GetResource("实际完成情况:（执行人填写）", "009036039893");
            this.lbMeanUp.Text = HRResource.GetResource("上级建议", "009036039894");
            this.lbMarkUp.Text = HRResource.GetResource("上级评分", "009036039895");
            this.lbMarkTypeSet.Text = HRResource.GetResource("评分分制", "009036039896");
            this.lbMarkTypeShow.Text = HRResource.GetResource("分制", "009036039798");
            if (!IsPostBack)
            {
                // The item order is day, week, month, quarter, with values "1" to "4". Display's
                // SelectedIndex values 0 to 3 rely on this order.
                drpExmMode.Items.Add(new ListItem(HRResource.GetResource("日", "009036039780"), "1"));
                drpExmMode.Items.Add(new ListItem(HRResource.GetResource("周", "009036039848"), "2"));
                drpExmMode.Items.Add(new ListItem(HRResource.GetResource("月", "009036039779"), "3"));
                drpExmMode.Items.Add(new ListItem(HRResource.GetResource("季度", "009036039849"), "4"));
                this.MyBanner1.text = HRResource.GetResource("计划及执行管理","009036039885");

                string strRecordID = Request.QueryString["RecordID"];
                Guid recordId = Guid.Empty;
                // A missing or malformed RecordID is swallowed and leaves Guid.Empty, which is
                // still passed to FindRecord. If that returns null, Display leaves the page blank.
                try
                {
                    recordId = new Guid(strRecordID);
                }
                catch (Exception)
                {
                }
                ProcessManager pm = new ProcessManager();
                ProcessRecord pr = pm.FindRecord(recordId);
                Display(pr);
                // Every input box is set read-only after it is filled, so the page only shows data
                // and never edits it.
                this.tbMarkUp.ReadOnly = true;
                this.tbMeanUp.ReadOnly = true;
                this.tbPlanUp.ReadOnly = true;
                this.tbPlanSelf.ReadOnly = true;
                this.tbPlanComplete.ReadOnly = true;
            }
        }

        private void Display(ProcessRecord record)
        {
            if (record !=null)
            {
                tbPlanUp.Text = record.TaskContent;
                this.tbPlanComplete.Text = record.Report;
                this.tbMeanUp.Text = record.Remark;
                // A negative mark leaves the score box empty, while zero and above are shown as
                // numbers.
                if (record.Mark >= 0)
                {
                    this.tbMarkUp.Text = record.Mark.ToString();
                }
                else
                {
                    this.tbMarkUp.Text = "";
                }
                // MarkType is normalized through decimal.Parse. A text such as "100.0" is shown as
                // "100.0", and any text that fails to parse falls back to "100".
                try
                {
                    lbMarkType.Text = decimal.Parse(record.MarkType).ToString();
                }
                catch (Exception)
                {
                    lbMarkType.Text = "100";
                }
                
                
                // The executor id is turned into a string and parsed back into a Guid before the
                // Employee is loaded. printTitle then fills the executor and superior labels from
                // it.
                Employee emp = new Employee(new Guid(record.ExecutorID.ToString()));
                printTitle(emp);

                this.timeChange(record.Frequency.ToString().Trim(), record.StartTime.ToString());
                // The frequency names map to the drop-down indexes 0 to 3. An unknown name selects
                // week (index 1), the same as the week default in timeChange, so the label and the
                // drop-down agree.
                switch (record.Frequency.Trim())
                {
                    case "EachDay":
                        drpExmMode.SelectedIndex = 0;
                        break;
                    case "EachWeek":
                        drpExmMode.SelectedIndex = 1;
                        break;
                    case "EachMonth":
                        drpExmMode.SelectedIndex = 2;
                        break;
                    case "EachSeason":
                        drpExmMode.SelectedIndex = 3;
                        break;
                    default:
                        drpExmMode.SelectedIndex = 1;
                        break;
                }
                this.drpExmMode.Enabled = false;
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
        }
        #endregion


        /// <summary>
        /// Both the numeric codes "1" to "4" used as drop-down values and the names stored on
        /// records are accepted. Anything else is shown as a week.
        /// </summary>
        protected void timeChange(string Frequency, string CurDate)
        {
            switch (Frequency)
            {
                case "1":
                case "EachDay":
                    this.timeOfDay(CurDate);
                    break;
                case "2":
                case "EachWeek":
                    this.timeOfWeek(CurDate);
                    break;
                case "3":
                case "EachMonth":
                    this.timeOfMonth(CurDate);
                    break;
                case "4":
                case "EachSeason":
                    this.timeOfQuarter(CurDate);
                    break;
                default:
                    this.timeOfWeek(CurDate);
                    break;
            }
        }

        /// <summary>
        /// The period is a single day, so the start and end parts are the same date, written with
        /// no zero padding as "[Y.M.D--Y.M.D]".
        /// </summary>
        protected void timeOfDay(string CurDate)
        {
            string CurPeriod;
            DateTime curDate = DateTime.Parse(CurDate);
            System.DayOfWeek dotWeek = curDate.DayOfWeek;

            CurPeriod = "[" + curDate.Year.ToString() + "." + curDate.Month.ToString() +
                "." + curDate.Day.ToString() + "--" + curDate.Year.ToString() + "."
                + curDate.Month.ToString() + "." + curDate.Day.ToString() + "]";
            this.lbPeriod1.Text = CurPeriod;
        }

        protected void timeOfWeek(string CurDate)
        {
            string CurPeriod;
            DateTime CurDate0;
            DateTime CurDate1;

            DateTime curDate = DateTime.Parse(CurDate);
            // DayOfWeek counts Sunday as 0, so the range runs from Sunday to Saturday. For a
            // Wednesday, remainDays = 6 - 3 = 3 gives the following Saturday as the end, and going
            // back 6 days gives the Sunday before as the start.
            int curDateWeek = (int)curDate.DayOfWeek;
            int remainDays = 6 - curDateWeek;
            CurDate1 = curDate.AddDays(remainDays);
            CurDate0 = CurDate1.AddDays(-6);

            CurPeriod = "[" + CurDate0.Year.ToString() + "."
                + CurDate0.Month.ToString() + "." + CurDate0.Day.ToString()
                + "--" + CurDate1.Year.ToString() + "." + CurDate1.Month.ToString() + "."
                + CurDate1.Day.ToString() + "]";
            this.lbPeriod1.Text = CurPeriod;
        }

        /// <summary>
        /// The range runs from the first of the current month to the first of the next month.
        /// </summary>
        protected void timeOfMonth(string CurDate)
        {
            string CurPeriod;
            DateTime curDate = DateTime.Parse(CurDate);

            int monthCurDate = curDate.Month;
            int monthNextDate = monthCurDate + 1;
            // Only month 12 gives 13 here, so December takes the else branch and ends on "1.1" of
            // the following year. For example, month 5 of year Y gives "[Y.5.1--Y.6.1]" and month
            // 12 gives "[Y.12.1--(Y+1).1.1]".
            if (monthNextDate.CompareTo(12) <= 0)
            {
                CurPeriod = "[" + curDate.Year.ToString() + "." + curDate.Month.ToString() + 
                    ".1--" + curDate.Year.ToString() + "." +
                    curDate.AddMonths(1).Month.ToString() + ".1]";
            }
            else
            {
                CurPeriod = "[" + curDate.Year.ToString() + "." + curDate.Month.ToString() + 
                    ".1--" + curDate.AddYears(1).Year.ToString() + ".1.1]";
            }
            this.lbPeriod1.Text = CurPeriod;
        }

        protected void timeOfQuarter(string CurDate)
        {
            string CurPeriod;
            string QuarString;
            DateTime curDate = DateTime.Parse(CurDate);
            int monthCurDate = curDate.Month;
            int dd = monthCurDate;
            // Months 1-3, 4-6, 7-9 and 10-12 map to the first to fourth quarter text.
            // DateTime.Month is always 1 to 12, so the "Unknown" default is not reached.
            switch (dd)
            {
                case 1:
                    QuarString = HRResource.GetResource("第一季度", "009036039826");
                    break;
                case 2:
                    QuarString = HRResource.GetResource("第一季度", "009036039826");
                    break;
                case 3:
                    QuarString = HRResource.GetResource("第一季度", "009036039826");
                    break;
                case 4:
                    QuarString = HRResource.GetResource("第二季度", "009036039827");
                    break;
                case 5:
                    QuarString = HRResource.GetResource("第二季度", "009036039827");
                    break;
                case 6:
                    QuarString = HRResource.GetResource("第二季度", "009036039827");
                    break;

                case 7:
                    QuarString = HRResource.GetResource("第三季度", "009036039828");
                    break;
                case 8:
                    QuarString = HRResource.GetResource("第三季度", "009036039828");
                    break;
                case 9:
                    QuarString = HRResource.GetResource("第三季度", "009036039828");
                    break;

                case 10:
                    QuarString = HRResource.GetResource("第四季度", "009036039829");
                    break;
                case 11:
                    QuarString = HRResource.GetResource("第四季度", "009036039829");
                    break;
                case 12:
                    QuarString = HRResource.GetResource("第四季度", "009036039829");
                    break;
                default:
                    QuarString = "Unknown";
                    break;
            }

            // Only the year and the quarter name are shown, as "[Y年 -- quarter]", with no day
            // range.
            CurPeriod = "[" + curDate.Year.ToString() + "年 -- " + QuarString + "]";
            this.lbPeriod1.Text = CurPeriod;
        }


        /// <summary>
        /// Fills the superior labels from the position returned by ProcessManager.findUp. If it
        /// returns null, the superior labels keep their markup text.
        /// </summary>
        protected void printTitle(Employee emp)
        {
            ProcessManager pm = new ProcessManager();
            if (pm.findUp(emp) !=null)
            {
                Position posi = pm.findUp(emp);
                this.lbSuperiorJobName.Text = posi.Name;
                // With no owners on the superior position, only its name is shown and the superior
                // name label is left unchanged. Otherwise the first owner's name is used.
                if (posi.Owners.Count !=0)
                {
                    this.lbSuperiorName.Text = posi.Owners[0].Name;
                }
                
            }
            // The executor labels are filled after the superior lookup, which has already used
            // emp.
            if (emp != (Employee)null)
            {
                this.lbExecutorName.Text = emp.Name;
                lbExecutorJobName.Text = emp.PrimaryPosition.Name;
            
            }
        }

    }
}
