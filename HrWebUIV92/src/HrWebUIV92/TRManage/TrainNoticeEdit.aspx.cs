/*
 * Creates or edits one training notice and saves it through the business object. On first load, an
 * id in the query string fills the form from the stored notice. Without an id, the three dates
 * default to today, and the sender and unit are pre-filled from the current user's employee when
 * the unit code falls within the comma-separated ranges in the code parameter. The OK handler
 * checks the unit and the order of the dates. It then rebuilds Code from the user's permission
 * ranges and saves only if the hidden unit and sender still match the expected ones. Page_Load
 * runs before the click handler on every request, so Id, View and Code are always set from the
 * query string first.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.Web.UI.WebControls.Validator;

namespace HrWebUIV92.TRManage
{
    public class TrainNoticeEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.TextBox txtSender;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDeadLine;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.WebControls.TextBox txtParticularize;

        /// <summary>
        /// Id, View and Code are read from the query string on every request. Code holds
        /// comma-separated prefixes of unit codes that CheckPermission tests against.
        /// </summary>
        protected string Id;
        protected string View;
        protected string Code;
 
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainNoticeEdit));

            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");

            Id = Request["id"];
            View = Request["view"];
            Code = Request["code"];
            // Defaults are written only on the first request, so posted values are not overwritten
            // on postbacks.
            if (!IsPostBack)
            {
                txtName.Text = HRResource.GetResource("需求征集通知", "009039045894");

                rfvName.ErrorMessage = HRResource.GetResource("必填项", "009039045422");

                if (Id != null)
                {
                    TrainNotice editNotice = new TrainNotice(new Guid(Id));
                    if (editNotice != null)
                    {
                        txtContent.Text = editNotice.Content;
                        txtParticularize.Text = editNotice.Particularize;

                        // Dates go into hidden fields as short date strings in the current
                        // culture. The OK handler parses them back with DateTime.Parse under that
                        // same culture.
                        hdDeadLine.Value = editNotice.DeadLine.ToShortDateString();
                        hdBeginDate.Value = editNotice.Startdate.ToShortDateString();
                        hdEndDate.Value = editNotice.EndDate.ToShortDateString();
                        hdUnitId.Value = editNotice.FromOrgUnit.ToString();
                        hdEmpId.Value = editNotice.Sender.ToString();

                        Employee emp = new Employee(editNotice.Sender);
                        if (emp != null)
                            txtSender.Text = emp.Name;

                        OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(editNotice.FromOrgUnit);
                        if (ou != null)
                        {
                            txtUnit.Text = ou.Name;
                        }

                        // When editing, the continue-add option is hidden, so saving closes the
                        // window.
                        cbxContinueAdd.Visible = false;
                    }
                }
                else
                {
                    // All three dates start as today. This passes the OK handler's checks that the
                    // deadline is not before today and the dates are in order.
                    hdDeadLine.Value = DateTime.Now.ToShortDateString();
                    hdBeginDate.Value = hdDeadLine.Value;
                    hdEndDate.Value = hdDeadLine.Value;

                    User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());//对应的用户
                    Employee emp = user.Owner;//员工
                    if (emp != null)
                    {
                        OrganizationalUnit ou = emp.OrganizationalUnit;//员工部门
                        // The sender and unit are pre-filled only when the employee's unit code
                        // matches a prefix in Code. Otherwise the fields stay empty and saving
                        // fails on the missing unit.
                        if (CheckPermission(ou.Code))
                        {
                            txtSender.Text = emp.Name;//从员工取值
                            hdEmpId.Value = emp.ID.ToString();
                            txtUnit.Text = ou.Name;//取部门名称
                            hdUnitId.Value = ou.ID.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when permission starts with any comma-separated entry of Code. For example,
        /// with Code "01,0203", the code "0102" matches "01", while "0301" matches nothing and
        /// returns false. A null or empty Code always returns false.
        /// </summary>
        private bool CheckPermission(string permission)
        {
            if (Code == null || Code == "")
                return false;
            string[] Ranges = Code.Split(',');
            foreach (string pm in Ranges)
            {
                if (permission.StartsWith(pm))
                    return true;
            }

            return false;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and Click handlers are
            // attached before the page lifecycle raises those events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            // An empty hidden unit id means no unit was chosen. Stopping here also keeps new Guid
            // from failing on an empty string further down.
            if (hdUnitId.Value == "")
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = HRResource.GetResource("必须指定拟定部门，保存失败！", "009039045900");
                return;
            }

            DateTime deadLine = DateTime.Parse(hdDeadLine.Value);
            DateTime begindate = DateTime.Parse(hdBeginDate.Value);
            DateTime endDate = DateTime.Parse(hdEndDate.Value);

            // The dates must run today ≤ deadline ≤ begin ≤ end. For example, with today as day 5,
            // a deadline of 6, a begin of 6 and an end of 8, all checks pass. A deadline of 7 with
            // a begin of 6 fails at the second check.
            if (DateTime.Today > deadLine)
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = HRResource.GetResource("截止时间不能小于当前时间，保存失败！", "009039045901");
                return;
            }

            if (deadLine > begindate)
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = HRResource.GetResource("截止时间不能大于开始时间，保存失败！", "009039045902");
                return;
            }
            else if (begindate > endDate)
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = HRResource.GetResource("开始时间不能大于结束时间，保存失败！", "009039045903");
                return;
            }

            try
            {
                TrainNotice notice;
                // With an id, the stored notice is loaded and overwritten. Otherwise, a new notice
                // gets a freshly generated ID.
                if (Id != null)
                    notice = new TrainNotice(new Guid(Id));
                else
                {
                    notice = new TrainNotice();
                    notice.ID = Guid.NewGuid();
                }

                //拟定部门、拟定人须是打开时所给的（修改时为原通知的，新增时为当前员工的），且拟定部门在权限范围内
                Employee owner = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner;
                // The expected unit and sender are the stored notice's values when editing. For a
                // new notice they are the current employee's, or Guid.Empty when the user has no
                // employee. Posted hidden values that differ from these are refused.
                Guid unitId = Id != null ? notice.FromOrgUnit : (owner == null ? Guid.Empty : owner.OrganizationalUnit.ID);
                Guid empId = Id != null ? notice.Sender : (owner == null ? Guid.Empty : owner.ID);
                // Code is rebuilt from the user's ranges for this fixed permission id, replacing
                // the query-string value before CheckPermission runs.
                Code = string.Join(",", WebUtils.GetUserPermissionRanges(new Guid("ffc89eac-7c94-49ee-bbdf-b23c1e6489cc")));
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(unitId);
                // A hidden value that is not a valid GUID throws a FormatException here. The catch
                // below shows that exception's message in the status label.
                if (new Guid(hdUnitId.Value) != unitId || new Guid(hdEmpId.Value) != empId || unit == null || !CheckPermission(unit.Code))
                {
                    lblStatus.ForeColor = System.Drawing.Color.Red;
                    lblStatus.Text = HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174");
                    return;
                }

                notice.Content = txtContent.Text;
                notice.Particularize = txtParticularize.Text;
                notice.FromOrgUnit = new Guid(hdUnitId.Value);//上层传过来的隐藏域
                notice.Sender = new Guid(hdEmpId.Value);

                notice.DeadLine = DateTime.Parse(hdDeadLine.Value);
                notice.Startdate = DateTime.Parse(hdBeginDate.Value);
                notice.EndDate = DateTime.Parse(hdEndDate.Value);
                notice.Save();

                // Set only after Save succeeds. This records in the page that a notice was stored.
                hdRefresh.Value = "1";

                // Continue-add keeps the unit, sender, dates and Id and clears only the two text
                // fields. Because Id comes from the query string, each further save still creates
                // a new notice.
                if (cbxContinueAdd.Checked)
                {
                    lblStatus.ForeColor = System.Drawing.Color.Green;
                    lblStatus.Text = HRResource.GetResource("保存成功！", "009039045418");
                    txtContent.Text = "";
                    txtParticularize.Text = "";
                }
                else
                {
                    // The Literal receives script text that closes the window when the page
                    // renders.
                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception err)
            {
                // Any failure from loading, permission lookup or Save is reported through its
                // message, and nothing else on the form changes.
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = err.Message;
            }
        }
    }
}
