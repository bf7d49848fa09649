/*
 * Runs the dialog that issues appraisal objectives: on OK it notifies the people returned for the
 * current employee's solution and position, then closes. imgBtnSure_Click reads the period from
 * the request, loads it and asks Solution.GetObjectiveSenderID for the recipients. It sends each
 * recipient an in-system message and, when e-mail notices are turned on, an e-mail as well. The
 * outcome is written as script text into ltscript, which sets m_dictReturn to false or true and
 * closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		ObjectiveSubmit 的摘要说明。
	/// </summary>
	public class ObjectiveSubmit : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ObjectiveSubmit));
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039756");
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009036039757");
	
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
            this.imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 下达目标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // PeriodID must be a Guid string. A missing or empty value ends with m_dictReturn
            // false, while a malformed value makes new Guid throw.
            string id = Request["PeriodID"];
            if (id == null || id.Length == 0)
            {
                ltscript.Text = string.Format("m_dictReturn = false;alert('{0}');window.close();", 
                                           Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有指定考核周期。", "009036050527"));
                return;
            }
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period period = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetPeriod(new Guid(id));

            //发明细消息
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetObjectiveSenderID(Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID, period.Solution.Id, Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.PrimaryPosition.ID);
            //未下达目标的人员
            if (dt.Rows.Count > 0)
            {
                // The title fills {0} to {3} with the employee's organization unit full name, the
                // employee's name, the solution name and the period name.
                string title = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("“{0} {1}”在“{2}”[{3}]的绩效目标已经建立，请查看或者下达被考核人的绩效目标", "009036052257"),
                    Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.OrganizationalUnit.FullName,
                    Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.Name,
                    period.Solution.Name,
                    period.Name);

                string context = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请进入CEO平台（经理人平台、我的工作台）-绩效管理-个人目标-我的目标中，查看或者下达被考核人的绩效目标", "009036050526");

                foreach (DataRow drSendID in dt.Rows)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.OnlySendMessageForSingle(
                        new Guid(drSendID["UserID"].ToString()), Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.userID, title, context);
                }

                if (Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSendEmail)   //是否发邮件
                {
                    // For e-mail, the body is wrapped in a link to login.aspx under the configured
                    // machine name; the in-system messages sent above keep the plain text.
                    context = "<a href='" + Kingdee.ERP.HRMS.Common.HRMSRuntime.DbSetting.MachineName + "/login.aspx' >" + context + "</a>";
                    foreach (DataRow drSendID in dt.Rows)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask syn = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask(
                            Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.userID, new Guid(drSendID["UserID"].ToString()), title, context);
                        syn.SendEmail(); //发 Email
                    }
                }
            }

            // This line is also reached when no recipients are found, so an empty list still
            // counts as success.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
      
    }
}
