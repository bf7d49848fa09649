/*
 * Looks up localized text for the HR module and chooses the culture to use. GetCultureInfo reads
 * the culture from the current web session. Each non-obsolete lookup gets its culture in one of
 * three ways: it takes a CultureInfo directly, maps a culture name to one, or falls back to
 * GetCultureInfo, and then it calls KDResource with the HR source type. The params overloads fetch
 * the text first and then run string.Format on it, and the JS variants escape the text for script
 * output. The obsolete overloads read .NET resources through a ResourceManager built from a type
 * and return an empty string on any exception.
 */
using System;
using Kingdee.BOS.SystemFramework;
using System.Resources;
using System.Web;
using System.Globalization;
namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 资源操作
    /// </summary>
    public class HRResource
    {
        /// <summary>
        /// 获取系统当前文化名称的CultureInfo
        /// </summary>
        /// <returns></returns>
        public static CultureInfo GetCultureInfo()
        {
            // Any exception in the session lookup, for example when there is no current HTTP
            // context or session, lands in the catch below.
            try
            {
                // The connection's culture wins over the CurrentLanguage session value when both
                // are set.
                if (System.Web.HttpContext.Current.Session["ConnectionInfo"] != null)
                {
                    KDConnectionInfo dbcon = (KDConnectionInfo)System.Web.HttpContext.Current.Session["ConnectionInfo"];
                    return dbcon.CurrentCultureInfo;
                }
                else if (System.Web.HttpContext.Current.Session["CurrentLanguage"] != null)
                {
                    // The stored value is used as a culture name; a name that CultureInfo does not
                    // recognise throws and drops to the catch.
                    return new CultureInfo(System.Web.HttpContext.Current.Session["CurrentLanguage"].ToString());
                }
                else
                {
                    // Neither session key is set, so the fixed simplified-Chinese culture is
                    // returned.
                    return new CultureInfo("zh-CHS");
                }
            }
            catch//默认为中文
            {
                // Uses the language from the runtime database settings; an exception here is not
                // caught and reaches the caller.
                return new CultureInfo(HRMSRuntime.DbSetting.Language);
            }
        }

        /// <summary>
        /// 获取词条资源信息
        /// </summary>
        /// <param name="resourcename"></param>
        /// <param name="typeInfoClass"></param>
        /// <returns></returns>
        [Obsolete("K/3词条资源管理方式已经更改，此获取资源方法已经废除，请修改代码！", true)]
        public static string GetResource(string resourcename, System.Type typeInfoClass)
        {
            try
            {
                CultureInfo info = GetCultureInfo();
                // A new manager is built on every call; if the type has no usable resources the
                // lookup throws and the catch returns an empty string. A name that is not found
                // can come back as null rather than empty.
                ResourceManager r = new ResourceManager(typeInfoClass);
                return r.GetString(resourcename, info);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取词条资源信息
        /// </summary>
        /// <param name="resourcename"></param>
        /// <param name="typeInfoClass"></param>
        /// <param name="objList"></param>
        /// <returns></returns>
        [Obsolete("K/3词条资源管理方式已经更改，此获取资源方法已经废除，请修改代码！", true)]
        public static string GetResource(string resourcename, System.Type typeInfoClass, params object[] objList)
        {
            try
            {
                // With two arguments this binds to the non-params overload above, because C#
                // prefers the normal form over the expanded params form.
                string resourceText = GetResource(resourcename, typeInfoClass);
                // A null text from the lookup makes string.Format throw, so a missing resource
                // name ends up returning an empty string.
                resourceText = string.Format(resourceText, objList);
                return resourceText;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取词条资源信息
        /// </summary>
        /// <param name="resourcename"></param>
        /// <param name="typeInfoClass"></param>
        /// <param name="culturename"></param>
        /// <param name="objList"></param>
        /// <returns></returns>
        [Obsolete("K/3词条资源管理方式已经更改，此获取资源方法已经废除，请修改代码！", true)]
        public static string GetResource(string resourcename, System.Type typeInfoClass, string culturename, params object[] objList)
        {
            try
            {
                // The string third argument binds to the culture-name overload below, not back to
                // this params overload.
                string resourceText = GetResource(resourcename, typeInfoClass, culturename);
                resourceText = string.Format(resourceText, objList);
                return resourceText;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取词条资源信息
        /// </summary>
        /// <param name="resourcename"></param>
        /// <param name="typeInfoClass"></param>
        /// <param name="culturename">zh-CHS:中文简体;zh-CHT:中文繁体;en:英文</param>
        /// <returns></returns>
        [Obsolete("K/3词条资源管理方式已经更改，此获取资源方法已经废除，请修改代码！", true)]
        public static string GetResource(string resourcename, System.Type typeInfoClass, string culturename)
        {
            try
            {
                CultureInfo info;
                // Only zh-chs, zh-cht and en are recognised (case-insensitive); any other name
                // uses the current request culture.
                switch (culturename.ToLower())
                {
                    case "zh-chs":
                        info = new CultureInfo("zh-CHS");
                        break;
                    case "zh-cht":
                        info = new CultureInfo("zh-CHT");
                        break;
                    case "en":
                        info = new CultureInfo("en");
                        break;
                    default:
                        info = GetCultureInfo();
                        break;
                }
                ResourceManager r = new ResourceManager(typeInfoClass);
                return r.GetString(resourcename, info);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Unlike the obsolete overloads, nothing here catches exceptions, so lookup failures
        /// propagate to the caller.
        /// </summary>
        public static string GetResource(string description, string resourcename, string culturename)
        {
            CultureInfo info;
            // A null culturename throws here; it is not caught.
            switch (culturename.ToLower())
            {
                case "zh-chs":
                    info = new CultureInfo("zh-CHS");
                    break;
                case "zh-cht":
                    info = new CultureInfo("zh-CHT");
                    break;
                case "en":
                    info = new CultureInfo("en");
                    break;
                default:
                    info = GetCultureInfo();
                    break;
            }

            return KDResource.GetResource(info, KDHRSourceSysType.HR, description, resourcename);
        }

        public static string GetResource(string description, string resourcename, string culturename, params object[] objList)
        {
            // Binds to the three-string overload above, so culturename chooses the culture before
            // the text is formatted.
            string resourceText = GetResource(description, resourcename, culturename);
            // string.Format throws when the resource text has placeholders that objList does not
            // supply.
            return string.Format(resourceText, objList);
        }

        public static string GetResource(string description, string resourcename)
        {
            return KDResource.GetResource(GetCultureInfo(), KDHRSourceSysType.HR, description, resourcename);
        }


        /// <summary>
        /// A call with exactly one extra string argument binds to the culture-name overload instead
        /// of this one, so that string is read as a culture name and not as a format value.
        /// </summary>
        public static string GetResource(string description, string resourcename, params object[] objList)
        {
            string resourceText = KDResource.GetResource(GetCultureInfo(), KDHRSourceSysType.HR, description, resourcename);
            return string.Format(resourceText, objList);
        }

        public static string GetJSResource(string description, string resourcesname)
        {
            // For example, the text It's "ok" comes out as It\'s \"ok\".
            string resourceText = KDResource.GetResource(GetCultureInfo(), KDHRSourceSysType.HR, description, resourcesname);
            // Escapes newlines and quotes so the text can go inside a JavaScript string literal in
            // either quote style. Backslashes are not escaped.
            return resourceText.Replace("\n", "\\n").Replace("'", "\\'").Replace("\"", "\\\"");
        }


        /// <summary>
        /// Uses the culture as given and skips both the session lookup and the culture-name
        /// mapping.
        /// </summary>
        public static string GetResource(string description, string resourcename, System.Globalization.CultureInfo culture)
        {
            return KDResource.GetResource(culture, KDHRSourceSysType.HR, description, resourcename);
        }

        public static string GetJSResource(string description, string resourcesname, System.Globalization.CultureInfo cultrue)
        {
            string resourceText = KDResource.GetResource(cultrue, KDHRSourceSysType.HR, description, resourcesname);
            // Applies the same escaping as the other GetJSResource, but with the caller's culture
            // instead of the session one.
            return resourceText.Replace("\n", "\\n").Replace("'", "\\'").Replace("\"", "\\\"");
        }

    }
}
