/*
 * Runs step one of the appraisal-result import wizard: choose an Excel file and the worksheet to
 * read. The exam type comes from the request and is kept in a hidden input. Together with the UI
 * culture, it picks which template file the page offers for download. On Next, the upload is
 * checked, the sheet is loaded into session under the UploadFile key, and the request is
 * transferred to step two with the period and status parameters forwarded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核结果导入
    /// </summary>
    #region
    public class APResultWizard1 : Kingdee.HR.Base.KDBasePage
    {
        #region 文件上传
        /// <summary>
        /// Session key names shared with the later wizard steps.
        /// </summary>
        public const string UploadFileId = "UploadFileId";          //Session中上传后文件的编号，用于下一步地 疏忽检查。
        public const string UploadFile = "UploadFile";              //Session中上传后文件的编号，用于下一步地 疏忽检查。
        #endregion

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected TextBox txtSheetName;
        protected HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected HtmlGenericControl message;
        protected HtmlInputHidden examType;
        protected string DownloadPath;
        protected Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(APResultWizard1));
            if (!IsPostBack)
            {
                // Only read on the first request; the hidden input carries it across postbacks, so
                // the page needs examType in its first URL.
                examType.Value = Request["examType"].ToString();
            }
            // Culture picks the template folder: "zh-cht" gives CHT, "en" gives EN, any other
            // culture gives CHS.
            if (CultureName.ToLower() == "zh-cht")
            {
                DownloadPath = "../Public/CHT/";
            }
            else if (CultureName.ToLower() == "en")
            {
                DownloadPath = "../Public/EN/";
            }
            else
            {
                DownloadPath = "../Public/CHS/";
            }
            // Exam type "1" uses the unit template, e.g. culture "en" with type "1" gives
            // "../Public/EN/UnitResultImport.xls".
            if (examType.Value == "1")
            {
                DownloadPath += "UnitResultImport.xls";
            }
            else
            {                
                DownloadPath += "ResultImport.xls";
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
            this.ImageNext.Click += new System.EventHandler(this.ImageNext_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            
            btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            ImageNext.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下一步", "009036039622");
        }
        #endregion

        #region 下一步
        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            // Checks stop at the first failure and show it as a client alert: sheet name, then a
            // non-empty file, then the extension, then the size.
            if (txtSheetName.Text == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009036040885") + "');";
                return;
            }
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("上传文件不能空! ", "009036040886") + "');";
                return;
            }

            // The match ignores case, so ".XLS" passes, but ".xlsx" does not end with "xls" and is
            // rejected.
            if (!uploadFile.PostedFile.FileName.ToLower().EndsWith("xls"))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！ ", "009036040887") + "');";
                return;
            }
            // 4 * 1024 * 1024 = 4194304 bytes; exactly that size is still accepted.
            if (uploadFile.PostedFile.ContentLength > 4 * 1024 * 1024)//大于4M
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！ ", "009036041570") + "');";
                return;
            }

            try
            {
                ExcelLoader el = new ExcelLoader(uploadFile.PostedFile.InputStream, txtSheetName.Text);
                // The loaded sheet is kept in session for the next wizard page; any load error,
                // such as a wrong sheet name, is escaped and shown as an alert instead.
                Session[UploadFile] = el.Load();
            }
            catch (Exception ex)
            {
                ltscript.Text = "alert('" + this.EscapeString(ex.Message) + "');";
                return;
            }

            // Server.Transfer keeps the current request, so the session data written above is
            // available to step two.
            Server.Transfer("APResultWizard2.aspx?periodId=" + Request["periodId"] + "&periodName=" + Request["periodName"] + "&examType=" + examType.Value + "&status=" + Request["status"]);
       
        }
        #endregion
    }
    #endregion
}
