/*
 * Sends an applicant's photo as a file download. It finds the photo ID from the entryid request
 * value through Photo.GetInfoByApplicantID and percent-encodes the file name for
 * Content-Disposition through ConverToUTF8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using System.Text;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// PhotoDownload 的摘要说明。
	/// </summary>
	public class PhotoDownload :KDBasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PhotoDownload));
			if( Request.QueryString["entryid"] != null && Request.QueryString["entryid"] != string.Empty )
			{
				DataTable dt = Photo.GetInfoByApplicantID(new Guid(Request.QueryString["entryid"]));
				// Only exactly one matching row proceeds; zero or several rows send nothing.
				if(dt.Rows.Count==1)
				{
					
					if( dt.Rows[0]["FID"]is System.DBNull )
					{
						return;
					}
					Photo info = new Photo(new Guid(dt.Rows[0]["FID"].ToString()));
					byte[] fileData =info.Data;
					Response.ContentType = info.PhotoType;
					string fileName=info.FileName;
					if( fileData != null )
					{
						// fileName must not be null, since ConverToUTF8 reads its Length.
						Response.AddHeader("Content-Disposition","attachment;filename="+'"'+ConverToUTF8(fileName)+'"');
						Response.BinaryWrite(fileData);
					}
				}
			
			}          
		}
		#region 转换UTF-8编码
		private string ConverToUTF8(string s)
		{
			StringBuilder sb   =   new   StringBuilder();   
			for(int i = 0   ;i < s.Length   ;i++)   
			 {     
				char ch = s[i];
				// Characters up to 255 pass through unchanged. Others are UTF-8 encoded, and each
				// byte is written as % plus upper-case hex. For example, U+4E2D gives bytes E4 B8
				// AD, which become "%E4%B8%AD". Such bytes are all at least 0x80, so each always
				// has two hex digits.
				if (ch >= 0   &&   ch <= 255) 
					{
					sb.Append(ch.ToString());
				  } 
				else 
					{
					byte[]   b   =   Encoding.UTF8.GetBytes(ch.ToString());   
					foreach(byte key in b) 
						{
					// 计算 realValue 的方式：
					// 先计算 bb，如果 bb 大于0，则 realValue = bb
					// 否则 realValue = 256 + bb;
						int realValue = key;
						if (realValue < 0 )
							{						
								realValue =realValue + 256;
									}
								sb.Append("%"+realValue.ToString("X"));			
						}
					}
				}
			return   sb.ToString();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
