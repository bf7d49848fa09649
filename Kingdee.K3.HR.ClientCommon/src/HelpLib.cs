/*
 * Opens the HR online help for a project id. A private overload creates a remoting proxy to the
 * IBaseSetting service and asks it for a help reference, and the public overloads fill in the
 * session language, with zeros and empty strings for whatever the caller leaves out. The ShowHelp
 * methods split the service reply on '|' into a help file name and a topic, build a .chm path in
 * the folder of the executing assembly, and open that topic with the WinForms Help class against
 * the given control. Any exception in ShowHelp is shown to the user as a message dialog instead of
 * being thrown.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Kingdee.K3.Controls;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.FactoryService;

//HR的帮助类

namespace Kingdee.K3.HR.ClientCommon
{
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using Kingdee.K3.HR.BusinessFacade.Interface;
    using Kingdee.K3.HR.ClientCommon.Public;
    using Kingdee.K3.HR.Common;
    using Kingdee.K3.HR.Common.Resource;
    using DialogFactory = Kingdee.K3.HR.ClientCommon.Public.DialogFactory;

    public class HelpLib
    {
        /// <summary>
        /// Each call creates a new proxy and forwards every argument unchanged, so the returned
        /// string is exactly what the service sends back.
        /// </summary>
        private static string ShowHRHelp(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType)
        {
            var _appService = RemotingHelper.CreateProxy<IBaseSetting>();
            return _appService.ShowHELP(language, projectid, curHwnd, key, lngMode, strSub, lngType);
        }

        public static string ShowHRHelp(Keys keyCode, string projectid)
        {
            // Any key other than F1 returns an empty string without calling the service, so a
            // caller can pass every key press through here.
            if (keyCode == Keys.F1)
            {
                return ShowHRHelp(ClientInfo.Session.Language, projectid, 0, "", 0, "", 0);
            }
            return "";
        }

        public static string ShowHRHelp(string projectid)
        {
            return ShowHRHelp(ClientInfo.Session.Language, projectid, 0, "", 0, "", 0);
        }

        public static string ShowHRHelp(Keys keyCode, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType)
        {
            // Same F1 filter as the two-argument overload, but the window handle, key, mode, sub
            // string and type reach the service as given.
            if (keyCode == Keys.F1)
            {
                return ShowHRHelp(ClientInfo.Session.Language, projectid, curHwnd, key, lngMode, strSub, lngType);
            }
            return "";
        }

        public static void ShowHelp(Object handle, Keys keyCode, string projectid)
        {
            if (keyCode == Keys.F1)
            {
                Assembly myassembly = Assembly.GetExecutingAssembly();
                string path = Path.GetDirectoryName(myassembly.Location);
                try
                {
                    string sViewLanguage = ResourceProxy.Language.ToUpper();
                    // For an English interface, a notice is shown and the method returns before
                    // the service is called.
                    if (sViewLanguage == "EN")
                    {
                        DialogFactory.ShowMessage("Online help with this language version temporarily unavailable!");
                        return;
                    }
                    string strHelp = ShowHRHelp(keyCode, projectid);
                    if (strHelp.Length > 0)
                    {
                        // Doubled bars are collapsed before splitting; for example "a.chm||t.htm"
                        // becomes "a.chm|t.htm" and splits into ["a.chm", "t.htm"], giving the
                        // topic "t.htm".
                        string strPath = strHelp.Replace("||", "|");
                        string[] strValue = strPath.Split('|');
                        // In this overload the file name depends only on the language, and element
                        // 0 of the reply is not used.
                        string strHelp1 = "hrhelp.chm";
                        if (sViewLanguage == "CHT")
                        {
                            strHelp1 = "HRHelp_cht.chm";
                        }
                        // The handle must be a Control. A failed cast, or a reply with no second
                        // element, lands in the catch below.
                        Help.ShowHelp((Control)handle, path + "\\" + strHelp1, HelpNavigator.Topic, strValue[1]);
                    }
                }
                catch (Exception myEx)
                {
                    DialogFactory.ShowMessage(myEx.Message);
                }
            }
        }

        public static void ShowHelp(Object handle, string projectid)
        {
            Assembly myassembly = Assembly.GetExecutingAssembly();
            string path = Path.GetDirectoryName(myassembly.Location);
            try
            {
                // Here the language is compared in lower case, and there is no F1 check.
                string sViewLanguage = ResourceProxy.Language.ToLower();
                string strHelp = ShowHRHelp(projectid);
                if (strHelp.Length > 0)
                {
                    string strPath = strHelp.Replace("||", "|");
                    string[] strValue = strPath.Split('|');
                    string help = strValue[0];
                    // Only the default file name is swapped for a language-specific one; any other
                    // name from the service is used as it is.
                    if(help.ToLower()=="hrhelp.chm")
                    {
                        if (sViewLanguage == "cht")
                        {
                            help = "HRHelp_cht.chm";
                        }
                        else if (sViewLanguage == "en")
                        {
                            help = "HRHelp_eng.chm";
                        }
                    }

                    Help.ShowHelp((Control)handle, path + "\\" + help, HelpNavigator.Topic, strValue[1]);
                }
            }
            catch (Exception myEx)
            {
                DialogFactory.ShowMessage(myEx.Message);
            }
        }
    }
}
