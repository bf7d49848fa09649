/*
 * First step of an attendance import wizard. It takes the path of an uploaded Excel workbook from
 * the hdFilePath request field, keeps it in view state across postbacks and lists the workbook's
 * sheets in a dropdown. When Next is clicked, the chosen sheet is read into a DataTable and stored
 * in session under the UploadFile key. The request is then transferred to the second step page.
 * Errors from reading are written to the message element and keep the user on this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// Summary description for AttendanceInfoLoadStep1.
	/// </summary>
	public partial class AttendanceInfoLoadStep1 : Kingdee.HR.Base.KDBasePage
	{
		#region WebControls

        protected System.Web.UI.WebControls.TextBox txtSheetName;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl message;
        protected System.Web.UI.WebControls.DropDownList ddlSheetName;
	
		#endregion

        public const string UploadFileId = "UploadFileId";

        /// <summary>
        /// Session key under which the loaded sheet table is handed to the next step.
        /// </summary>
        public const string UploadFile = "UploadFile";

        /// <summary>
        /// The getter returns an empty string, never null, when nothing has been stored, so callers
        /// can compare with "" directly.
        /// </summary>
        private string FilePath
        {
            get 
            {
                if (ViewState["FilePath"] != null)
                {
                    return ViewState["FilePath"].ToString();
                }
                return "";
            }
            set 
            {
                ViewState["FilePath"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AttendanceInfoLoadStep1));
            if (!this.Page.IsPostBack)
            {
                #region 获得上传的excel文件

                // Only a non-empty request value overwrites the stored path. A later postback
                // without the field keeps the earlier path.
                if (Request["hdFilePath"] != null && Request["hdFilePath"].ToString() != "")
                {
                    FilePath = Request["hdFilePath"].ToString();
                }

                if (FilePath != "")
                {
                    // Sheets are listed only if a schema table with rows comes back; otherwise the
                    // dropdown stays as declared and Next will report an empty sheet name.
                    DataTable tblSchema = ExcelLoader.GetExcelSchema(FilePath);

                    if (tblSchema != null && tblSchema.Rows.Count > 0)
                    {
                        string strSheetName = "";
                        ddlSheetName.Items.Clear();
                        // The first schema column holds the sheet name. Every trailing '$' is
                        // stripped, so a schema entry 'Sheet1$' is listed and later passed to
                        // GetDataFromExcel as 'Sheet1'. Text and value are the same trimmed name.
                        for (int i = 0; i < tblSchema.Rows.Count; i++)
                        {
                            strSheetName = tblSchema.Rows[i][0].ToString();
                            while (strSheetName.EndsWith("$"))
                            {
                                strSheetName = strSheetName.Substring(0, strSheetName.Length - 1);
                            }
                            ListItem lt = new ListItem(strSheetName, strSheetName);
                            ddlSheetName.Items.Add(lt);
                        }
                    }
                }

                #endregion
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
			this.Load += new System.EventHandler(this.Page_Load);
            this.ImageNext.Click += new System.EventHandler(this.ImageNext_Click);
            this.ImageNext.Text = HRResource.GetResource("下一步", "009019031001");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
		}
		#endregion

        /// <summary>
        /// Validates the stored path and the selected sheet, loads the sheet, then moves on. Each
        /// failure writes a message and returns before the transfer.
        /// </summary>
        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            string sheetName = "";
           
            sheetName = ddlSheetName.SelectedValue;

            

            // The path is checked first because without a file no sheet list could have been
            // built.
            if (FilePath == null || FilePath == "")
            {
                this.message.InnerHtml = this.Resources["1071036"];
                return;
            }
            if (sheetName == "")
            {
                this.message.InnerHtml = HRResource.GetResource("工作表名称不能为空！", "009019032827");
                return;
            }
            // Any exception from reading the workbook is shown as its message text. Because the
            // session assignment comes after the read, a failed read leaves any earlier session
            // value untouched.
            try
            {
                DataTable loadedValue = ExcelLoader.GetDataFromExcel(FilePath, sheetName);             
                Session[UploadFile] = loadedValue;
            }
            catch (Exception exp)
            {
                this.message.InnerHtml = exp.Message;
                return;
            }

            // Server.Transfer hands over to the next page within the same request on the server,
            // with no client redirect; the table stays reachable there through
            // Session[UploadFile].
            Server.Transfer("AttendanceInfoLoadStep2.aspx");
        }

	}
}
