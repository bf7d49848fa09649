/*
 * On the first request, checks that the session holds a connection string and that
 * SystemManager.LoginLib.CheckDog("rs") does not throw, then fills the period drop-down from
 * VocationPeriod.VocationPeriodList and computes RangesCode from PermissionString. When a SchemaId
 * is passed in, it loads that FilterSchema and uses its HighLevels text to restore the chosen
 * period and unit. Both string properties are kept in ViewState, so they survive postbacks without
 * being computed again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.LoginLib;

namespace HrWebUIV92.Attendance
{
    public class VocationManagement_Advance : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Read from ViewState so the value survives postbacks; returns an empty string, never
        /// null, before anything is assigned.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null) return string.Empty;
                return this.ViewState["RangesCode"].ToString();
            }
            set { this.ViewState["RangesCode"] = value; }
        }
        /// <summary>
        /// Same ViewState pattern as RangesCode; stays empty until Page_Load assigns it on the
        /// first request.
        /// </summary>
        protected string PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] != null)
                {
                    return this.ViewState["PermissionString"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["PermissionString"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(VocationManagement_Advance));
            // Runs on postbacks too, so the unit name box is reset to the default caption on every
            // load; on the first request a restored schema below may overwrite it.
            this.txtUnitName.Text = HRResource.GetResource("默认查看范围", "009019033169");
            if (!IsPostBack)
            {
                // With no connection string, an alert script is written and the response is ended,
                // so nothing after this runs.
                if (Session.Contents["ConnectionString"] == null)
                {
                    string strScript = string.Format("<script>alert('{0}');</script>",
                                        HRResource.GetResource("数据库连接已断开，请重新连接！", "009019031029"));
                    Response.Write(strScript);
                    Response.End();
                }
                else
                {
                    try
                    {
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception error)
                    {
                        // A CheckDog failure sends the user to the error page and stops loading
                        // the page.
                        RedirectErrorPage(this, error);
                        return; ;
                    }
                }

                PermissionString = "94F5ACA4-3496-4633-B606-37AAA7210BFC";
                DataTable dt = VocationPeriod.VocationPeriodList();
                //休假方案绑定
                this.drpPeriod.DataValueField = "ID";
                this.drpPeriod.DataTextField = "PeriodName";
                this.drpPeriod.DataSource = dt;
                this.drpPeriod.DataBind();
                // Must follow the assignment to PermissionString, because that string is parsed
                // here as a Guid.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(PermissionString));
                //传方案进来
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema objSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string HighLevels = objSchema.HighLevels;

                    // HighLevels must hold at least one '~': the part before it is a period ID and
                    // the part after it is "unitName!unitId". For example, "P1~Sales!U9" selects
                    // the period item "P1", shows "Sales" and stores "U9" in hdunitid.
                    string[] s = HighLevels.Split('~');
                    if (s[0] != string.Empty)
                    {
                        if (this.drpPeriod.SelectedItem != null)
                        {
                            // The current selection is cleared first because a DropDownList throws
                            // when more than one item is selected; if no item then matches, the
                            // list falls back to its first item.
                            this.drpPeriod.SelectedItem.Selected = false;
                        }
                        foreach (ListItem li in this.drpPeriod.Items)
                        {
                            if (li.Value == s[0])
                            {
                                li.Selected = true;
                                break;
                            }
                        }
                    }
                    if (s[1] != "")
                    {
                        // The unit part must contain a '!' that separates the displayed name from
                        // the ID kept in the hidden field.
                        string[] t = s[1].Split('!');
                        txtUnitName.Text = t[0];
                        hdunitid.Value = t[1];

                    }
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.DropDownList drpPeriod;
    }
}
