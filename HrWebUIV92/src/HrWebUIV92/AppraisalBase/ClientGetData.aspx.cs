/*
 * Answers client-side requests for plan issuer settings. Page_Load reads the request's "source"
 * value, loads the posted body as XML, takes the root element's inner text and passes it to one of
 * four handlers that query or change PlanIssurerSetting records. Each handler turns its outcome
 * into a short text result, which is written as the whole response. A source that matches no case
 * yields an empty body.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

using System.Xml;
namespace HrWebUIV92.AppraisalBase
{
	public class ClientGetData : KDBasePage
	{
		private void Page_Load(object sender, EventArgs e)
		{
            //PrepareResources中包括了LoadResource和删除客户端下Use代码两个语句块
            #region LoadResource

            this.PrepareResources(typeof(ClientGetData));

            #endregion
			
			// Stays empty unless a case below assigns it.
			string reString="";
        	switch(Request["source"])
        	{
				case "planIssurer":
				{
					XmlDocument xmldoc = new XmlDocument ();
					// With no resolver, loading the posted XML does not fetch external entities or
					// DTDs.
					xmldoc.XmlResolver = null;
            		xmldoc.Load(Request.InputStream);

                    // Only the root's text is used. For planIssurer it is a comma-separated list
                    // of GUIDs, and for the other cases it is passed on as is.
                    string content = xmldoc.DocumentElement.InnerText;
					reString = this.AddPlanIssurer(content);
					break;
				}
				case "isSubordinate":
				{
					XmlDocument xmldoc = new XmlDocument ();
					xmldoc.XmlResolver = null;
            		xmldoc.Load(Request.InputStream);

                    string content = xmldoc.DocumentElement.InnerText;
					reString = this.IsSubordinate(content);
					break;
				}
				case "isDelete":
				{
					XmlDocument xmldoc = new XmlDocument ();
					xmldoc.XmlResolver = null;
            		xmldoc.Load(Request.InputStream);

                    string content = xmldoc.DocumentElement.InnerText;
					reString = this.IsDelete(content);
					break;
				}
				case "deleteItem":
				{
					XmlDocument xmldoc = new XmlDocument ();
					xmldoc.XmlResolver = null;
            		xmldoc.Load(Request.InputStream);

                    string content = xmldoc.DocumentElement.InnerText;
					reString = this.DeleteItem(content);
					break;
				}
			}
			// Clear discards any output already buffered, so the body holds only the result
			// string. End then stops further page processing.
			Response.Clear();
			Response.Write(reString);
			Response.End();
		}
		/// <summary>
		/// 保存当前询人员
		/// </summary>
		private string AddPlanIssurer(string fieldId)
		{
			string state = "";
			try
			{
				string keyId = Request["keyId"];
				string[] fieldIds = fieldId.Split(',');
				Guid issurer =Guid.Empty;
				// keyId is the executer for every new record. A missing or malformed keyId throws
				// here and the result is "false".
				Guid executer = new Guid(keyId);
				for(int i=0;i<fieldIds.Length;i++)
				{
					// Trim accepts input like "a, b". An empty entry, such as one left by a
					// trailing comma, throws. The result is then "false", although records saved
					// for earlier ids stay saved.
					issurer = new Guid(fieldIds[i].Trim());
					// Saving is skipped when IsExistRecord reports the issurer and executer pair,
					// so repeating an id adds nothing.
					if (Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.IsExistRecord(issurer,executer)==false)
					{
						Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting planIssurIer=new Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting();
						planIssurIer.Id  =  Guid.NewGuid();
						
						planIssurIer.Issurer = issurer;
						planIssurIer.Executer = executer;
						planIssurIer.Permission = 3;
						planIssurIer.Save();
					}
				}
				state = "true";
			}
			catch
			{
				state="false";
			}
			return state;
		}

		/// <summary>
		/// 判断是不是当前人员的下级
		/// </summary>
		private string IsSubordinate(string fieldId)
		{
			string state = "";
			try
			{
				// The client can get three results: "true", an empty string when the check is
				// false, or "false" when the id cannot be parsed or the call throws.
				if (Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.IsSubordinate(new Guid(fieldId)))
				{
					state="true";
				}
			}
			catch
			{
				state="false";
			}
			return state;
		}
		/// <summary>
		/// 判断被选中的是否可以删除
		/// </summary>
		private string IsDelete(string fieldIds)
		{
			string state = "";
			try
			{
				// fieldIds is passed unparsed. A false answer leaves an empty string, not "false".
				if (Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.IsDelete(fieldIds))
				{
					state="true";
				}
			}
			catch
			{
				state="false";
			}
			return state;
		}
		/// <summary>
		/// 删除当前记录
		/// </summary>
		private string DeleteItem(string fieldIds)
		{
			string state = "";
			try
			{
				Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.BatchDelete(fieldIds);
				// Reached only if BatchDelete returned without throwing.
				state="true";
			}
			catch(Exception)
			{
				state="false";
			}
			return state;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs.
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
