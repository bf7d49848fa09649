/*
 * Looks up strings from one embedded resource set, choosing the culture from a named thread data
 * slot, then the web session's CurrentLanguage, then the thread's UI culture. The Obsolete
 * attribute is set with error true, so any reference to this class fails to compile.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using System;
	using System.Globalization;
	using System.Resources;
    using System.Threading;
	using System.Web;

	[Obsolete("资源包已经删除，此加载资源的方法不能再使用！",true)]
	internal class LocalUtils
	{
		private LocalUtils() {}
		private static ResourceManager resourceManager;
	
		public static string FormatResourceString(string key)
		{	
			// WfCultureName is a per-thread slot; when nothing was stored there, the null culture
			// name sends the lookup on to the session or the UI culture.
			System.LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("WfCultureName");
			object value = System.Threading.Thread.GetData(slot);
	
			if (value != null)
			{	return GetResourceString(key, (string) value);	}
			else
			{	return GetResourceString(key, null);	}
		}

		public static string FormatResourceString(string key, string cultureName)
		{	return GetResourceString(key, cultureName);	}

		private static string GetResourceString(string key, string cultureName)
		{
			// The ResourceManager is created once, under a lock with a second null check, so
			// concurrent first calls end up sharing one instance.
			if (resourceManager == null)
			{
				lock(typeof(LocalUtils))
				{
					if (resourceManager == null)
						resourceManager = new ResourceManager("Kingdee.Erp.Base.Workflow.Client.Resource", typeof(LocalUtils).Module.Assembly);
				}
			}

			CultureInfo ci; 

			// A null cultureName uses the session's CurrentLanguage only when a request context
			// exists and that key is set; otherwise it uses the thread's CurrentUICulture.
			if ( cultureName == null) 
			{
                if (System.Web.HttpContext.Current != null)
                {
                    //将SeesionE中得本地化信息取出
                    if (System.Web.HttpContext.Current.Session["CurrentLanguage"] != null)
                    {
                        cultureName = (string)System.Web.HttpContext.Current.Session["CurrentLanguage"];
                        ci = new CultureInfo(cultureName);
                    }
                    else
                    { ci = Thread.CurrentThread.CurrentUICulture; }
                }
                else
                {
                    ci = Thread.CurrentThread.CurrentUICulture;
                } 
            }
			else
			{
				ci = new CultureInfo(cultureName);
			}
		
			return resourceManager.GetString(key, ci);
		}
	}
}
