/*
 * Sends one employee's photo as the response body, as raw image bytes, for the EmployeeID in the
 * query string. It loads the employee record and builds a path under ../HumanManage/Photos. It
 * swaps in a placeholder image chosen by the page culture when the stored name is a placeholder or
 * the file is not on disk. If the attachment table returns a content type for the employee, it
 * writes those stored bytes, either whole or scaled to fit an 80×130 box. Otherwise it reads the
 * file at the chosen path.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.HumanManage
{
    using KCC = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log;
    using BaseManage = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseManage;
    using HumanSystem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using HumanBO = Kingdee.ERP.HRMS.Human.BO;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;

    /// <summary>
    /// EmployeePhoto 的摘要说明。
    /// </summary>
    public class EmployeePhoto : KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeePhoto));
            Guid empID = Guid.Empty;

            // With no EmployeeID, or an empty one, the page writes no image data.
            if (Request.QueryString["EmployeeID"] != null && Request.QueryString["EmployeeID"] != string.Empty)
            {
                WebUtils.AssertExist(Request.QueryString["EmployeeID"], HRResource.GetResource("必须提供照片的ID号", "009019031686"));
                // new Guid throws a FormatException on text that is not a GUID, so a malformed ID
                // ends the request with an error.
                empID = new Guid(Request.QueryString["EmployeeID"]);
                HumanSystem.Employee curEmp = HumanSystem. Employee.GetEmployee(empID);

                string strPhotoName = curEmp.PhotoName;

                // 显示职员照片的名称，如无照片，则显示"none.gif"
                string photoPath = "../HumanManage/Photos/"+strPhotoName;                //职员照片存放的路径和名称

                // 默认考虑是没有照片的，故查找默认图片"none.gif"是否存在
                if (strPhotoName.ToLower()=="none.gif" || strPhotoName.ToLower() == "none_cht.gif" || strPhotoName.ToLower() == "none_en.gif")
                {
                    // 默认考虑是没有照片的，故查找默认图片"none.gif"是否存在
                    if (this.Resources.Culture.Name.ToLower() == "zh-cht")
                    {
                        // The culture decides the placeholder: "zh-cht" maps to none_cht.gif, "en"
                        // to none_en.gif, and every other culture to none.gif.
                        photoPath = "../HumanManage/Photos/none_cht.gif";
                    }
                    else if (this.Resources.Culture.Name.ToLower() == "en")
                    {
                        photoPath = "../HumanManage/Photos/none_en.gif";
                    }
                    else
                    {
                        photoPath = "../HumanManage/Photos/none.gif";
                    }
                }
                // The same culture mapping runs again when the path from the record has no file
                // behind it, so a missing real photo also falls back to a placeholder.
                if (!File.Exists(Server.MapPath(photoPath)))//如果照片不存在，则导入默认照片
                {
                    if (this.Resources.Culture.Name.ToLower() == "zh-cht")
                    {
                        photoPath = "../HumanManage/Photos/none_cht.gif";
                    }
                    else if (this.Resources.Culture.Name.ToLower() == "en")
                    {
                        photoPath = "../HumanManage/Photos/none_en.gif";
                    }
                    else
                    {
                        photoPath = "../HumanManage/Photos/none.gif";
                    }
                }

                //先从照片附件表取照片，判断是否存在。
                string photoContentType = HumanSystem. Accessory.GetPhotoContentType(empID);
                // The content type, not the bytes, picks the branch. If a type exists but the
                // content is null, only Flush runs and the body stays empty; the disk fallback
                // below runs only when the type is null or empty.
                byte[] photoContent = HumanSystem. Accessory.GetPhotoContent(empID);
                if (photoContentType != null && photoContentType != string.Empty)
                {
                    Response.ContentType = photoContentType;
                    if (photoContent != null)
                    {
                        //申请雇佣的处理用到了，要显示大照片
                        if (Request["BigImage"] != null && Request["BigImage"].ToLower() == "true")
                        {
                            // BigImage=true skips all resizing and sends the stored bytes
                            // unchanged.
                            Response.BinaryWrite(photoContent);
                        }
                        else
                        {
                            //处理图片大小
                            MemoryStream ms = new MemoryStream(photoContent);
                            // Decoding is needed only to read the dimensions. An image at most 80
                            // wide and 130 high is sent as stored.
                            System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                            //让小于定义的图片大小
                            if (img.Height <= 130 && img.Width <= 80)
                            {
                                Response.BinaryWrite(photoContent);
                            }
                            else
                            {
                                //定义高/宽=1.625
                                float reSize1 = (float)img.Height / img.Width;
                                float reSize2 = 1.625f;
                                // Height/width above 1.625 means height is the limiting side.
                                // Example: a 200×400 (w×h) image has ratio 2.0, Reduce = 130/400 =
                                // 0.325, giving 65×130. A 400×300 image has ratio 0.75, so it
                                // takes the width branch with Reduce = 80/400 = 0.2, giving 80×60.
                                if (reSize1 > reSize2)
                                {
                                    float Reduce = 130.0f / img.Height;
                                    Size TSize = new Size();
                                    TSize.Height = (int)(img.Height * Reduce);
                                    TSize.Width = (int)(img.Width * Reduce);
                                    // The scaled bitmap is re-encoded as BMP before it is written,
                                    // whatever the stored format was.
                                    Bitmap myBitmap = new Bitmap(img, TSize);
                                    MemoryStream ms1 = new MemoryStream();
                                    myBitmap.Save(ms1, ImageFormat.Bmp);
                                    Response.BinaryWrite(ms1.ToArray());
                                }
                                else
                                {
                                    float Reduce = 80.0f / img.Width;
                                    Size TSize = new Size();
                                    TSize.Height = (int)(img.Height * Reduce);
                                    TSize.Width = (int)(img.Width * Reduce);
                                    Bitmap myBitmap = new Bitmap(img, TSize);
                                    MemoryStream ms1 = new MemoryStream();
                                    myBitmap.Save(ms1, ImageFormat.Bmp);
                                    Response.BinaryWrite(ms1.ToArray());
                                }
                            }
                        }
                    }
                    Response.Flush();
                }
                else if (File.Exists(Server.MapPath(photoPath)))
                {
                    //读取默认的照片
                    try
                    {
                        // The whole file is read into one array. Any exception here is swallowed,
                        // so a read failure leaves the response without image data.
                        FileStream fs = File.OpenRead(Server.MapPath(photoPath));
                        int filelength = 0;
                        filelength = int.Parse(fs.Length.ToString());
                        photoContent = new byte[filelength];
                        fs.Read(photoContent, 0, filelength);
                        fs.Close();
                        if (photoContent != null)
                        {
                            Response.BinaryWrite(photoContent);
                        }
                        Response.Flush();
                    }
                    catch
                    {
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before base.OnInit runs.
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
