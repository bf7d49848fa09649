/*
 * Lists attendance records inside the current user's permission ranges and sends each selected
 * employee a localized message about their attendance results. On the first request, GetDataSource
 * uses the MakeRangeCode filter to fill the repeater. lb_sure_Click reads the posted
 * comma-separated RecorderIds and looks up each record. From the record's dates it builds a title
 * and content, resolves the employee's user ID and sends through SynSendToEmailTask. The outcome
 * comes back as script in ltscript.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class SendMessage : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lb_sure;
        protected System.Web.UI.WebControls.Repeater repeater;
        protected System.Web.UI.WebControls.Table myTable;
        protected System.Web.UI.WebControls.LinkButton lbselectAll;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Table TableHeader;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SendMessage));
            if (!this.IsPostBack)
            {
                // Bound only on the first request; on postbacks the repeater's items are rebuilt
                // from ViewState.
                this.repeater.DataSource = GetDataSource();
                this.repeater.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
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
            this.lb_sure.Click += new System.EventHandler(this.lb_sure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void lb_sure_Click(object sender, System.EventArgs e)
        {
            // Message.InitMessage runs once, before any send task is created in the loop.
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.InitMessage();
            AttendanceRecord ar = new AttendanceRecord();

            Guid OperatorID = WebUtils.CurrentUser.ID;
            string Title = string.Empty;
            string Content = string.Empty;
            // Request.Params searches the query string, form, cookies and server variables for a
            // comma-separated list of record GUIDs.
            string strAj = Request.Params["RecorderIds"];

            if (strAj != null && strAj.Length > 0)
            {
                string result;
                try
                {
                    // new Guid throws on a malformed entry; the catch then reports failure for the
                    // whole batch, though messages for the earlier entries were already sent.
                    string[] strs = strAj.Split(',');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        Guid annaulRecordID = new Guid(strs[i]);

                        // The returned row must contain BeginDate, EndDate and EM_ID, which build
                        // the text and find the receiver.
                        DataRow dr = ar.FindRecord(annaulRecordID);

                        Title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您(", "009019033098") +
                            DateTime.Parse(dr["BeginDate"].ToString()).ToShortDateString()
                            + Kingdee.ERP.HRMS.Common.HRResource.GetResource("到", "009019032858")
                            + DateTime.Parse(dr["EndDate"].ToString()).ToShortDateString()
                            + Kingdee.ERP.HRMS.Common.HRResource.GetResource(")的考勤统计结果已在HR系统生成，请登录核对。", "009019033099");
                        Content = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("请到HR系统〔我的工作台〕－〔我的档案〕－〔考勤汇报〕－〔考勤统计〕中查看您〔{0}到{1}〕的考勤统计结果，" +
                            "如有异议请及时提出。", "009019053773"),
                            DateTime.Parse(dr["BeginDate"].ToString()).ToShortDateString(), DateTime.Parse(dr["EndDate"].ToString()).ToShortDateString());
                        Employee emp = new Employee(new Guid(dr["EM_ID"].ToString()));
                        Guid receiverID = emp.userID;
                        SynSendToEmailTask task = new SynSendToEmailTask(OperatorID, receiverID, Title, Content);
                        task.SendEmail();
                    }
                    // Success is reported only when every ID was processed without an exception.
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("邮件发送成功！", "009019033102");
                }
                catch
                {
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("邮件发送失败！", "009019033103");
                }
                // pageReturnValue is set to true and the window closes whether the send succeeded
                // or failed.
                ltscript.Text = "pageReturnValue=true;alert('" + result + "');window.close();";
            }
            else
            {
                // With no IDs posted, only an alert is shown and the window stays open.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 请选择员工！ ", "009019033104") + "')";
            }


        }


        /// <summary>
        /// 加权限控制
        /// </summary>
        /// <returns></returns>
        private string MakeRangeCode()
        {
            // The same permission GUID is used in MutliModifyAttendanceRecord.
            string QID = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
            string[] rangeCode = WebUtils.GetPermissionCode(new Guid(QID));
            string strWhere = "";
            // Codes "01" and "0203" give " AND ( ( D.Code Like '01%')  OR  ( D.Code Like '0203%')
            // )", so the query that receives this fragment must have an alias D with a Code
            // column.
            for (int r = 0; r < rangeCode.Length; r++)
            {
                if (r == 0)
                {
                    strWhere = " AND (";
                }
                else
                {
                    strWhere += " OR ";
                }

                strWhere += " ( D.Code Like '" + rangeCode[r] + "%') ";
            }
            if (strWhere != "")
            {
                strWhere += ")";
            }
            else
            {
                // With no permission codes the filter matches nothing instead of everything.
                strWhere = " AND (1=2)";
            }
            return strWhere;
        }



        protected DataTable GetDataSource()
        {
            AttendanceRecord ar = new AttendanceRecord();
            string strCon = MakeRangeCode();

            DataTable dt = ar.GetNotAuditingRecordFormMail(strCon);

            return dt;
        }


        /// <summary>
        /// Returns "" for a non-blank string, and "disabled" for null, DBNull, any other type, or
        /// whitespace.
        /// </summary>
        protected string HasEmail(object obj)
        {
            if (obj is string)
            {
                string email = (string)obj;
                if (email != null && email.Trim().Length > 0)
                {
                    return string.Empty;
                }
            }
            return "disabled";
        }

        /// <summary>
        /// Loads records through GetNotAuditingRecord with the same range filter and collects the
        /// IDs of those whose CheckBox in myTable, found by the record's ID, is checked; every
        /// record needs such a control.
        /// </summary>
        private ArrayList GetReceiverID()
        {
            ArrayList receiverIDList = new ArrayList();
            AttendanceRecord ar = new AttendanceRecord();
            string strCon = MakeRangeCode();
            //得到选择发送邮件的考勤汇报员工标识
            DataTable dt = ar
                .GetNotAuditingRecord(strCon);
            CheckBox myCheckBox;
            foreach (DataRow row in dt.Rows)
            {
                myCheckBox = (CheckBox)this.myTable.FindControl(row["ID"].ToString());
                if (myCheckBox.Checked)
                {
                    receiverIDList.Add(myCheckBox.ID);
                }
            }
            return receiverIDList;
        }
    }
}
