/*
 * Handles posted XML requests that manage data-right schemes and the users attached to them, and
 * replies with plain text rather than page markup. Page_Load picks one handler by the "source"
 * request value. Each handler loads the request body as XML, reads named child elements of the
 * root, hands their text to a new DataRightScheme and returns its reply string. Adding and
 * deleting a scheme also write an info log entry that names the scheme.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.K3.HR.Common.Log;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// SaveDataRightScheme 的摘要说明。
	/// </summary>
	public class SaveDataRightScheme : KDBasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SaveDataRightScheme));
			string retVal="";
			// An absent or unknown "source" matches no case, so the response body is an empty
			// string.
			string source=Request["source"];
			switch(source)
            {
				case ("AddSchema"):
					retVal=AddSchema();
					break;
				case("EditSchema"):
					retVal=EditSchema();
					break;
				case("DeleteSchema"):
					retVal=DeleteSchema();
					break;
				case("AddUser"):
					retVal=AddUser();
					break;
				case("DeleteUser"):
					retVal=DeleteUser();
					break;
				case ("SaveAS"):
					retVal=SaveAS();
					break;
            }

			// Clearing drops anything already buffered, and ending the response stops further page
			// processing, so the client receives only retVal.
			Response.Clear();
			Response.Write(retVal);
			Response.End();
		}

		private string AddSchema()
		{
			XmlDocument doc=new XmlDocument();	
			// With a null resolver, external DTDs and entities referenced by the posted XML are
			// not fetched during Load; every handler here loads the same way.
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);

			string retVal="";
			// Indexing the root by name returns the first child element with that name, or null if
			// there is none, and reading InnerText on null then throws.
			string schemaNumber=((XmlElement)doc.DocumentElement["Number"]).InnerText;
			string schemaName=((XmlElement)doc.DocumentElement["Name"]).InnerText;
			string schemaNote=((XmlElement)doc.DocumentElement["Note"]).InnerText;
			DataRightScheme drs=new DataRightScheme();
			retVal=drs.AddScheme(schemaNumber,schemaName,schemaNote);
			// The entry is logged after AddScheme returns and quotes the submitted name, whatever
			// string AddScheme returned.
			LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("新增方案：{0}", "009019054789"), schemaName));
			return retVal;
		}
		
		private string EditSchema()
		{
			XmlDocument doc=new XmlDocument();	
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);

			string retVal="";
			string schemaID=((XmlElement)doc.DocumentElement["ID"]).InnerText;
			string schemaNumber=((XmlElement)doc.DocumentElement["Number"]).InnerText;
			string schemaName=((XmlElement)doc.DocumentElement["Name"]).InnerText;
			string schemaNote=((XmlElement)doc.DocumentElement["Note"]).InnerText;

			DataRightScheme drs=new DataRightScheme();
			// The Guid constructor throws FormatException when the ID text is not a GUID.
			retVal=drs.ModifyScheme(new Guid(schemaID),schemaNumber,schemaName,schemaNote);
			return retVal;
		}

		private string SaveAS()
		{
			XmlDocument doc=new XmlDocument();	
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);

			string retVal="";
			string schemaID=((XmlElement)doc.DocumentElement["ID"]).InnerText;
			string schemaNumber=((XmlElement)doc.DocumentElement["Number"]).InnerText;
			string schemaName=((XmlElement)doc.DocumentElement["Name"]).InnerText;
			string schemaNote=((XmlElement)doc.DocumentElement["Note"]).InnerText;

			DataRightScheme drs=new DataRightScheme();
			// An empty ID skips the copy, and the handler returns an empty string.
			if(schemaID.Length!=0)
			{
				retVal=drs.SchemeSaveAs(schemaID,schemaNumber,schemaName,schemaNote);
			}
			return retVal;
		}

		private string DeleteSchema()
		{
			XmlDocument doc=new XmlDocument();	
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);
			
			string retVal="";
			DataRightScheme drs=new DataRightScheme();
			
			string schemaIDs=((XmlElement)doc.DocumentElement["IDs"]).InnerText;
			// For IDs "a,b" the loop builds "r1,r2," from each DeleteScheme reply, and the
			// trailing comma is then cut to give "r1,r2"; the replies follow the submitted order.
			string[] aryID=schemaIDs.Split(',');
			for(int i=0;i<aryID.Length;i++)
			{
				// The scheme is fetched before it is deleted, so the log entry can still quote its
				// FName. A lookup that does not return exactly one row skips the log, but the
				// delete still runs.
				DataTable dt = drs.GetScheme(new Guid(aryID[i]));
				if (dt != null && dt.Rows.Count == 1)
				{
					LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("删除方案：{0}", "009019054791"), dt.Rows[0]["FName"].ToString()));
				}
				retVal=retVal+drs.DeleteScheme(new Guid(aryID[i]))+",";
			}
			
			if(retVal.EndsWith(","))
			{
				retVal=retVal.Substring(0,retVal.Length-1);
			}

			return retVal;
		}

		private string AddUser()
		{	
			XmlDocument doc=new XmlDocument();	
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);

			string retVal="";
			DataRightScheme drs=new DataRightScheme();

			string schemaID=((XmlElement)doc.DocumentElement["SchemaID"]).InnerText;
			string refIDs=((XmlElement)doc.DocumentElement["OwnerIDs"]).InnerText;
			string refType=((XmlElement)doc.DocumentElement["OwnerType"]).InnerText;

			// The owner IDs and owner type are passed on exactly as received and are not parsed
			// here.
			retVal=drs.AddSchemaUser(schemaID,refIDs,refType);
			return retVal;
		}

		private string DeleteUser()
		{
			XmlDocument doc=new XmlDocument();	
			doc.XmlResolver=null;
			doc.Load(Request.InputStream);

			string retVal="";
			DataRightScheme drs=new DataRightScheme();
			string refIDs=((XmlElement)doc.DocumentElement["IDs"]).InnerText;
			// The comma-separated ID text goes to DeleteSchemaUser unsplit, unlike DeleteSchema,
			// which loops over each ID.
			retVal=drs.DeleteSchemaUser(refIDs);
			return retVal;
		}
		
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
	}
}
