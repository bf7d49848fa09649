/*
 * Confirmation page for deleting permission groups whose GUIDs arrive comma-separated in
 * DeleteItemsID. On first load it shows the groups' HTML-encoded names joined by commas. The
 * confirm button deletes each group unless its Type is AllInteResource, writes an event-log entry
 * and a LogProxy record for each deletion, and then emits script that closes the window with
 * m_dictReturn = true. Event wiring is attached from the constructor through Page.Init instead of
 * an OnInit override.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.K3.HR.Common.Log;

namespace HrWebUIV92.SysManage
{
    public class UserGroupDelete : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        public UserGroupDelete()
        {
            // Attaching the handler here makes InitializeComponent run during Init, so the Load
            // and Click handlers are wired before those events fire.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserGroupDelete));
            if (!IsPostBack)
            {
                string strDeleteItems = Request.Params["DeleteItemsID"];
                // A missing DeleteItemsID throws here, and every segment, including an empty one
                // from a trailing comma, must parse as a GUID or the constructor below throws.
                string[] asDeleteItems = strDeleteItems.Split(new char[] { ',' });

                foreach (string s in asDeleteItems)
                {
                    RightGroup aDeleteItem = new RightGroup(new Guid(s));

                    if (aDeleteItem != null)
                    {
                        // A comma goes before every name but the first, giving "A,B,C".
                        if (this.ltDeleteItemInfo.Text != "")
                        {
                            this.ltDeleteItemInfo.Text += ",";
                        }
                        // The literal renders its text as-is, so the group name is encoded first.
                        this.ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(aDeleteItem.Name);
                    }
                    else
                    {
                        throw new Exception(s);
                    }

                }
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)    //确定按钮实现的功能代码...
        {
            string strDeleteItems = Request.Params["DeleteItemsID"];
            string[] asDeleteItems = strDeleteItems.Split(new char[] { ',' });

            // One log object serves all groups; Source and Message are overwritten before each
            // WriteEventLog.
            LogApp eventLog = new LogApp(LogType.SystemConfig);
            eventLog.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            eventLog.MessageType = EventLogEntryType.SystemConfig;

            foreach (string s in asDeleteItems)
            {
                RightGroup aDeleteItem = new RightGroup(new Guid(s));

                if (aDeleteItem != null)
                {
                    // Groups of type AllInteResource are skipped without deletion or logging, and
                    // the window still closes with true.
                    if ((aDeleteItem.Type) != RightGroupType.AllInteResource)
                    {
                        // Delete runs before logging, so a delete that throws leaves no log entry
                        // for that group, while groups processed earlier remain deleted and
                        // logged.
                        aDeleteItem.Delete();
                        eventLog.Source = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限组管理－删除", "009019028977");
                        eventLog.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除权限组：", "009019028978") + aDeleteItem.Name;
                        eventLog.WriteEventLog();
                        //记录删除日志
                        LogProxy.Info("HRC00077", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除权限组：{0}", "009019054867"), aDeleteItem.Name));
                    }
                }
                else
                {
                    throw new Exception(s);
                }
            }
            // Reached only when every group was handled without an exception.
            WindowClose();
        }

        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
