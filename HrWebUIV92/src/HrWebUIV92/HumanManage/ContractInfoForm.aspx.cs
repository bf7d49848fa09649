/*
 * Drives an add/edit dialog for contract records. On the first request, InitPage fills the
 * category list and, in Edit mode, InitEditPage loads the stored contract into the fields. Mode
 * and ContractID are kept in ViewState, so on postback imgBtnSure_Click can choose between
 * DoCreate, which calls ContractInfo.Create, and DoUpdate, which calls ContractInfo.Update.
 * Uploaded template files are read whole into a byte array and capped at 2 MB. Results reach the
 * browser in three ways: messages in lterrmsg, a script in ltscript that sets m_dictReturn and may
 * close the window, and the hidden continueAdd field.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;

namespace HrWebUIV92.HumanManage
{
    public class ContractInfoForm : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList category;
        protected System.Web.UI.WebControls.TextBox remark;
        protected System.Web.UI.WebControls.Literal lterrmsg;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// Holds "true" or "false", with ViewState["continueAdd"] always written alongside it so
        /// Page_Load can restore the state on the next request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden continueAdd;
        protected System.Web.UI.WebControls.TextBox expiration;
        protected System.Web.UI.HtmlControls.HtmlInputFile template;
        /// <summary>
        /// Set from the query string only on the first request and read back on postback. Only
        /// "Add" and "Edit" make the Sure button do anything.
        /// </summary>
        protected string Mode
        {
            get { return (string)this.ViewState["Mode"]; }
            set { this.ViewState["Mode"] = value; }
        }
        /// <summary>
        /// Stored only in Edit mode when the query string supplies ContractID. DoUpdate reads it,
        /// and unboxing fails if nothing was stored.
        /// </summary>
        protected Guid ContractID
        {
            get { return (Guid)this.ViewState["ContractID"]; }
            set { this.ViewState["ContractID"] = value; }
        }
        protected System.Web.UI.WebControls.CheckBox delTemplate;
        protected System.Web.UI.WebControls.TextBox contractName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;

        

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ContractInfoForm));
            // Validator messages and checkbox texts are assigned on every request, postbacks
            // included.
            RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("合同名称不能为空", "009019031160");
            RangeValidator1.ErrorMessage = HRResource.GetResource("有效期必须输入小于等于1200的正整数", "009019031161");
            RequiredFieldValidator4.ErrorMessage = HRResource.GetResource("合同类别不能为空", "009019031162");
            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009019027590");
            delTemplate.Text = HRResource.GetResource("沿用原有模板，而不替换。", "009019030996");
            if (!IsPostBack)
            {
                InitPage();
            }

            // On the first request ViewState is empty, so the field becomes "false". On any later
            // request ViewState holds a non-empty string, even "false", so it becomes "true". A
            // click handler then runs after this and may overwrite it.
            if (ViewState["continueAdd"] == null || ViewState["continueAdd"].ToString() == string.Empty)
            {
                continueAdd.Value = "false";
                ViewState["continueAdd"] = continueAdd.Value;
            }
            else
            {
                continueAdd.Value = "true";
                ViewState["continueAdd"] = continueAdd.Value;
            }
        }

        private void InitPage()
        {
            category.DataValueField = "ID";
            category.DataTextField = "Name";

            // Only the categories from LeafageList are offered, sorted by FNumber. Because the
            // value field is ID, SelectedItem.Value is the GUID text that DoCreate and DoUpdate
            // parse.
            DataView cateView = new DataView(ContractCategory.LeafageList());
            cateView.Sort = "FNumber";
            category.DataSource = cateView;
            category.DataBind();

            // Hidden for adding; InitEditPage shows it again for editing.
            delTemplate.Visible = false;
            Mode = Request.QueryString["Mode"];
            string categoryID = "";
            // Request[...] searches the query string, form, cookies and server variables in turn.
            // The value found is only used to preselect a category in Add mode.
            if (Request["categoryID"] != null && Request["categoryID"] != string.Empty)
            {
                categoryID = Request["categoryID"];
            }
            if (Mode == "Edit")
            {
                // If Edit mode lacks a ContractID, only an error message is shown and the fields
                // stay empty.
                if (Request.QueryString["ContractID"] != null && Request.QueryString["ContractID"] != string.Empty)
                {
                    ContractID = new Guid(Request.QueryString["ContractID"]);
                    InitEditPage();
                }
                else
                {
                    lterrmsg.Text = HRResource.GetResource("缺少输入参数!", "009019031165");
                }
            }
            else
            {
                WebUtils.SetListControlSelectedItem(category, categoryID, false);
            }
        }

        private void InitEditPage()
        {
            delTemplate.Visible = true;
            cbxContinueAdd.Visible = false;
            ContractInfo info = ContractInfo.GetInstance(ContractID);
            remark.Text = info.Remark;
            if (info.Template != null)
            {
                // Starts checked when a template exists, so saving an edit unchanged keeps the
                // stored template, because DoUpdate takes the branch that sends no file.
                delTemplate.Checked = true;
            }
            contractName.Text = info.Name;
            // int.MaxValue marks "no expiration". A blank box is saved as int.MaxValue by DoCreate
            // and DoUpdate, and that value is shown blank again here.
            if (info.Expiration >= int.MaxValue)
            {
                expiration.Text = "";
            }
            else
            {
                expiration.Text = info.Expiration.ToString();
            }
            WebUtils.SetListControlSelectedItem(category, info.CategoryID.ToString(), false);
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private bool DoCreate()
        {
            HttpPostedFile postFile = template.PostedFile;
            // The limit is 1024 × 2048 = 2,097,152 bytes. A file of exactly that size passes,
            // while one byte more shows the size message.
            if (postFile.ContentLength > 1024 * 2048)
            {
                lterrmsg.Text = HRResource.GetResource("合同模板文件不能超过2M", "009019031166");
                return false;
            }
            int nFileLen = postFile.ContentLength;
            byte[] myData = new Byte[nFileLen];
            // A blank expiration box is stored as int.MaxValue; otherwise the typed number is
            // parsed.
            int deadLine = int.MaxValue;
            if (expiration.Text != string.Empty)
            {
                deadLine = int.Parse(expiration.Text);
            }
            // The upload is read into memory before Create, so the template travels as a byte
            // array together with its ContentType.
            postFile.InputStream.Read(myData, 0, nFileLen);
            try
            {
                ContractInfo.Create(contractName.Text.Trim(), new Guid(category.SelectedItem.Value), deadLine, postFile.ContentType, myData, remark.Text);
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user, and the false result makes
                // imgBtnSure_Click set continueAdd to "false".
                lterrmsg.Text = ex.Message;
                return false;
            }
        }

        private void DoUpdate()
        {
            int deadLine = int.MaxValue;
            if (expiration.Text != string.Empty)
            {
                deadLine = int.Parse(expiration.Text);
            }
            // If checked, the Update overload without file arguments keeps the current template.
            // If unchecked, the uploaded file replaces it.
            if (delTemplate.Checked)
            {
                try
                {
                    ContractInfo.Update(ContractID, contractName.Text.Trim(), new Guid(category.SelectedItem.Value), deadLine, remark.Text);
                    // On success the dialog closes and continueAdd reports "true".
                    continueAdd.Value = "true";
                    ViewState["continueAdd"] = continueAdd.Value;
                    lterrmsg.Text = HRResource.GetResource("修改成功", "009019031168");
                    WindowClose();
                }
                catch (Exception ex)
                {
                    lterrmsg.Text = ex.Message;
                }
            }

            else
            {
                try
                {
                    HttpPostedFile postFile = template.PostedFile;
                    if (postFile.ContentLength > 1024 * 2048)
                    {
                        lterrmsg.Text = HRResource.GetResource("合同模板文件不能超过2M", "009019031166");
                        // An oversized file stops the save and sets m_dictReturn to false without
                        // closing the window.
                        ltscript.Text = "m_dictReturn = false;";
                        return;
                    }
                    int nFileLen = postFile.ContentLength;
                    byte[] myData = new Byte[nFileLen];
                    postFile.InputStream.Read(myData, 0, nFileLen);
                    try
                    {
                        // The inner catch shows errors from Update, while the outer catch covers
                        // failures while reading the upload.
                        ContractInfo.Update(ContractID, contractName.Text.Trim(), new Guid(category.SelectedItem.Value), deadLine, postFile.ContentType, myData, remark.Text);
                        continueAdd.Value = "true";
                        ViewState["continueAdd"] = continueAdd.Value;
                        lterrmsg.Text = HRResource.GetResource("修改成功", "009019031168");
                        WindowClose();
                    }
                    catch (Exception ex)
                    {
                        lterrmsg.Text = ex.Message;
                    }
                }
                catch (Exception ex)
                {
                    lterrmsg.Text = ex.Message;
                }
            }
        }

        private void WindowClose()
        {
            // Emits script through ltscript that sets m_dictReturn to true and then closes the
            // browser window.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            if (Mode == "Add")
            {
                bool bSucceed = DoCreate();
                if (bSucceed)
                {
                    // For continuous adding, the window stays open and the name, expiration and
                    // remark are cleared. The selected category is kept for the next entry.
                    if (cbxContinueAdd.Checked)
                    {
                        continueAdd.Value = "true";
                        ViewState["continueAdd"] = continueAdd.Value;
                        lterrmsg.Text = HRResource.GetResource("添加成功", "009019031169");
                        contractName.Text = "";
                        expiration.Text = "";
                        remark.Text = "";
                    }
                    else
                    {
                        continueAdd.Value = "true";
                        ViewState["continueAdd"] = continueAdd.Value;
                        WindowClose();
                    }
                }
                else
                {
                    // A failed create reports "false" and leaves the entered values in place so
                    // the user can correct them.
                    continueAdd.Value = "false";
                    ViewState["continueAdd"] = continueAdd.Value;
                }
            }
            else if (Mode == "Edit")
            {
                // DoUpdate sets its own messages, continueAdd value and close script.
                DoUpdate();
            }
        }
    }
}
