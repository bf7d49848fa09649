/*
 * Builds an advanced filter dialog for attendance: an audit-status choice, a date range, an
 * organization unit and a business period. Every request relabels the controls. On the first
 * request it checks for a session connection and runs a license check. It then stores a permission
 * id and its range code in view state and fills the period list. When a SchemaId is given, it
 * restores saved filter values from a '~'-separated string in one of two layouts.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common.ValueObject;

namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// Attendance_advance 的摘要说明。
    /// </summary>
    public class Attendance_advance : Kingdee.HR.Base.KDBasePage
    {
        #region 公共变量
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.RadioButtonList rd_AuditStatus;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdradio;
        protected System.Web.UI.WebControls.DropDownList ddl_periodList;

        /// <summary>
        /// Holds the range code derived from PermissionString on the first request. It reads as
        /// empty until then and is kept in view state.
        /// </summary>
        protected string RangesCode
        {
            get
            {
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
        /// Holds the permission id as text, or "" when none has been stored.
        /// </summary>
        protected string PermissionString
        {
            set { this.ViewState["PermissionString"] = value; }
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    return ViewState["PermissionString"].ToString();
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(Attendance_advance));
            // Changing the period calls the client-side onClientListChanged function.
            this.ddl_periodList.Attributes.Add("onchange", "onClientListChanged();");
            this.txtUnitName.Text = HRResource.GetResource("默认查看范围", "009019031287");
            // The radio list must already have at least three items. Their order (audited,
            // unaudited, all) is what the schema mapping below relies on.
            this.rd_AuditStatus.Items[0].Text = HRResource.GetResource("已审核", "009019032977");
            this.rd_AuditStatus.Items[1].Text = HRResource.GetResource("未审核", "009019032978");
            this.rd_AuditStatus.Items[2].Text = HRResource.GetResource("全部", "009019028109");

            if (!IsPostBack)
            {
                #region 代码整理区域
                string strScript;
                // Without a connection string in the session, an alert is written and the response
                // ends. Response.End throws ThreadAbortException, so the code below does not run.
                if (Session.Contents["ConnectionString"] == null)
                {
                    strScript = "<script>alert('" + HRResource.GetResource(" 数据库连接已断开，请重新连接！", "009019032980") + "');</script>";
                    Response.Write(strScript);
                    Response.End();
                    return;
                }
                try
                {
                    // Any exception from this check goes to RedirectErrorPage, and the rest of the
                    // setup is skipped.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception e1)
                {
                    RedirectErrorPage(this, e1); return;
                }

                // A fixed permission id. RangesCode is derived from it, and both are kept in view
                // state for later requests.
                PermissionString = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";	//职员休假管理权
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(PermissionString));

                System.String attBizPTypeName;
                // Each earlier period becomes one list item. Its text is the period type name
                // followed by "[from-to]" as short dates, and its value is the period ID.
                foreach (Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriod attBizPRow in Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriod.GetPreviousPeriods())
                {
                    Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriodType attBizPType = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriodType(attBizPRow.BizPeriodTypeID);
                    attBizPTypeName = "[" + attBizPRow.FromDate.ToShortDateString() + "-" + attBizPRow.ToDate.ToShortDateString() + "]";
                    ddl_periodList.Items.Add(new ListItem(attBizPType.Name + attBizPTypeName, attBizPRow.ID.ToString()));
                }

                // When SchemaId is present and not empty, it must parse as a Guid.
                if ( Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema schema = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(Request["SchemaId"]));
                    string filterSchemaValue = schema.HighLevels;
                    // For example, "1~d1,d2~Unit,uid" splits into three parts and is read by the
                    // first branch.
                    string[] FilterValueString = filterSchemaValue.Split('~');
                    // With three or fewer parts, the layout is status, then a "from,to" date pair,
                    // then "name,id" for the unit. With more parts, index 3 is the period ID and
                    // index 4 is the unit.
                    if( FilterValueString.Length <= 3 )
                    {
                        if (FilterValueString[0] != string.Empty)
                        {

                            // "1" selects audited (index 0), "0" unaudited (1) and "-1" all (2).
                            // Any other text leaves the current selection.
                            if (FilterValueString[0] == "1")
                                rd_AuditStatus.SelectedIndex = 0;
                            else if (FilterValueString[0] == "0")
                                rd_AuditStatus.SelectedIndex = 1;
                            else if (FilterValueString[0] == "-1")
                                rd_AuditStatus.SelectedIndex = 2;
                        }
                        if (FilterValueString[1] != string.Empty)
                        {
                            // The two dates go into the hidden fields hdDate and hdDate1, split on
                            // the comma.
                            string[] sArray = FilterValueString[1].Split(',');
                            hdDate.Value = sArray[0];
                            hdDate1.Value = sArray[1];
                        }
                        if (FilterValueString[2] != "")
                        {
                            // In this layout the unit name and id are separated by a comma.
                            string[] Work_empSArray = FilterValueString[2].Split(',');
                            this.txtUnitName.Text = Work_empSArray[0];
                            hdunitid.Value = Work_empSArray[1];
                        }
                    }
                    else
                    {
                        if (FilterValueString[0] != string.Empty)
                        {

                            if (FilterValueString[0] == "1")
                                rd_AuditStatus.SelectedIndex = 0;
                            else if (FilterValueString[0] == "0")
                                rd_AuditStatus.SelectedIndex = 1;
                            else if (FilterValueString[0] == "-1")
                                rd_AuditStatus.SelectedIndex = 2;
                        }
                        // The current choice is cleared, then the item whose value equals the
                        // saved period ID is selected. If none matches, no item is marked and the
                        // list shows its first item.
                        if (FilterValueString[3] != string.Empty)
                        {
                            // 设置默认选项
                            if( ddl_periodList.SelectedItem != null )
                                ddl_periodList.SelectedItem.Selected = false;

                            foreach(ListItem li in ddl_periodList.Items )
                            {
                                if( li.Value == FilterValueString[3] )
                                {
                                    li.Selected = true;
                                    break;
                                }

                            }

                        }
                        // In this layout the unit name and id are separated by '!' instead of a
                        // comma.
                        if (FilterValueString.Length > 4 && FilterValueString[4] != "")
                        {
                            string[] Work_empSArray = FilterValueString[4].Split('!');
                            this.txtUnitName.Text = Work_empSArray[0];
                            hdunitid.Value = Work_empSArray[1];
                        }
                    }
                }
                #endregion
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent hooks Page_Load before base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <remarks>
        /// 设计器支持所需的方法。
        /// </remarks>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
