/*
 * Sends an attachment to the browser from one of two sources, chosen by the flag query value. With
 * flag 0 it loads a PubAttachmentFile by the Guid in FileID and writes its stored bytes. Otherwise
 * it serves the file at SavePath\pid\FileName on disk, but only when IsInsideFolder confirms that
 * the process folder stays under the base folder and the file stays under the process folder. Both
 * sources name the download through ConvertToUTF8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Sys;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.FormManage
{
	public class AccessoryDownload : Kingdee.HR.Base.KDBasePage
	{
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            string type = Request.QueryString["flag"];         

            if (type == "0")
            {
                string fileId = Request["FileID"];
                if (fileId != null && fileId != "")
                {

                    // new Guid throws FormatException when FileID is not in Guid form, and nothing
                    // here catches it.
                    PubAttachmentFile p = new PubAttachmentFile(new Guid(fileId));

                    if (p != null)
                    {
                        Response.ContentType = p.ContentType;
                        Response.ContentEncoding = System.Text.Encoding.Unicode;
                        Response.AppendHeader("Content-Disposition", "attachment;filename=\"" + ConvertToUTF8(p.FileName) + "\"");

                        if (p.Content != null)
                        {
                            Response.BinaryWrite(p.Content);
                            // Ends the response right after the bytes, so no page markup follows
                            // them.
                            Response.End();
                        }
                    }
                }
            }
            else
            {
                base.PrepareResources(typeof(AccessoryDownload));
			WebUtils.AssertExist(Request.QueryString["FileName"],HRResource.GetResource("必须提供附件名","009001025964"));
			WebUtils.AssertExist(Request.QueryString["ProcessInsID"],HRResource.GetResource("必须提供附件所属的流程","009001025965"));
			string pid = Request.QueryString["ProcessInsID"];
			string fileName = Request.QueryString["FileName"];


			string baseDir = Server.MapPath(AccessoryUpload.SavePath);
			string instanceDir = string.Format("{0}\\{1}",baseDir,pid);
			string path = string.Format("{0}\\{1}\\{2}",baseDir,pid,fileName);

			// The first check keeps a pid such as ..\x from leaving the base folder, and the
			// second keeps FileName from leaving the process folder.
			if (IsInsideFolder(baseDir, instanceDir) && IsInsideFolder(instanceDir, path) && File.Exists(path)) 
			{
				Response.Charset = "utf-8";
				Response.AddHeader("Content-Disposition", "attachment;filename=\""+ ConvertToUTF8(fileName)+ "\"");
				FileStream fs =  null;
				// Read errors are swallowed, so a failed read sends the headers with no body, and
				// the finally block always closes the stream.
				try 
				{
					fs = File.OpenRead(path);
					byte[] content = new byte[fs.Length];
					fs.Read(content,0,(int)fs.Length);
					Response.BinaryWrite(content);
				} 
				catch 
				{}
				finally
				{
					if (fs!= null)
					{
						fs.Close();
					}
				}
			}

            }

		}


        /// <summary>
        /// Resolves both paths to absolute form, which applies any .. segments, then compares
        /// prefixes ignoring case. The root gets exactly one trailing separator, so C:\a\bc is not
        /// taken as inside C:\a\b. Any error from GetFullPath, such as illegal characters, counts
        /// as outside.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Characters 0 to 255 pass unchanged, so é stays é. Higher characters become
        /// percent-encoded UTF-8 bytes, so 中 gives %E4%B8%AD.
        /// </summary>
        private string ConvertToUTF8(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c >= 0 && c <= 255)
                {
                    b.Append(c.ToString());
                    continue;
                }
                byte[] byteStr = System.Text.Encoding.UTF8.GetBytes(c.ToString());
                foreach (byte bt in byteStr)
                {
                    int letter = (int)bt;
                    if (letter < 0)
                    {
                        letter += 256;
                    }

                    // Every byte reaching here is 0x80 or more, so format X always gives two hex
                    // digits.
                    b.Append("%" + letter.ToString("X"));
                }
            }
            return b.ToString();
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
