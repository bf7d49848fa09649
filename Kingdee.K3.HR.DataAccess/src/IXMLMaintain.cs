/*
 * Declares a contract that turns a SchemeInfo into XML text and fills a SchemeInfo's members from
 * an XmlDocument.
 */
using System.Xml;

using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;

namespace Kingdee.K3.HR.DataAccess
{
    public interface IXMLMaintain
    {
        string GetSchemeXml(SchemeInfo schemeInfo);
        void SetSchemeMemberInfo(XmlDocument xmlDoc, ref SchemeInfo schemeInfo);
    }
}
