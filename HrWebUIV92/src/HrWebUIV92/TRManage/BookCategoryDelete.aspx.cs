/*
 * Confirms and performs deletion of the book categories whose IDs arrive as a comma-separated
 * DeleteItemsID query value, shown in a dialog window. The first load shows how many items were
 * selected and keeps the ID list in ViewState. The confirm button deletes each category that no
 * book references and lists the ones it skipped. If nothing was skipped, it closes the window
 * reporting success. Otherwise it shows a summary and marks the page done, so the next click only
 * closes it.
 */
using System;
using System.Web;
using System.Web.UI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 图书类型删除
    /// </summary>
    public class BookCategoryDelete : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Label lbShowText;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Init is hooked here so InitializeComponent attaches the button and Load handlers before
        /// those events fire.
        /// </summary>
        public BookCategoryDelete()
        {
            this.Page.Init += new EventHandler(this.Page_Init);

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BookCategoryDelete));
            if (!IsPostBack)
            {

                string sDeleteItemsID = Request.Params["DeleteItemsID"];
                string[] strDelItems = sDeleteItemsID.Split(',');
                ltDeleteItemInfo.Text = HRResource.GetResource("注：只能删除没有发生过业务关系的图书类型。", "009039044313") + "<br>";
                lbShowText.Text = HRResource.GetResource("您真的要删除所选的", "009039044314") + "  " + strDelItems.Length + "  " + HRResource.GetResource("条内容吗？", "009039044315");
                // Kept in ViewState because the query value is read only on the first request,
                // while the confirm click arrives as a postback.
                ViewState["SelectedIDs"] = sDeleteItemsID;
            }
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009039044325");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");

        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // A second click after a partial failure closes the window with m_dictReturn set to
            // null instead of true.
            if (ViewState["Done"] != null)
            {
                ltscript.Text = "m_dictReturn = null;window.close();";
                return;
            }
            string strIDs = ViewState["SelectedIDs"].ToString();
            string[] strIDSplit;
            int iExistRefTag = 0;
            Guid guidtemp = Guid.Empty;
            BookCategory bcToDelete;
            strIDSplit = strIDs.Split(',');
            int iSuccessDelete;
            foreach (string oneID in strIDSplit)
            {
                // Each entry must be a GUID string; Guid.Empty entries are reported in the message
                // instead of being deleted.
                guidtemp = new Guid(oneID);
                if (guidtemp != Guid.Empty)
                {
                    bcToDelete = new BookCategory(guidtemp);
                    // Categories still referenced by books are counted and named in the message,
                    // and left in place.
                    if (BookCategory.IsExistBookRef(guidtemp))
                    {
                        //** 发出过业务关系的图书类型不让删除
                        iExistRefTag = iExistRefTag+1;
                        // The category name is HTML-encoded because it is written into a Literal
                        // as raw HTML.
                        ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + "<br>" + HRResource.GetResource("图书类型“", "009039044316") + HttpUtility.HtmlEncode(bcToDelete.Name) + HRResource.GetResource("”已被图书引用，不能删除！；", "009039044317");
                    }
                    else
                    {
                        bcToDelete.Delete();
                    }
                }
                else
                {
                    //** selected ID is empty
                    ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + "<br>" + HRResource.GetResource("所选中的条目ID之一为空！", "009039044318");
                }
            }
            if (iExistRefTag > 0)
            {
                // For example, 5 selected IDs with 2 referenced categories reports 3 deleted and 2
                // failed.
                iSuccessDelete = strIDSplit.Length - iExistRefTag;
                lbShowText.Text = HRResource.GetResource("发出过业务关系的图书类型不能删除！", "009039044319");
                ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + "<br><br>" + HRResource.GetResource("共选中", "009039044320") + strIDSplit.Length + HRResource.GetResource("条记录；", "009039044321") + "<br>"
                + HRResource.GetResource("其中", "009039044322") + iSuccessDelete + HRResource.GetResource("条记录成功删除；", "009039044323") + iExistRefTag + HRResource.GetResource("条记录删除失败。", "009039044324");
                ViewState["Done"] = "yes";
            }
            else
            {
                // No category was blocked, so the window closes with m_dictReturn set to true.
                ltscript.Text = "m_dictReturn = true;window.close();";
            }

        }
    }
}
