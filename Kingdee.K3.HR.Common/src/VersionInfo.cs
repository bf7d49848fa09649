namespace Kingdee.K3.HR.Common
{
    /// <summary>
    /// 本程序要求的数据库补丁版本(t_SystemProfile: Base/ServicePack，"主.次.x.修订"，与web程序
    /// 检查的版本相同：3.0.x.09)
    /// </summary>
    public static class VersionInfo
    {
        public const string MaxVersion = "3";
        public const string MidVersion = "0";
        public const string MinVersion = "09";

        public const string MaxVersion_KSE = "3";
        public const string MidVersion_KSE = "0";
        public const string MinVersion_KSE = "09";
    }
}
