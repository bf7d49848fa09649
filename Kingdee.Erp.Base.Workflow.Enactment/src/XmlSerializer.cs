/*
 * Groups static entry points for converting process template definitions to and from XML; the
 * private constructor prevents instances, so callers use the static methods directly. The class
 * name matches System.Xml.Serialization.XmlSerializer, so a file that imports both namespaces must
 * qualify which one it means.
 */
using System;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    /// <summary>
    /// 工作流序列化器。
    /// </summary>
    /// <remarks>
    /// 用于流程模板发布时将图形化定义转换为可执行的定义。
    /// </remarks>
    public sealed class XmlSerializer
    {
        /// <summary>
        /// 避免被实例化。
        /// </summary>
        private XmlSerializer()
        { }

        /// <summary>
        /// 序列化流程模板定义。
        /// </summary>
        /// <param name="obj">领域模型对象</param>
        /// <returns>xml 块</returns>
        public static string Serialize(string obj)
        {
            throw new Exception("TODO");
        }
        /// <summary>
        /// 反序列化流程模板定义。
        /// </summary>
        /// <param name="xmlDoc">定义</param>
        /// <returns>领域模型对象</returns>
        public static object Deserialize(XmlDocument xmlDoc)
        {
            throw new Exception("TODO");
        }
    }
}
