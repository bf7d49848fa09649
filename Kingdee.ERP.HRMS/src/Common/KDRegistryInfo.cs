/*
 * Reads the product's interface language from the local machine registry and turns it into a
 * language code. A shared instance, created on first use, offers GetRegistryKey, which opens
 * either a KSE subkey or the base key. GetWebMachineLanguage builds on it and falls back to
 * "zh-chs".
 */
using System;
using Microsoft.Win32;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 主产品注册表键值信息
    /// </summary>
    public class KDRegistryInfo
    {
        private static KDRegistryInfo _instance;

        public KDRegistryInfo() { }

        public static KDRegistryInfo Instance
        {
            get
            {
                if (_instance == null) { _instance = new KDRegistryInfo(); }

                return _instance;
            }
        }

        public RegistryKey GetRegistryKey(string strKey, K3Version k3Version)
        {
            RegistryKey reg;
            // For KSE, strKey "A" opens "A\KSE". Every other version opens "A" itself, read-only.
            // The result is null when the key is absent, and the caller must close it.
            switch (k3Version)
            {
                case K3Version.KSE:
                    reg = Registry.LocalMachine.OpenSubKey(strKey + "\\KSE");
                    break;
                default:
                    reg = Registry.LocalMachine.OpenSubKey(strKey);
                    break;
            }
            return reg;
        }

        /// <summary>
        /// 获取安装K3WebC/S类型结果界面语言
        /// </summary>
        public string GetWebMachineLanguage()
        {
            //读取K3Web注册表信息
            RegistryKey reg = GetRegistryKey(@"Software\KINGDEE\KDPRODUCT", HRMSRuntime.DbSetting.K3Version);

            //为空时直接返回简体中文
            if (reg == null)
            {
                return "zh-chs";
            }

            //默认为简体中文
            string returnLanguage;

            //获取默认语言
            string lang = ((string)reg.GetValue("LanguageID", "chs")).ToLower();
            // The value is lowercased first, so "CHT" gives "zh-cht". Any unlisted value also
            // gives "zh-chs".
            switch (lang)
            {
                case "chs":
                    returnLanguage = "zh-chs";
                    break;
                case "cht":
                    returnLanguage = "zh-cht";
                    break;
                case "en":
                    returnLanguage = "en";
                    break;
                default:
                    returnLanguage = "zh-chs";
                    break;
            }
            // Closes the key that GetRegistryKey opened.
            reg.Close();
            return returnLanguage;
        }
    }
}
