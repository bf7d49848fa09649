namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// Transaction isolation level choices.
    /// </summary>
    public enum Isolation
    {
        READCOMMITTED,
        READUNCOMMITTED
    }
}
