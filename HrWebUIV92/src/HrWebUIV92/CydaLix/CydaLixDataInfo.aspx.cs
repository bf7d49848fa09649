/*
 * Serves as a single endpoint for the report designer client. Page_Load reads the Source value,
 * calls one helper that returns a string, and makes that string the whole response. The helpers
 * load, save, overwrite or publish report designs through WebReport, return the connection string
 * or data dictionary XML, or run posted SQL into an ADO recordset saved as XML. Read helpers
 * report failure as text prefixed with "**CydaLixErr**". Save helpers return "1" on success or the
 * bare exception message. CreateRsXmlWithSQL hands its result back through the rsXmlSrc field's
 * Value rather than a return value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Xml;
using System.IO;

using Kingdee.HR;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using ADODB;

using Kingdee.HR.Base;

namespace HrWebUIV92.CydaLix
{
	/// <summary>
	/// CydaLixDataInfo 的摘要说明。
	/// </summary>
	public class CydaLixDataInfo : KDBasePage
	{
		
		/// <summary>
		/// Carries data within one request: CreateRsXmlWithSQL puts the recordset XML, or "err",
		/// into Value, and GetDataSetXmlBySQL reads it back.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden rsXmlSrc;
		
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            this.PrepareResources(typeof(CydaLixDataInfo));

			// When Source is missing or matches no case, content stays empty and the response body
			// is empty.
			string content = string.Empty;
            this.ltscript.Text = string.Empty;

			// Request[] looks the key up in the query string, form, cookies and server variables,
			// in that order.
			switch(Request["Source"])
			{

				case "hrdb":
					content = this.GetHrdbXml();
					break;

				case "open":
					content = this.OpenNote();
					break;

				case "save":
					content = this.SaveNote();
					break;

				case "coverSave":
					content = this.CoverSaveNote();
					break;

				case "conn":
					content = this.GetConnection();
					break;

				case "kdf":
					content = this.GetKDFByName();
					break;

				case "view":
					content = this.GetKDFById();
					break;
				case "issue":
					content = this.IssueCydaLix();
					break;
				case "issueStatus":
					content = this.GetIssueStatus();
					break;
                case "GetDataSetXML":
                    // For this case the request body is an XML document, and the root element's
                    // inner text is the SQL to run.
                    XmlDocument xd = new XmlDocument();
                    xd.Load(Request.InputStream);
                    string sql = xd.DocumentElement.InnerText;
                    content = this.GetDataSetXmlBySQL(sql);
                    break;
                case "GetKDFErrorMess":
                    content = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您还没有安装套打客户端组件KDF.exe，安装完成才能正常使用套打设计器！", "009039047793");
                    break;
			}

			// Clear discards anything already buffered, such as the alert script
			// CreateRsXmlWithSQL writes, so only content is sent; End stops the rest of the page
			// from rendering.
			Response.Clear();
			Response.Write(content);
			Response.End();
		}

        private string Language
        {
            get
            {
                // The match ignores case, and every culture other than "zh-cht" and "en" maps to
                // "chs". For example, "EN" gives "en" and "en-us" gives "chs".
                string cultureName = CultureName.ToLower();
                switch (cultureName)
                {
                    case "zh-cht":
                        return "cht";
                     case "en":
                        return "en";
                    default:
                        return "chs"; // zh-chs
                }
            }
        }

        /// <summary>
        /// 表示语言类型的数字，chs = 1，cht=3，en=2
        /// </summary>
        private int LanguageType
        {
            get
            {
                // Uses the same culture mapping as Language, so the two must be changed together;
                // SaveNote passes this value when it creates reports.
                string cultureName = CultureName.ToLower();
                switch (cultureName)
                {
                    case "zh-cht":
                        return 3; 
                    case "en":
                        return 2;
                    default:
                        return 1; // zh-chs
                }
            }
        }


		private string GetHrdbXml()
		{

			try
			{
				DictReport dictReport = new DictReport();
				// Exceptions become text with the error marker instead of propagating, so the
				// client must check for the prefix.
				return dictReport.GetHrdbXml(this.Language);
			}
			catch(Exception error)
			{
				return "**CydaLixErr**" + error.Message;
			}
		}


        private string GetDataSetXmlBySQL(string sql)
        {
            try
            {
                //创建数据集源
                this.CreateRsXmlWithSQL(sql);
                // Returns whatever CreateRsXmlWithSQL left in the field: the XML, "err" when the
                // save step fails, or the field's earlier value when the session connection string
                // is empty.
                return rsXmlSrc.Value;
            }
            catch (Exception error)
            {
                return "**CydaLixErr**" + error.Message;
            }
        }

        private string GetRsXmlName()
        {
            // Concatenates year, month, day, hour, minute and second without padding or
            // separators, then adds ".xml". MapPath later resolves the name against the page's
            // folder.
            DateTime dt = DateTime.Now;
            string s = "";
            s += dt.Year;
            s += dt.Month;
            s += dt.Day;
            s += dt.Hour;
            s += dt.Minute;
            s += dt.Second;
            s += ".xml";
            return s;
        }


        private void CreateRsXmlWithSQL(string sql)
        {

            // The recordset opens on the connection string kept in the session, not the one from
            // GetConnection.
            string conn = (string)Session.Contents["ConnectionString"];
            string xmlfile = GetRsXmlName();
            //处理过滤条件的情况
            string Filter = "";
            string Sort = "";
            
            if (Request["CustomCondition"] != null)
            {
                string[] CustomConditionArray;
                string[] quote = new string[] { "|" };
                string CustomCondition = Request["CustomCondition"];
                // CustomCondition must look like "filter|sort". Empty parts are kept, so "Age>30|"
                // gives the filter "Age>30" and an empty sort. A value with no "|" throws when
                // index 1 is read.
                CustomConditionArray = CustomCondition.Split(quote, StringSplitOptions.None);
                Filter = CustomConditionArray[0];
                Sort = CustomConditionArray[1];

            }

            if (conn != "")
            {
                ADODB.Recordset rs = new ADODB.Recordset();
                string connstr = conn;
                // A client-side cursor is required for the ADO Sort property to work.
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;//客户端游标
                if (Filter != "")
                {
                    rs.Filter = Filter;
                }
                if (Sort != "")
                {
                    rs.Sort = Sort;
                }
                rs.Open(sql, connstr, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockBatchOptimistic, -1);
                //记录集保存到临时XML文件
                string serverfilepath = this.Context.Server.MapPath(xmlfile);

                try
                {

                    // The recordset is written as ADO XML to a temporary file, which is then read
                    // back as text.
                    rs.Save(serverfilepath, ADODB.PersistFormatEnum.adPersistXML);
                    rs.Close();                    
                }
                catch (Exception)
                { 
                    // The marker is returned in place of XML, and the temporary file is not read.
                    this.rsXmlSrc.Value = "err";                                      
                    return;
                }
               

                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.Load(serverfilepath);
                this.rsXmlSrc.Value = xd.OuterXml.ToString();


                // Failures while deleting the temporary file are ignored, so the XML already
                // captured is still returned.
                try
                {
                    if (File.Exists(serverfilepath) == true)
                    {
                        File.Delete(serverfilepath);
                    }
                }
                catch
                {
                }



            }
            else
            {
                // Written straight to the response, not returned; Page_Load clears the buffer
                // afterwards.
                string message = @"<script>alert('" +
 Kingdee.ERP.HRMS.Common.HRResource.GetJSResource("数据库连接已经断开，请重新连接！", "009020035380") + @"');</script>";
                Response.Write(message);
            }

        }


		private string GetConnection()
		{
			try
			{
				// Any exception while reading the data layer's connection string produces an empty
				// string.
				return Kingdee.ERP.HRMS.Data.DbUtils.ConnectionString;
			}
			catch
			{
				return string.Empty;
			}
		}
		private string GetKDFByName()
		{
			try
			{
				string fileName = Request["NoteName"].ToString();
				// Every WebReport call on this page passes 1 as the same second argument. When no
				// report has this name, Rows[0] throws and the marker text is returned.
				DataTable dt = WebReport.GetReport(fileName, 1);
				
				return dt.Rows[0]["Contents"].ToString();

			}
			catch(Exception error)
			{
				return "**CydaLixErr**" + error.Message;
			}

		}
		
		private string GetKDFById()
		{
			try
			{
				// The NoteId value must parse as a Guid; otherwise the constructor throws and the
				// marker text is returned.
				Guid id = new Guid(Request["NoteId"]);
				DataTable dt = WebReport.GetReport(id);
				
				return dt.Rows[0]["Contents"].ToString();

			}
			catch(Exception error)
			{
				return "**CydaLixErr**" + error.Message;
			}

		}

		private string OpenNote()
		{
			try
			{
				// Does the same lookup as GetKDFById, so "open" and "view" return the same output.
				Guid id = new Guid(Request["NoteId"]);
				DataTable dt = WebReport.GetReport(id);
				return dt.Rows[0]["Contents"].ToString();

			}
			catch(Exception error)
			{
				return "**CydaLixErr**" + error.Message;
			}
		}

		private string SaveNote()
		{
			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(Request.InputStream);

				//当前登陆ID
				string currentUserName = WebUtils.GetCurrentUserName();
				User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(currentUserName);

				string[] reportInfoArray;
				string reportFileName;

				int type;
				string remark,reportFileNameWithType;

				int standard;
				int issueStatus;

				// ReportInfo has the form "name|type|remark[|standard|issueStatus]". The sequences
				// "~t~" and "~k~" are turned back into "&" and "+" before the value is split.
				string reportInfo = Request["ReportInfo"].ToString()
									.Replace("~t~","&")
									.Replace("~k~","+");

				reportInfoArray = reportInfo.Split(new char[]{'|'});
				reportFileName = reportInfoArray[0];
				type = int.Parse(reportInfoArray[1]);
				remark = reportInfoArray[2];

                // An empty fourth part means a plain save. The first three parts are joined back
                // with "|" to form the name, so "A|2|note|" saves under "A|2|note".
                if (reportInfoArray[3] == "")
                {
                    reportFileNameWithType = reportInfoArray[0] + "|" + reportInfoArray[1] + "|" + reportInfoArray[2];
                    WebReport.CreateReport(reportFileNameWithType, currentUser.ID, xd.InnerXml, 1, this.LanguageType);
                    //保存
                }
                else //RPT2007另存为文件
                {
                    // In a save-as, standard 1 is stored as 0 with issueStatus forced to 1. For
                    // example, "1|0" is saved as standard 0 and issue status 1. Other standard
                    // values pass through unchanged.
                    standard = int.Parse(reportInfoArray[3]);
                    issueStatus = int.Parse(reportInfoArray[4]);
                    //另存为的简单格式报表没有发布
                    if (standard == 1 && issueStatus != 1)
                        issueStatus = 1;
                    if (standard == 1)
                        standard = 0;
                    WebReport.CreateReport(reportFileName, type, remark, currentUser.ID, xd.InnerXml, 1, standard,this.LanguageType,issueStatus);
                    //保存
                }

				
				// The client treats the exact text "1" as success; errors return the raw message
				// without the marker.
				return "1";
			}
			catch(Exception error)
			{
				return error.Message;
			}
		}
		private string CoverSaveNote()
		{
			try
			{
				
				String fileName=Request["NoteName"];
				XmlDocument xd = new XmlDocument();
				xd.Load(Request.InputStream);
				//当前登陆ID
				string currentUserName = WebUtils.GetCurrentUserName();
				User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(currentUserName);			
				// Overwrites the named report's content with the XML from the request body.
				WebReport.CoverSaveReport(fileName, xd.InnerXml, 1);	
				return "1";
			}
			catch(Exception error)
			{
				return error.Message;
			}

		}

		private string IssueCydaLix()
		{
			string fileName = "";
			try
			{
				
				fileName = Request["NoteName"];

				//发布电子表

				WebReport.IssueReport(fileName,1,new Guid("{9550955C-6E7D-47B7-8FBF-EA62570D5A3E}"));	
				return "1";				
			}
			catch(Exception error)
			{
                return error.Message;
			}
		}
		private string GetIssueStatus()
		{
			string fileName = Request["NoteName"];
			// Has no try block, so an exception here escapes Page_Load instead of becoming
			// response text.
			return (WebReport.GetReportIssueStatus(fileName,1).ToString());
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached before the base class
			// raises Load.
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
