/*
 * Validates an uploaded Excel file of actual appraisal details, loads one named sheet from it, and
 * hands the result to ActualDetailWizard2.aspx through Session. Page_Load keeps the exam type from
 * the query string in a hidden field and works out which import template link to offer.
 * ImageNext_Click runs the upload checks in a fixed order, parses the sheet with ExcelLoader,
 * stores the loaded data under Session[UploadFile], then transfers to the next wizard step with
 * the same examType.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI.Appraisal;
using Kingdee.ERP.HRMS.WebUI.UserControl;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// ActualDetailWizard1 的摘要说明。
	/// </summary>
	public class ActualDetailWizard1 : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.TextBox txtSheetName;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
		protected System.Web.UI.HtmlControls.HtmlGenericControl message;
		protected System.Web.UI.HtmlControls.HtmlInputHidden examType;
        public const string UploadFileId = "UploadFileId";
        public const string UploadFile = "UploadFile";
		protected string DownloadPath;
		protected System.Web.UI.WebControls.Literal ltscript;


		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ActualDetailWizard1));

			if (!IsPostBack)
			{
                // The query-string value is copied into the hidden field only on the first
                // request, so postbacks such as the Next click read examType from the posted form.
                examType.Value = Request["examType"].ToString();
			}

            // DownloadPath is not persisted, so it is rebuilt on every request. Culture "zh-cht"
            // maps to CHT and "en" maps to EN; every other culture maps to CHS. For example,
            // culture "en" with examType "1" gives "../Public/EN/ActualUnitImport.xls".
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
            
            if (examType.Value == "1")
            {
                DownloadPath += "ActualUnitImport.xls";
            }
            else
            {
                DownloadPath += "ActualImport.xls";
            }

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and Click handlers are
			// attached before those events fire.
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
            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            ImageNext.Text = HRResource.GetResource("下一步", "009036039622");
		}
		#endregion


		private void ImageNext_Click(object sender, System.EventArgs e)
		{
			// Each failed check writes a single alert script to ltscript and returns, so only the
			// first failing rule is reported.
			if(this.txtSheetName.Text==string.Empty)
			{
                ltscript.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009036040885") + "');";
				return;
			}

            if (this.uploadFile.PostedFile == null || this.uploadFile.PostedFile.ContentLength <= 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("上传文件不能空! ", "009036040886") + "');";
                return;
            }
            // The test is case-insensitive and only looks at the last three characters, so
            // "Data.XLS" passes while "Data.xlsx" is rejected.
            if (!this.uploadFile.PostedFile.FileName.ToLower().EndsWith("xls"))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！ ", "009036040887") + "');";
                return;
            }

            // The limit is 4 * 1024 * 1024 = 4,194,304 bytes, and a file of exactly that size is
            // accepted.
            if (this.uploadFile.PostedFile.ContentLength > 1024 * 1024 * 4)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！ ", "009036040888") + "');";
                return;
            }

            try
            {
                DocumentLoader uploadFileStream = new ExcelLoader(uploadFile.PostedFile.InputStream, this.txtSheetName.Text);

                // Session[UploadFile] holds whatever Load returns and is the handoff to the next
                // step. A parse failure leaves the previous session value unchanged.
                this.Session[UploadFile] = uploadFileStream.Load();
            }
            catch (Exception ex)
            {
                // The exception text goes through EscapeString before it is placed inside the
                // quoted JavaScript alert.
                this.ltscript.Text = "alert('" + EscapeString(ex.Message) + "');";
                return;
            }

			//转到输入确认定义信息界面
			Server.Transfer("ActualDetailWizard2.aspx?examType=" + this.examType.Value);
		}
	}
}
