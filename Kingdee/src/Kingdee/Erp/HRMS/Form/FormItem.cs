using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Form
{
    /// <summary>
    /// 表单项的类型（Frm_FormItems.Type_）：7 文本、19 文本框取自 ProcessUpgrade 的SQL；ServiceDB.CheckForm 把 14、15、19、23、24
    /// 作输入控件，其余各值对应哪个名称为推断
    /// </summary>
    public enum FormItemType
    {
        /// <summary>容器（推断）：其下的表单项按 Sequence 排在其中</summary>
        CONTAINERID = 1,
        /// <summary>文本（Frm_Literals）</summary>
        LITERALID = 7,
        /// <summary>多行文本（textarea）</summary>
        INPUTAREAID = 14,
        /// <summary>下拉列表（select）</summary>
        SELECTCONTROLID = 15,
        /// <summary>文本框（input type=text）</summary>
        INPUTTEXTID = 19,
        /// <summary>同名的一组文本框</summary>
        KDTEXTFIELDMoreID = 23,
        /// <summary>同名的一组多行文本</summary>
        INPUTAREAMoreID = 24,
        /// <summary>基础资料</summary>
        KDBASEPROPERTYID = 25
    }

    /// <summary>
    /// 表单项的取值来源（Frm_FormItems.DataSourceType）：0 或空为未设置（ServiceDB.CheckForm），1 由环节参与人填写
    /// （ProcessUpgrade 的SQL），2 系统信息引用（推断）
    /// </summary>
    [Serializable]
    public class FormItemValueSource
    {
        public const int ActivityParticipant = 1;
        public const int SystemRef = 2;

        private int m_value;

        public FormItemValueSource(int value)
        {
            m_value = value;
        }

        public int Value
        {
            get { return m_value; }
        }

        public bool IsActivityParticipant()
        {
            return m_value == ActivityParticipant;
        }

        public bool IsSystemRef()
        {
            return m_value == SystemRef;
        }
    }

    /// <summary>
    /// 表单项输入值的数据类型（Frm_FormItems.InputDataType）：0 文本、2 日期取自 ProcessUpgrade 的SQL，1 数字为推断
    /// </summary>
    [Serializable]
    public class FormItemImputDataType
    {
        public static readonly FormItemImputDataType Text = new FormItemImputDataType(0, "文本");
        public static readonly FormItemImputDataType Number = new FormItemImputDataType(1, "数字");
        public static readonly FormItemImputDataType Date = new FormItemImputDataType(2, "日期");

        private int m_value;
        private string m_name;

        private FormItemImputDataType(int value, string name)
        {
            m_value = value;
            m_name = name;
        }

        public int Value
        {
            get { return m_value; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public static ArrayList List()
        {
            return new ArrayList(new FormItemImputDataType[] { Text, Number, Date });
        }

        /// <summary>
        /// 按值取数据类型；未知的值作文本
        /// </summary>
        public static FormItemImputDataType GetInstance(int value)
        {
            foreach (FormItemImputDataType type in List())
            {
                if (type.Value == value)
                    return type;
            }
            return Text;
        }
    }

    /// <summary>
    /// 表单项（Frm_FormItems）：文本（Frm_Literals）、容器（Frm_HtmlControls）或输入控件（HtmlInputControl），
    /// 及各环节可否查看、填写（Frm_FormItemActivities）
    /// </summary>
    [Serializable]
    public class FormItem
    {
        #region 变量定义
        private Guid m_id;
        private Guid m_formId;
        private FormItemType m_type;
        private Guid m_parentId;
        private int m_sequence;
        private string m_name;
        private string m_text;
        private string m_tagName;
        private string m_style;
        private bool m_disabled;
        private int m_dataSourceType;
        private bool m_allowNull;
        private int m_inputDataType;
        private Guid m_keyDataID;
        private int m_inputMode;
        private int m_systemRefType;
        private Guid m_systemRefObject;
        private string m_systemText;
        private string m_systemTableField;
        private int m_refFlag;
        private Hashtable m_rights;
        #endregion

        internal FormItem(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["Id"]);
            m_formId = DbUtils.GetGuidValue(row["FormId"]);
            m_type = (FormItemType)DbUtils.GetInt32Value(row["Type_"], 0);
            m_parentId = DbUtils.GetGuidValue(row["ParentId"]);
            m_sequence = DbUtils.GetInt32Value(row["Sequence"], 0);
            m_name = DbUtils.GetStringValue(row["Name"]);
            m_text = DbUtils.GetStringValue(row["Text"]);
            m_tagName = DbUtils.GetStringValue(row["TagName"]);
            m_style = DbUtils.GetStringValue(row["Style"]);
            m_disabled = DbUtils.GetInt32Value(row["Disabled"], 0) != 0;
            m_dataSourceType = DbUtils.GetInt32Value(row["DataSourceType"], 0);
            m_allowNull = DbUtils.GetInt32Value(row["AllowNull"], 1) != 0;
            m_inputDataType = DbUtils.GetInt32Value(row["InputDataType"], 0);
            m_keyDataID = DbUtils.GetGuidValue(row["KeyDataID"]);
            m_inputMode = DbUtils.GetInt32Value(row["InputMode"], 0);
            m_systemRefType = DbUtils.GetInt32Value(row["SystemRefType"], 0);
            m_systemRefObject = DbUtils.GetGuidValue(row["SystemRefObject"]);
            m_systemText = DbUtils.GetStringValue(row["SystemText"]);
            m_systemTableField = DbUtils.GetStringValue(row["SystemTableField"]);
            m_refFlag = DbUtils.GetInt32Value(row["RefFlag"], 0);
        }

        #region 属性
        public Guid Id
        {
            get { return m_id; }
        }

        public Guid FormId
        {
            get { return m_formId; }
        }

        public FormItemType FormItemType
        {
            get { return m_type; }
        }

        /// <summary>
        /// 所在容器；顶层为 Guid.Empty
        /// </summary>
        public Guid ParentId
        {
            get { return m_parentId; }
        }

        public int Sequence
        {
            get { return m_sequence; }
        }

        /// <summary>
        /// 表单内的名称（item1、item2 ……）
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// 文本项的HTML
        /// </summary>
        public string Text
        {
            get { return m_text; }
        }

        public string TagName
        {
            get { return m_tagName; }
        }

        public string Style
        {
            get { return m_style; }
        }

        public bool Disabled
        {
            get { return m_disabled; }
        }

        public FormItemValueSource ValueSource
        {
            get { return new FormItemValueSource(m_dataSourceType); }
        }

        public bool AllowNull
        {
            get { return m_allowNull; }
            set { m_allowNull = value; }
        }

        public FormItemImputDataType IuputDataType
        {
            get { return FormItemImputDataType.GetInstance(m_inputDataType); }
        }

        /// <summary>
        /// 填入的流程关键数据（Wf_ProcesseVariants.ID）；没有时为 Guid.Empty
        /// </summary>
        public Guid KeyDataID
        {
            get { return m_keyDataID; }
        }

        /// <summary>
        /// 输入方式（SystemDataTreeManager 的 Index）
        /// </summary>
        public int InputMode
        {
            get { return m_inputMode; }
        }

        /// <summary>
        /// 系统信息引用的类型（SystemDataRefManager）；0 为不引用
        /// </summary>
        public int SystemRefType
        {
            get { return m_systemRefType; }
        }

        /// <summary>
        /// 系统信息引用的参照物：Guid.Empty 为流程发起人，否则为单据类的流程关键数据
        /// </summary>
        public Guid SystemRefObject
        {
            get { return m_systemRefObject; }
        }

        public string SystemText
        {
            get { return m_systemText; }
            set { m_systemText = value; }
        }

        /// <summary>
        /// 自定义引用（类型 14、100）的“表.字段”
        /// </summary>
        public string SystemTableField
        {
            get { return m_systemTableField; }
            set { m_systemTableField = value; }
        }

        public int RefFlag
        {
            get { return m_refFlag; }
        }
        #endregion

        /// <summary>
        /// 是否为可输入的表单项
        /// </summary>
        public bool IsInputControl()
        {
            return this is HtmlInputControl;
        }

        public bool IsAllowRead(Guid activityId)
        {
            bool[] right = (bool[])Rights[activityId];
            return right != null && right[0];
        }

        public bool IsAllowEdit(Guid activityId)
        {
            bool[] right = (bool[])Rights[activityId];
            return right != null && right[1];
        }

        /// <summary>
        /// 各环节的权限：环节ID → { 可查看, 可填写 }
        /// </summary>
        private Hashtable Rights
        {
            get
            {
                if (m_rights == null)
                {
                    DataTable dt;
                    DbUtils.RunSelectCommand("SELECT ActivityId, AllowRead, AllowEdit FROM Frm_FormItemActivities WHERE FormItemId = ?", out dt,
                        DbUtils.MakeGuidInParam("FormItemId", m_id));
                    m_rights = new Hashtable();
                    foreach (DataRow row in dt.Rows)
                    {
                        m_rights[DbUtils.GetGuidValue(row["ActivityId"])] = new bool[] { DbUtils.GetInt32Value(row["AllowRead"], 0) != 0, DbUtils.GetInt32Value(row["AllowEdit"], 0) != 0 };
                    }
                }
                return m_rights;
            }
        }

        internal void ClearRights()
        {
            m_rights = null;
        }
    }

    /// <summary>
    /// 输入控件（Frm_HtmlInputControls，文本框另有 Frm_HtmlInputTexts）
    /// </summary>
    [Serializable]
    public class HtmlInputControl : FormItem
    {
        private string m_inputType;
        private string m_inputValue;
        private string m_inputName;
        private int m_maxLength;
        private int m_controlSize;

        internal HtmlInputControl(DataRow row)
            : base(row)
        {
            m_inputType = DbUtils.GetStringValue(row["InputType"]);
            m_inputValue = DbUtils.GetStringValue(row["InputValue"]);
            m_inputName = DbUtils.GetStringValue(row["InputName"]);
            m_maxLength = DbUtils.GetInt32Value(row["MaxLength"], 0);
            m_controlSize = DbUtils.GetInt32Value(row["ControlSize"], 0);
        }

        #region 属性
        public string InputType
        {
            get { return m_inputType; }
        }

        /// <summary>
        /// 上传的HTML中的初值；下拉列表为其各 option 的HTML
        /// </summary>
        public string InputValue
        {
            get { return m_inputValue; }
        }

        /// <summary>
        /// 上传的HTML中控件的 name
        /// </summary>
        public string InputName
        {
            get { return m_inputName; }
        }

        public int MaxLength
        {
            get { return m_maxLength; }
        }

        public int ControlSize
        {
            get { return m_controlSize; }
        }
        #endregion
    }

    /// <summary>
    /// 表单项集合
    /// </summary>
    [Serializable]
    public class FormItemCollection : CollectionBase
    {
        public FormItem this[int index]
        {
            get { return (FormItem)List[index]; }
        }

        public int Add(FormItem item)
        {
            return List.Add(item);
        }
    }
}
