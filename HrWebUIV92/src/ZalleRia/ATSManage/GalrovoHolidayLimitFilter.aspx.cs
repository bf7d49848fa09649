/*
 * Popup filter that picks a holiday-limit range of year and period and the status flags to apply.
 * On the first load it fills both period lists with 1 to the configured PA period count and
 * preselects the current year and period. It also ticks the enabled flag by default. When lbSure
 * is clicked the input is validated. Any error is reported through a script alert written into
 * ltscript. Valid input is serialized into the client variable m_dictReturn, after which the
 * window closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.Web.UI.WebControls;


namespace ZalleRia.ATSManage
{
    public class GalrovoHolidayLimitFilter : KDBasePage
    {
        protected Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtBeginYear;
        protected DropDownList ddlBeginPeriod;
        protected System.Web.UI.WebControls.TextBox txtEndYear;
        protected DropDownList ddlEndPeriod;
        protected System.Web.UI.WebControls.CheckBox chkEnable;
        protected System.Web.UI.WebControls.CheckBox chkDisable;
        protected System.Web.UI.WebControls.CheckBox chkCarryed;
        protected LinkButton lbSure;
        protected HtmlInputHidden hdIsSubmit;
        protected KDErpButton btnOK;
        protected KDErpButton imgCancel;

        /// <summary>
        /// Taken from the query string on every request and echoed back as the last field of
        /// m_dictReturn.
        /// </summary>
        protected string EM_ID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The click handler is attached on every request, including postbacks, so the event
            // can fire during postback processing.
            lbSure.Click += new EventHandler(lbSure_Click);
            base.PrepareResources(typeof(GalrovoHolidayLimitFilter));
            btnOK.Text = HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
            EM_ID = Request.QueryString["EM_ID"];

            if (!IsPostBack)
            {
                hdIsSubmit.Value = "false";
                InitData();
            }
        }

        private void InitData()
        {

            chkEnable.Text = HRResource.GetResource("启用", "009019028727");
            chkDisable.Text = HRResource.GetResource("禁用", "009019028728");
            chkCarryed.Text = HRResource.GetResource("已结转", "009019056408");

            //初始化会计期间和周期年
            int periodsCount = Convert.ToInt32(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("PA","PeriodCount").Rows[0]["FValue"]);
            string currentYear = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("PA", "CurrentYear").Rows[0]["FValue"].ToString();
            string currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("PA", "CurrentPeriod").Rows[0]["FValue"].ToString();

            DataTable tmpDt = new DataTable();
            tmpDt.Columns.Add("FID");
            tmpDt.Columns.Add("FName");
            // Period ids and names are identical strings, so a PA period count of 12 gives options
            // "1" to "12".
            for (int i = 1; i <= periodsCount; i++)
            {
                tmpDt.Rows.Add(new object[2] { i.ToString(), i.ToString() });
            }

            ddlBeginPeriod.DataSource = tmpDt;
            ddlBeginPeriod.DataTextField = "FName";
            ddlBeginPeriod.DataValueField = "FID";
            ddlBeginPeriod.DataBind();

            ddlEndPeriod.DataSource = tmpDt;
            ddlEndPeriod.DataTextField = "FName";
            ddlEndPeriod.DataValueField = "FID";
            ddlEndPeriod.DataBind();

            txtBeginYear.Text = currentYear;
            // The current period must match one of the generated options; both lists share the
            // same table.
            ddlBeginPeriod.SelectedValue = currentPeriod;
            txtEndYear.Text = currentYear;
            ddlEndPeriod.SelectedValue = currentPeriod;
            chkEnable.Checked = true;
        }

        private void lbSure_Click(object sender, EventArgs e)
        {
            // Reset first, so a failed validation still leaves the form marked as not submitted.
            hdIsSubmit.Value = "false";

            // A year and its period must be given together, and a given year must have exactly 4
            // characters; any other combination triggers the period-input alert.
            if ((txtBeginYear.Text == "" && ddlBeginPeriod.SelectedValue != null)
                || (txtBeginYear.Text != "" && ddlBeginPeriod.SelectedValue.Length == 0)
                || (txtEndYear.Text == "" && ddlEndPeriod.SelectedValue != null)
                || (txtEndYear.Text != "" && ddlEndPeriod.SelectedValue.Length == 0)
                || (txtBeginYear.Text != "" && txtBeginYear.Text.Length != 4) || 
                (txtEndYear.Text != "" && txtEndYear.Text.Length != 4))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("工资期间输入错误！","009019056398") + "');";
                    return;
                }

            if (txtBeginYear.Text != "" && txtEndYear.Text != "")
            {
                int beginYear = int.Parse(txtBeginYear.Text);
                int endYear = int.Parse(txtEndYear.Text);
                int beginPeriod = Convert.ToInt32(ddlBeginPeriod.SelectedValue);
                int endPeriod = Convert.ToInt32(ddlEndPeriod.SelectedValue);
                // Years are compared first; a later begin year fails at once, whatever the periods
                // are.
                if (0 < (beginYear - endYear))
                {
                        ltscript.Text = "alert('" + HRResource.GetResource("结束工资期间不能小于开始工资期间","009019056399") + "');";
                        return;
                }

                if (beginYear == endYear)
                {
                    // Within the same year the periods decide: begin 5 with end 3 gives 5 - 3 = 2
                    // > 0, which triggers the alert, while equal periods pass.
                    if (0 < (beginPeriod - endPeriod))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("结束工资期间不能小于开始工资期间","009019056399") + "');";
                        return;
                    }
                }
            }
            //m_dictReturn    {0开始年},{1开始期间},{2结束年},{3结束期间}, {4是否启用},{5是否禁用},{6是否结转}
            ltscript.Text = "m_dictReturn = '" + HttpUtility.JavaScriptStringEncode(txtBeginYear.Text) + "," + ddlBeginPeriod.SelectedValue + "," + HttpUtility.JavaScriptStringEncode(txtEndYear.Text) + "," + ddlEndPeriod.SelectedValue + "," + Convert.ToInt32(chkEnable.Checked) + "," + Convert.ToInt32(chkDisable.Checked) + "," + Convert.ToInt32(chkCarryed.Checked) + "," + HttpUtility.JavaScriptStringEncode(EM_ID) + "'; window.close();";
        }
    }
}
