/*
 * On the first request, when an ItemsID query value is present, builds the address of the
 * InterViewStep1.aspx sub-page and stores it in _viewSetupSubPageUrl for the page markup to use.
 * The address carries ItemsID, interviewStatus and, if supplied, fromAction, each URL-encoded. The
 * hidden input fields are declared so that the markup's inputs with the same ids bind to them.
 * This code-behind only declares them; it neither reads nor writes their values.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace SylaTro.RCManage
{
	/// <summary>
	/// InterviewSetPage 的摘要说明。
	/// </summary>
    public partial class InterviewSetPage : KDBasePage
    {
        /// <summary>
        /// Ten numbered hidden inputs per group (person id, person, time, time value, place), bound
        /// from the markup by id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPersonId10;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTime10;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPlace10;
        /// <summary>
        /// Hidden inputs bound from the markup by id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewCloseDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewPerson10;

        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InterViewTimeValue10;
        /// <summary>
        /// Hidden input bound from the markup by id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden IsReturn;

        /// <summary>
        /// Protected so the markup can emit it. As a plain field it is assigned only on the first
        /// request, so it is null on postbacks and whenever ItemsID is absent.
        /// </summary>
        protected string _viewSetupSubPageUrl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(InterviewSetPage), true);

            if (!this.Page.IsPostBack)
            {
                // Only ItemsID is checked. When it is present, interviewStatus must also be
                // present, because its value is dereferenced without a check on the next line.
                if (Request["ItemsID"] != null)
                {
                    // UrlEncode keeps characters such as &, = or commas from breaking the query:
                    // an ItemsID of "a,b" becomes "a%2cb".
                    _viewSetupSubPageUrl = "InterViewStep1.aspx?ItemsID=" + HttpUtility.UrlEncode(Request["ItemsID"].ToString());
                    _viewSetupSubPageUrl += "&interviewStatus=" + HttpUtility.UrlEncode(Request["interviewStatus"].ToString());
                    // fromAction is appended only when it is supplied.
                    if (Request["fromAction"] != null)
                    {
                        _viewSetupSubPageUrl += "&fromAction=" + HttpUtility.UrlEncode(Request["fromAction"].ToString());
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event here, during Init.
        /// </summary>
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
	}
}
