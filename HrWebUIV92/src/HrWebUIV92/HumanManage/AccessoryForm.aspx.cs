/*
 * Lets a user add or edit an attachment record made of a name, a leaf category and an uploaded
 * file under 2 MB. Page_Load reads Mode, AccessoryID, TableID and CategoryID from the query string
 * on first load only, fills the category list and keeps Mode, Name and showImageNext in ViewState
 * for later postbacks. The confirm button calls DoCreate or DoUpdate, and both check the upload
 * through CheckFileInfo before reading its bytes. On success the confirm button writes script that
 * sets m_dictReturn and closes the window. The next button does the same save and then redirects
 * to the multi-row table edit page, passing the new or existing attachment ID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using DropDownList = System.Web.UI.WebControls.DropDownList;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// AccessoryForm 的摘要说明。
    /// </summary>
    public class AccessoryForm : KDBasePage
    {
        #region 声明控件
        /// <summary>
        /// Leaf attachment categories; item text is the category name and item value is the
        /// category ID as a string, which the save methods parse back into a Guid.
        /// </summary>
        protected DropDownList category;
        protected Literal lterrmsg;
        protected Literal lbscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlInputHidden hdAccessoryID;
        protected TextBox accessoryName;
        protected HtmlInputFile uploadFile;
        protected KDErpButton imgBtnSure;
        protected KDErpButton ImageNext;
        protected CheckBox delTemplate;
        protected KDErpButton imgBtnCancel;
        #endregion
        public const string UploadFile = "UploadFile";

        /// <summary>
        /// Mode属性保存在ViewState中
        /// </summary>
        private string Mode
        {
            get
            {
                // Null until Page_Load stores the Mode query parameter on first load; both button
                // handlers assert it is present before saving.
                return (string)this.ViewState["Mode"];
            }
            set
            {
                this.ViewState["Mode"] = value;
            }
        }

        /// <summary>
        /// Name属性保存在ViewState中
        /// </summary>
        protected string Name
        {
            get
            {
                // Holds the localized noun for what is being uploaded, chosen in Page_Load, and is
                // inserted into the validator text and the size and replacement error messages.
                return (string)this.ViewState["Name"];
            }
            set
            {
                this.ViewState["Name"] = value;
            }
        }

        protected bool showImageNext
        {
            get
            {
                // Reads as false when the key was never set or is empty, and otherwise parses the
                // stored value, so only an explicit true gives true; Page_Load sets it only in the
                // TableID branch.
                return ViewState["showImageNext"] != null && ViewState["showImageNext"].ToString() != string.Empty && bool.Parse(ViewState["showImageNext"].ToString());
            }
            set
            {
                ViewState["showImageNext"] = value;
            }

        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// All setup runs only on the first request; postbacks depend on control state and the
        /// ViewState-backed properties set here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(AccessoryForm));
            if (!IsPostBack)
            {
                // Mode must be present before any control is filled, because the later Add or Edit
                // branch and both buttons depend on it.
                WebUtils.AssertExist(Request["Mode"], HRResource.GetResource("参数Mode不能为空!", "009019031016"));
                this.delTemplate.Text = HRResource.GetResource("沿用原有模板，而不替换。", "009019030996");
                hdAccessoryID.Value = Request["AccessoryID"];
                this.Mode = Request["Mode"];

                category.DataTextField = "Name";
                category.DataValueField = "ID";
                // With a TableID the list is filled item by item so that one category can be left
                // out, the next-step flag is set and the noun becomes the attachment wording.
                if (Request["TableID"] != null && Request["TableID"] != string.Empty)//多选人事表单
                {
                    foreach (AccessoryCategory Accessory in AccessoryCategory.LeafageList())
                    {
                        // Compares against a single fixed category ID; every other leaf category
                        // is added in list order.
                        if (Accessory.ID != new Guid("BD007BFC-4006-4381-B1F0-483D69AE0F5F"))//过滤图片类型
                        {
                            ListItem li = new ListItem();
                            li.Text = Accessory.Name;
                            li.Value = Accessory.ID.ToString();
                            this.category.Items.Add(li);
                        }
                    }
                    this.showImageNext = true;
                    this.Name = HRResource.GetResource("附件", "009019031005");
                    category.DataBind();
                }
                else
                {
                    this.Name = HRResource.GetResource("文件", "009019031006");
                    category.DataSource = AccessoryCategory.LeafageList();
                    category.DataBind();
                    // Without a TableID the whole leaf list is bound and the item whose value
                    // equals CategoryID, lowercased and trimmed on both sides, becomes selected;
                    // if several matched, the last one would win.
                    for (int i = 0; i < category.Items.Count; i++)
                    {
                        if (category.Items[i].Value.ToLower().Trim() == Request["CategoryID"].ToLower().Trim())
                        {
                            category.SelectedIndex = i;
                        }
                    }
                }
                // Add hides the keep-file check box; Edit shows it already checked, so by default
                // an edit changes only name and category and keeps the stored file.
                if (Request["Mode"] == "Add")
                {
                    delTemplate.Visible = false;
                }
                else if (Request["Mode"] == "Edit")
                {
                    delTemplate.Visible = true;
                    delTemplate.Checked = true;

                    WebUtils.AssertExist(Request["AccessoryID"], HRResource.GetResource("参数AccessoryID不能为空!", "009019031007"));
                    // Runs after the category list is filled so that selecting the record's
                    // category can find its item; the name box is prefilled from the stored
                    // record.
                    Accessory accessory = Accessory.GetInstance(new Guid(Request["AccessoryID"]));
                    accessoryName.Text = accessory.Name;
                    WebUtils.SetListControlSelectedItem(this.category, accessory.CategoryID.ToString());
                }
                // Built last because Name is only decided in the branches above; the localized
                // template gets Name in place of {0}.
                RequiredFieldValidator1.ErrorMessage = string.Format(HRResource.GetResource("{0}名称不能为空", "009019050344"), Name);
            }
        }

        /// <summary>
        /// 检查文件信息
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        private bool CheckFileInfo(HttpPostedFile upload)
        {
            // 2097152 is 2 × 1024 × 1024, so a file of exactly 2 MB is already rejected while
            // 2097151 bytes passes; the message goes to lterrmsg and the caller stops.
            if (upload.ContentLength >= 2097152)
            {
                this.lterrmsg.Text = HRResource.GetResource("上传", "009019031008") + Name + HRResource.GetResource("的大小不能超过2M! ", "009019031009");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 响应创建页面的确定操作
        /// </summary>
        private Guid DoCreate()
        {
            // Guid.Empty is the failure signal for callers. No file, a blank file name or zero
            // length all fail; the inner check switches to the zero-size message only when a name
            // was given but the content is empty.
            if (this.uploadFile.PostedFile == null || this.uploadFile.PostedFile.FileName.Trim() == string.Empty || this.uploadFile.PostedFile.ContentLength == 0)
            {
                this.lterrmsg.Text = HRResource.GetResource("必须指定要上传的文件！", "009019050342");
                if (this.uploadFile.PostedFile != null && this.uploadFile.PostedFile.FileName.Trim() != string.Empty && this.uploadFile.PostedFile.ContentLength == 0)
                {
                    this.lterrmsg.Text = HRResource.GetResource("文件大小不能为0！", "009019050343");
                }
                return Guid.Empty;
            }

            HttpPostedFile upload = uploadFile.PostedFile;
            if (!this.CheckFileInfo(upload))
            {
                return Guid.Empty;
            }
            int fileLength;
            fileLength = upload.ContentLength;
            string fileFullName = upload.FileName;
            // The posted name may carry a client path, so only the text after the last backslash
            // is kept: "dir\\a.pdf" gives "a.pdf", and a plain "a.pdf" stays as it is.
            string[] fileNames = fileFullName.Split('\\');
            string fileName = fileNames[fileNames.Length - 1];
            // The buffer is sized from ContentLength, which CheckFileInfo has already limited to
            // under 2 MB.
            byte[] input = new byte[fileLength];
            upload.InputStream.Read(input, 0, fileLength);
            Guid accessoryId = Guid.Empty;
            // The date argument is today with the time part removed, made by formatting today as a
            // short date and parsing it back in the current culture.
            accessoryId = Accessory.Create(this.accessoryName.Text.Trim(), new Guid(this.category.SelectedItem.Value), upload.ContentType, input, fileName, DateTime.Parse(DateTime.Now.ToShortDateString()));
            return accessoryId;
        }

        /// <summary>
        /// 响应修改页面的确定操作
        /// </summary>
        private bool DoUpdate()
        {
            // Keeping the original file updates only name and category, so no upload is required
            // and none is read.
            if (this.delTemplate.Checked)
            {
                Accessory.Update(new Guid(hdAccessoryID.Value), accessoryName.Text.Trim(), new Guid(category.SelectedItem.Value));
                return true;
            }
            // Without the keep option a new file is mandatory; the message inserts Name into both
            // of its placeholders.
            if (this.uploadFile.PostedFile == null || this.uploadFile.PostedFile.FileName.Trim() == string.Empty || this.uploadFile.PostedFile.ContentLength == 0)
            {
                this.lterrmsg.Text = string.Format(HRResource.GetResource("如果不沿用原有{0}，则必须选择要上传的{1}以替换！", "009019054015"), Name, Name);
                return false;
            }
            HttpPostedFile upload = uploadFile.PostedFile;
            if (!this.CheckFileInfo(upload))
            {
                return false;
            }
            int fileLength;
            fileLength = upload.ContentLength;
            string fileFullName = upload.FileName;
            string[] fileNames = fileFullName.Split('\\');
            string fileName = fileNames[fileNames.Length - 1];
            byte[] input = new byte[fileLength];
            upload.InputStream.Read(input, 0, fileLength);
            // This overload also replaces the content type, the file name and the stored bytes.
            Accessory.Update(new Guid(hdAccessoryID.Value), accessoryName.Text.Trim(), new Guid(category.SelectedItem.Value), upload.ContentType, fileName, input);
            return true;
        }

        /// <summary>
        /// Saves according to Mode; a failed check returns early, leaving the message in lterrmsg
        /// and the window open, and only a successful save emits the closing script.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            WebUtils.AssertExist(Mode, HRResource.GetResource("参数Mode不能为空!", "009019031016"));
            try
            {
                if (Mode == "Add")
                {
                    Guid accessoryId = Guid.Empty;
                    accessoryId = this.DoCreate();
                    if (accessoryId == Guid.Empty)
                    {
                        return;
                    }
                }
                else if (Request["Mode"] == "Edit")
                {
                    WebUtils.AssertExist(hdAccessoryID.Value, HRResource.GetResource("参数AccessoryID不能为空!", "009019031007"));
                    if (!this.DoUpdate())
                    {
                        return;
                    }
                }
                //window.close()之前需要确定之前是否是人员管理层点击的操作, 若是, 则返回值后再关闭, 因为IE7的弹出窗口的unload事件无法触发
                lbscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception ex)
            {
                // Any exception from the save is shown as its message text in lterrmsg instead of
                // being propagated.
                lterrmsg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Performs the same save as the confirm button, then redirects to the multi-row table edit
        /// page with TableID, the attachment ID, either ApplicantID or EmployeeID, DisplayAll,
        /// IsApplicant and MultiInput=true.
        /// </summary>
        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            WebUtils.AssertExist(Mode, HRResource.GetResource("参数Mode不能为空!", "009019031016"));
            try
            {
                if (Mode == "Add")
                {
                    Guid accessoryId = Guid.Empty;
                    accessoryId = this.DoCreate();
                    if (accessoryId == Guid.Empty)
                    {
                        return;
                    }
                    // In Add mode the AccessoryID passed on is the new ID returned by DoCreate.
                    string reUrl = "../SysSetting/EmployeeTableInfoMultiEdit.aspx?TableID=" + Request.QueryString["TableID"];
                    reUrl = reUrl + "&AccessoryID=" + accessoryId.ToString();
                    // ApplicantID takes precedence; EmployeeID is passed only when ApplicantID is
                    // missing or empty.
                    if (Request["ApplicantID"] != null && Request["ApplicantID"] != "")//保存外部招聘人员
                    {
                        reUrl = reUrl + "&ApplicantID=" + Page.Request.QueryString["ApplicantID"];
                    }
                    else
                    {
                        reUrl = reUrl + "&EmployeeID=" + Page.Request.QueryString["EmployeeID"];
                    }
                    reUrl = reUrl + "&DisplayAll=" + Page.Request.QueryString["DisplayAll"];
                    reUrl = reUrl + "&IsApplicant=" + Page.Request.QueryString["IsApplicant"];
                    reUrl += "&MultiInput=true";
                    Response.Redirect(reUrl);
                }
                else if (Request["Mode"] == "Edit")
                {
                    WebUtils.AssertExist(hdAccessoryID.Value, HRResource.GetResource("参数AccessoryID不能为空!", "009019031007"));
                    if (!this.DoUpdate())
                    {
                        return;
                    }
                    string reUrl = "../SysSetting/EmployeeTableInfoMultiEdit.aspx?TableID=" + Request.QueryString["TableID"];
                    // In Edit mode the query-string AccessoryID is passed on twice, as AccessoryID
                    // and as RowID.
                    reUrl = reUrl + "&AccessoryID=" + Page.Request.QueryString["AccessoryID"];
                    reUrl = reUrl + "&RowID=" + Page.Request.QueryString["AccessoryID"];
                    if (Request["ApplicantID"] != null && Request["ApplicantID"].ToString() != string.Empty)
                    {
                        reUrl = reUrl + "&ApplicantID=" + Page.Request.QueryString["ApplicantID"];
                    }
                    else
                    {
                        reUrl = reUrl + "&EmployeeID=" + Page.Request.QueryString["EmployeeID"];
                    }
                    reUrl = reUrl + "&DisplayAll=" + Page.Request.QueryString["DisplayAll"];
                    reUrl = reUrl + "&IsApplicant=" + Page.Request.QueryString["IsApplicant"];
                    reUrl += "&MultiInput=true";
                    Response.Redirect(reUrl);
                }
                lbscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception ex)
            {
                lterrmsg.Text = ex.Message;
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the click and Load handlers and the
        /// localized button texts are in place before Page_Load fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.ImageNext.Click += new System.EventHandler(this.ImageNext_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            ImageNext.Text = HRResource.GetResource("下一步", "009019031001");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

    }


}
