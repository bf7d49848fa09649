/*
 * Shows the applicants chosen for an interview and then confirms or refuses them. The applicant
 * IDs come from the ItemsID request parameter. Page_Load lists the applicant names and gives the
 * start and close date fields default values. Confirming saves each InterView with the posted
 * dates and notifies the principal of its unit through SendRelations. Refusing only updates each
 * status. Both handlers end in WindowClose, which writes a script that closes the window and sets
 * m_dictReturn to report success or failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;


namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// InterViewList 的摘要说明。
    /// </summary>
    public class InterViewConfirm : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgNoView;
        protected KDErpButton imgCancel;
        protected TextBox txtSelectedApp;
        protected KDErpButton btnInterview;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdinterviewCloseDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterviewStartDate;
        protected LinkButton lbNoView;
        protected Literal ltScript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(InterViewConfirm), true);

            if (!IsPostBack)
            {
                // ItemsID is a comma-separated list of GUIDs. Empty segments, such as one left by
                // a trailing comma, are skipped. A malformed segment makes new Guid throw. Names
                // are appended to the textbox, each followed by a carriage return.
                string li_itemIDs = Request.Params["ItemsID"];
                string[] li_itemArray = li_itemIDs.Split(',');
                foreach (string li_itemID in li_itemArray)
                {
                    if (li_itemID != "")
                    {
                        InterView li_interview = new InterView(new Guid(li_itemID));
                        if (li_interview != null)
                        {
                            txtSelectedApp.Text += li_interview.ApplicantName + "\r";
                        }
                    }
                }

                // Defaults are set only on the first load, and only when the hidden field is
                // empty, so dates the client posts back are kept. A page opened on day D offers
                // D+1 to D+8 as current-culture short date strings, which btnInterview_Click reads
                // back with DateTime.Parse.
                if (hdInterviewStartDate.Value == "" || hdInterviewStartDate.Value == string.Empty)
                {
                    hdInterviewStartDate.Value = DateTime.Today.AddDays(1).ToShortDateString();
                }

                if (hdinterviewCloseDate.Value == "" || hdinterviewCloseDate.Value == string.Empty)
                {
                    hdinterviewCloseDate.Value = DateTime.Today.AddDays(8).ToShortDateString();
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
            this.btnInterview.Click += new System.EventHandler(this.btnInterview_Click);
            this.lbNoView.Click += new System.EventHandler(this.lbNoView_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgNoView.Text = HRResource.GetResource("不面试", "009039046991");
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            btnInterview.Text = HRResource.GetResource("面试确定", "009039046990");

        }

        #endregion

        /// <summary>
        /// Marks every listed interview as ArrangementInterview and saves the dates from the two
        /// hidden fields. Each interview is saved before its notification is attempted.
        /// SendRelations returns an empty string on success, so errorMsg collects only notification
        /// failures, concatenated across items.
        /// </summary>
        private void btnInterview_Click(object sender, System.EventArgs e)
        {
            string errorMsg = "";
            string li_itemIDs = Request.Params["ItemsID"];
            string[] li_itemArray = li_itemIDs.Split(',');
            try
            {
                foreach (string li_itemID in li_itemArray)
                {
                    if (li_itemID != "")
                    {
                        //状态改为面试确定
                        InterView li_interview = new InterView(new Guid(li_itemID));
                        if (li_interview != null)
                        {
                            li_interview.Status = Kingdee.ERP.HRMS.SystemFrameworks.ApplyStatus.ArrangementInterview;
                            // Parsing happens for each item, so an unparsable date throws on the
                            // first item, before anything is saved.
                            li_interview.StartDate = DateTime.Parse(hdInterviewStartDate.Value);
                            li_interview.CloseDate = DateTime.Parse(hdinterviewCloseDate.Value);
                            li_interview.Save();
                            errorMsg += SendRelations(li_interview);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception replaces any collected notification messages and stops the loop.
                // Interviews saved before it stay saved.
                errorMsg = ex.Message;
            }
            this.WindowClose(errorMsg);
        }

        /// <summary>
        /// Sets every listed item to Refused by passing its ID string straight to
        /// InterView.UpdateStatus. No applicant is notified.
        /// </summary>
        private void lbNoView_Click(object sender, System.EventArgs e)
        {
            string errorMsg = "";
            string li_itemIDs = Request.Params["ItemsID"];
            string[] li_itemArray = li_itemIDs.Split(',');
            try
            {
                foreach (string li_itemID in li_itemArray)
                {
                    if (li_itemID != "")
                    {
                        InterView.UpdateStatus(li_itemID, Kingdee.ERP.HRMS.SystemFrameworks.ApplyStatus.Refused);
                    }
                }
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
            }
            this.WindowClose(errorMsg);
        }

        /// <summary>
        /// Chooses the closing script by message. An empty message, or one containing the "no
        /// principal" text, counts as success: m_dictReturn is true and the window closes silently.
        /// Any other text sets m_dictReturn to false and shows the text in an alert first.
        /// </summary>
        private void WindowClose(string msg)
        {
            if (msg != "" && msg.IndexOf(HRResource.GetResource("没有负责人，通知发送失败！", "009039046974")) == -1)
            {
                // Single quotes are replaced because the message is embedded inside the
                // single-quoted alert argument.
                msg = msg.Replace("'", "&apos;");
                ltScript.Text = "m_dictReturn = false;alert('" + msg + "');window.close();";
            }
            else
            {
                ltScript.Text = "m_dictReturn = true;window.close();";
            }
        }
                
        /// <summary>
        /// Sends the interview invitation to the principal of the interview's unit, with the
        /// current user as sender. The title and HTML body are built from localized resources and
        /// the applicant and position names. Returns an empty string when the message is sent.
        /// Returns the unit name plus the "no principal" text when the unit has no principal or the
        /// principal has no User. Returns the exception message if anything throws.
        /// </summary>
        private string SendRelations(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView view)
        {
            try
            {
                //下面是发给内部人员的
                Employee unit = new Department(view.UnitId).Principal;
                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                string dateFormat = Kingdee.ERP.HRMS.Common.HRResource.GetResource("yyyy年MM月dd日", "009039044633");
                string tmpTitle;
                tmpTitle = HRResource.GetResource("请参加 ", "009039046981") + view.ApplicantName + HRResource.GetResource(" 的面试！", "009039046982");
                string tmpContent;
                tmpContent = "<br><br>" + HRResource.GetResource("应聘职位：", "009039046413") + view.PositionName + "<br>";
                tmpContent = tmpContent + HRResource.GetResource("应聘人：", "009039046983") + view.ApplicantName + "<br>";
                tmpContent = tmpContent + HRResource.GetResource("请准时参加！谢谢！", "009039046986") + "<br><br>";
                // A principal counts only when it is non-null and its ID is not Guid.Empty.
                if (unit != null && unit.ID != Guid.Empty)
                {
                    User toUser = unit.User;
                    string finalContent = tmpContent;
                    if (toUser != null)
                    {
                        
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessageForSingle(toUser.ID, currentUser.ID, tmpTitle, finalContent);
                    }
                    else
                        return view.UnitName + HRResource.GetResource("没有负责人，通知发送失败！", "009039046974");
                }
                else
                    return view.UnitName + HRResource.GetResource("没有负责人，通知发送失败！", "009039046974");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }
    }
}
