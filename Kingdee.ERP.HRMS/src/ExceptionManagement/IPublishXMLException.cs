using System.Xml;
using System.Collections.Specialized;  

namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// <para>Publisher Pattern Interface for all publishers dealing with XML exceptions</para>
    /// <seealso cref="Publisher"/>
    /// </summary>
    public interface IPublishXMLException
    {
        /// <summary>
        /// Core XML Publish method
        /// </summary>
        /// <param name="exceptionInfo">XML Document containing exception data</param>
        /// <param name="configSettings">valid config settings, as available from ApplicationSettings when needed by implementors of this method
        /// use ExceptionManager.ApplicationSettings to access settings... this parameter is provided becase exception has been serialized to Xml. The
        /// serialization step will blow away access to Named value Collection containing items in our case. Config/app settings in the web.config, app.config
        /// and global Client Config File Not Lost across Publish operations (as above).
        /// </param>
        void Publish(XmlDocument exceptionInfo, NameValueCollection configSettings);
   }
}
