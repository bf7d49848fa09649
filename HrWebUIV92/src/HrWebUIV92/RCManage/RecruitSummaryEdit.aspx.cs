/*
 * Edits the summary of one recruitment plan, chosen by the planid query value. On the first
 * request Page_Load fills the form from the plan, and from its saved summary when one exists.
 * Bind_XGrid then renders the plan's recruitment activities into KDXGrid1 as XML rows with a cost
 * column. On OK, btnOK_Click checks the dates and runs save through RunInTransaction. save reads
 * the grid XML back, stores each activity's actual cost, and then updates or creates the summary.
 * Only a save that completes redirects to RecruitSummaryList.aspx.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Security;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    public class RecruitSummaryEdit : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton btnOK;
        protected HtmlInputHidden hasCompleted;
        protected HtmlInputHidden hdEndDate;
        protected HtmlInputHidden hdStartDate;
        protected HtmlInputHidden hid;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Re-read from the query string on every request; the hid field carries the same ID across
        /// postbacks for save.
        /// </summary>
        protected string planid;
        protected HtmlInputHidden rangecodes = null;
        protected RangeValidator rangv;
        protected KDErpButton imgCancel;
        protected TextBox txtName;
        protected TextBox txtOrganizingDept;
        protected TextBox txtOrganizingPrincipal;
        protected TextBox txtPlanNum;
        protected TextBox txtPosition;
        protected TextBox txtRealNum;
        protected TextBox txtremark;
        protected TextBox txtappraise;
        protected TextBox txtsuccessrate;
        protected RegularExpressionValidator Fee_REV;
        protected HtmlInputHidden logid;
        protected HtmlInputHidden SaveSuccess;
        protected Literal ltscript;
        protected KDXGrid KDXGrid1;

        /// <summary>
        /// Empty dates, or a start later than the end, stop here with an alert written into
        /// ltscript, and nothing is saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if ((this.hdStartDate.Value == "") || (this.hdEndDate.Value == ""))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，日期为空值，请重新选择日期！", "009039044266") + "');";
                    return;
                }
                if (DateTime.Parse(this.hdStartDate.Value) > DateTime.Parse(this.hdEndDate.Value))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("实际开始时间不能大于实际结束时间！", "009039047455") + "');";
                    return;
                }
                // Any exception raised while saving, such as an unparsable number or over-long
                // text, ends in the generic failure message below and keeps the user on the page.
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionDelegate method = new RunInTransactionDelegate(this.save);
                transaction.Run(method);
            }
            catch (Exception)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009039047456"), HRResource.GetResource("可能是由于输入的文字太多！", "009039047457")));
                return;
            }
            // The redirect sits outside the try, so the abort that Response.Redirect raises to end
            // the response is not reported as a save failure.
            base.Response.Redirect("RecruitSummaryList.aspx");
        }

        /// <summary>
        /// Button captions are localized here along with the handler wiring, before the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(RecruitSummaryEdit), true);
            this.MyBanner1.text = HRResource.GetResource("招聘总结", "009039047438");
            // Cleared on each request so an alert from an earlier postback is not shown again.
            this.ltscript.Text = "";
            this.rangv.ErrorMessage = HRResource.GetResource("成功率必须在0到100之间!", "009039047454");
            string[] permissionCode = WebUtils.GetPermissionCode(new Guid("653685c0-d925-4241-a1d3-ea1bf678c8b4"));
            // Permission codes are joined with commas into rangecodes, for example codes A and B
            // give "A,B".
            string codes = string.Empty;
            foreach (string code in permissionCode)
            {
                if (codes != string.Empty)
                {
                    codes = codes + ",";
                }
                codes = codes + code;
            }
            this.rangecodes.Value = codes;
            string positionNames = "";
            this.planid = base.Request["planid"];
            if (!base.IsPostBack)
            {
                this.hid.Value = base.Request["planid"];
                if ((this.planid != "") && (this.planid != string.Empty))
                {
                    RecruitPlan plan = new RecruitPlan(new Guid(this.planid.ToString()));
                    DataTable reqPosition = RecruitPlan.GetReqPosition(this.planid.ToString());
                    for (int i = 0; i < reqPosition.Rows.Count; i++)
                    {
                        // Each required position becomes name(applicant) followed by a carriage
                        // return, one per line in txtPosition.
                        positionNames = positionNames + reqPosition.Rows[i]["positionname"].ToString() + "(" + reqPosition.Rows[i]["applicantname"].ToString() + ")\r";
                    }
                    this.txtName.Text = plan.Name;
                    this.txtPosition.Text = positionNames;
                    this.txtPlanNum.Text = RecruitPlan.GetPlanNumber(this.planid).ToString();
                    this.txtRealNum.Text = RecruitPlan.GetRealNumber(this.planid).ToString();
                    // Plan dates are only defaults; an existing summary overwrites them below with
                    // its actual dates.
                    this.hdStartDate.Value = plan.StartDate.ToString();
                    this.hdEndDate.Value = plan.EndDate.ToString();
                    if (Employee.IsExists(plan.PrincipalID))
                    {
                        Employee employee = new Employee(plan.PrincipalID);
                        this.txtOrganizingPrincipal.Text = employee.Name;
                    }
                    OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(plan.PrincipalUnit);
                    this.txtOrganizingDept.Text = organizationalUnit.Name;
                    // Success rate is the real head count over the planned count as a percentage,
                    // for example 3 of 4 gives 75.00. A planned count of 0 leaves the box empty
                    // instead of dividing by zero.
                    if (RecruitPlan.GetPlanNumber(this.planid) != 0)
                    {
                        decimal successRate = (100M * ((decimal) RecruitPlan.GetRealNumber(this.planid))) / ((decimal) RecruitPlan.GetPlanNumber(this.planid));
                        this.txtsuccessrate.Text = successRate.ToString("F");
                    }
                    if (RecruitPlan.IsHasSummary(this.planid.ToString()))
                    {
                        RecruitSummary summary = RecruitPlan.GetSummary(this.planid.ToString());
                        this.txtremark.Text = summary.Remark.ToString();
                        this.txtappraise.Text = summary.Opinion.ToString();
                        this.hdStartDate.Value = summary.RealStartDate.ToString();
                        this.hdEndDate.Value = summary.RealEndDate.ToString();
                        // Summaries store the rate as a fraction, so a stored 0.75 is shown as
                        // 75.00.
                        decimal successRate = summary.SuccessRate * 100M;
                        this.txtsuccessrate.Text = successRate.ToString("F");
                    }
                }
                this.Bind_XGrid();
            }
        }

        /// <summary>
        /// Reads the row layout written by Bind_XGrid from the edited grid XML posted back.
        /// </summary>
        private void save()
        {
            string dataXml = this.KDXGrid1.DataXml;
            XmlDocument document = new XmlDocument();
            document.LoadXml(dataXml);
            XmlNodeList childNodes = document.SelectSingleNode("DATA/ROWGROUP").ChildNodes;
            decimal successRate = 0M;
            decimal activityCost = new decimal(0);
            decimal totalCost = 0M;
            foreach (XmlNode rowNode in childNodes)
            {
                // Reset for each row so a blank cost saves as 0 rather than the previous row's
                // cost.
                activityCost = new decimal(0);
                XmlNodeList cells = rowNode.ChildNodes;
                // The first cell's tag holds the activity ID, and the third cell's text holds the
                // cost typed by the user.
                string uidA = cells[0].Attributes["tag"].Value;
                string costText = cells[2].Attributes["text"].Value;
                if (costText.Trim() != "")
                {
                    totalCost += decimal.Parse(costText);
                    activityCost = decimal.Parse(costText);
                }
                // Formatting with "0.00" and parsing back rounds the cost to two decimals, for
                // example 12.3456 becomes 12.35; each activity is also given RunStatus 2.
                RecruitActivity activity = new RecruitActivity(new Guid(uidA)) {
                    RealCost = decimal.Parse(activityCost.ToString("0.00")),
                    RunStatus = 2
                };
                activity.Save();
            }
            if (this.txtsuccessrate.Text.Trim() != "")
            {
                // The rate is typed as a percentage and divided by 100 when stored, so 75 becomes
                // 0.75; a blank box stores 0.
                successRate = decimal.Parse(this.txtsuccessrate.Text);
            }
            // An existing summary keeps its ID and is updated; otherwise a new one with a fresh ID
            // is linked to the plan ID held in hid.
            if (RecruitPlan.IsHasSummary(this.hid.Value.ToString()))
            {
                RecruitSummary summary = RecruitPlan.GetSummary(this.hid.Value.ToString());
                summary.RealStartDate = DateTime.Parse(this.hdStartDate.Value);
                summary.RealEndDate = DateTime.Parse(this.hdEndDate.Value);
                summary.CreateDate = DateTime.Now;
                summary.Remark = this.txtremark.Text;
                summary.Opinion = this.txtappraise.Text;
                // The total is the sum of the row costs before each row was rounded, then rounded
                // once to two decimals.
                summary.RealCost = decimal.Parse(totalCost.ToString("0.00"));
                summary.RealReqNumber = int.Parse(this.txtRealNum.Text);
                summary.PlanReqNumber = int.Parse(this.txtPlanNum.Text);
                summary.SuccessRate = decimal.Parse(successRate.ToString("0.00")) / 100M;
                summary.Save();
            }
            else
            {
                RecruitSummary newSummary = new RecruitSummary {
                    ID = Guid.NewGuid(),
                    RecruitPlanID = new Guid(this.hid.Value.ToString()),
                    PlanReqNumber = int.Parse(this.txtPlanNum.Text),
                    RealReqNumber = int.Parse(this.txtRealNum.Text),
                    RealStartDate = DateTime.Parse(this.hdStartDate.Value),
                    RealEndDate = DateTime.Parse(this.hdEndDate.Value),
                    Remark = this.txtremark.Text,
                    Opinion = this.txtappraise.Text,
                    CreateDate = DateTime.Now,
                    RealCost = decimal.Parse(totalCost.ToString("0.00")),
                    SuccessRate = decimal.Parse(successRate.ToString("0.00")) / 100M
                };
                newSummary.Save();
            }
        }

        private void Bind_XGrid()
        {
            DataTable itemList = RecruitActivity.GetItemList(new Guid(this.planid.ToString()));
            string dataXml = "<DATA>\r\n\t\t\t\t<ROWGROUP>\r\n\t\t\t\t\t@@rows\r\n   \t\t\t\t</ROWGROUP>\r\n\t\t\t\t<FUNCGROUP>\t\t\r\n\t\t\t\t</FUNCGROUP>\r\n\t\t\t</DATA>\r\n\t\t\t";
            StringBuilder rowsXml = new StringBuilder();
            decimal realCost = 0M;
            for (int i = 0; i < itemList.Rows.Count; i++)
            {
                string activityId = itemList.Rows[i]["ID"].ToString();
                // Names are XML-escaped because they go inside single-quoted attributes; IDs and
                // costs are inserted as they are.
                string activityName = SecurityElement.Escape(itemList.Rows[i]["Name"].ToString());
                // A database null cost is shown as 0.
                if (itemList.Rows[i]["realcost"] is DBNull)
                {
                    realCost = 0M;
                }
                else
                {
                    realCost = decimal.Parse(itemList.Rows[i]["realcost"].ToString());
                }
                // The visible text is the row number i + 1, the value is i, and the tag carries
                // the activity ID that save reads back.
                rowsXml.Append("<ROW><CELL text='" + (i + 1) + "' value='" + i + "' tag='" + activityId + "'></CELL>");
                rowsXml.Append("<CELL text='" + activityName + "' value='' tag=''></CELL>");
                rowsXml.Append("<CELL text='" + realCost + "' value='" + realCost + "' tag=''></CELL>");
                rowsXml.Append("</ROW>");
            }
            dataXml = dataXml.Replace("@@rows", rowsXml.ToString());
            this.KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", "009039045601");
            this.KDXGrid1.Headers[0].Columns[1].Caption = HRResource.GetResource("招聘活动名称", "009039047443");
            this.KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("实际费用", "009039047444") + "(" + HRResource.GetResource("元", "009039047445") + ")";
            this.KDXGrid1.DataXml = dataXml;
        }
    }
}
