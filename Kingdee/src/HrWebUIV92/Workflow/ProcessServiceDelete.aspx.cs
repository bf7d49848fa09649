/*
 * Asks the user to confirm deleting business types whose GUIDs come comma-separated in the
 * DeleteItemsID request parameter, then deletes them. On first load it lists each type's name. The
 * confirm button passes the raw parameter to DropService and writes a script into ltscript that
 * sets m_dictReturn: true, and the window closes, on success; false on failure.
 */
using System;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using System.Web.UI;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.Workflow
{
    /// <summary>
    /// 删除业务类型
    /// </summary>
    public class ProcessServiceDelete : KDBasePage
    {
        protected KDErpButton imgHightLevel;
        protected Literal ltTitle;
        protected Literal ltscript;
        protected KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the handlers and button texts are in
        /// place for the rest of the page lifecycle.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009001024578");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009001024329");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ProcessServiceDelete), true);
            if (!Page.IsPostBack)
            {
                ltTitle.Text = HRResource.GetResource("确定要删除下列业务类型吗?", "009001024582");
                if (Request["DeleteItemsID"] == null)
                {
                    ltTitle.Text = HRResource.GetResource("参数ItemsID不应该为空!", "009001024583");
                    return;
                }
                // Empty entries, as from a trailing comma in "a,b,", are skipped. Numbering uses
                // the raw index, so "a,,b" lists "1" and "3". Text that is not a GUID throws from
                // new Guid.
                string[] deleteIds = Request["DeleteItemsID"].Split(',');
                ltDeleteItemInfo.Text = string.Empty;
                for (int i = 0; i < deleteIds.Length; i++)
                {
                    if (deleteIds[i].Trim() != string.Empty)
                    {
                        Service service = ServiceFactory.Instance.GetService(new Guid(deleteIds[i]));
                        // The name is HTML-encoded because the Literal emits its text as markup.
                        ltDeleteItemInfo.Text += (i + 1) + " : " + Server.HtmlEncode(service.Name) + "<br>";
                    }
                }
            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            if (Request["DeleteItemsID"] == null)
            {
                ltDeleteItemInfo.Text = HRResource.GetResource("参数ItemsID不应该为空!", "009001024583");
            }
            try
            {
                // The whole comma-separated string goes unsplit to DropService.
                ServiceFactory.Instance.DropService(Request["DeleteItemsID"]);
                this.WindowClose();
            }
            catch (Exception err)
            {
                this.ltTitle.Text = err.Message;
                // The window stays open so the error shown in ltTitle remains visible.
                ltscript.Text = "m_dictReturn = false;";
            }
        }

        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }

}
