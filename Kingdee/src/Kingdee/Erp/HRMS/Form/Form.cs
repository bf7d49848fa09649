using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Form
{
    /// <summary>
    /// 流程的表单（Frm_Forms）：上传的HTML文件拆成的表单项（FormItem），由 t_Wf_DefProcess.FormId 绑定到流程
    /// </summary>
    [Serializable]
    public class Form
    {
        private Guid m_id;
        private string m_name;
        private string m_description;
        private string m_layout;
        [NonSerialized]
        private FormItemCollection m_items;

        internal Form(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["ID"]);
            m_name = DbUtils.GetStringValue(row["Name"]);
            m_description = DbUtils.GetStringValue(row["Description"]);
            m_layout = DbUtils.GetStringValue(row["Layout"]);
        }

        #region 属性
        public Guid Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Description
        {
            get { return m_description; }
        }

        public string Layout
        {
            get { return m_layout; }
        }

        /// <summary>
        /// 表单的全部表单项，按 Sequence 排列
        /// </summary>
        public FormItemCollection Items
        {
            get
            {
                if (m_items == null)
                {
                    m_items = FormItemFactory.Instance.GetFormItems(this);
                }
                return m_items;
            }
        }
        #endregion
    }
}
