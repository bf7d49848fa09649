/*
 * Builds a confirmation dialog for cancelling a set of evaluation tasks, and cancels them when the
 * dialog's delete button is pressed. The task IDs arrive in the selectedIds request value,
 * separated by '~'. Page_Load reads them on the first load and DeleteData reads them again on the
 * postback. On the first load the IDs become a SQL IN list, and the query fetches the applicant
 * name, actor name and happen date of each task for the dialog text. On delete, each ID is parsed
 * as a Guid, and its messages and then the activity itself are dropped, one ID at a time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using HrWebUIV92.UserControls;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.RCManage
{
    public class TRMPhaseActivityDrop : Kingdee.HR.Base.KDBasePage
    {
        protected HrWebUIV92.UserControls.DeleteDialogBox deleteDialogBox1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TRMPhaseActivityDrop), true);
            if (!IsPostBack)
            {
                this.deleteDialogBox1.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您是否确认要取消下列评价任务？","009039047667");
                string selectedids = Request["selectedIds"];
                string[] ids_arr = selectedids.Split('~');
                string strSql = string.Empty;
                string id_String = string.Empty;
                for (int i = 0; i < ids_arr.Length; i++)
                {
                    if (id_String == string.Empty)
                    {
                        // Each ID is wrapped in quotes with any embedded quote doubled so it stays
                        // one SQL literal, e.g. "a~O'b" gives 'a','O''b'.
                        id_String = "'" + ids_arr[i].Replace("'", "''") + "'";
                    }
                    else
                    {
                        id_String = id_String + ",'" + ids_arr[i].Replace("'", "''") + "'";
                    }
                }
                // The activity reaches the applicant's name only through its position phase, whose
                // ApplicantID joins to the base info table.
                strSql = @"Select C.ApplicantName,A.ActorName ,A.HappenDate
							From REC_TRM_PhaseActivity A 
							INNER JOIN REC_TRM_PositionPhase B ON A.PositionPhaseID = B.ID
							INNER JOIN REC_BaseInfo C ON B.ApplicantID = C.ApplicantID
							Where ";
                if (id_String != string.Empty)
                {
                    strSql = strSql + " A.ID IN (" + id_String + ")";
                }
                else
                {
                    // The 1=2 branch keeps the WHERE clause complete, so the statement still runs
                    // and simply returns no rows.
                    strSql += " 1=2 ";
                }

                DataTable dt;
                DbUtils.RunSelectCommand(strSql, out dt);

                string strDisplay = "";
                string strData = "";
                string strTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("{0}对{1}的评价任务","009039053988");

                // Builds one comma-separated line: each row fills the resource title with actor as
                // {0} and applicant as {1}, then appends the happen date in parentheses when it is
                // not blank. For example, rows X/Y with a date and P/Q without one give
                // "title(X,Y)(date),title(P,Q)". The row values are HTML-encoded but the title
                // text is not.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (i != 0)
                        strDisplay += ",";
                    strData = dt.Rows[i]["HappenDate"].ToString();
                    if (strData.Trim() != "")
                    {
                        strData = "(" + strData + ")";
                    }
                    strDisplay += string.Format(strTitle, HttpUtility.HtmlEncode(dt.Rows[i]["ActorName"].ToString()), HttpUtility.HtmlEncode(dt.Rows[i]["ApplicantName"].ToString())) + HttpUtility.HtmlEncode(strData);
                }
                this.deleteDialogBox1.ltDeleteItemInfo.Text = strDisplay;
            }

        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the dialog's DeleteButtonClick and the
        /// Load handler are attached before the page's own initialization proceeds.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.deleteDialogBox1.DeleteButtonClick += new System.EventHandler(this.DeleteData);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Handles the dialog's delete button by cancelling every selected task and then either
        /// closing the dialog or showing an error page.
        /// </summary>
        private void DeleteData(object sender, System.EventArgs e)
        {
            string selected_ids = Request["selectedIds"];
            string[] ids_arr = selected_ids.Split('~');
            bool hasException = false;
            String errorInfo = "";
            // For each ID the messages are dropped before the activity. The first exception stops
            // the loop: IDs already handled stay dropped, later ones are not touched, and
            // errorInfo keeps that exception's message.
            for (int i = 0; i < ids_arr.Length; i++)
            {
                Guid paraid = new Guid(ids_arr[i]);
                try
                {
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.MessageDrop(paraid);
                    PhaseActivity.Drop(paraid);
                }
                catch (Exception ex)
                {
                    hasException = true;
                    errorInfo = ex.Message;
                    break;
                }
            }
            // Only when every ID succeeded does the dialog window close; otherwise the error page
            // gets the resource title and the caught message.
            if (!hasException)
            {
                this.deleteDialogBox1.WindowClose();
            }
            else
            {
                this.deleteDialogBox1.RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消评价任务失败！","009039047669"), errorInfo);
            }

        }
    }
}
