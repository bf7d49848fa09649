namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    /// <summary>
    /// Explicit values are set, so a renumbering would change any value stored as an integer.
    /// </summary>
    public enum AffairEmployeeType
    {
        /// <summary>
        /// 没有事务
        /// </summary>
        NoAffair = 0,
        /// <summary>
        /// 调配事务
        /// </summary>
        Redeploy = 1,
        /// <summary>
        /// 离调事务
        /// </summary>
        Dimission = 2
    }
}
