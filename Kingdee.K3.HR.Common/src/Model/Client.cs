using System;
using System.Globalization;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 登录会话(客户端登录时填写，服务端补充连接串及版本)
    /// </summary>
    [Serializable]
    public class LoginSession
    {
        public string Server { get; set; }
        public string WorkStation { get; set; }
        public string DomainUser { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string AccountName { get; set; }
        public string DatabaseID { get; set; }
        public string SubID { get; set; }
        public string Language { get; set; } = "CHS";
        public string Conn { get; set; }
        public LoginVersion LoginVersion { get; set; }

        /// <summary>
        /// 会话语言对应的区域信息
        /// </summary>
        public CultureInfo CultureInfo
        {
            get
            {
                switch ((Language ?? "").ToUpper())
                {
                    case "CHT": return new CultureInfo("zh-TW");
                    case "EN": return new CultureInfo("en-US");
                    default: return new CultureInfo("zh-CN");
                }
            }
        }
    }

    /// <summary>
    /// 登录版本(登录服务返回的版本号)
    /// </summary>
    public enum LoginVersion
    {
        HR_NORMAL = 1,
        HR_BS_101 = 2,
        HR_BS_201 = 3,
        HR_BS_201_102 = 4,
        Internal = 5,
        EduSC = 6,
        SC = 7,
        EE = 8,
        Bookkeeper = 9,
        Personnel = 10
    }

    /// <summary>
    /// K3用户
    /// </summary>
    [Serializable]
    public class User
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string K3User { get; set; }
        public string K3PassWord { get; set; }
        public string IP { get; set; }
        public string MachineName { get; set; }
        public string Language { get; set; }
        public string ConnectionString { get; set; }
        public string DBConnectString { get; set; }
    }

    /// <summary>
    /// 调用者身份：随调用上下文("userinfo")传递
    /// </summary>
    [Serializable]
    public class UserIdentity : System.Runtime.Remoting.Messaging.ILogicalThreadAffinative
    {
        public UserIdentity(Guid id, string connectionString, string language)
        {
            ID = id;
            ConnectionString = connectionString;
            Language = language;
        }

        public Guid ID { get; set; }
        public string ConnectionString { get; set; }
        public string Language { get; set; }
    }

    /// <summary>
    /// 客户端状态
    /// </summary>
    public enum Status
    {
        Active,
        Idle
    }

    /// <summary>
    /// 已登录的客户端
    /// </summary>
    [Serializable]
    public class Client
    {
        public Client()
        {
            Identity = Guid.NewGuid();
            LastCallTime = DateTime.Now;
        }

        /// <summary>
        /// 客户端标识与登录用户
        /// </summary>
        public Client(Guid identity, User user)
        {
            Identity = identity;
            User = user;
            LastCallTime = DateTime.Now;
        }

        public Guid Identity { get; set; }
        public LoginSession Session { get; set; }
        public User User { get; set; }
        public Employee HRUser { get; set; }
        public DateTime LastCallTime { get; set; }
        public Status Status { get; set; }
    }
}
