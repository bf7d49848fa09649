using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Web;
using ADODB;
using System.Collections.Generic;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager
{
    /// <summary>
    /// K3 内存日志类
    /// 慎用！！！一般不要调用!!
    /// </summary>
    public sealed class K3Log
    {
        private K3Log()
        {
        }

        private static HrmsSystem.SystemFuncsClass _comLogClass;

        private static void GetInstance()
        {
            try
            {
                if (null == _comLogClass)
                {
                    _comLogClass = new HrmsSystem.SystemFuncsClass();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录函数一项开始执行，如果出错，返回标识ID = 0， 出错默认返回 开始
        /// </summary>
        /// <param name="pageObj"></param>
        /// <returns></returns>
        public static int LogStart(object pageObj)
        {
            string funcName = NameSpaceTool.GetTypeMethodNamespace();

            GetInstance();
            if (null != _comLogClass)
            {
                return _comLogClass.LogStart(funcName);
            }

            return 0;
        }

        /// <summary>
        /// 记录函数一项执行完毕
        /// funcID 由LogStart返回的标识。
        /// </summary>
        /// <param name="funcID"></param>
        public static void LogEnd(int funcID, int status = 0)
        {
            try
            {
                if (null != _comLogClass)
                {
                    _comLogClass.LogEnd(funcID, status);
                }
            }
            catch (Exception)
            {
            }
        }
    }

#if LOGINLIB_ACCOUNT // Account.cs holds the fuller account class (ID, number, name, connect string) that GetAllAccts fills.
    /// <summary>
    /// 账套信息类
    /// </summary>
    public class Account
    {
        #region 字段
        private int m_number;
        private string m_name;
        private string m_displayName;
        private AccountType m_accType;
        #endregion

        #region 构造函数
        public Account(int number, string name, string dataSet, string displayName)
        {
            this.m_number = number;
            this.m_name = name;
            this.m_displayName = displayName;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 账套号
        /// </summary>
        public int Number
        {
            get { return this.m_number; }
        }

        /// <summary>
        /// 账套显示名
        /// </summary>
        public string DisplayName
        {
            get { return this.m_displayName; }
        }

        /// <summary>
        /// 账套名称
        /// </summary>
        public string Name
        {
            get { return this.m_name; }
        }

        /// <summary>
        /// 账套类型
        /// </summary>
        internal AccountType AccountType
        {
            get
            {
                return this.m_accType;
            }
            set
            {
                this.m_accType = value;
            }
        }
        #endregion
    }

#endif

    /// <summary>
    /// 账套信息集合
    /// </summary>
    public class AccountCollection : InternalCollectionBase
    {
        public AccountCollection()
            : base()
        {
        }

        #region 索引器
        /// <summary>
        /// 根据数组下标检索账套信息列表中相应的账套信息
		/// </summary>
        /// <param name="index">下标</param>
        /// <returns>账套信息</returns>
        public Account this[int index]
        {
            get
            {
                return (Account)List[index];
            }
        }

        /// <summary>
        /// 根据账套号检索账套信息列表中相应的账套信息
        /// </summary>
        /// <param name="number">账套号</param>
        /// <returns>账套信息</returns>
        public Account this[string number]
        {
            get
            {
                int index = IndexOf(number);
                return (Account)List[index];
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取账套信息在索引列表中的下标
        /// </summary>
        /// <param name="number">账套号</param>
        /// <returns>下标</returns>
        public int IndexOf(string number)
        {
            int count = List.Count;
            for (int i = 0; i < count; i++)
            {
                Account account = (Account)List[i];
                if (number == account.Number.ToString()) return i;
            }
            return -1;
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 将账套信息添加到账套信息列表中
        /// </summary>
        /// <param name="account">账套信息</param>
        internal void Add(Account account)
        {
            List.Add(account);
        }
        #endregion
    }

    /// <summary>
    /// 登录功能类
    /// </summary>
    public class LoginLib
    {
        // Properties names in the annoymous string.
        private const string m_PropConnectString = "ConnectString";
        private const string m_PropUserName = "UserName";
        private const string m_PropUserID = "UserID";
        private const string m_PropAcctType = "AcctType";
        private const string m_PropSetupType = "SetupType";

        // The names for the properties used in an OLE DB connection string.
        private const string m_OleDBPropUserID = "User ID";
        private const string m_OleDBPropPassword = "Password";
        private const string m_OleDBPropSecurity = "Integrated Security";
        private const string m_OleDBPropServer = "Data Source";
        private const string m_OleDBPropDatabase = "Initial Catalog";
        private const string m_OleDBPropProvider = "Provider";
        private const string passwordPrefix = "$&#346+dianhq#whme%";
        #region 字段
        private string m_connectStringForSQL;
        private string m_connectString;
        #endregion

        #region 属性
        /// <summary>
        /// 以集合的形式返回解析连接字符串后的所有属性
        /// </summary>
        private PropertyCollection m_properties;
        private LoginVersionEnum m_loginVersionEnum;

        #endregion

        public LoginLib()
        {
            this.m_properties = new PropertyCollection();
        }

        #region 方法
        /// <summary>
        /// 解析登录系统时用户提供的相关登录信息并进行相应的登录操作
        /// </summary>
        /// <param name="databaseID">账套信息</param>
        /// <param name="workstation">站点</param>
        /// <param name="username">用户名称</param>
        /// <param name="password">用户口令</param>
        /// <param name="systemid">系统编号</param>
        /// <returns>wheter login success</returns>
        public bool Login(string databaseID, string workstation, string username,
            string password, string systemid)
        {
            HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();
            string connection = System.Web.HttpContext.Current.Session["ConnectionString"].ToString();
            string curLang = "";

            switch (System.Web.HttpContext.Current.Session["CurrentLanguage"].ToString().ToLower())
            {
                case "zh-cht": { curLang = "cht"; break; }
                case "en": { curLang = "en"; break; }
                default: { curLang = "chs"; break; }
            }
            //增加站点和语别 2011->4以前需修改ssolib.dll
            connection = connection + ";Language=" + curLang;

            bool flag;
            flag = false;
            if (System.Web.HttpContext.Current.Session["isCRMSSO"] != null)
            {
                flag = bool.Parse(System.Web.HttpContext.Current.Session["isCRMSSO"].ToString());
            }
            long ret;
            if (flag)
            {
                ret = func.LoginCRMSSO(systemid, databaseID, (string)workstation, null, username, password,
                                       ref connection);
            }
            else if (System.Web.HttpContext.Current.Session["loginmode"] != null &&
                System.Web.HttpContext.Current.Session["loginmode"].ToString() == "LoginRegion")
            {
                byte[] data = System.Web.HttpContext.Current.Session["DomainData"] as byte[];
                ret = func.Login(systemid, databaseID, (string)workstation, data, "", "", ref connection);
            }
            else if (System.Web.HttpContext.Current.Session["LoginSystemNumber"] == null || System.Web.HttpContext.Current.Session["LoginSystemNumber"].ToString() == "0")
            {
                ret = func.Login(systemid, databaseID, workstation, null, username, password, ref connection);
            }
            else
            {
                ret = func.LoginCRM(systemid, databaseID, (string)workstation, null, username, password,
                                       ref connection);
            }
            VerifyLoginCode(ret);

            m_properties = InnerParse(connection);
            m_connectString = (string)this.m_properties[m_PropConnectString].Value;

            PropertyCollection dicConnPro = InnerParse(m_connectString);
            if (dicConnPro.Exist(m_OleDBPropSecurity))
            {
                // 支持integrated security的验证
                this.m_connectStringForSQL = "Provider="
                    + (string)dicConnPro[m_OleDBPropProvider].Value
                    + ";Data Source=" + (string)dicConnPro[m_OleDBPropServer].Value
                    + ";Integrated Security=" + (string)dicConnPro[m_OleDBPropSecurity].Value
                    + ";Initial Catalog=" + (string)dicConnPro[m_OleDBPropDatabase].Value;
            }
            else
            {
                this.m_connectStringForSQL = "Provider="
                    + (string)dicConnPro[m_OleDBPropProvider].Value
                    + ";Data Source=" + (string)dicConnPro[m_OleDBPropServer].Value
                    + ";User ID=" + (string)dicConnPro[m_OleDBPropUserID].Value
                    + ";Password=" + (string)dicConnPro[m_OleDBPropPassword].Value
                    + ";Initial Catalog=" + (string)dicConnPro[m_OleDBPropDatabase].Value;
            }
            System.Web.HttpContext.Current.Session["K3UserName"] = (string)m_properties[m_PropUserName].Value;


            Marshal.ReleaseComObject(func);
            func = null;
            return true;
        }


        /// <summary>
        /// 验证登录函数的返回码是否为错误信息
        /// </summary>
        /// <param name="returnCode">登录返回码</param>
        public void VerifyLoginCode(long returnCode)
        {
            switch (System.Web.HttpContext.Current.Session["CurrentLanguage"].ToString().ToLower())
            {
                case "zh-cht":
                    switch (returnCode)
                    {
                        case -17:
                            throw new Exception("連接中間層加密服務失敗，請確認加密服務KDSvrmgrService已經啟動。");
                        case -16:
                            throw new Exception("網路衝突");
                        case -15:
                            throw new Exception("正在使用的站點數已滿");
                        case -14:
                            throw new Exception("FindFirstKey失敗");
                        case -13:
                            throw new Exception("K/3許可文件驅動程式版本太低，請換用高版本的驅動程式");
                        case -12:
                            throw new Exception("K/3許可文件初始化失敗");
                        case -11:
                            throw new Exception("K/3許可文件FormatPacket出錯");
                        case -6:
                            throw new Exception("登錄的紀錄不存在");
                        case -5:
                            throw new Exception("請聯繫系統管理員把當前用戶設為K3用戶");
                        case -4:
                            throw new Exception("賬套不存在");
                        case -2:
                            throw new Exception("演示版無法登錄");
                        case -1:
                            throw new Exception("無法檢測到K/3許可文件或載入錯誤");
                        case 1:
                            this.m_loginVersionEnum = LoginVersionEnum.Formal;
                            break;
                        case 2:
                            this.m_loginVersionEnum = LoginVersionEnum.Demo;
                            break;
                        case 3:
                            this.m_loginVersionEnum = LoginVersionEnum.Teaching;
                            break;
                        case 4:
                            this.m_loginVersionEnum = LoginVersionEnum.TeachingDemo;
                            break;
                        default:
                            break;
                    }
                    break;
                case "en":
                    switch (returnCode)
                    {
                        case -17:
                            throw new Exception("Failed to connect m-server encryption service, please check if the encryption service KDSvrmgrService is initiated.");
                        case -16:
                            throw new Exception("Network Conflict");
                        case -15:
                            throw new Exception("Site Number in use full!");
                        case -14:
                            throw new Exception("FindFirstKey failed!");
                        case -13:
                            throw new Exception("The version of encryption card driver is too low, please change it with a higher version.");
                        case -12:
                            throw new Exception("Fail to initialize encryption card!");
                        case -11:
                            throw new Exception("Encryption card FormatPacket error!");
                        case -6:
                            throw new Exception("Logon record does not exist");
                        case -5:
                            throw new Exception("Please contact the administrator to bind the salary users!");
                        case -4:
                            throw new Exception("Account Set does not exist");
                        case -2:
                            throw new Exception("Demonstration Edition can not log-in");
                        case -1:
                            throw new Exception("Cannot find encryption card or mistake in loading");
                        case 1:
                            this.m_loginVersionEnum = LoginVersionEnum.Formal;
                            break;
                        case 2:
                            this.m_loginVersionEnum = LoginVersionEnum.Demo;
                            break;
                        case 3:
                            this.m_loginVersionEnum = LoginVersionEnum.Teaching;
                            break;
                        case 4:
                            this.m_loginVersionEnum = LoginVersionEnum.TeachingDemo;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    switch (returnCode)
                    {
                        case -17:
                            throw new Exception("连接中间层加密服务失败，请确认加密服务KDSvrmgrService已经启动。");
                        case -16:
                            throw new Exception("网络冲突");
                        case -15:
                            throw new Exception("正在使用的站点数已满");
                        case -14:
                            throw new Exception("FindFirstKey失败");
                        case -13:
                            throw new Exception("K/3许可文件驱动程序版本太低，请换用高版本的驱动程序");
                        case -12:
                            throw new Exception("K/3许可文件初始化失败");
                        case -11:
                            throw new Exception("K/3许可文件FormatPacket出错");
                        case -6:
                            throw new Exception("登录的纪录不存在");
                        case -5:
                            throw new Exception("请联系系统管理员把当前用户设为K3用户");
                        case -4:
                            throw new Exception("账套不存在");
                        case -2:
                            throw new Exception("演示版无法登录");
                        case -1:
                            throw new Exception("无法检测到K/3许可文件或加载错误");
                        case 1:
                            this.m_loginVersionEnum = LoginVersionEnum.Formal;
                            break;
                        case 2:
                            this.m_loginVersionEnum = LoginVersionEnum.Demo;
                            break;
                        case 3:
                            this.m_loginVersionEnum = LoginVersionEnum.Teaching;
                            break;
                        case 4:
                            this.m_loginVersionEnum = LoginVersionEnum.TeachingDemo;
                            break;
                        default:
                            break;
                    }
                    break;
            }

        }

        /// <summary>
        /// 解析连接字符串，并将其以集合的形式返回
        /// </summary>
        /// <param name="propsString">连接字符串</param>
        /// <returns>属性集合</returns>
        private PropertyCollection InnerParse(string propsString)
        {
            PropertyCollection properties = new PropertyCollection();
            string propString;            // Remaining property string
            Property property;            // Property object
            string propName;              // Property name
            string propValue;             // Property value
            int openingBracePosition = 0; // Opening brace position
            int closingBracePosition = 0; // Closing brace position

            propString = propsString.Trim();
            do
            {
                propValue = string.Empty;
                openingBracePosition = propString.IndexOf("=", 0);
                if (openingBracePosition > 0)
                {
                    // Get property name.
                    propName = propString.Substring(0, openingBracePosition).Trim();
                    if (propString.Length > openingBracePosition + 1)
                    {
                        // Get property value.
                        propString = propString.Substring(openingBracePosition + 1).Trim();
                        if (propString.Substring(0, 1) == "{")
                        {
                            // Skip open brace and get up to close brace.
                            closingBracePosition = propString.IndexOf("}", 0);
                            propValue = propString.Substring(1, closingBracePosition - 1).Trim();
                            closingBracePosition++;
                        }
                        else
                        {
                            // Get up to separator.
                            closingBracePosition = propString.IndexOf(";", 0);
                            if (closingBracePosition < 0)
                            {
                                propValue = propString.Substring(0).Trim();
                            }
                            else
                            {
                                propValue = propString.Substring(0, closingBracePosition).Trim();
                            }
                        }

                        // Remove property from unparsed string.
                        propString = propString.Substring(closingBracePosition + 1).Trim();
                    }
                    else
                    {
                        openingBracePosition = 0;
                    }

                    // Put property in collection.
                    property = new Property(propName);
                    property.Value = propValue;
                    properties.Add(property);
                }
            }
            while (openingBracePosition > 0);

            return properties;
        }

        /// <summary>
        /// 将站点映射到注销方法的参数中从而来实现登出系统的工作
        /// </summary>
        /// <param name="workstation">站点名</param>
        /// <param name="systemid">系统编号</param>
        /// <returns>whether success</returns>
        public bool Logout(string workstation, string systemid)
        {
            if (workstation.Length > 0)
            {
                HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();

                bool ret = func.Logout(systemid, "", workstation);

                return ret;
            }

            return true;
        }

        /// <summary>
        /// 获取账套信息
        /// </summary>
        /// <param name="companyNumber">公司账号</param>
        /// <param name="password">公司密码</param>
        /// <returns>账套信息</returns>
        public AccountCollection GetAccts(string companyNumber, string password)
        {
            return GetAllAccts(companyNumber, password);
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        /// <param name="companyNumber"></param>
        /// <param name="password"></param>
        public void ClearAccsCache(string companyNumber, string password)
        {
            string key = string.Format("AllAccts{0}{1}", companyNumber.ToUpper(), password.ToUpper());
            System.Web.HttpContext.Current.Cache.Remove(key);
        }

        /// <summary>
        /// 从数据源中取得账套信息，并将账套信息填充到账套信息集合中
        /// </summary>
        /// <param name="companyNumber">公司账号</param>
        /// <param name="password">公司密码</param>
        /// <returns>账套信息</returns>
        private AccountCollection GetAllAccts(string companyNumber, string password)
        {
            string keyprefix = "AllAccts";
            string key = string.Format("{0}{1}{2}", keyprefix, companyNumber.ToUpper(), password.ToUpper());

            if (System.Web.HttpContext.Current.Cache[key] != null)
            {
                return (AccountCollection)System.Web.HttpContext.Current.Cache[key];
            }

            AccountCollection col = new AccountCollection();
            Account acc;
            HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();
            Recordset dsAccount = func.GetDBLists(companyNumber, password);
            Marshal.ReleaseComObject(func);
            func = null;
            for (int i = 0; i < dsAccount.RecordCount; i++)
            {
                acc = new Account(
                    int.Parse(dsAccount.Fields["FAcctID"].Value.ToString()),
                    dsAccount.Fields["FAcctNumber"].Value.ToString(),
                    dsAccount.Fields["FAcctName"].Value.ToString(),
                    dsAccount.Fields[5].Value.ToString());
                if (!(dsAccount.Fields["FIsPort"].Value is DBNull) && (int.Parse(dsAccount.Fields["FIsPort"].Value.ToString()) & 2) > 0)
                {
                    acc.AccountType = AccountType.SRM;
                }
                col.Add(acc);
                dsAccount.MoveNext();
            }
            dsAccount.Close();

            if (col != null)
            {
                System.Web.HttpContext.Current.Cache[key] = col;
            }

            return col;
        }

        /// <summary>
        /// 从数据源中取得SRM账套信息，并将SRM账套信息填充到账套信息集合中
        /// </summary>
        /// <param name="companyNumber">公司账号</param>
        /// <param name="password">公司密码</param>
        /// <returns>账套信息</returns>
        public AccountCollection GetSRMAccts(string companyNumber, string password)
        {
            AccountCollection col = new AccountCollection();
            AccountCollection allAccount = GetAccts(companyNumber, password);
            foreach (Account account in allAccount)
            {
                if (account.AccountType == AccountType.SRM)
                {
                    col.Add(account);
                }
            }
            return col;
        }

        public static Recordset GetCompanyLists(string companyNumber, string password)
        {
            string cacheName = string.Format("CompanyLists{0}{1}", companyNumber.ToUpper(), password.ToUpper());

            if (System.Web.HttpContext.Current.Cache[cacheName] != null)
            {
                return (Recordset)System.Web.HttpContext.Current.Cache[cacheName];
            }
            HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();
            Recordset ds = func.GetDBLists(companyNumber, password);
            Marshal.ReleaseComObject(func);
            func = null;
            System.Web.HttpContext.Current.Cache[cacheName] = ds;
            return ds;
        }

        /// <summary>
        /// 得到共享账套对应的账套列表
        /// </summary>
        /// <returns></returns>
        public static Recordset GetHRSerciveAcctList()
        {
            HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();
            Recordset ds = func.GetHRSerciveAcctList();
            Marshal.ReleaseComObject(func);
            func = null;
            return ds;
        }

        /// <summary>
        /// 得狗许可用户数
        /// </summary>
        /// <param name="newSysKey"></param>
        /// <returns></returns>
        public static int GetLicenseNumber(string newSysKey)
        {
            HrmsSystem.SystemFuncs func = (HrmsSystem.SystemFuncs)new HrmsSystem.SystemFuncsClass();
            int iLic = func.GetLicenseNumber(newSysKey);
            Marshal.ReleaseComObject(func);
            func = null;
            return iLic;
        }

        /// <summary>
        /// 校验加密狗
        /// </summary>
        /// <param name="workstation"></param>
        /// <returns></returns>
        public bool CheckKey(string workstation)
        {
            return true;
        }

        /// <summary>
        /// 这个方法调用需要对返回值存入数据库,用于生成审批单据.
        /// 任务将自动提交
        /// </summary>
        /// <param name="systemId"><por>系统编号</por></param>
        /// <param name="functionId"><por>功能编号</por></param>
        /// <param name="workstation"><por>站点</por></param>
        /// <param name="lockType"><por>锁类型，0-int，1-表记录，2-数据记录</por></param>
        /// <param name="year"><por>年份</por></param>
        /// <param name="period"><por>期间</por></param>
        /// <param name="rowId"><por>记录ID</por></param>
        /// <returns>返回任务Id</returns>
        public long TaskExec(long systemId, string functionId, string workstation, long lockType, int year, int period, int rowId)
        {
            return 0;
        }

        /// <summary>
        ///  提交任务
        /// </summary>
        /// <param name="taskId"><por>任务Id</por></param>
        /// <returns>true:成功；false：失败</returns>
        public bool CommitTask(long taskId)
        {

            return true;
        }
        #endregion

        #region  加解密
        private static string BinaryToString(byte[] BinaryArray)
        {

            StringBuilder sb = new StringBuilder();
            int temp;
            int r = 0;
            int s = 1;

            for (temp = 0; temp < BinaryArray.Length; temp++)
            {
                r = r * 256 + BinaryArray[temp];
                s *= 256;
                while (s >= 64)
                {
                    s /= 64;
                    sb.Append(Convert.ToChar(r / s + 32));
                    r %= s;
                }
            }
            if (s > 1)
            {
                r *= 64;
                sb.Append(Convert.ToChar(r / s + 32));
            }

            return sb.ToString();
        }

        private static string BinaryToString(string sData)
        {
            byte[] strArray = Encoding.Unicode.GetBytes(sData);

            return BinaryToString(strArray);
        }

        private static byte[] StringToBinary(string strData)
        {
            int strLen = strData.Length;
            byte[] ByteArray = new byte[(strLen * 6 - 1) / 8 + 1];
            int r = 0;
            int s = 1;
            int p = 0;
            for (int temp = 0; temp < strLen; temp++)
            {
                r = r * 64 + Convert.ToInt32(strData[temp]) - 32;
                s *= 64;
                if (s > 256)
                {
                    s /= 256;
                    ByteArray[p] = (byte)(r / s);
                    r %= s;
                    p++;
                }
            }

            return ByteArray;
        }
        #endregion

        #region 内部加解密静态方法
        public static string Encode(string sPWD)
        {
            sPWD = passwordPrefix + sPWD;

            return BinaryToString(sPWD);
        }

        public static string Decode(string sPWD)
        {
            if (sPWD == "")
            {
                return "";
            }
            byte[] Barray = StringToBinary(sPWD);
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
            string strUnicode;

            if (Barray.Length % 2 != 0)
            {

                byte[] newBarray = new byte[Barray.Length - 1];
                for (int i = 0; i < newBarray.Length; i++)
                {
                    newBarray[i] = Barray[i];
                }
                strUnicode = unicodeEncoding.GetString(newBarray);
            }
            else
            {
                strUnicode = unicodeEncoding.GetString(Barray);
            }
            return strUnicode.Substring(passwordPrefix.Length);

        }
        #endregion

        #region verfiy company
        /// <summary>
        /// 获取连接属性集合
        /// </summary>
        public PropertyCollection Properties
        {
            get { return m_properties; }
        }

        /// <summary>
        /// for sql
        /// </summary>
        public string ConnectStringForSQL { get { return m_connectStringForSQL; } }
        #endregion

        #region verfiy company
        public static string VerifyCompany(string companyNumber, string password)
        {
            HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
            object o = func.VerifyCompany(companyNumber, password);
            Marshal.ReleaseComObject(func);
            func = null;
            return o.ToString();
        }

        #endregion
        public LoginVersionEnum IsDemo
        {
            get { return this.m_loginVersionEnum; }
        }

        #region  取得部门权限
        /// <summary>
        /// 取得部门权限
        /// </summary>
        /// <param name="ssosrv">URL</param>
        /// <param name="category">类型名</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static string GetProfile(string ssosrv, string category, string def)
        {
            HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
            string o = func.GetProfile(ssosrv, category, def);
            Marshal.ReleaseComObject(func);
            func = null;
            return o;
        }
        #endregion

        /// <summary>
        /// 取得当前账套名称
        /// </summary>
        /// <param name="accId"></param>
        /// <returns></returns>
        public static string GetAccountName(int accId)
        {
            HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
            string o = func.GetAccountName(accId);
            Marshal.ReleaseComObject(func);
            func = null;
            return o;
        }

        #region 加密狗相关
        /// <summary>
        /// 检查加密狗是否VIP用户，如果不是自动降级到C/S用户
        /// 在执行时会根据sp的参数自动提取相应的授权用户数
        /// </summary>
        /// <param name="newSysKey">模块简称</param>
        public static void CheckDog(string newSysKey)
        {
            CheckDog(newSysKey, HttpContext.Current.User.Identity.Name);
        }

        /// <summary>
        /// 检查加密狗是否VIP用户，如果不是自动降级到C/S用户
        /// 在执行时会根据sp的参数自动提取相应的授权用户数
        /// </summary>
        /// <param name="newSysKey">模块简称</param>
        /// <param name="userName">登录用户名</param>
        public static void CheckDog(string newSysKey, string userName)
        {


            if (newSysKey != "opp" && newSysKey != "sv" && newSysKey != "k3bos")
            {
                int grant_empsum = GetGrantEmployeeSum();
                if (grant_empsum > 0)
                {
                    newSysKey = "hr";
                }
            }

            string sysKey = HttpContext.Current.Session["SystemKey"].ToString();
            string u = userName;
            string p = HttpContext.Current.Session["HrUserPassWord"].ToString();
            LoginLib lb = new LoginLib();
            lb.Logout((string)HttpContext.Current.Session.Contents["Workstation"], sysKey);
            lb.Login(HttpContext.Current.Session["HrDbID"].ToString(), (string)HttpContext.Current.Session.Contents["Workstation"], u, p, newSysKey);
            HttpContext.Current.Session["SystemKey"] = newSysKey;
        }

        /// <summary>
        /// 检查加密狗是否VIP用户
        /// 在执行时会根据sp的参数自动提取相应的授权用户数
        /// newSysKey 模块简称
        /// </summary>
        public static void CheckLicenses(string newSysKey)
        {

            string u = HttpContext.Current.User.Identity.Name;
            string p = HttpContext.Current.Session["HrUserPassWord"].ToString();

            HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;

            string connection = HttpContext.Current.Session["ConnectionString"].ToString();
            string curLang = "";

            switch (HttpContext.Current.Session["CurrentLanguage"].ToString().ToLower())
            {
                case "zh-cht": { curLang = "cht"; break; }
                case "en": { curLang = "en"; break; }
                default: { curLang = "chs"; break; }
            }
            //增加站点和语别 2011->4以前需修改ssolib.dll
            connection = connection + ";Language=" + curLang;

            long ret;
            bool flag = false;
            if (HttpContext.Current.Session["isCRMSSO"] != null)
            {
                flag = bool.Parse(HttpContext.Current.Session["isCRMSSO"].ToString());
            }
            if (flag)
            {
                ret = func.LoginCRMSSO(newSysKey, HttpContext.Current.Session["HrDbID"].ToString(), (string)HttpContext.Current.Session.Contents["Workstation"], "", u, p, ref connection);
            }
            else if (HttpContext.Current.Session["loginmode"] != null &&
                HttpContext.Current.Session["loginmode"].ToString() == "LoginRegion")
            {
                byte[] data = HttpContext.Current.Session["DomainData"] as byte[];
                ret = func.Login(newSysKey, HttpContext.Current.Session["HrDbID"].ToString(), (string)HttpContext.Current.Session.Contents["Workstation"], data, "", "", ref connection);
            }
            else
            {
                ret = func.LoginCRM(newSysKey, HttpContext.Current.Session["HrDbID"].ToString(), (string)HttpContext.Current.Session.Contents["Workstation"], "", u, p, ref connection);
            }
            LoginLib lb = new LoginLib();
            lb.VerifyLoginCode(ret);
            Marshal.ReleaseComObject(func);
            func = null;
            if (newSysKey == "k3ebos")
            {
                if (ret == 0 || ret == 2)
                {
                    throw new Exception(ret.ToString());
                }
            }
            if (newSysKey.ToLower() == "bosmail")
            {
                if (ret == 0 || ret == 2)
                {
                    throw new Exception(ret.ToString());
                }
            }
        }
        /// <summary>
        /// 得到当前授权的系统用户数
        /// </summary>
        public static int GetGrantEmployeeSum()
        {
            try
            {
                if (HttpContext.Current.Cache["GrantEmployeeSum"] != null)
                {
                    return (int)HttpContext.Current.Cache["GrantEmployeeSum"];
                }
                else
                {
                    HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
                    int sum = func.GetGrantEmployeeSum();
                    Marshal.ReleaseComObject(func);
                    func = null;
                    HttpContext.Current.Cache["GrantEmployeeSum"] = sum;
                    return sum;
                }
            }
            catch
            {
                return 50;
            }
        }
        #endregion

        #region 授权中心相关
        /// <summary>
        /// 取得授权中心地址
        /// </summary>
        /// <returns></returns>
        public static string GetPortalAccess()
        {
            string portalServerAddress = "";
            if (HttpContext.Current.Cache["PortalServerAddress"] != null)
            {
                return (string)HttpContext.Current.Cache["PortalServerAddress"];
            }
            else
            {
                HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
                portalServerAddress = func.GetPortServerAddress();
                if (portalServerAddress != null)
                {
                    HttpContext.Current.Cache["PortalServerAddress"] = portalServerAddress;
                }
                Marshal.ReleaseComObject(func);
                func = null;
                return portalServerAddress;

            }
        }
        #endregion

        /// <summary>
        /// 验证当前用户是否可以登陆
        /// </summary>
        /// <param name="propStr">体信信息</param>
        /// <param name="tUserName">登陆名</param>
        /// <param name="tUserPassWord">密码</param>
        /// <param name="acctName">账套名</param>
        /// <param name="languageType">语言区域</param>
        /// <returns>1-成功，2-企业内部用户不允许登陆，3-其他用户不允许登陆</returns>
        public static string CheckActiveCard(string propStr, string tUserName, string tUserPassWord, string acctName, string languageType)
        {
            HrmsSystem.SystemFuncs func = new HrmsSystem.SystemFuncsClass() as HrmsSystem.SystemFuncs;
            object o = func.CheckACard(propStr, tUserName, tUserPassWord, acctName, languageType);
            Marshal.ReleaseComObject(func);
            func = null;
            return o.ToString();
        }
    }
}
