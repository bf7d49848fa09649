/*
 * Code-behind for a performance plan report filter page. On the first request Page_Load picks a
 * permission Guid from the "advance" query value and turns it into a range code through
 * WebUtils.GetPermissionCode. It then fills the interval drop-down through IntervalList. When a
 * SchemaId is passed, it restores every filter control from that saved FilterSchema. Both computed
 * values live in ViewState, so postbacks keep them without running that work again.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class MyPlanViewReport : KDBasePage
    {
        /// <summary>
        /// Protected control fields are filled by ASP.NET from the markup controls that share their
        /// IDs; the hidden inputs carry ids or dates while the text boxes show the matching display
        /// text.
        /// </summary>
        protected HtmlInputHidden hdPlanPeriod;
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdDate1;
        protected DropDownList ddlLastPeriod;
        protected TextBox txtPlanPeriod;
        protected TextBox txtPlanHandelMan;
        protected HtmlInputHidden hdPlanHandelMan;
        protected CheckBox disPlayItem;
        protected RadioButton rbtDate1;
        protected RadioButton rbtDate2;
        protected RadioButton rbtDate3;

        protected string RangesCode
        {
            get
            {
                // An unset entry gives an empty string, so callers never see null before the
                // first-load assignment has run.
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }

                return ViewState["RangesCode"].ToString();
            }
             set
            {
                ViewState["RangesCode"] = value;
            }
        }
 
        /// <summary>
       /// 安全级(查询服务方法中遍历)
       /// </summary>
        protected Guid PermissionString
        { 
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    // The Guid is boxed in ViewState and read back by parsing its string form; a
                    // missing entry yields Guid.Empty.
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
            set { ViewState["PermissionString"] = value; }
        }
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanViewReport));
            this.rbtDate1.Text = HRResource.GetResource("最近期间：", "009036040133");//最近期间：
            this.rbtDate2.Text = HRResource.GetResource("选择计划期间：", "009036040134");// 选择计划期间
            this.rbtDate3.Text = HRResource.GetResource("选择日期：", "009036040127");//选择日期：
            
            // Permission, range code and filter restore happen only on the first request; on
            // postback the values come back from ViewState and the control state.
            if (!IsPostBack)
            {
                if (Request["advance"] == "menu")
                {
                    this.PermissionString = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");//我的绩效计划查询
                  }
                else
                {

                    this.PermissionString = new Guid("3d183818-b506-4b70-b468-344b07e0a730");//我的绩效计划查询

                }
                Guid[] pers = new Guid[1];
                pers[0] = this.PermissionString;
                // The range code is computed once from the single selected permission and kept in
                // ViewState for later requests.
                RangesCode = WebUtils.GetPermissionCode(pers);

                // The hidden dates are blanked first so a request without a SchemaId starts with
                // no date range.
                hdDate.Value = "";
                hdDate1.Value = "";
                IntervalList("");
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema fs = new FilterSchema(new Guid(Request["SchemaId"]));
                    string filterXml = fs.HighLevels;
                    // HighLevels must hold at least six '~'-separated fields, in order:
                    // "date;date1", interval value, "id|text" plan period, "id|text" handler,
                    // display flag, date mode. For example "a;b~4~x|y~~1~2" sets hdDate "a",
                    // hdDate1 "b", selects interval "4", sets hdPlanPeriod "x" with text "y",
                    // skips the handler, checks disPlayItem and checks rbtDate3.
                    string[] strFilter = filterXml.Split('~');

                    if (strFilter[0] != "")
                    {
                        string[] tempdate = strFilter[0].Split(';');
                        hdDate.Value = tempdate[0];
                        hdDate1.Value = tempdate[1];
                    }

                    // IntervalList runs a second time here: it rebuilds the list and then selects
                    // the saved interval.
                    IntervalList(strFilter[1].Trim());

                    if (strFilter[2] != "")
                    {
                        string[] PlanPeriod = strFilter[2].Split('|');
                        hdPlanPeriod.Value = PlanPeriod[0];
                        txtPlanPeriod.Text = PlanPeriod[1];
                    }
                    if (strFilter[3] != "")
                    {
                        string[] PlanHandelMan = strFilter[3].Split('|');
                        hdPlanHandelMan.Value = PlanHandelMan[0];
                        txtPlanHandelMan.Text = PlanHandelMan[1];
                    }
                    if (strFilter[4] == "1")
                    {
                        disPlayItem.Checked = true;
                    }
                    else
                    {
                        disPlayItem.Checked = false;
                    }
                    // Only "0", "1" or "2" change the radio buttons; any other value leaves them
                    // as the markup set them.
                    if (strFilter[5] == "0")
                    {
                        rbtDate1.Checked = true;
                        rbtDate2.Checked = false;
                        rbtDate3.Checked = false;
                    }
                    if (strFilter[5] == "1")
                    {
                        rbtDate2.Checked = true;
                        rbtDate1.Checked = false;
                        rbtDate3.Checked = false;
                    }
                    if (strFilter[5] == "2")
                    {
                        rbtDate3.Checked = true;
                        rbtDate1.Checked = false;
                        rbtDate2.Checked = false;
                    }
                  
                }
          }
        }

        /// <summary>
        /// 日期区间下拉框赋值
        /// </summary>
        private void IntervalList(string intervalNum)
        {
            // Clearing first keeps the repeated call from Page_Load from duplicating items.
            ddlLastPeriod.Items.Clear();
            // The blank first item has an empty value, which is what an empty saved interval
            // stands for.
            ddlLastPeriod.Items.Insert(0, "");
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("上周", "009036040138"), "0"));    //上周
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("本周", "009036040139"), "1"));//本周
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("下周", "009036040140"), "2"));//下周
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("上月", "009036040141"), "3"));//上月
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("本月", "009036040142"), "4"));//本月
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("下月", "009036040143"), "5"));//下月
            // Values are not in display order: yesterday is "7", today "8" and tomorrow "6".
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("昨天", "009036040144"), "7"));//昨天
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("今天", "009036040145"), "8"));//今天
            ddlLastPeriod.Items.Add(new ListItem(HRResource.GetResource("明天", "009036040146"), "6"));//明天
            if (intervalNum != "")
            {
                // The saved number picks the item whose value matches it. A value with no
                // matching item throws.
                ddlLastPeriod.Items.FindByValue(intervalNum).Selected = true;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Load is wired here, before base.OnInit runs, so Page_Load is attached before the
            // Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
