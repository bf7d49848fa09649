/*
 * Uploads an ID photo for the record named by the entryid query value. btSure_Click checks the
 * posted file's content type and size, then SaveToDataBase reads the bytes and updates the
 * record's existing Photo or creates a new one. The outcome is sent back as script in ltscript.
 * SaveToWebService instead writes the image under RCManage\Photos on disk, shrinking images larger
 * than 80 wide by 130 high, and uses ConverToUTF8 to build that file name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// AddPhoto 的摘要说明。
	/// </summary>
	public class AddPhoto : Kingdee.HR.Base.KDBasePage
	{
        protected KDErpButton btCancel;
        protected HtmlInputFile fphoto;
        protected System.Web.UI.WebControls.Literal errmsg;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected KDErpButton btSure;
        protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(AddPhoto));
		}

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The page is its own Page, so this hooks Page_Init to the Init event, and
        /// InitializeComponent runs there.
        /// </summary>
        public AddPhoto()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
		{    
            this.btSure.Click += new System.EventHandler(this.btSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btCancel.Text = HRResource.GetResource("取消", "009039044262");
            btSure.Text = HRResource.GetResource("确定", "009039044261");
		}
        #endregion

        /// <summary>
        /// The type check relies only on the ContentType sent by the browser. On success the script
        /// sets m_dictReturn to true and closes the window. Failures show WarnMsgDlg.
        /// </summary>
        private void btSure_Click(object sender, System.EventArgs e)
        {
            //上传文件
            HttpPostedFile myFile = fphoto.PostedFile;
            // When no file was posted, nothing is written to ltscript.
            if (myFile != null)
            {
                //下面的代码限制了上传文件的类型为jpg、gif和bmp格式
                if ((myFile.ContentType == "image/jpeg" || myFile.ContentType == "image/gif" || myFile.ContentType == "image/jpg" || myFile.ContentType == "image/pjpeg" || myFile.ContentType == "image/bmp"))
                {
                    // 51200 is 50 x 1024 bytes, matching the 50K message. A file of exactly 51200
                    // bytes is rejected.
                    if (myFile.ContentLength < 51200)
                    {
                        try
                        {
                            // entryid must parse as a Guid; a bad or missing value throws and is
                            // shown as a warning by the catch below.
                            Guid empid = new Guid(Request.QueryString["entryid"]);
                            SaveToDataBase(myFile, empid);
                            //设置接收返回值
                            ltscript.Text = "m_dictReturn=true;window.close();";
                        }
                        catch (Exception ex)
                        {
                            // The message is escaped for a JavaScript string so that quotes in it
                            // cannot end the string literal.
                            ltscript.Text = "WarnMsgDlg(\"" + HttpUtility.JavaScriptStringEncode(ex.Message) + "\");";
                        }
                    }
                    else
                    {
                        ltscript.Text =  "WarnMsgDlg(\"" + HRResource.GetResource("照片文件大小不能超过50K！", "009039046197") + "\");";
                        return;
                    }
                }
                else
                {
                    ltscript.Text = "WarnMsgDlg(\"" + HRResource.GetResource("照片文件类型必须为GIF或JPEG！", "009039046198") + "\");";
                }
            }

        }

        #region 保存到数据库中
        /// <summary>
        /// 保存到数据库中
        /// </summary>
        void SaveToDataBase(HttpPostedFile myFile, Guid empid)
        {
            // Reads the whole upload into a buffer of ContentLength bytes, keeps only the file
            // name, then saves the photo with the applicant id, type 1, data, name, date and
            // content type.
            int len = myFile.ContentLength;
            byte[] buffer2 = new byte[len];
            myFile.InputStream.Read(buffer2, 0, len);

            string fileName = myFile.FileName;
            // IndexOf > 0 needs a backslash after the first character. "C:\pics\a.jpg" has its
            // last backslash at index 7, so Substring(8, 5) yields "a.jpg". A name with a single
            // leading backslash is kept as is.
            if (myFile.FileName.IndexOf("\\") > 0)
            {
                fileName = myFile.FileName.Substring(myFile.FileName.LastIndexOf("\\") + 1, myFile.FileName.Length - myFile.FileName.LastIndexOf("\\") - 1);
            }

            //先判断是否已存在
            DataTable dt = Photo.GetInfoByApplicantID(empid);

            Photo photoInfo;
            // With no row, a new Photo with a fresh Guid is created. Otherwise the first row's FID
            // selects the Photo that is overwritten.
            if (dt.Rows.Count == 0)
            {
                photoInfo = new Photo();
                photoInfo.ID = Guid.NewGuid();
            }
            else
            {
                if (dt.Rows[0]["FID"] is DBNull)
                {
                    return;
                }
                photoInfo = new Photo(new Guid(dt.Rows[0]["FID"].ToString()));
            }

            photoInfo.EntryID = empid;
            photoInfo.Type = 1;//证件照
            photoInfo.Data = buffer2;
            photoInfo.FileName = fileName;
            // Parsing the short date string drops the time of day, leaving midnight of today.
            photoInfo.CreateDate = DateTime.Parse(DateTime.Now.ToShortDateString());
            photoInfo.PhotoType = myFile.ContentType;

            photoInfo.Save();
        }
        #endregion

        #region 保存到WebService中
        /// <summary>
        /// Works on bytes that have already been read. It throws if RCManage\Photos is missing
        /// under the application root, and turns any write failure into an exception with a
        /// permissions message.
        /// </summary>
        void SaveToWebService(HttpPostedFile myFile, byte[] buffer2)
        {
            string fileName = myFile.FileName;
            if (myFile.FileName.IndexOf("\\") > 0)
            {
                fileName = myFile.FileName.Substring(myFile.FileName.LastIndexOf("\\") + 1, myFile.FileName.Length - myFile.FileName.LastIndexOf("\\") - 1);
            }

            // With a null buffer nothing is written.
            if (buffer2 != null)
            {
                //检查是否存在
                if (!Directory.Exists(base.Request.PhysicalApplicationPath + "RCManage\\Photos"))
                {
                    throw new Exception(HRResource.GetResource("请确认WEB服务器[SiteFile\\WebUI\\RCManage]的目录下存在Photos文件夹！", "009039046200"));
                }
                //证件照的上传路径
                string PicPath = base.Request.PhysicalApplicationPath + "RCManage\\Photos\\" + ConverToUTF8(fileName);

                MemoryStream memoryStream = new MemoryStream(buffer2);
                System.Drawing.Image img = System.Drawing.Image.FromStream(memoryStream);
                //如果上传的照片的规格是130*80，则保存为原来的图
                if (img.Height <= 130 && img.Width <= 80)
                {
                    try
                    {
                        myFile.SaveAs(PicPath);
                    }
                    catch
                    {
                        throw new Exception(HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046199"));
                    }
                }
                //不是规格的照片则自动剪切
                else
                {
                    //先判断是JPEG、GIF还是BMP
                    ImageFormat imgFormat = ImageFormat.Bmp;    //默认为BMP
                    if ((myFile.ContentType == "image/jpeg" || myFile.ContentType == "image/pjpeg" || myFile.ContentType == "image/jpg"))
                    {
                        imgFormat = ImageFormat.Jpeg;
                    }
                    else if ((myFile.ContentType == "image/gif"))
                    {
                        imgFormat = ImageFormat.Gif;
                    }
                    else if ((myFile.ContentType == "image/bmp"))
                    {
                        imgFormat = ImageFormat.Bmp;
                    }

                    //当图片的短高和长宽大于格式的料则按比例压缩          
                    float imgsizeratio = (float)(img.Height) / (float)(img.Width);
                    float newimgsizeratio = 1.625f;              //格式高130宽80比例   
                    if (imgsizeratio > newimgsizeratio)
                    {
                        //比较短高和格式高的比率
                        float ratio = (float)130 / ((float)img.Height);
                        Size newSize = new Size();
                        // The int casts truncate, so a side can come out one pixel short of the
                        // exact ratio.
                        newSize.Height = (int)(img.Height * ratio);
                        newSize.Width = (int)(img.Width * ratio);
                        Bitmap objImage = new Bitmap(img, newSize);

                        //保存                    
                        try
                        {
                            objImage.Save(PicPath, imgFormat);
                        }
                        catch
                        {
                            throw new Exception(HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046199"));
                        }
                    }
                    else
                    {
                        //比较长宽和格式宽的比率
                        float ratio = (float)80 / ((float)img.Width);
                        Size newSize = new Size();
                        newSize.Height = (int)(img.Height * ratio);
                        newSize.Width = (int)(img.Width * ratio);
                        Bitmap objImage = new Bitmap(img, newSize);

                        //保存                    
                        try
                        {
                            objImage.Save(PicPath, imgFormat);
                        }
                        catch
                        {
                            throw new Exception(HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046199"));
                        }
                    }
                }
            }
        }
        #endregion

        #region 转换成utf8
        /// <summary>
        /// Keeps characters with codes 0 to 255 as they are and replaces every other character with
        /// the uppercase hex of its UTF-8 bytes, with no separators. Example: U+4E2D becomes
        /// E4B8AD. Each UTF-16 unit is encoded on its own, so half of a surrogate pair yields the
        /// replacement bytes EF BF BD.
        /// </summary>
        string ConverToUTF8(string s)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {

                char c = s[i];
                if (c >= 0 && c <= 255)
                {
                    sb.Append(c.ToString());
                }
                else
                {

                    byte[] nums = System.Text.Encoding.UTF8.GetBytes(c.ToString());

                    for (int j = 0; j < nums.Length; j++)
                    {

                        int k = nums[j];
                        if (k < 0) k += 256;
                        sb.Append(k.ToString("X"));
                    }
                }
            }
            return sb.ToString();
        }
        #endregion
	}
}
