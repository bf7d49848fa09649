/*
 * Streams one stored attachment to the browser as a download. The file is picked by the `id` query
 * value and loaded through `AttachmentFile` using the session's connection string. It sets the
 * content type and a `Content-Disposition` header whose file name goes through `ConverToUTF8`,
 * writes the bytes, and ends the response.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// AttachDown 的摘要说明。
	/// </summary>
	public class AttachmentFileList : KDBasePage
	{
		/// <summary>
		/// Always left empty by the shown code.
		/// </summary>
		protected string Msg="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			//从地址栏获得ID的值
			string ID=Request["id"];
			// Throws if the session has no `ConnectionString` entry, even when no id is given.
			string strConnStr=Session["ConnectionString"].ToString();
			if(ID!=null&&ID!="")
			{
				//实例化该文件记录
				AttachmentFile o=new AttachmentFile(new Guid(ID),strConnStr);
				if(o!=null)
				{
					//设置ContentType的值，流的形式
					//根据文件类型设定
					Response.ContentType=o.ContentType;
					Response.ContentEncoding=System.Text.Encoding.Unicode;
					//正确的写法,支持文件名字中出现中文
					Response.AppendHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(o.FileName)+"\"");	
					// If the attachment has no content, nothing is written and the page renders
					// normally.
					if(o.Content!=null)
					{
							Response.BinaryWrite(o.Content);
							this.Msg="";	
						// `Response.End` stops all further processing so no page markup follows
						// the file bytes.
						Response.End();
					}
				}
			}
		}

		/// <summary>
		/// Leaves characters 0–255 as they are and percent-encodes every other character as its
		/// UTF-8 bytes in upper-case hex. For example, '€' (U+20AC) becomes the bytes E2 82 AC,
		/// which give "%E2%82%AC".
		/// </summary>
		private string ConverToUTF8(string s)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int i = 0; i < s.Length; i++)
				{				
					char c = s[i];		
					if (c >= 0 && c <= 255)
					{				
						sb.Append(c);	
					}	
					else	
					{					
						byte[] b;	
						b = System.Text.Encoding.UTF8.GetBytes(c.ToString());					
						for (int j = 0; j < b.Length; j++)					
						{
							int k = b[j];	
							if (k < 0)		
								k += 256;	
							// Every non-ASCII UTF-8 byte is at least 0x80, so each code is always
							// two hex digits.
							sb.Append("%" + Convert.ToString(k, 16).ToUpper());						
						}	
					}	
				}	
				return sb.ToString();
			}

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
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
