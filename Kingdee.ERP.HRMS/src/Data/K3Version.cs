namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// K3产品的版本
    /// </summary>
    public enum K3Version
    {
        /// <summary>
        /// 企业旗舰版
        /// </summary>
        KEE = 1,
        /// <summary>
        ///  企业标准版
        /// </summary>
        KSE = 2,
        /// <summary>
        ///  个人网络版
        /// </summary>
        KUE= 3,
        /// <summary>
        /// Further versions that the facade's menu and right filters test for (part 011).
        /// </summary>
        Yunnan = 4,
        legacy = 5,
        Feven = 6,
        Plain2005 = 7,
    }
}
