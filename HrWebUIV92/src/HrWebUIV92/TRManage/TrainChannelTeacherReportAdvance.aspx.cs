/*
 * Advanced filter page for a channel or teacher report. On the first load it runs CheckDog, stores
 * the permission range code, and restores a saved choice when a SchemaId is given. The choice is
 * read from the schema's HighLevels text into the text boxes and hidden fields. Later postbacks
 * run nothing in this code.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.TRManage
{
    public class TrainChannelTeacherReportAdvance : KDBasePage
    {
        protected TextBox txtTrainChannel;
        protected TextBox txtTrainTeacher;

        protected HtmlInputHidden hdradio; //传送单选按钮值
        protected HtmlInputHidden hdChannelIds;//传送培训渠道值
        protected HtmlInputHidden hdTeacherIds;//传送培训讲师值

        /// <summary>
        /// Holds an empty string until the first load stores the permission code.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                return ViewState["RangesCode"] == null ? String.Empty : ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainChannelTeacherReportAdvance));
            if (!IsPostBack)
            {
                try
                {
                    // If CheckDog throws, the user goes to the error page and no schema is
                    // restored.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("cx");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid[] { Guid.Parse("87caf59a-4cf7-4408-8bc4-18c593cb077a") });

                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevels = schema.HighLevels;
                    // HighLevels holds mode~channelPart~teacherPart, and each part holds
                    // names;ids. For example "channel~X;1~" puts X in txtTrainChannel, 1 in
                    // hdChannelIds and channel in hdradio.
                    string[] highLevelParts = highLevels.Split('~');
                    if (highLevelParts[0] == "channel")
                    {
                        // An empty channel part still selects channel mode but leaves the fields
                        // blank.
                        if (highLevelParts[1] != "")
                        {
                            string[] nameAndIds = highLevelParts[1].Split(';');
                            txtTrainChannel.Text = nameAndIds[0];
                            hdChannelIds.Value = nameAndIds[1];
                        }
                        hdradio.Value = "channel";
                        // Channel mode returns early, so the teacher part is never read.
                        return;
                    }
                    if (highLevelParts[0] == "teacher")
                    {
                        // Only teacher mode reads the third part, so that mode needs two '~' in
                        // the text. A mode that is neither value leaves hdradio unchanged.
                        if (highLevelParts[2] != "")
                        {
                            string[] nameAndIds = highLevelParts[2].Split(';');
                            txtTrainTeacher.Text = nameAndIds[0];
                            hdTeacherIds.Value = nameAndIds[1];
                        }
                        hdradio.Value = "teacher";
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
    }
}
