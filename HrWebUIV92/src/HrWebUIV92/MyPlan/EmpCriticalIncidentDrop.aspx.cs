/*
 * Confirmation dialog for deleting the critical incident whose ID arrives in the selectedID query
 * value. The first load shows the incident's content in Msg. Clicking OK runs DoDelete through
 * RunInTransaction and reports the outcome to the opener by setting m_dictReturn in script before
 * closing the window. The result is false if an exception escapes the run and true otherwise.
 * DoDelete loads the incident again from the query value and deletes it only when the owner
 * comparison or the IsUseCriticalIncidentCheck parameter allows it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// EmpCriticalIncidentDrop 的摘要说明。
    /// </summary>
    public class EmpCriticalIncidentDrop : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Literal Msg;
        protected System.Web.UI.WebControls.Literal	ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHightLevel;

        /// <summary>
        /// Read from the query string on every load. DoDelete reads the query value again itself
        /// instead of using this field.
        /// </summary>
        string selectedID;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpCriticalIncidentDrop));
            btnOk.Text = HRResource.GetResource("确定", "009036039756");
            btnHightLevel.Text = HRResource.GetResource("高级>>", "009036039757");
            selectedID = Request["selectedID"];

            // 在此处放置用户代码以初始化页面
            if (!IsPostBack && selectedID!="")
            {
                //绑定数据
                CriticalIncident Critical = new CriticalIncident(new Guid(selectedID));

                // HtmlEncode makes the incident text display as text in the literal instead of
                // being read as markup.
                Msg.Text = HttpUtility.HtmlEncode(Critical.Content);
            }
        }

        /// <summary>
        /// Reports true whenever Run returns without throwing, including when DoDelete chose not to
        /// delete.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction runTransAction = new RunInTransaction();
                RunInTransactionDelegate runTransaction = new RunInTransactionDelegate(DoDelete);
                // Any exception that escapes Run, such as one from a non-GUID selectedID inside
                // DoDelete, is caught below and reported as false.
                runTransAction.Run(runTransaction);
                ltscript.Text = "m_dictReturn = true;window.close();";
            }
            catch
            {
                ltscript.Text = "m_dictReturn = false;window.close();";
            }
        }

        /// <summary>
        /// Reads the IsUseCriticalIncidentCheck parameter of HRMS. It returns true only when the
        /// first row's FValue is exactly "1", and false for a null or empty table.
        /// </summary>
        private bool IsUse()
        {
            bool IsUse = false;
            DataTable dtTemp = BaseInfo.GetSystemParamValue("HRMS", "IsUseCriticalIncidentCheck");
            if (dtTemp != null && dtTemp.Rows.Count > 0 && dtTemp.Rows[0]["FValue"].ToString() == "1")
                IsUse = true;
            return IsUse;
        }

        private void DoDelete()
        {
            string selectedID = Request["selectedID"];
            if (selectedID != "")
            {
                
                CriticalIncident Critical = new CriticalIncident(new Guid(selectedID));
                Msg.Text = HttpUtility.HtmlEncode(Critical.Content);
                if (Critical != null)
                {

                    // Deletes when the incident's employee differs from the employee who owns the
                    // current user, or when the parameter is on. An incident owned by the current
                    // user is kept while the parameter is off.
                    if (Critical.Employee.ID != Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner.ID || IsUse())
                    {
                        Critical.Delete();
                    }
                }


            }
        }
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
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

        }
        #endregion
    }
}
