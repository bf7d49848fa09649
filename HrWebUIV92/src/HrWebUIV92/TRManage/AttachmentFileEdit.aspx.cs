/*
 * Runs an upload dialog that attaches one file to a material record. On OK it checks that a file
 * was posted and that its size is between 1 byte and 8 MB. It then reads the file fully into
 * memory, wraps it in an AttachmentFile with a fresh id and the materialid from the query string,
 * and saves it. After a save it sets the hidden refresh flag, and then either keeps the dialog
 * open for another upload or writes a script that closes the window. Any failure is shown in red
 * in the status label.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
	public class AttachmentFileEdit : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;

        /// <summary>
        /// 页面装载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AttachmentFileEdit));

            // The caption is set on every request, including postbacks.
            this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");
            
        }
		
        #region Override Method
        /// <summary>
        /// OnInit事件
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        #region 保存上传数据信息
        /// <summary>
        /// 保存上传数据信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            HttpPostedFile postedFile = upFile.PostedFile;

            // PostedFile is null when the form carried no file input at all; that case falls to
            // the final else branch.
            if (postedFile != null)
            {
                if (postedFile.ContentLength == 0)//上传的文件为空
                {
                    this.lblStatus.ForeColor = Color.Red; //字体颜色
                    this.lblStatus.Text = HRResource.GetResource("文件大小为0，上传失败！", "009039044257");
                    return;
                }

                // The limit is 8 * 1024 * 1024 = 8,388,608 bytes. A file of exactly that size is
                // accepted; one byte more is rejected before anything is read.
                if (postedFile.ContentLength > 8 * 1024 * 1024) //8M
                {
                    this.lblStatus.ForeColor = Color.Red; //字体颜色
                    this.lblStatus.Text = HRResource.GetResource("文件大小超过8M，上传失败！", "009039044258");
                    return;
                }

                try
                {
                    AttachmentFile afile = new AttachmentFile(); //附件对象
                    //初始化数据对象
                    afile.ID = Guid.NewGuid(); //创建一个新的GUID

                    afile.FileSize = postedFile.ContentLength; //大小
                    // The buffer is sized to the reported ContentLength and filled by a single
                    // Read call from the start of the upload stream.
                    byte[] fileContent = new byte[afile.FileSize];
                    postedFile.InputStream.Read(fileContent, 0, afile.FileSize);
                    afile.Content = fileContent;    //文件本身

                   
                    //文件种类
                    afile.ContentType = postedFile.ContentType;
                    
                    afile.Name = txtName.Text;      //文件名称
                    string strFileName = postedFile.FileName;
                    // When the client sends a full path, only the part after the last backslash is
                    // kept. For example, "C:\docs\a.pdf" becomes "a.pdf"; a name without a
                    // backslash is kept as sent.
                    if (strFileName.IndexOf("\\") != -1)
                    {
                        String[] aryFile = strFileName.Split('\\');
                        strFileName = aryFile[aryFile.Length - 1];
                    }
                    afile.FileName = strFileName;   //真实文件名称
                    afile.UploadDate = DateTime.Now; //上传时间
                    //上传文件所依存的资料的编号
                    afile.MaterialID = new Guid(Request["materialid"]);                   

                    // Save runs only after every field is set. A missing or malformed materialid
                    // makes new Guid throw on the line above, so the catch shows the error and
                    // nothing is stored.
                    afile.Save(); //保存上传数据信息


                    //触发刷新页面
                    this.hdRefresh.Value = "1";
                    // With continue-add ticked, the dialog stays open with a green message and a
                    // cleared name box. Otherwise the literal emits window.close() to the client.
                    if (this.cbxContinueAdd.Checked)
                    {
                        this.lblStatus.ForeColor = Color.Green;
                        this.lblStatus.Text = HRResource.GetResource("保存成功！", "009039044259");
                        txtName.Text = "";
                    }
                    else
                    {
                        ltScript.Text = "window.close();";
                    }
                }
                catch (Exception ex)
                {
                    lblStatus.ForeColor = Color.Red; //字体颜色
                    // The exception message is shown as is, including errors raised by Save.
                    lblStatus.Text = ex.Message;
                }
            }
            else
            {
                lblStatus.ForeColor = Color.Red; //字体颜色
                lblStatus.Text = HRResource.GetResource("文件不存在，请重新选择！", "009039044260");
            }
        }

        #endregion
    }
}
