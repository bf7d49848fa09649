/*
 * Lets a user upload a named, categorised attachment, or edit an existing one, in a popup page. On
 * the first request, Page_Load reads Mode and AccessoryID from the query string and fills the
 * category list. In Edit mode it also fills the current name and category. Mode is kept in view
 * state for the postback. The sure button validates the input, then calls DoCreate or DoUpdate,
 * which read the posted file into a byte array and hand it to Accessory. On success a script sets
 * m_dictReturn and closes the window; otherwise lterrmsg shows the message.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// AccessoryUpload 的摘要说明。
	/// </summary>
	public class AccessoryUpload : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.DropDownList category;
        protected System.Web.UI.WebControls.Literal lterrmsg;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAccessoryID;
        protected System.Web.UI.WebControls.TextBox accessoryName;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        /// <summary>
        /// 界面模式
        /// </summary>
        private String Mode
        {
            get
            {
                // Null until Page_Load stores the query-string Mode on the first request; view
                // state carries it across postbacks.
                return (String)ViewState["Mode"];
            }
            set
            {
                ViewState["Mode"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(AccessoryUpload), true);

            // Set on every load, postbacks included, so the validator's message is localised
            // whenever it renders.
            RequiredFieldValidator1.Text = HRResource.GetResource("附件名称不能为空", "009039046188");
            
            if (!IsPostBack)
            {
                // Mode must be present; this check runs before any control is filled.
                WebUtils.AssertExist(Request["Mode"], HRResource.GetResource("参数Mode不能为空!", "009039046189"));

                // Kept in a hidden field so DoUpdate can read the record ID on the postback.
                hdAccessoryID.Value = Request["AccessoryID"];

                Mode = Request["Mode"]; //选项

                category.DataTextField = "Name";
                category.DataValueField = "ID";
                // Each item shows a category's Name and carries its ID, which DoCreate and
                // DoUpdate parse back with new Guid.
                category.DataSource = AccessoryCategory.List();
                category.DataBind();

                // Add mode needs no existing record, so loading ends once the list is filled.
                if(Request["Mode"] == "Add")
                {
                    return;
                }
                else if(Request["Mode"] == "Edit")
                {
                    // Edit mode requires AccessoryID because it is parsed with new Guid, which
                    // throws on an empty or malformed value.
                    WebUtils.AssertExist(Request["AccessoryID"], HRResource.GetResource("参数AccessoryID不能为空!", "009039046190"));

                    Accessory obj = Accessory.GetInstance(new Guid(Request["AccessoryID"]));

                    accessoryName.Text = obj.Name;
                    // Selects the list item whose value equals the record's CategoryID as text.
                    WebUtils.SetListControlSelectedItem(category, obj.CategoryID.ToString());
                }
            }
        }

        /// <summary>
        /// 对上传的附件有效性做了验证
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        private bool CheckFileInfo(HttpPostedFile upload)
        {
            //附件大小控制
            if (upload.ContentLength >= 2097152)
            {
                // Reached when ContentLength is 2097152 bytes (2 × 1024 × 1024) or more, so a file
                // of exactly 2 MB is also refused.
                lterrmsg.Text = HRResource.GetResource("上传附件的大小不能超过2M! ", "009039046191");
                return false;

            }

            return true;
        }

        //新建记录
        private bool DoCreate()
        {
            //取出传文件
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.FileName.Trim() == string.Empty)
            {
                // Creating requires a file; a blank file name means nothing was chosen.
                lterrmsg.Text = HRResource.GetResource("必须选择要上传的附件!", "009039046192");
                return false;
            }

            HttpPostedFile hPfile = this.uploadFile.PostedFile;

            if (!CheckFileInfo(hPfile))
            {
                return false;
            }

            string strPath = hPfile.FileName;

            // The posted name may hold a full client path; keeping the last backslash-separated
            // piece turns "C:\docs\cv.pdf" into "cv.pdf", and a bare name stays as it is.
            string[] temp = strPath.Split('\\');
            string fileName = temp[temp.Length - 1];
            int nFileLen = hPfile.ContentLength;
            // The buffer is sized from ContentLength, so the whole upload is held in memory;
            // CheckFileInfo has already kept it under 2 MB.
            byte[] byData = new Byte[nFileLen];
            hPfile.InputStream.Read(byData, 0, nFileLen);

            //写入数据并创建对象
            Accessory.Create(accessoryName.Text, new Guid(category.SelectedItem.Value), hPfile.ContentType, byData, fileName, DateTime.Now);

            return true;
        }

        private bool DoUpdate()
        {
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.FileName.Trim() == string.Empty)
            {
                // With no new file, only the name and category change and the stored content is
                // left as it was.
                Accessory.Update(new Guid(hdAccessoryID.Value), accessoryName.Text, new Guid(category.SelectedItem.Value));

                return true;
            }

            HttpPostedFile hPfile = this.uploadFile.PostedFile;

            if (!CheckFileInfo(hPfile))
            {
                return false;
            }

            // Unlike DoCreate, this path passes only the content type and bytes, not the file
            // name.
            int nFileLen = hPfile.ContentLength;
            byte[] byData = new Byte[nFileLen];
            hPfile.InputStream.Read(byData, 0, nFileLen);

            //写入数据并更新对象
            Accessory.Update(new Guid(hdAccessoryID.Value), accessoryName.Text, new Guid(category.SelectedItem.Value), hPfile.ContentType, byData);
            return true;
        }






        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // IsValid reflects RequiredFieldValidator1, so an empty attachment name stops here.
            if (!IsValid)
            {
                lterrmsg.Text = HRResource.GetResource("输入的附件信息有误!", "009039046193");
                return;
            }

            // Mode comes from view state, so it is still set on this postback.
            WebUtils.AssertExist(Mode, HRResource.GetResource("参数Mode不能为空!", "009039046189"));

            try
            {
                if (Mode == "Add")
                {
                    // DoCreate has already written its own message to lterrmsg when it returns
                    // false; returning keeps that message and skips the close script.
                    if (!DoCreate())
                    {
                        return;
                    }
                }
                else if (Request["Mode"] == "Edit")
                {
                    // The hidden field holds the ID set on the first load; DoUpdate parses it as a
                    // Guid.
                    WebUtils.AssertExist(hdAccessoryID.Value, HRResource.GetResource("参数AccessoryID不能为空!", "009039046190"));
                    if (!DoUpdate())
                    {
                        return;
                    }
                }

                // Reached unless a Do method returned false or threw; the script marks the dialog
                // result true and closes the popup.
                lbscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception err)
            {
                // Any exception, such as a malformed Guid or a failure inside Accessory, is shown
                // as its message text.
                lterrmsg.Text = err.Message;
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first, so the Load and Click handlers are attached before
            // base.OnInit.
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
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion
    }
}
