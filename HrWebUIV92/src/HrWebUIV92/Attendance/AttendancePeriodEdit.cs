/*
 * Adds or edits one attendance period. The type query value picks the mode, and the id query value
 * is a period type id in add mode and a period id otherwise. Both are copied into the status and
 * periodid hidden fields so the save postback still has them. Adding proposes the next number and
 * a start right after the type's latest period, with the end from BuildEndDate, while editing
 * shows the stored values. LinkButton1 checks the range for overlap, plus state rules on edit,
 * saves through AttBizPeriod and writes script that closes the window with pageReturnValue set.
 */
namespace HrWebUIV92.Attendance
{
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Common;
    using HRMSUIV92.UserControls;

    public class AttendancePeriodEdit : KDBasePage
    {
        protected KDErpButton imgBtnSure;
        protected framebase MyBanner1;
        protected TextBox txtNum;
        protected TextBox txtType;
        /// <summary>
        /// Dates travel between requests as Date.ToString() text and are read back with
        /// DateTime.Parse, so both ends use the current culture. InitControl leaves a field empty
        /// for an unset date.
        /// </summary>
        protected HtmlInputHidden hdStartDate;
        protected HtmlInputHidden hdEndDate;
        protected Label lbShowText;
        protected HtmlInputHidden status;
        protected HtmlInputHidden periodid;        
        protected LinkButton LinkButton1;
        protected Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(AttendancePeriodEdit));
            this.MyBanner1.text = HRResource.GetResource("考勤周期类型","009019032871");
            this.lbShowText.Visible = false;
            if (!this.IsPostBack)
            {
                this.status.Value = base.Request.Params["type"];
                this.periodid.Value = base.Request.Params["id"];
                // Any type value other than add, including none, loads an existing period.
                if (base.Request.Params["type"] != "add")
                {
                    this.InitControl();
                }
                else
                {
                    Guid periodTypeId = new Guid(base.Request.Params["id"]);
                    AttBizPeriodType type = new AttBizPeriodType(periodTypeId);
                    // When the type already has periods, the new one starts the day after MAXDATE
                    // and takes PERIODNO plus one. Otherwise it starts on the type's StartDate as
                    // period 1.
                    DataTable table = AttBizPeriod.GetBorderdDate(periodTypeId);
                    DateTime now = DateTime.Now;
                    now = DateTime.Parse(now.ToShortDateString());
                    int periodNo = 0;
                    if (table.Rows[0]["MAXDATE"] != DBNull.Value)
                    {
                        now = DateTime.Parse(table.Rows[0]["MAXDATE"].ToString()).AddDays(1.0);
                        periodNo = int.Parse(table.Rows[0]["PERIODNO"].ToString());
                    }
                    else
                    {
                        now = type.StartDate;
                    }
                    this.txtType.Text = type.Name;
                    // The number is wrapped in localized prefix and suffix texts.
                    // LinkButton1_Click strips the same texts to read it back, so both must
                    // resolve the same way.
                    this.txtNum.Text = HRResource.GetResource("第","009019029981")+ (++periodNo) + HRResource.GetResource("期","009019032861");
                    this.hdStartDate.Value = now.Date.ToString();
                    // The end date follows from the type's unit and step. For example, monthly
                    // with step 1 from the first of a 30-day month gives the 30th.
                    this.hdEndDate.Value = (this.BuildEndDate(type.PeriodType, type.Step, now)).Date.ToString();
                }
            }
        }

        protected override  void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.LinkButton1.Click += new EventHandler(this.LinkButton1_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
        }

        /// <summary>
        /// Loads the period named by id. DateTime.MinValue and 1900-01-01 both mean no date and
        /// show as empty.
        /// </summary>
        private void InitControl()
        {
            string periodIdText = base.Request.Params["id"];
            AttBizPeriod period = new AttBizPeriod(new Guid(periodIdText));
            this.txtNum.Text = HRResource.GetResource("第","009019029981") + period.PeriodNo.ToString() + HRResource.GetResource("期","009019032861");
            AttBizPeriodType type = new AttBizPeriodType(period.BizPeriodTypeID);
            this.txtType.Text = type.Name;
            if ((period.FromDate == DateTime.MinValue) || (period.FromDate == DateTime.Parse("1900-01-01").Date))
            {
                this.hdStartDate.Value = "";
            }
            else
            {
                this.hdStartDate.Value = period.FromDate.Date.ToString();
            }
            if ((period.ToDate == DateTime.MinValue) || (period.ToDate == DateTime.Parse("1900-01-01").Date))
            {
                this.hdEndDate.Value = "";
            }
            else
            {
                this.hdEndDate.Value = period.ToDate.Date.ToString();
            }
        }

        /// <summary>
        /// Both hidden dates are parsed before the mode is checked, so each must hold parseable
        /// text. A status other than add or edit only makes the label visible.
        /// </summary>
        private void LinkButton1_Click(object sender, EventArgs e)
        {
            DateTime startDate = DateTime.Parse(this.hdStartDate.Value);
            DateTime endDate = DateTime.Parse(this.hdEndDate.Value);
            this.lbShowText.Visible = true;
            string mode;
            switch ((mode = this.status.Value))
            {
                case "add":
                    {
                        Guid nameid = new Guid(this.periodid.Value);
                        // IsLegal gets the period type id here; the edit branch also passes the
                        // edited period's own ID.
                        if (!AttBizPeriod.IsLegal(startDate, endDate, nameid))
                        {
                            this.lbShowText.Text = HRResource.GetResource("考勤周期时间段不能重叠，请重新输入！","009019032875");
                            return;
                        }
                        AttBizPeriod period = new AttBizPeriod();
                        period.BizPeriodTypeID = nameid;
                        period.FromDate = startDate;
                        period.ToDate = endDate;
                        // The period number is read back from the display text by removing the
                        // localized prefix and suffix. Anything left that is not an integer makes
                        // int.Parse throw.
                        period.PeriodNo = int.Parse(this.txtNum.Text.Replace(HRResource.GetResource("第","009019029981"), "" ).Replace(HRResource.GetResource("期","009019032861"), "" ).Trim());
                        AttBizPeriodCollection periods = new AttBizPeriodCollection(this.periodid.Value);
                        period.Create();
                        this.lbShowText.Text = HRResource.GetResource("您输入的内容已成功保存！","009019032879");
                        this.status.Value = "edit";
                        this.ltscript.Text = "pageReturnValue=true;window.close();";
                        return;
                    }
                case "edit":
                    {
                        Guid id = new Guid(this.periodid.Value);
                        AttendanceRecord record = new AttendanceRecord();
                        // CanModifyPeriod is checked first. Then Status 2 and Status 1 each block
                        // the change with their own message, and only other values reach the
                        // overlap check and Update.
                        if (!record.CanModifyPeriod(id))
                        {
                            this.lbShowText.Text =HRResource.GetResource("该考勤周期不能修改！","009019032876");
                            return;
                        }
                        AttBizPeriod editedPeriod = new AttBizPeriod(id);
                        AttBizPeriodType type = new AttBizPeriodType(editedPeriod.BizPeriodTypeID);
                        if (editedPeriod.Status == 2)
                        {
                            this.lbShowText.Text = HRResource.GetResource("周期已处于关闭状态，不能修改！","009019032877");
                        }
                        else if (editedPeriod.Status == 1)
                        {
                            this.lbShowText.Text = HRResource.GetResource("周期已处于启用状态，不能修改！","009019032878");
                        }
                        else if (!AttBizPeriod.IsLegal(startDate, endDate, editedPeriod.BizPeriodTypeID, editedPeriod.ID))
                        {
                            this.lbShowText.Text = HRResource.GetResource("考勤周期时间段不能重叠，请重新输入！","009019032875");
                        }
                        else
                        {
                            editedPeriod.FromDate = startDate;
                            editedPeriod.ToDate = endDate;
                            editedPeriod.Update();
                            this.lbShowText.Text = HRResource.GetResource("您输入的内容已成功保存！","009019032879");
                            this.ltscript.Text = "pageReturnValue=true;window.close();";
                        }
                        return;
                    }
            }
        }

        /// <summary>
        /// Computes the inclusive end of a period starting at startdate by advancing step units and
        /// stepping back one day. Step type 0 is years, 2 is quarters of three months, 3 is months,
        /// 5 is weeks and 6 is days; any other value returns today's date. For example, type 5 with
        /// step 2 gives startdate plus 13 days.
        /// </summary>
        private DateTime BuildEndDate(int steptype, int step, DateTime startdate)
        {
            // The invariant culture's calendar is Gregorian, so AddMonths clamps a day to the last
            // day of a shorter target month.
            System.Globalization.Calendar calendar = CultureInfo.InvariantCulture.Calendar;
            switch (steptype)
            {
                case 0:
                    {
                        DateTime nextStart = calendar.AddYears(startdate, step);
                        return nextStart.AddDays(-1.0);
                    }
                case 2:
                    {
                        DateTime nextStart = calendar.AddMonths(startdate, step * 3);
                        return nextStart.AddDays(-1.0);
                    }
                case 3:
                    {
                        DateTime nextStart = calendar.AddMonths(startdate, step);
                        return nextStart.AddDays(-1.0);
                    }
                case 5:
                    {
                        DateTime nextStart = calendar.AddWeeks(startdate, step);
                        return nextStart.AddDays(-1.0);
                    }
                case 6:
                    {
                        DateTime nextStart = calendar.AddDays(startdate, step);
                        return nextStart.AddDays(-1.0);
                    }
            }
            return DateTime.Parse(DateTime.Now.ToShortDateString());
        }
    }
}
