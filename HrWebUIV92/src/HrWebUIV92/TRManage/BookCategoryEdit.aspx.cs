/*
 * Backs a dialog that creates or renames a book category. An empty or missing logid query value
 * means create mode; otherwise the category with that id is loaded for renaming. The id is kept in
 * the logid hidden field so the save handler knows which mode it is in. Saving rejects names that
 * already exist. In create mode with "continue" ticked, the page redirects to itself with
 * continue=yes to show a success message and a blank form. Otherwise it emits script that sets
 * m_dictReturn and closes the window.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// BookCategoryEdit 的摘要说明。
	/// </summary>
	public class BookCategoryEdit : KDBasePage
    {	
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Literal ltscript;
        protected TextBox txtName;
        protected CheckBox cbContinue;
        protected Button CancleBtn;
        protected HtmlInputHidden logid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SaveSuccess;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Type;
        protected Label lbShowText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
        protected KDErpButton imgBtnSure;

        /// <summary>
        /// Permission ranges fetched in Page_Load only on the first request; on postbacks the field
        /// is still null.
        /// </summary>
        private string[] _rangs;

        /// <summary>
        /// Joins the ranges with commas, so {"X","Y","Z"} gives "X,Y,Z". It needs _rangs to be set,
        /// so it can be used only on requests where Page_Load filled it.
        /// </summary>
        protected string GetRangeCodesString()
        {
            string joinedCodes = string.Empty;

            for (int i = 0; i < _rangs.Length; i++)
            {
                if (i != 0)
                    joinedCodes += ",";
                joinedCodes += _rangs[i];
            }

            return joinedCodes;
        }

        public BookCategoryEdit()
        {
            // Hooks Page_Init, which runs InitializeComponent to wire the Load and Sure-button
            // handlers and set the button captions.
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(BookCategoryEdit));		
            if (!IsPostBack)
            {
                cbContinue.Text = HRResource.GetResource("连续添加", "009039044254");
                Guid authid = new Guid("8a2c18f2-13a6-4c05-a39f-fc672a6c5a73");
                _rangs = WebUtils.GetUserPermissionRanges(authid);

                string strLogID = Request["logid"];
                // An empty or missing logid means create mode: the hidden field is cleared and the
                // continue checkbox is shown.
                if (strLogID == null || strLogID == "")
                {
                    logid.Value = "";                    
                    cbContinue.Visible = true;
                    // continue=yes comes from the redirect after a create with the box ticked. The
                    // page shows a green success note and keeps the box ticked so adding can go
                    // on.
                    if (Request["continue"] == "yes")
                    {
                        lbShowText.ForeColor = Color.Green;
                        lbShowText.Text = HRResource.GetResource("您输入的内容已成功保存！","009039044330");
                        cbContinue.Checked = true;
                    }
                }
                else
                {
                    // The id goes in the hidden field so the click handler, on postback, knows it
                    // is renaming; a value that is not a Guid throws FormatException.
                    logid.Value = strLogID;
                    Guid id = new Guid(logid.Value);
                    BookCategory bookcategory = new BookCategory(id);
                    txtName.Text = bookcategory.Name;
                }            
            }
            
        }
        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            if (logid.Value == "")
            {
                // The duplicate check uses the untrimmed text, while the name saved below is
                // trimmed.
                if (BookCategory.IsExistBookCategory(txtName.Text))
                {
                    lbShowText.ForeColor = Color.Red;
                    lbShowText.Text = HRResource.GetResource("此名称已经存在，保存失败！","009039044331");
                    return;
                }
                else
                {
                    BookCategory sp = new BookCategory();
                    sp.ID = Guid.NewGuid();
                    sp.Name = txtName.Text.Trim();
                    sp.Save();

                    if (cbContinue.Checked)
                    {
                        // Redirecting gives a fresh create-mode form with an empty name.
                        Response.Redirect("BookCategoryEdit.aspx?continue=yes");
                    }
                    else 
                    {
                        // Tells the opener that data changed, then closes the dialog.
                        ltscript.Text = "m_dictReturn = true;window.close();";
                    }

                }
            }
            else
            {
                BookCategory thisbook = new BookCategory(new Guid(logid.Value));
                // The duplicate check runs only when the trimmed name differs from the stored one.
                // So the current name "Fiction" entered as "Fiction " saves as "Fiction" without
                // the check.
                if (thisbook.Name != txtName.Text.Trim() && BookCategory.IsExistBookCategory(txtName.Text))
                {
                    lbShowText.ForeColor = Color.Red;
                    lbShowText.Text = HRResource.GetResource("此名称已经存在，保存失败！", "009039044331");
                    return;
                }
                thisbook.Name = txtName.Text.Trim();
                thisbook.Save();

                ltscript.Text = "m_dictReturn = true;window.close();";
            }
        }

        private void CancleBtn_Click(object sender, System.EventArgs e)
        {
            // Closes the dialog with m_dictReturn false, meaning nothing was saved.
            ltscript.Text = "m_dictReturn = false;window.close();";
        }

    }
}
