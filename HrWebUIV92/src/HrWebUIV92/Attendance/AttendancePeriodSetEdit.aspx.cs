/*
 * Edits an attendance period type (a frequency unit and a step count over a date range) and keeps
 * its generated periods in line with it. For type "add", saving creates the type and closes the
 * window. For the edit types, a hidden status field set on load decides the path. If the type has
 * no periods yet (edit2), every field is simply updated. If it has periods (edit1), a changed
 * range must lie outside the dates the existing periods cover. New periods are then generated
 * before and after that block, with numbering continuing from the stored period number.
 */
namespace HrWebUIV92.Attendance
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class AttendancePeriodSetEdit : KDBasePage
    {
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected framebase MyBanner1;
        protected RequiredFieldValidator Requiredfieldvalidator3;
        protected Literal ltscript;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RequiredFieldValidator validRuleName;
        protected RangeValidator Rangevalidator1;
        protected CompareValidator CompareValidator1;
        protected TextBox txtNum;
        protected TextBox txtName;
        protected TextBox txtStep;
        protected TextBox txtComment;
        protected HtmlInputHidden hdStartDate;
        protected HtmlInputHidden hdEndDate;
        protected DropDownList ddlType;
        protected Label lbShowText;
        /// <summary>
        /// Carries the page mode across postbacks: first the request type, then edit1 or edit2 from
        /// InitControl, or addsave after an add.
        /// </summary>
        protected HtmlInputHidden status;
        protected HtmlInputHidden periodid;
        protected LinkButton LinkButton2;
        /// <summary>
        /// Read from the "type" query value on every request; the code handles add, edit, addsucc
        /// and editsucc.
        /// </summary>
        private string _type;
        /// <summary>
        /// Set by either generator when any period fails to save. It keeps the window open and
        /// stops a later call from overwriting the error text; a new page instance starts each
        /// request with it false.
        /// </summary>
        private bool _periodCreateFailed;

        /// <summary>
        /// Returns the exclusive end of one period that starts at startdate. steptype uses the
        /// ddlType values from InitDDL (0 year, 2 quarter as three months, 3 month, 5 week, 6 day),
        /// and step is the unit count. Any other type yields today's date with the time removed.
        /// </summary>
        private DateTime BuildEndDate(int steptype, int step, DateTime startdate)
        {
            System.Globalization.Calendar calendar = CultureInfo.InvariantCulture.Calendar;
            switch (steptype)
            {
                case 0:
                    return calendar.AddYears(startdate, step);
                case 2:
                    return calendar.AddMonths(startdate, step * 3);
                case 3:
                    {
                        // A start date counts as a month end only when it is the 30th of month 4,
                        // 6, 9 or 11, or the last day of February (the next day falls in March).
                        bool monthEnd = (((startdate.Month == 4) || (startdate.Month == 6) || (startdate.Month == 9) || (startdate.Month == 11)) && (startdate.Day == 30))
                            || ((startdate.Month == 2) && (calendar.AddDays(startdate, 1).Month == 3));
                        DateTime endDate;
                        if (monthEnd)
                        {
                            // Adding step+1 months, moving to day 1 and going back one day gives
                            // the last day of the month step months on. For example, the 30th of
                            // month 4 with step 1 gives the 31st of month 5 instead of the 30th.
                            endDate = calendar.AddMonths(startdate, step + 1);
                            endDate = DateTime.Parse(endDate.Year.ToString() + "-" + endDate.Month.ToString() + "-" + 1.ToString());
                            endDate = calendar.AddDays(endDate, -1);
                        }
                        else
                        {
                            endDate = calendar.AddMonths(startdate, step);
                        }
                        return endDate;
                    }
                case 5:
                    return calendar.AddWeeks(startdate, step);
                case 6:
                    return calendar.AddDays(startdate, step);
                default:
                    return DateTime.Parse(DateTime.Now.ToShortDateString());
            }
        }

        /// <summary>
        /// Fills the gap from startdate up to enddate (the existing first period's start) with
        /// consecutive periods of the type's length and returns the last number used. For example,
        /// a day type with step 7 from day S to S+10 gives S..S+6 and S+7..S+9.
        /// </summary>
        private int CreatePeriod(AttBizPeriodType attBizPeriodType, int periodnum, DateTime startdate, DateTime enddate)
        {
            DateTime periodStart = startdate;
            DateTime periodEnd = periodStart;
            int periodNo = periodnum;
            // The single space is the "no failures" marker checked after the loop.
            StringBuilder failures = new StringBuilder(" ");
            while (periodStart < enddate)
            {
                periodEnd = this.BuildEndDate(attBizPeriodType.PeriodType, attBizPeriodType.Step, periodStart);
                // The last period is cut short at enddate instead of running past the existing
                // periods.
                periodEnd = (periodEnd > enddate) ? enddate : periodEnd;
                AttBizPeriod period = new AttBizPeriod();
                period.PeriodNo = ++periodNo;
                period.Status = 0;
                period.BizPeriodTypeID = attBizPeriodType.ID;
                period.FromDate = periodStart;
                // ToDate is the day before the next period's start, so the periods touch without
                // overlapping and the last one ends the day before enddate.
                period.ToDate = periodEnd.AddDays(-1.0);
                periodStart = periodEnd;
                try
                {
                    period.Create();
                }
                catch
                {
                    // A failed create is recorded by its number and the loop goes on, so later
                    // periods are still attempted.
                    failures.Append(HRResource.GetResource("第", "009019029981") + periodNo + HRResource.GetResource("期；", "009019031806"));
                }
            }
            if (failures.ToString() != " ")
            {
                failures.Append(HRResource.GetResource("考勤周期生成时出错，没有生成。", "009019032919"));
                this._periodCreateFailed = true;
                this.lbShowText.Visible = true;
                this.lbShowText.Text = failures.ToString();
                return periodNo;
            }
            // If an earlier call in this request failed, a clean run here returns without
            // replacing that error message.
            if (this._periodCreateFailed)
            {
                return periodNo;
            }
            this.lbShowText.Visible = true;
            this.lbShowText.Text = HRResource.GetResource("新增考勤周期生成成功！", "009019032920");
            return periodNo;
        }

        /// <summary>
        /// Works like CreatePeriod but extends forward from startdate (the existing last period's
        /// end). Each period starts the day after the previous boundary and ends on it. For
        /// example, a day type with step 7 from M to M+10 gives M+1..M+7 and M+8..M+10.
        /// </summary>
        private int CreateAtPeriod(AttBizPeriodType attBizPeriodType, int periodnum, DateTime startdate, DateTime enddate)
        {
            DateTime periodStart = startdate;
            DateTime periodEnd = periodStart;
            int periodNo = periodnum;
            StringBuilder failures = new StringBuilder(" ");
            while (periodStart < enddate)
            {
                periodEnd = this.BuildEndDate(attBizPeriodType.PeriodType, attBizPeriodType.Step, periodStart);
                periodEnd = (periodEnd > enddate) ? enddate : periodEnd;
                AttBizPeriod period = new AttBizPeriod();
                period.PeriodNo = ++periodNo;
                period.Status = 0;
                period.BizPeriodTypeID = attBizPeriodType.ID;
                period.FromDate = periodStart.AddDays(1.0);
                period.ToDate = periodEnd;
                periodStart = periodEnd;
                try
                {
                    period.Create();
                }
                catch
                {
                    failures.Append(HRResource.GetResource("第", "009019029981") + periodNo + HRResource.GetResource("期；", "009019031806"));
                }
            }
            if (failures.ToString() != " ")
            {
                failures.Append(HRResource.GetResource("考勤周期生成时出错，没有生成。", "009019032919"));
                this._periodCreateFailed = true;
                this.lbShowText.Visible = true;
                this.lbShowText.Text = failures.ToString();
                return periodNo;
            }
            if (this._periodCreateFailed)
            {
                return periodNo;
            }
            this.lbShowText.Visible = true;
            this.lbShowText.Text = HRResource.GetResource("新增考勤周期生成成功！", "009019032920");
            return periodNo;
        }

        private void InitControl()
        {
            string periodTypeId = base.Request.Params["id"];
            // The "id" query value must be a valid Guid, or the constructor throws.
            AttBizPeriodType periodType = new AttBizPeriodType(new Guid(periodTypeId));
            this.txtNum.Text = periodType.Number;
            this.txtName.Text = periodType.Name;
            this.txtComment.Text = periodType.Comment;
            this.txtStep.Text = periodType.Step.ToString();
            string periodTypeValue = periodType.PeriodType.ToString();
            // This needs InitDDL to have run first, since it selects the item whose value equals
            // the stored type code.
            for (int i = 0; i < this.ddlType.Items.Count; i++)
            {
                if (periodTypeValue == this.ddlType.Items[i].Value)
                {
                    this.ddlType.ClearSelection();
                    this.ddlType.SelectedIndex = i;
                }
            }
            // Both the minimum DateTime and 1900-01-01 are treated as "no date" and shown as an
            // empty field.
            if ((periodType.StartDate == DateTime.MinValue) || (periodType.StartDate == DateTime.Parse("1900-01-01").Date))
            {
                this.hdStartDate.Value = "";
            }
            else
            {
                this.hdStartDate.Value = periodType.StartDate.Date.ToString();
            }
            if ((periodType.EndDate == DateTime.MinValue) || (periodType.EndDate == DateTime.Parse("1900-01-01").Date))
            {
                this.hdEndDate.Value = "";
            }
            else
            {
                this.hdEndDate.Value = periodType.EndDate.Date.ToString();
            }
            periodType.AttBizPeriods = new AttBizPeriodCollection(periodTypeId);
            // edit1 marks a type that already has periods, and edit2 one with none; this choice
            // drives the save path in LinkButton2_Click.
            if (periodType.AttBizPeriods.Count > 0)
            {
                this.status.Value = "edit1";
            }
            else
            {
                this.status.Value = "edit2";
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.LinkButton2.Click += new EventHandler(this.LinkButton2_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }

        /// <summary>
        /// The item values are the type codes that BuildEndDate switches on, and codes 1 and 4 are
        /// never offered.
        /// </summary>
        private void InitDDL()
        {
            this.ddlType.Items.Clear();
            ListItem item = new ListItem();
            string text = HRResource.GetResource("年", "009019029041");
            item.Text = text;
            item.Value = "0";
            this.ddlType.Items.Add(item);
            item = new ListItem();
            text = HRResource.GetResource("季", "009019032912");
            item.Text = text;
            item.Value = "2";
            this.ddlType.Items.Add(item);
            item = new ListItem();
            text = HRResource.GetResource("月", "009019028684");
            item.Text = text;
            item.Value = "3";
            this.ddlType.Items.Add(item);
            item = new ListItem();
            text = HRResource.GetResource("周", "009019032914");
            item.Text = text;
            item.Value = "5";
            this.ddlType.Items.Add(item);
            item = new ListItem();
            text = HRResource.GetResource("日", "009019028683");
            item.Text = text;
            item.Value = "6";
            this.ddlType.Items.Add(item);
        }

        private void LinkButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // Validators are run explicitly, so invalid input returns before anything is
                // saved.
                this.Validate();
                if (!this.IsValid)
                {
                    return;
                }
                if (this._type == "add")
                {
                    AttBizPeriodType periodType = new AttBizPeriodType();
                    // Parsing an empty or malformed hidden date throws, and the outer catch then
                    // shows the save-failed message with the exception text.
                    periodType.StartDate = DateTime.Parse(this.hdStartDate.Value);
                    periodType.EndDate = DateTime.Parse(this.hdEndDate.Value);
                    periodType.Name = this.txtName.Text;
                    periodType.Number = this.txtNum.Text;
                    periodType.Comment = this.txtComment.Text;
                    periodType.PeriodType = int.Parse(this.ddlType.SelectedValue);
                    periodType.Step = int.Parse(this.txtStep.Text);
                    periodType.Create();
                    this.status.Value = "addsave";
                    this.periodid.Value = periodType.ID.ToString();
                    // The emitted script marks the dialog result as true and closes the window.
                    this.ltscript.Text = "pageReturnValue=true;window.close();";
                }
                else if ((this._type == "edit") || (this._type == "editsucc") || (this._type == "addsucc"))
                {
                    if (this.status.Value == "edit2")
                    {
                        AttBizPeriodType periodType2 = new AttBizPeriodType(new Guid(this.periodid.Value));
                        periodType2.StartDate = DateTime.Parse(this.hdStartDate.Value);
                        periodType2.EndDate = DateTime.Parse(this.hdEndDate.Value);
                        periodType2.Name = this.txtName.Text;
                        periodType2.Number = this.txtNum.Text;
                        periodType2.Comment = this.txtComment.Text;
                        periodType2.PeriodType = int.Parse(this.ddlType.SelectedValue);
                        periodType2.Step = int.Parse(this.txtStep.Text);
                        periodType2.Update();
                    }
                    else
                    {
                        DateTime startDate = DateTime.Parse(this.hdStartDate.Value);
                        DateTime endDate = DateTime.Parse(this.hdEndDate.Value);
                        int periodKind = int.Parse(this.ddlType.SelectedValue);
                        int step = int.Parse(this.txtStep.Text);
                        Guid id = new Guid(this.periodid.Value);
                        AttBizPeriodType existingType = new AttBizPeriodType(id);
                        // If the range, type and step are unchanged, only the text fields are
                        // saved and no periods are generated.
                        if (((existingType.StartDate == startDate) && (existingType.EndDate == endDate)) && ((existingType.PeriodType == periodKind) && (existingType.Step == step)))
                        {
                            existingType.Name = this.txtName.Text;
                            existingType.Number = this.txtNum.Text;
                            existingType.Comment = this.txtComment.Text;
                            existingType.Update();
                        }
                        else
                        {
                            DataTable borderdDate = AttBizPeriod.GetBorderdDate(id);
                            // Row 0 is read for the latest end, earliest start and a period
                            // number; this path is reached only when periods exist (edit1).
                            DateTime maxDate = DateTime.Parse(borderdDate.Rows[0]["MAXDATE"].ToString());
                            DateTime minDate = DateTime.Parse(borderdDate.Rows[0]["MINDATE"].ToString());
                            int periodnum = int.Parse(borderdDate.Rows[0]["PERIODNO"].ToString());
                            // The change is rejected when either new bound falls strictly inside
                            // the existing span. For example, with existing days 10..40, a start
                            // of 20 is refused, while 5..50 is accepted and generates 5..9 and
                            // 41..50.
                            if (((maxDate > startDate) && (startDate > minDate)) || ((minDate < endDate) && (endDate < maxDate)))
                            {
                                this.lbShowText.Visible = true;
                                this.lbShowText.Text = HRResource.GetResource("考勤周期类型的日期范围应在", "009019032915") + minDate.Date.ToShortDateString() + HRResource.GetResource("—", "009019032916") + maxDate.Date.ToShortDateString() + HRResource.GetResource("之外！", "009019032917");
                                return;
                            }
                            existingType.StartDate = startDate;
                            existingType.EndDate = endDate;
                            existingType.Name = this.txtName.Text;
                            existingType.Number = this.txtNum.Text;
                            existingType.Comment = this.txtComment.Text;
                            existingType.PeriodType = periodKind;
                            existingType.Step = step;
                            existingType.Update();
                            // Generation always runs outward from the existing borders, not from
                            // startDate or endDate themselves. The second call continues numbering
                            // from the first.
                            if (startDate < minDate)
                            {
                                periodnum = this.CreatePeriod(existingType, periodnum, startDate, minDate);
                            }
                            if (endDate > maxDate)
                            {
                                periodnum = this.CreateAtPeriod(existingType, periodnum, maxDate, endDate);
                            }
                        }
                    }
                    // The window closes only if every generated period saved.
                    if (!this._periodCreateFailed)
                    {
                        this.ltscript.Text = "pageReturnValue=true;window.close();";
                    }
                }
            }
            catch (Exception exception)
            {
                this.lbShowText.Visible = true;
                // The failure message is chosen by the request type: save failed for add, update
                // failed otherwise.
                if (this._type == "add")
                {
                    this.lbShowText.Text = HRResource.GetResource("保存失败！", "009019027593") + exception.Message;
                }
                else
                {
                    this.lbShowText.Text = HRResource.GetResource("更新失败！", "009019032918") + exception.Message;
                }
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(AttendancePeriodSetEdit));
            this.MyBanner1.text = HRResource.GetResource("考勤周期类型", "009019032871");
            // The label is hidden on every load, so a message appears only for the request that
            // produced it.
            this.lbShowText.Visible = false;
            this._type = base.Request["type"];
            if (!this.IsPostBack)
            {
                this.RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("频度类型不能为空", "009019032906");
                this.Requiredfieldvalidator3.ErrorMessage = HRResource.GetResource("频度不能为空", "009019032904");
                this.RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("编码不能为空", "009019032901");
                this.Rangevalidator1.ErrorMessage = HRResource.GetResource("请输入大于0的整数", "009019032907");
                this.CompareValidator1.ErrorMessage = HRResource.GetResource("频度只能为整数！", "009019032905");
                this.validRuleName.ErrorMessage = HRResource.GetResource("规则名称不能为空！", "009019032921");
                // This seeds status with the request type; InitControl then replaces it with edit1
                // or edit2 for the edit and succ types.
                this.status.Value = this._type;
                // InitDDL must run before InitControl so the stored type has an item to select.
                this.InitDDL();
                if (this._type == "edit")
                {
                    this.periodid.Value = base.Request.Params["id"];
                    this.InitControl();
                }
                else if (this._type.IndexOf("succ") >= 0)
                {
                    this.periodid.Value = base.Request.Params["id"];
                    this.InitControl();
                    this.lbShowText.Visible = true;
                    this.lbShowText.Text = HRResource.GetResource("您输入的内容已成功保存！", "009019032879");
                }
            }
        }
    }
}
