/*
 * Uploads an image for the employee whose id is in the emid query value and stores its bytes as
 * that employee's photo. btSure_Click accepts JPEG, GIF and BMP content types under 51200 bytes,
 * then SaveToDataBase creates or updates the photo record through Accessory. On success the page
 * script sets m_dictReturn and closes the window; every rejection or exception redirects to the
 * error page with a URL-encoded message and detail joined by '~'.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// AddPhoto 的摘要说明。
	/// </summary>
	public class AddPhoto : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btCancel;
		protected System.Web.UI.HtmlControls.HtmlInputFile fphoto;
		protected System.Web.UI.WebControls.Literal errmsg;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btSure;

		public AddPhoto()
		{
			// Page_Init is attached here since this class does not override OnInit;
			// InitializeComponent then wires the click and load handlers and sets the button
			// captions.
			Page.Init += new System.EventHandler(Page_Init);
		}
		protected System.Web.UI.WebControls.Literal ltscript;

		#region 属性

		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.HumanManage.AddPhoto));
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{    
			this.btSure.Click += new System.EventHandler(this.btSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			btCancel.Text=HRResource.GetResource("取消","009019027595"); 
			btSure.Text=HRResource.GetResource("确定","009019027594"); 
		}


		private void btSure_Click(object sender, System.EventArgs e)
		{
			HttpPostedFile fp = fphoto.PostedFile;
			if(null!=fp)
			{
				// The name is "f" plus the current file time and the client name's last
				// dot-separated part, e.g. "me.small.jpg" gives "f<filetime>.jpg"; a name with no
				// dot is used whole as the extension.
				long Lnow = DateTime.Now.ToFileTime();
				string filename = "f"+Lnow.ToString();
				string tmpFilename = fp.FileName;
				string[] extendarr = tmpFilename.Split('.');
				filename = filename+"."+extendarr[extendarr.Length-1];

				// The type is the browser-sent ContentType string, compared exactly with each
				// listed value.
				if((fp.ContentType=="image/jpeg"||fp.ContentType=="image/gif"||fp.ContentType=="image/jpg"||fp.ContentType=="image/pjpeg"||fp.ContentType=="image/bmp"))
				{
					// 51200 bytes is 50 × 1024, the 50K limit named in the error text.
					if(fp.ContentLength<51200)
					{
						try
						{
							// A missing or non-Guid emid throws here and ends in the catch's error
							// redirect.
							Guid ID = new Guid(Request.QueryString["emid"]);
							Employee employ = new Employee(ID);
							employ.PhotoName = filename;
							SaveToDataBase(fp,ID);
							// Tells the opening window through m_dictReturn that a photo was
							// saved, then closes the dialog.
							ltscript.Text = "m_dictReturn=true;window.close();";

						}
						catch(Exception ee)
						{
							string m_ErrMsg = Server.UrlEncode(HRResource.GetResource("添加照片出错！","009019031050"));
							string m_DetailMsg = Server.UrlEncode(ee.Message);
							string m_URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+m_ErrMsg+"~"+m_DetailMsg;
							Response.Redirect(m_URL);
						}
					}
					else
					{
						string m_ErrMsg = Server.UrlEncode(HRResource.GetResource("添加照片失败！","009019031051"));
						string m_DetailMsg = Server.UrlEncode(HRResource.GetResource("照片文件大小不能超过50K！","009019031052"));
						string m_URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+m_ErrMsg+"~"+m_DetailMsg;
						Response.Redirect(m_URL);
					}
				}
				else
				{
					string m_ErrMsg = Server.UrlEncode(HRResource.GetResource("添加照片失败！","009019031051"));
					string m_DetailMsg = Server.UrlEncode(HRResource.GetResource("照片文件类型必须为GIF或JPEG！","009019031053"));
					string m_URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+m_ErrMsg+"~"+m_DetailMsg;
					Response.Redirect(m_URL);
				}

			}
			
		}

		private void SaveToDataBase(HttpPostedFile myFile,Guid empid)
		{
			int nFileLen = myFile.ContentLength;
			byte[] myData = new byte[nFileLen];
			myFile.InputStream.Read(myData, 0, nFileLen);

			//get filename and content-type and store in database
			string path = myFile.FileName;
			// Keeps only the part after the last backslash, so "C:\pics\me.jpg" becomes "me.jpg";
			// a backslash only at index 0 is left in place.
			if( myFile.FileName.IndexOf("\\")>0)
			{
				path=myFile.FileName.Substring(myFile.FileName.LastIndexOf("\\")+1,myFile.FileName.Length-myFile.FileName.LastIndexOf("\\")-1);
			}

			// An empty content type means the employee has no photo record yet, so one is created;
			// otherwise the existing record is updated.
			if(Accessory.GetPhotoContentType(empid)==string.Empty)
			{
				// Parsing the short date string back gives today's date with its time at midnight.
				Accessory.CreatePhoto(empid,myFile.ContentType,myData, DateTime.Parse(DateTime.Now.ToShortDateString()),path);
			}
			else
			{
				Accessory.UpdatePhoto(empid,myFile.ContentType,myData, DateTime.Parse(DateTime.Now.ToShortDateString()),path);
			}
		}
	}
}
