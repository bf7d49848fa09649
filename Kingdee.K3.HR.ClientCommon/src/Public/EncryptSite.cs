/*
 * Enumerates five encryption sites with explicit values 0 through 4.
 */
namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 加密站点
    /// </summary>
    public enum EncryptSite
    {
        HRATS = 0,
        CX = 1,
        Super = 2,
        RS = 3,
        HrDorm = 4,
    }
}
