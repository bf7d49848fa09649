/*
 * A workflow tool that exposes a page URL through a read-only property; the parameterless
 * constructor starts that URL as an empty string.
 */
using System;
using System.Collections;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment.Tools
{
	public class PageTool : IWfTool
	{
		/// <summary>
		/// The constructor taking an application leaves this null, so Url can return null.
		/// </summary>
		private string _url;


		public PageTool()
		{
			_url = string.Empty;
		}


		public PageTool(Kingdee.Erp.Base.Workflow.Model.Application application)
		{
		}

		public string Url
		{
			get{return _url;}
		}

		public Hashtable Parameters
		{
			get
			{
				throw new Exception("TODO");
			}
		}
		

		public void Run(Kingdee.Erp.Base.Workflow.Model.Tool tool, WfContext context, object[] prams)
		{
			WfActivity ai = context.ActivityInstance;
		}
	}
}
