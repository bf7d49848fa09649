/*
 * Shows the page frame for one attendance approval flow. On every load it copies the rankcode,
 * serviceType, ProcessID and PositionID request parameters into view state. It then builds the
 * bill-list URL and picks a localized banner title from the service type. If the current user has
 * no existing subject for that process, it redirects away: to a new-entry form, or to the employee
 * assistant when the request carries Back=Yes.
 */
namespace HSWebUI.ATSFlows
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class WfATSSubjectFrame : KDBasePage
    {
        protected framebase MyBanner1;
        /// <summary>
        /// Bill-list URL for the current flow, rebuilt on every load; it carries no PositionID,
        /// unlike the new-entry redirect.
        /// </summary>
        protected string _billListUrl;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(WfATSSubjectFrame));
            this.PermissionString = base.Request.Params["rankcode"];
            this.ServiceType = base.Request.Params["serviceType"];
            this.ProcessID = base.Request.Params["ProcessID"];
            this.PositionID = base.Request.Params["PositionID"];
            this._billListUrl = "WfATSSubjectList.aspx?serviceType=" + this.ServiceType + "&rankcode=" + this.PermissionString + "&ProcessID=" + this.ProcessID;
            // Only the values "1" to "4" set a title; any other service type, including an empty
            // one, leaves the banner text as it is.
            switch (this.ServiceType)
            {
                case "1":
                    this.MyBanner1.text = HRResource.GetResource("考勤职员假期申请审批", "009019033447");
                    break;

                case "2":
                    this.MyBanner1.text = HRResource.GetResource("考勤职员出差申请审批", "009019033448");
                    break;

                case "3":
                    this.MyBanner1.text = HRResource.GetResource("考勤职员加班申请审批", "009019033453");
                    break;

                case "4":
                    this.MyBanner1.text = HRResource.GetResource("考勤职员补签卡申请审批", "009019056341");
                    break;
            }
            ATSSubjectInfo info = new ATSSubjectInfo();
            // Both Guid constructions throw FormatException if the value is empty or malformed,
            // and ProcessID is empty whenever the request has no ProcessID parameter.
            if (!info.IsExistSubject(this.ServiceType, new Guid(base.UserID), new Guid(this.ProcessID)))
            {
                string targetUrl = string.Empty;
                // Anything other than an exact "Yes", including a missing Back parameter, goes to
                // the new-entry form.
                if (base.Request.QueryString["Back"] != "Yes")
                {
                    // Types 3 and 4 go to WfATSHoliday.aspx, and every other type goes to
                    // WfATSHolidayExt.aspx. For example, serviceType=2 gives
                    // WfATSHolidayExt.aspx?serviceType=2&rankcode=…&ProcessID=…&PositionID=…&Source=New.
                    targetUrl = (!(this.ServiceType == "3") && !(this.ServiceType == "4")) ? "WfATSHolidayExt.aspx" : "WfATSHoliday.aspx";
                    targetUrl = targetUrl + "?serviceType=" + this.ServiceType + "&rankcode=" + this.PermissionString + "&ProcessID=" + this.ProcessID + "&PositionID=" + this.PositionID + "&Source=New";
                }
                else
                {
                    targetUrl = "../MessageCenter/EmployeeAssistant.aspx";
                }
                // Response.Redirect with one argument ends the response, so nothing after it runs
                // for this request.
                base.Page.Response.Redirect(targetUrl);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Page_Load is hooked up here, before base.OnInit runs, so it is in place before the
            // Load event fires.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// This property and the three after it are backed by view state and return an empty string
        /// when the key was never set. Page_Load reassigns all four from the request on every load,
        /// postbacks included.
        /// </summary>
        protected string PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["PermissionString"].ToString();
            }
            set
            {
                this.ViewState["PermissionString"] = value;
            }
        }

        protected string PositionID
        {
            get
            {
                if (this.ViewState["positionID"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["positionID"].ToString();
            }
            set
            {
                this.ViewState["positionID"] = value;
            }
        }

        protected string ProcessID
        {
            get
            {
                if (this.ViewState["processID"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["processID"].ToString();
            }
            set
            {
                this.ViewState["processID"] = value;
            }
        }

        protected string ServiceType
        {
            get
            {
                if (this.ViewState["serviceType"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["serviceType"].ToString();
            }
            set
            {
                this.ViewState["serviceType"] = value;
            }
        }
    }
}
