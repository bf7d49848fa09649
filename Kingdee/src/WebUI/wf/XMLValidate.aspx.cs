/*
 * Diagnostic page that validates Schedule.xml against Schedule.xsd, both resolved relative to the
 * page, and writes each validation error and a closing line into the response.
 */
using System;
using System.Xml;
using System.Xml.Schema;


namespace WebUI.wf
{
	/// <summary>
	/// XMLValidate 的摘要说明。
	/// </summary>
	public class XMLValidate : System.Web.UI.Page
	{
		

		public XMLValidate()
		{
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			XmlTextReader xmlreader=new XmlTextReader(Server.MapPath("Schedule.xml"));
			XmlValidatingReader validator=new XmlValidatingReader(xmlreader);
			validator.Schemas.Add(null,Server.MapPath("Schedule.xsd"));
			validator.ValidationType=ValidationType.Schema;
			validator.ValidationEventHandler +=new ValidationEventHandler (ValidationHandler);
			// With no resolver, external references are not fetched while reading.
			validator.XmlResolver = null;
			

			try
			{
				// Reading to the end drives validation; with a handler attached, errors are
				// reported through ValidationHandler instead of being thrown, so the loop
				// completes and the finished line is written.
				while (validator.Read())
				{
					
					;
				}
				
				Response.Write("<p>Validation finished");
			}
			finally
			{
				// Closed in finally so the file is released even when reading throws on malformed
				// XML.
				validator.Close();
				xmlreader.Close();

			}
		}


		public void ValidationHandler(object sender, ValidationEventArgs  args) 
		{
			Response.Write("<p>***Validation error");
			Response.Write("<p>Severity:" + args.Severity);
			Response.Write("<p>Message  :" + args.Message);

		}


		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
