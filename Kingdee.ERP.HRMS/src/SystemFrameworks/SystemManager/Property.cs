/*
 * Stores one name/value pair: the name is fixed once constructed, while the untyped value can be
 * read or replaced any time.
 */
using System;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager
{
    /// <summary>
    /// 属性类
    /// 对应着“属性名=属性值”这种形式的属性
    /// </summary>
    public class Property
    {
        // Private members.
        private string m_name;        // Name of this property.
        /// <summary>
        /// Null until Value is first set.
        /// </summary>
        private object m_value;       // Value of this property.

        /// <summary>
        /// 属性类的构造函数
        /// </summary>
        /// <param name="name">属性名</param>
        public Property(string name)
        {
            // String.Copy gives a distinct string instance and throws ArgumentNullException on a
            // null name.
            this.m_name = System.String.Copy(name);
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
