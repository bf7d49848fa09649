/*
 * Sends a stored file to the browser as an attachment. The source is chosen by which query-string
 * key is present, tested in this order: AccessoryID, ContractID, AnnexID, EmployeeID,
 * EmployeeContractID; only the first non-empty key is used. Each branch loads its record with the
 * session's connection string, sets the content type, adds a Content-Disposition header whose file
 * name passes through ConverToUTF8, and writes the bytes. Contract templates and annexes store
 * only a name, so GetExtentionName adds an extension based on the content type. Employee photos
 * come from the database when a content type is stored there, otherwise from a file in the Photos
 * folder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// AsscessoryDownload 的摘要说明。
	/// </summary>
	public class AsscessoryDownload : KDBasePage
	{
		#region Web 窗体设计器生成的代码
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			//准备资源字符串
			PrepareResources(typeof(AsscessoryDownload));			
			// The session must already hold a connection string from login; if it is absent,
			// ToString on null throws before any branch runs.
			string ConnectStr = Session["ConnectionString"].ToString(); 
			if (Request.QueryString["AccessoryID"] != null && Request.QueryString["AccessoryID"] != string.Empty)
			{
				WebUtils.AssertExist(Request["AccessoryID"], "Must fill out the file ID number!");
				// The ID must be a valid Guid or this line throws. If no accessory is found,
				// nothing is written and the response stays empty.
				Accessory accessory = Accessory.GetInstance(new Guid(Request.QueryString["AccessoryID"]), ConnectStr);
				if (accessory != null)
				{
					string ContenType = accessory.ContentType;
					Response.ContentType = ContenType;
					string filename = accessory.Filename;
					// The file name is wrapped in quotes so that names containing spaces stay
					// whole in the header.
					Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
					Response.AddHeader("Content-type",  ContenType);
					byte[] content = Accessory.GetContent(new Guid(Request.QueryString["AccessoryID"]), ConnectStr);
                    if (content != null)
                    {
                        Response.BinaryWrite(content);
                    }
				}				
			}else if (Request.QueryString["ContractID"] != null && Request.QueryString["ContractID"] != string.Empty)
			{
				WebUtils.AssertExist(Request.QueryString["ContractID"], "Must fill out the Contract ID number!");
				ContractInfo conInfo = ContractInfo.GetInstance(new Guid(Request.QueryString["ContractID"]), ConnectStr);
				if (conInfo != null)
				{
					string ContenType = conInfo.ContentType;
					Response.ContentType = ContenType;
					// The file name is the template name plus an extension from the content type.
					// For example, "Offer" with "application/msword" becomes "Offer.DOC".
					string filename = conInfo.Name+GetExtentionName(ContenType);
					Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
					Response.AddHeader("Content-type",  ContenType);
					byte[] content = ContractInfo.GetTemplate(new Guid(Request.QueryString["ContractID"]), ConnectStr);
                    if (content != null)
                    {
                        Response.BinaryWrite(content);
                    }
				}
			}else if (Request.QueryString["AnnexID"] != null && Request.QueryString["AnnexID"] != string.Empty)
			{
				WebUtils.AssertExist(Request.QueryString["AnnexID"], "Must fill out the Annex ID number!");
				Annex ann = Annex.GetAnnex(new Guid(Request.QueryString["AnnexID"]), ConnectStr);
				if (ann != null)
				{
					string ContenType = ann.ContentType;
					Response.ContentType = ContenType;
					string filename = ann.Name+GetExtentionName(ContenType);
					Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
					Response.AddHeader("Content-type",  ContenType);
					byte[] content = Annex.GetContent(new Guid(Request.QueryString["AnnexID"]),ConnectStr);
                    if (content != null)
                    {
                        Response.BinaryWrite(content);
                    }
				}
			}
			else if (Request.QueryString["EmployeeID"]!=null&&Request.QueryString["EmployeeID"]!=string.Empty)
			{
				WebUtils.AssertExist(Request["EmployeeID"],"Must fill out photo ID number");
				Guid ID=new Guid(Request.QueryString["EmployeeID"]);
				// The left join keeps the employee row even when no photo row exists. In that case
				// ContentType and FileName come back empty, and the code falls through to the disk
				// file named by PhotoFileName.
				string sql="Select A.PhotoFileName,B.ContentType,B.FileName,B.Content\r\n\t\t\t\t\t\t\t\t\tFrom HM_Employees A\r\n\t\t\t\t\t\t\t\t\tLeft Join HM_EM_Photos B On A.EM_ID = B.EM_ID\r\n\t\t\t\t\t\t\t\t\tWhere A.EM_ID=?\r\n\t\t\t\t\t";
				DataTable datatable;
				DbUtils.RunSelectCommand(sql,ConnectStr,out datatable,DbUtils.MakeGuidInParam("@EM_ID",ID));
				// If no employee has this ID, the method returns and the response stays empty.
				if (datatable.Rows.Count<=0)
				{
					return;
				}
				string imagePath="../HumanManage/Photos/"+datatable.Rows[0]["PhotoFileName"].ToString();
				string ContenType=datatable.Rows[0]["ContentType"].ToString();
				string filename=datatable.Rows[0]["FileName"].ToString();
				// A non-empty stored content type means the photo bytes are in the database row.
				// If that Content value is null, nothing is written.
				if (ContenType!=null&&ContenType!=string.Empty)
				{
					byte[]content=DbUtils.GetBinaryValue(datatable.Rows[0]["Content"]);
					if (content!=null)
					{
						Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
						Response.AddHeader("Content-type",  ContenType);
						Response.BinaryWrite(content);
					}

				}
					//反之，将图像路径所对应的图片以附件的形式显示，此时filename为图片名及类型，如张三.jpg，contextType为null
				else
				{
					
					// Only a file that exists under the mapped Photos path is sent; otherwise the
					// response stays empty.
					if(File.Exists(Server.MapPath(imagePath)))//如果图像文件存在，才返回附件给aspx页面
					{
						Response.ContentType=ContenType;
						// Any failure while opening or reading the file is swallowed by the empty
						// catch, which leaves the response empty.
						try
						{
							FileStream fs=System.IO.File.OpenRead(Server.MapPath(imagePath));
							// The length goes through a string into int.Parse, so a file larger
							// than int.MaxValue bytes throws and lands in the empty catch.
							int filelength=int.Parse(fs.Length.ToString());//获取文件的大小
							byte[] content=new byte[filelength];
							// A single Read call fills the buffer from offset zero up to the file
							// length.
							fs.Read(content,0,filelength);//将打开的文件流写入content字节数组
							if (content!=null)
							{
								Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
								Response.AddHeader("Content-type",  ContenType);
								Response.BinaryWrite(content);
							}

						}
						catch{
						}
					}				
				}
			}
			else if (Request.QueryString["EmployeeContractID"]!=null && Request.QueryString["EmployeeContractID"]!=string.Empty)
			{
				WebUtils.AssertExist(Request.QueryString["EmployeeContractID"],"Must fill out Contract ID number");
				Contract con=new Contract(new Guid(Request.QueryString["EmployeeContractID"]),ConnectStr);
				if (con!=null)
				{
					// ContractFile holds the uploaded accessory's Guid as a string. An empty
					// string means no file was uploaded, so the user gets a localized alert
					// instead of a download.
					if(con.ContractFile!="")
					{
						ContractAccessory conAcc=new ContractAccessory(new Guid(con.ContractFile),ConnectStr);
						// If IsExists is false, the referenced contract file record is gone and an
						// alert is written in place of file bytes.
						if (conAcc.IsExists)
						{
							string ContenType=conAcc.ContentType;
							string filename=conAcc.FileName;
							Response.ContentType = ContenType;
							Response.AddHeader("Content-Disposition","attachment;filename=\""+ConverToUTF8(filename)+"\"");
							Response.AddHeader("Content-type",ContenType);
							Response.BinaryWrite(conAcc.Content);
						}
						else
						{							
							Response.Write("<script language='javascript'>alert('"+HRResource.GetResource("合同文件不存在，请参见合同模板。", "009019031072")+"');</script>");
						}
					}
					else
					{						
						Response.Write("<script language='javascript'>alert('"+HRResource.GetResource("没有上传过合同文件，请参见合同模板。", "009019031073")+"');</script>");
					}
				}
			}
		}
		private string GetExtentionName(string contentType)
		{
			// Lower-casing makes the match case-insensitive, so "Image/JPEG" maps the same way as
			// "image/jpeg". A null argument throws here.
			contentType=contentType.ToLower();
			String ext="";
			switch (contentType)
			{
				// Octet-stream and every unlisted type share the same fixed fallback extension,
				// set here and in the default case.
				case "application/octet-stream":
				ext="kingdee";
				break;
				case "text/h323":
				ext="323";
				break;
				case "application/internet-property-stream":
				ext="ACX";
				break;
				case "application/postscript":
				ext="AI";
				break;
				case "audio/x-aiff":
				ext="AIF";
				break;
				case "video/x-ms-asf":
				ext="ASF";
				break;
				case "audio/basic":
				ext="AU";
				break;
				case "video/x-msvideo":
				ext="AVI";
				break;
				case "application/olescript":
				ext="AXS";
				break;
				case "text/plain":
				ext="TXT";
				break;
				case "application/x-bcpio":
				ext="BCPIO";
				break;
				case "image/bmp":
				ext="BMP";
				break;
				case "application/vnd.ms-pkiseccat":
				ext="CAT";
				break;
				case "application/x-cdf":
				ext="CDF";
				break;
				case "application/x-x509-ca-cert":
				ext="CER";
				break;
				case "application/x-msclip":
				ext="CLP";
				break;
				case "image/x-cmx":
				ext="CMX";
				break;
				case "image/cis-cod":
				ext="COD";
				break;
				case "application/x-cpio":
				ext="CPIO";
				break;
				case "application/x-mscardfile":
				ext="CRD";
				break;
				case "application/pkix-crl":
				ext="CRL";
				break;
				case "application/x-csh":
				ext="CSH";
				break;
				case "text/css":
				ext="CSS";
				break;
				case "application/x-director":
				ext="DCR";
				break;
				case "application/x-msdownload":
				ext="DLL";
				break;
				case "application/msword":
				ext="DOC";
				break;
				case "application/x-dvi":
				ext="DVI";
				break;
				case "text/x-setext":
				ext="ETX";
				break;
				case "application/envoy":
				ext="EVY";
				break;
				case "application/fractals":
				ext="FIF";
				break;
				case "x-world/x-vrml":
				ext="FLR";
				break;
				case "image/gif":
				ext="GIF";
				break;
				case "application/x-gtar":
				ext="GTAR";
				break;
				case "application/x-gzip":
				ext="GZ";
				break;
				case "application/x-hdf":
				ext="HDF";
				break;
				case "application/winhlp":
				ext="HLP";
				break;
				case "application/mac-binhex40":
				ext="HQX";
				break;
				case "application/hta":
				ext="HTA";
				break;
				case "text/x-component":
				ext="HTC";
				break;
				case "text/html":
				ext="HTM";
				break;
				case "text/webviewhtml":
				ext="HTT";
				break;
				case "image/x-icon":
				ext="ICO";
				break;
				case "image/ief":
				ext="IEF";
				break;
				case "application/x-iphone":
				ext="III";
				break;
				case "application/x-internet-signup":
				ext="INS";
				break;
				// Both the progressive and the plain JPEG types map to JPG.
				case "image/pjpeg":
				ext="JPG";
				break;
				case "image/jpeg":
				ext="JPG";
				break;
				case "application/vnd.ms-excel":
				ext="XLS";
				break;
				case "application/vnd.ms-powerpoint":
				ext="PPT";
				break;
				default:
				ext="kingdee";
				break;
			}
			// The dot is always added here, so callers can append the result directly to a bare
			// name.
			return "."+ext;
		}
	}
}
