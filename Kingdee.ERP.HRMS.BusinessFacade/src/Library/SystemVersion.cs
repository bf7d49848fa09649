/*
 * Checks whether the database's stored service pack string matches the version expected for the
 * running edition, and reads or writes a few single values in t_SystemProfile. IsCurrentVersion
 * reads the stored value first and only then calls SetVersionInfo. SetVersionInfo fills the three
 * static version fields from XmlDocuments/SystemVersion.xml under the application base directory.
 * When the file or the edition's node is missing, InitVersion supplies built-in values instead.
 * Those static fields are shared by all callers and are rewritten on each check that finds a
 * stored row, while the remaining methods each read or write one profile setting.
 */
using System;
using System.Web;
using System.Data;
using System.Web.Security;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

using System.Xml;
namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
    public class SystemVersion
    {
        /// <summary>
        /// Expected version parts, filled by SetVersionInfo or InitVersion and compared as strings
        /// with no number parsing, so "09" and "9" do not match.
        /// </summary>
        private static string MaxVersion;
        private static string MidVersion;
        private static string MinVersion;
        public SystemVersion()
        {
        }

        /// <summary>
        /// 判断数据库是否已经更新到当前系统的版本
        /// </summary>
        public static bool IsCurrentVersion()
        {

            DataTable dtbl;
            string strSql = "Select FValue From t_SystemProfile Where FCategory='Base' And FKey ='ServicePack'";
            DbUtils.RunSelectCommand(strSql, out dtbl);
            // A missing ServicePack row counts as out of date, and in that case the version file
            // is never read.
            if (dtbl.Rows.Count == 0)
            {
                return false;
            }

            SetVersionInfo();
            string storedVersion = DbUtils.GetStringValue(dtbl.Rows[0][0]);
            string[] strValue=storedVersion.Split('.');
            if (strValue[0].Trim() == MaxVersion && strValue[1].Trim() == MidVersion && strValue[3].Trim() == MinVersion)
            {
                return true;
            }
            return false;
        }

        private static void SetVersionInfo()
        {
            string strFileName = AppDomain.CurrentDomain.BaseDirectory + "/XmlDocuments/SystemVersion.xml";
            XmlDocument myDoc = XmlUtils.GetXmlDoc(strFileName);
            if (myDoc == null)
            {
                InitVersion();
                return;
            }

            // The KUE node is the default, and only the KSE edition selects version_KSE.
            string dbVersion="version_KUE" ;
            if (HRMSRuntime.DbSetting.K3Version==K3Version.KSE)
            {
                dbVersion="version_KSE";
            }
            XmlNode xmlDBVersionParentNode = XmlUtils.GetXmlNode(myDoc, "version");
            XmlNode xmlDBVersionNode = XmlUtils.GetXmlNode(xmlDBVersionParentNode,dbVersion);
            if (xmlDBVersionNode == null)
            {
                InitVersion();
                return;
            }

            XmlUtils.GetValue(xmlDBVersionNode, "maxVersion", out MaxVersion);
            XmlUtils.GetValue(xmlDBVersionNode, "midVersion", out MidVersion);
            XmlUtils.GetValue(xmlDBVersionNode, "minVersion", out MinVersion);
        }

        private static void InitVersion()
        {
            MaxVersion = "3";
            MidVersion = "0";
            MinVersion = "09";
        }

        public static bool GetSysInitFlag()
        {
            DataTable dt;
            string strSql = @"Select FValue From t_SystemProfile Where FCategory = 'HRMS' And FKey = 'SysInitFlag'";

            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
            {
              // Only a stored value of exactly "0" yields false; a missing row or any other text
              // yields true.
              if(dt.Rows[0]["FValue"].ToString()=="0")
              {
                  return false;
              }
            }
            return true;
        }

        public static void SetSysInitFlag(bool flag)
        {
            BaseInfo.SaveSystemParamSetting ("HRMS", "SysInitFlag" ,flag ? "1":"0");
          }

        /// <summary>
        /// 获取系统当前的帐户公司名称
        /// </summary>
        public static string GetAccountCompanyName()
        {
            BaseInfoDB baseInfoDB = new BaseInfoDB();
            System.Data.DataTable companyNameTable = baseInfoDB.GetSystemParamValue("General", "CompanyName");
            // Stays empty when no CompanyName row exists, and only the first row is read.
            string companyName = "";
            if (companyNameTable.Rows.Count > 0)
            {
                companyName = companyNameTable.Rows[0]["FValue"].ToString();
            }
            return companyName;
        }
        
        public static string GetLanguage()
        { 
            BaseInfoDB baseInfoDB = new BaseInfoDB();
            System.Data.DataTable languageTable = baseInfoDB.GetSystemParamValue("Base", "InitDataLanguage");
            string language="";
            if (languageTable.Rows.Count > 0)
            {
                language = languageTable.Rows[0]["FValue"].ToString();
            }
            return language;
        }
    }
}
