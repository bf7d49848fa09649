/*
 * Frames the salary application bill list. On every request, postbacks included, Page_Load copies
 * the rankcode, serviceType and working request parameters into view state. It then builds the
 * list page address in _billListUrl from them and sets the banner title by service type. The
 * view-state properties return an empty string when nothing is stored, so a missing parameter
 * becomes an empty value.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.SystemFrameworks.Web;
using Kingdee.ERP.HRMS.Common.Services;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.HrModel;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.HR_SLBF;
using System.Web.UI;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 单据框架列表，注意获取该页面时需要传递的参数：
    /// &serviceType=1,2
    /// </summary>
    public class WfSLBillListFrameset : KDBasePage
    {
        protected framebase MyBanner1;

        /// <summary>
        /// 保存"进行中的单据"还是"已完成的单据"
        /// </summary>
        protected string Working
        {
            // Holds whether the list shows bills in progress or finished, as passed in the working
            // parameter; the page does not check its value.
            get
            {
                if (ViewState["working"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["working"].ToString();
                }
            }
            set { ViewState["working"] = value; }
        }
        /// <summary>
        /// 保存是哪个服务
        /// </summary>
        protected string ServiceType
        {
            get
            {
                if (ViewState["serviceType"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["serviceType"].ToString();
                }
            }
            set { ViewState["serviceType"] = value; }
        }
        /// <summary>
        /// 保存权限码
        /// </summary>
        protected string PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["PermissionString"].ToString();
                }
            }
            set { ViewState["PermissionString"] = value; }
        }
        /// <summary>
        /// 判断是哪类单据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(WfSLBillListFrameset));
            // Request.Params also searches form, cookie and server variables and returns null for
            // a missing name; the property then reads back as empty.
            PermissionString = Request.Params["rankcode"];
            ServiceType = Request.Params["serviceType"];
            Working = Request.Params["working"];
            // Values are appended as received and status is always 1. For example, serviceType 2,
            // working 1 and rankcode R give
            // "WfSLBillList.aspx?serviceType=2&working=1&status=1&rankcode=R".
            _billListUrl = "WfSLBillList.aspx?serviceType=" + ServiceType + "&working=" + Working + "&status=1" + "&rankcode=" + PermissionString;
            // Only "1" and "2" set a title; any other service type leaves the banner text
            // unchanged.
            if (ServiceType == "1")
            {
                this.MyBanner1.text = HRResource.GetResource("定薪申请", "009024037839");
            }
            if (ServiceType == "2")
            {
                this.MyBanner1.text = HRResource.GetResource("调薪申请", "009024037840");
            }
        }

        /// <summary>
        /// 单据列表页面的地址
        /// </summary>
        protected string _billListUrl = "";
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Page_Load is attached in InitializeComponent before base.OnInit runs.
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
