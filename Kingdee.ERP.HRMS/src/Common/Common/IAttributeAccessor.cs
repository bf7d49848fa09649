namespace Kingdee.ERP.HRMS.Common.Common
{
    /// <summary>
    /// Summary description for AttributeGacccessor.
    /// </summary>
    public interface IAttributeAccessor
    {
        /// <summary>
        /// Gets or sets a named attribute by key.
        /// </summary>
        object GetAttribute(string key);
        void SetAttribute(string key, object value);
    }
}
