using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 一项系统信息（表单项可引用的系统数据，或表单项的输入方式）：序号及三种语言的名称
    /// </summary>
    [Serializable]
    public class SystemDataRef
    {
        private int m_index;
        private string m_name;
        private string m_nameEN;
        private string m_nameCHT;

        public SystemDataRef(int index, string name, string nameEN, string nameCHT)
        {
            m_index = index;
            m_name = name;
            m_nameEN = nameEN;
            m_nameCHT = nameCHT;
        }

        public int Index
        {
            get { return m_index; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Name_EN
        {
            get { return m_nameEN; }
        }

        public string Name_CHT
        {
            get { return m_nameCHT; }
        }
    }

    /// <summary>
    /// 表单项可引用的系统信息（Frm_FormItems.SystemRefType）：参照物（流程发起人或单据）的职员信息。
    /// 13 请假相关数据、14 自定义输入、15 借调调出相关数据取自 InputControlEdit 的检查与提示，其余的序号与名称为推断。
    /// </summary>
    public class SystemDataRefManager
    {
        private static readonly SystemDataRefManager s_instance = new SystemDataRefManager();
        private readonly ArrayList m_list = new ArrayList(new SystemDataRef[] {
            new SystemDataRef(1, "职员姓名", "Employee name", "職員姓名"),
            new SystemDataRef(2, "职员代码", "Employee code", "職員代碼"),
            new SystemDataRef(3, "所属组织", "Organization unit", "所屬組織"),
            new SystemDataRef(4, "职位", "Position", "職位"),
            new SystemDataRef(13, "请假相关数据", "Leave data", "請假相關數據"),
            new SystemDataRef(14, "自定义输入", "Custom", "自定義輸入"),
            new SystemDataRef(15, "借调调出相关数据", "Transfer-out data", "借調調出相關數據") });

        private SystemDataRefManager()
        {
        }

        public static SystemDataRefManager Instance
        {
            get { return s_instance; }
        }

        public ArrayList List()
        {
            return m_list;
        }

        /// <summary>
        /// 系统信息的树（KDTreeView 的 DataXML）：根节点下每项一个节点，ID 为其序号，名称按语言（zh-cht、en，其余简体）
        /// </summary>
        public string GetSysDataXml(string cultureName)
        {
            string culture = cultureName == null ? "" : cultureName.ToLower();
            System.Text.StringBuilder xml = new System.Text.StringBuilder();
            xml.Append("<TreeViewData><TreeNode Text='")
                .Append(System.Security.SecurityElement.Escape(Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统信息", "")))
                .Append("' ID='*' Tag='0'>");
            foreach (SystemDataRef item in m_list)
            {
                string name = culture == "zh-cht" ? item.Name_CHT : culture == "en" ? item.Name_EN : item.Name;
                xml.Append("<TreeNode Text='").Append(System.Security.SecurityElement.Escape(name)).Append("' ID='")
                    .Append(item.Index).Append("' Tag='1'/>");
            }
            xml.Append("</TreeNode></TreeViewData>");
            return xml.ToString();
        }

        /// <summary>
        /// 按序号取系统信息；没有时为 null
        /// </summary>
        public SystemDataRef this[int index]
        {
            get
            {
                foreach (SystemDataRef item in m_list)
                {
                    if (item.Index == index)
                        return item;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// 表单项的输入方式（Frm_FormItems.InputMode）：0 手工输入，1 选择组织单元（ProcessUpgrade 给“辞职后管理部门”的值），
    /// 2 选择职位、3 选择职员为推断
    /// </summary>
    public class SystemDataTreeManager
    {
        private static readonly SystemDataTreeManager s_instance = new SystemDataTreeManager();
        private readonly ArrayList m_list = new ArrayList(new SystemDataRef[] {
            new SystemDataRef(0, "手工输入", "Manual", "手工輸入"),
            new SystemDataRef(1, "组织单元", "Organization unit", "組織單元"),
            new SystemDataRef(2, "职位", "Position", "職位"),
            new SystemDataRef(3, "职员", "Employee", "職員") });

        private SystemDataTreeManager()
        {
        }

        public static SystemDataTreeManager Instance
        {
            get { return s_instance; }
        }

        public ArrayList List()
        {
            return m_list;
        }
    }

    /// <summary>
    /// 系统信息引用的默认参照物：请假单、借调调出单（推断的固定ID，只作参照物的值）
    /// </summary>
    public class DefaultDataRef
    {
        public static readonly Guid VacationRefID = new Guid("6A0C3A55-2B1E-4C53-9E0D-5B7D1C2E4F01");
        public static readonly Guid TransferOutRefID = new Guid("6A0C3A55-2B1E-4C53-9E0D-5B7D1C2E4F02");
    }
}
