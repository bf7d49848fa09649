/*
 * Confirms and performs the removal of positions from a permission group. On the first request,
 * Page_Load resolves the comma-separated position IDs in the DeleteItemsID parameter to their
 * names and shows them in ltDeleteItemInfo. The confirm button then deletes those IDs from the
 * group named by GroupID and writes an event-log entry listing the names. Last, it emits script
 * that sets a true return flag and closes the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructureDataControl;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;


namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// drop.
    /// </summary>
    public class UserGroupMemberDrop : KDBasePage
    {
        #region attributes
        /// <summary>职位名称</summary>
        protected string PositionName
        {
            // Reads fall back to an empty string when nothing has been stored in view state.
            get
            {
                if (this.ViewState["positionName"] != null)
                {
                    return this.ViewState["positionName"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.ViewState["positionName"] = value;
            }
        }
        #endregion

        #region Class Construct
        public UserGroupMemberDrop()
		{
			// For a page, Page refers to the page itself, so Init calls Page_Init, which wires the
			// Load and click handlers and sets the button captions.
			Page.Init += new EventHandler( Page_Init );
		}
		#endregion
        #region ASP code
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

		#endregion
        protected System.Web.UI.WebControls.Literal ltscript;
		private void Page_Load( object sender, System.EventArgs e )
        {
            PrepareResources(typeof(UserGroupMemberDrop));
            if (!this.Page.IsPostBack)
            {
                // DeleteItemsID must be present, because a missing parameter makes the Split call
                // throw. Each element must be a valid GUID, and an empty element, such as one left
                // by a trailing comma, throws instead of being skipped.
                string strIDs = Request.Params["DeleteItemsID"];
                string[] strIds = strIDs.Split(',');
                foreach (string strID in strIds)
                {
                    if (strID != string.Empty)
                    {
                        Position position = new Position(new Guid(strID));
                        if (position != null)
                        {
                            // Names are joined with commas, so IDs for positions A and B yield
                            // "A,B". The text is built only on the first request; the Literal
                            // keeps it in view state, and the confirm handler reads it on postback
                            // for its log message.
                            if (ltDeleteItemInfo.Text != "")
                            {
                                ltDeleteItemInfo.Text += ",";
                            }
                            ltDeleteItemInfo.Text += position.Name;
                        }
                    }
                    else
                    {
                        throw new Exception("TODO");
                    }
                }
            }
        }
        private void Page_Init( object sender, System.EventArgs e )
        {
            InitializeComponent();
        }
        
        #region Web Form Designer generated code
        private void InitializeComponent()
        {
            // CODEGEN:
			imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			// default resource setting.
			this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
			this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion

        /// <summary>点击确定按钮</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            Guid groupID = new Guid(Request.Params["GroupID"]);
            RightGroup group = new RightGroup(groupID);

            string strDeleteID = Request.Params["DeleteItemsID"];
            string[] arrFeltStrings = strDeleteID.Split(new char[] { ',' });
            // The raw split array, empty elements included, is passed to the group for deletion
            // before anything is logged.
            group.DeletePosition(arrFeltStrings);
            LogApp log = new LogApp(LogType.User);
            log.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            log.MessageType = EventLogEntryType.Information;
            log.Source = HRResource.GetResource("权限组管理－成员管理－删除", "009019028085");
            // The log message is assembled from localized fragments around the group name and the
            // position names shown on the page.
            log.Message = HRResource.GetResource("在权限组“", "009019028086") + group.Name + HRResource.GetResource("”中删除成员：", "009019028087") + ltDeleteItemInfo.Text;
            log.WriteEventLog();
            WindowClose();
        }

        /// <summary>
        /// 关闭窗口的方法
        /// </summary>
        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn = true;window.close();";
        }


    }
}
