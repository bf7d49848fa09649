/*
 * First step of an attendance import: the page checks an uploaded file, hands its stream to
 * ExcelLoader to store on the server, and redirects to AttendanceInfoLoadStep1.aspx with the
 * stored path in the query string. Checks run in order and stop at the first failure, writing a
 * localized message into the message element. A failure while storing is reported in the same
 * element.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class AttendanceInfoLoadStep : Kingdee.HR.Base.KDBasePage
    {
        public const string UploadFileId = "UploadFileId";
        public const string UploadFile = "UploadFile";

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(AttendanceInfoLoadStep));
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageNext.Click += new System.EventHandler(this.ImageNext_Click);
            this.ImageNext.Text = HRResource.GetResource("下一步", "009019031001");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                this.message.InnerHtml = HRResource.GetResource("上传文件不能空! ", "009019032828");
                return;
            }

            // Only the lower-cased end of the name is tested, so "Data.XLS" passes while
            // "Data.xlsx" is rejected.
            if (!uploadFile.PostedFile.FileName.ToLower().EndsWith("xls"))
            {
                this.message.InnerHtml = HRResource.GetResource("导入的文件格式必须是Excel！ ", "009019032829");
                return;
            }

            // 4194304 is 4 × 1024 × 1024 bytes, so a file of exactly that size is still accepted.
            if (uploadFile.PostedFile.ContentLength > 4194304)
            {
                this.message.InnerHtml = HRResource.GetResource("导入的文件大小不能超过4M！ ", "009019032830");
                return;
            }

            try
            {
                ExcelLoader excelLoader = new ExcelLoader(uploadFile.PostedFile.InputStream);
                // The path returned by the loader is kept in the hidden field and also passed on
                // to the next step in the query string.
                this.hdFilePath.Value = excelLoader.UpLoadFileToServer();

                //转发到下一步
                this.Response.Redirect("AttendanceInfoLoadStep1.aspx?hdFilePath=" + this.hdFilePath.Value);
            }
            catch (Exception ex)
            {                
                // When the server's OS version string contains "NT 5.2", the failure is shown as a
                // request to grant the Users group write access to the CydaLix folder under the
                // page directory; otherwise the raw exception message is shown.
                string theOSVersion = System.Environment.OSVersion.ToString().ToUpper();
                if (theOSVersion.IndexOf("NT 5.2") != -1)
                {
                    //Win2K3
                    string pageXLSPath = Server.MapPath("") + "\\CydaLix";
                    this.message.InnerHtml = string.Format(HRResource.GetResource("请先设置WEB服务器[{0}]的目录安全性，给予[Users]用户组[写入]权限！", "009019032831"), pageXLSPath);
                }
                else
                {
                    this.message.InnerHtml = ex.Message;
                }
            }
        }

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected System.Web.UI.HtmlControls.HtmlGenericControl message;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilePath;
	
	}
}
