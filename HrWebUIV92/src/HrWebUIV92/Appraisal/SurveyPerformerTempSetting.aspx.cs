/*
 * Works out the appraisal permission range code for the survey performer template page from the
 * ExamType query value. When ExamType is 1 one permission id is used; when it is absent, empty or
 * any other number a second one is used. RangesCode is recomputed on every request and is not kept
 * in ViewState.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SurveyPerformerTempSetting 的摘要说明。
	/// </summary>
	public class SurveyPerformerTempSetting : KDBasePage
	{
		/// <summary>
		/// This public field is refilled on each load from WebUtils.GetPermissionCode and is not
		/// persisted between requests.
		/// </summary>
		protected string RangesCode;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SurveyPerformerTempSetting));

            // 如果是部门考核，权限单设
            if (Request.QueryString["ExamType"] != null && Request.QueryString["ExamType"] != "")
            {
                // A missing or empty ExamType leaves intExamType at its default of 0, which falls
                // into the default branch below.
                intExamType = Convert.ToInt32(Request.QueryString["ExamType"]);
            }

            Guid[] allPermissions = new Guid[1];
            switch (intExamType)
            {
                case 1:
                    allPermissions[0] = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");
                    RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(allPermissions);
                    break;
                default:
                    allPermissions[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");
                    RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(allPermissions);
                    break;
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

        /// <summary>
        /// This public field defaults to 0 until Page_Load parses the ExamType query value.
        /// </summary>
        public int intExamType;
	}
}
