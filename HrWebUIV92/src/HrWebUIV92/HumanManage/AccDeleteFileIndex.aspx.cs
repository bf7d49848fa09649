/*
 * Lists the attachments named by the comma-separated ItemsID request value and deletes them when
 * the user confirms. On the first load each non-blank id is loaded and its HTML-encoded name is
 * listed. On confirmation `sure` parses ItemsID again from the request and drops each id inside
 * `RunInTransaction`. An optional TableID first resolves a table system name for an extra
 * table-specific drop. Success writes a script that closes the window, and failure shows a warning
 * instead.
 */
#region		using

using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DAO;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    ///		AccessoryDelete 的摘要说明。
    /// </summary>
    public class AccessoryDelete : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;

        protected System.Web.UI.WebControls.Literal ltTitle;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;

        #region    Web 窗体设计器生成的代码

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (AccessoryDelete));
            if (!IsPostBack)
            {
                ltTitle.Text = HRResource.GetResource("确定要删除下列员工文件吗?", "009019030993");
                WebUtils.AssertExist(Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));

                #region	初始化数据

                // Blank entries such as a trailing comma are skipped, but numbering uses the raw
                // index, so "a,,b" lists as 1 and 3.
                string[] ids = Request["ItemsID"].Split(',');
                Accessory acc;
                ltDeleteItemInfo.Text = string.Empty;
                for (int i = 0; i < ids.Length; i++)
                {
                    if (ids[i].Trim() != string.Empty)
                    {
                        // A non-blank entry that is not a valid Guid makes the Guid constructor
                        // throw, and the page load fails.
                        acc = Accessory.GetInstance(new Guid(ids[i]));
                        // The literal emits raw HTML, so the name is encoded to appear as text and
                        // "<br>" separates the entries.
                        ltDeleteItemInfo.Text += (i + 1) + " : " + HttpUtility.HtmlEncode(acc.Name) + "<br>";
                    }
                }

                #endregion	 初始化数据
            }
        }


        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // `sure` is passed as a delegate, and `WindowClose` is reached only if `Run`
                // returns without throwing.
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionDelegate sub = new RunInTransactionDelegate(sure);
                tran.Run(sub);
                WindowClose();
            }
            catch (Exception error)
            {
                // A fresh Guid key keeps each registered script block distinct, and the exception
                // message is shown to the user.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("warn",
                                                                   HRResource.GetResource("操作失败!", "009019030994")
                                                                   , error.Message)
                    );
            }
        }

        /// <summary>
        /// The ids come from the request, not page state, so the confirming postback must still
        /// carry ItemsID.
        /// </summary>
        private void sure()
        {
            string strTableSysName = "";
            // When TableID is missing or empty, strTableSysName stays "" and each id gets only the
            // single-argument `Drop`.
            if (Request["TableID"] != null && Request["TableID"] != string.Empty)
            {
                TableFactory Factory = new TableFactory();
                strTableSysName = Factory.GetTableSysName(new Guid(Request["TableID"]));
            }
           
            WebUtils.AssertExist(Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
            string[] ids = Request["ItemsID"].Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i].Trim() != string.Empty)
                {
                    if (strTableSysName != "")
                    {
                        // This table-specific drop comes before the general drop for the same id.
                        Accessory.Drop(new Guid(ids[i]), strTableSysName);
                    }
                    Accessory.Drop(new Guid(ids[i]));
                }
            }
        }

        private void WindowClose()
        {
            // Sets m_dictReturn to true before closing, so it is set only on the success path.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            Load += new EventHandler(Page_Load);

            imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        #endregion
    }
}
