/*
 * Prepares an employee search dialog whose search range is limited by a permission code. Each
 * request reads ExamType, and for "0" or "1" asks WebUtils.GetPermissionCode for the code tied to
 * one fixed function id. That code is kept in RangesCode in ViewState.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace SylaTro.Appraisal
{
    // {A243EF36-2914-4BBC-831A-A87D456E1208}
    public class SurveyGroupEmployeeSearch : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected string[] rangeCodes;

        #region 属性

        protected string RangesCode//范围控制code
        {
            get
            {
                // Empty string when no code has been stored, for example when ExamType is absent
                // or has any other value.
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }

        #endregion

        #region 页面事件

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(SurveyGroupEmployeeSearch));

            // Reset on every request, postbacks included, and refilled from the trimmed request
            // value when one is given.
            this.ViewState["ExamType"] = "";

            Guid[] fid = new Guid[1];

            if (Request["ExamType"] != null && Request["ExamType"] != "")
            {
                this.ViewState["ExamType"] = Request["ExamType"].Trim();
                // Only "0" and "1" are handled; any other value leaves RangesCode as previously
                // stored, which is empty on a first load.
                switch (this.ViewState["ExamType"].ToString())
                {
                    case "0"://执行
                        // Each case passes a one-element id array, so the resulting code covers
                        // exactly one function.
                        fid[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");//考核员工
                        RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(fid);
                        break;
                    case "1"://发布
                        fid[0] = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");//分发考核员工
                        RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(fid);
                        break;
                }
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码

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
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
