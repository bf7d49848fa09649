/*
 * Streams an applicant photo looked up by the ID request value. It sends the image either as
 * stored or shrunk to fit a box 80 wide by 130 high.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ApplicantPhoto 的摘要说明。
	/// </summary>
	public class ApplicantPhoto : KDBasePage
	{
        private void Page_Load(object sender, System.EventArgs e)
		{
            Photo img = new Photo(new Guid(Request["ID"]));
            byte[] o = img.Data;
            Response.ContentType = img.PhotoType;
            if (o != null)
            {
                // The BigImage comparison ignores case, so "TRUE" also returns the stored bytes.
                if (Request["BigImage"] != null && Request["BigImage"].ToLower() == "true")
                {
                    Response.BinaryWrite(o);
                }
                else
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(o);
                    System.Drawing.Image orign = System.Drawing.Image.FromStream(ms);

                    // An image already within 80 by 130 is sent unchanged, so the output is only
                    // ever scaled down.
                    if (orign.Height <= 130 && orign.Width <= 80)
                    {
                        Response.BinaryWrite(o);
                    }
                    else
                    {
                        float sclae = (float)orign.Height / orign.Width;
                        // 52/32 equals 130/80, the height-to-width ratio of the target box, so
                        // taller images are limited by height and wider ones by width. For
                        // example, an image 400 high by 200 wide has ratio 2.0, which is above
                        // 1.625, so p is 0.325 and the result is 130 by 65.
                        float testscale = 52f / 32f;
                        if (sclae > testscale)   //以高为主缩放
                        {
                            float p = 130f / orign.Height;
                            Size size = new Size();
                            size.Height = (int)(orign.Height * p);
                            size.Width = (int)(orign.Width * p);
                            Bitmap newImage = new Bitmap(orign, size);
                            MemoryStream newms = new MemoryStream();
                            // The resized image is encoded as BMP regardless of the stored format.
                            newImage.Save(newms, System.Drawing.Imaging.ImageFormat.Bmp);
                            Response.BinaryWrite(newms.ToArray());
                        }
                        else  //以宽为主缩放
                        {
                            // For example, 200 by 200 has ratio 1.0, so p is 0.4 and the result is
                            // 80 by 80. The int casts drop fractional pixels.
                            float p = 80f / orign.Width;
                            Size size = new Size();
                            size.Height = (int)(orign.Height * p);
                            size.Width = (int)(orign.Width * p);
                            Bitmap newImage = new Bitmap(orign, size);
                            MemoryStream newms = new MemoryStream();
                            newImage.Save(newms, System.Drawing.Imaging.ImageFormat.Bmp);
                            Response.BinaryWrite(newms.ToArray());
                        }
                    }
                }
            }  
            // Runs even when Data is null, so such a request gets only the content type and an
            // empty body.
            Response.Flush();
        } 
         

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		#region 初始化设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
	}
}
