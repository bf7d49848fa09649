using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 报表方案的一个选项卡(筛选条件、高级)的数据：是否显示、是否只读、子控件类型、
    /// 保存到方案的原始值(BaseValue)、编辑结果(outData)和生成的条件语句(outStringValue)
    /// </summary>
    public class ConditionOfSelectTab
    {
        private bool _tabVisible = true;
        private bool _tabReadOnly = true;
        private string _childControlType = "";
        private string _baseValue = "";
        private string _outData = "";
        private string _outStringValue = "";

        public ConditionOfSelectTab()
        {
        }

        /// <summary>是否显示</summary>
        public bool TabVisible
        {
            get { return _tabVisible; }
            set { _tabVisible = value; }
        }

        /// <summary>是否只读</summary>
        public bool TabReadOnly
        {
            get { return _tabReadOnly; }
            set { _tabReadOnly = value; }
        }

        /// <summary>子控件类型(报表配置文件的 type 属性)</summary>
        public string ChildControlType
        {
            get { return _childControlType; }
            set { _childControlType = value; }
        }

        /// <summary>保存在方案中的原始值</summary>
        public string BaseValue
        {
            get { return _baseValue; }
            set { _baseValue = value; }
        }

        /// <summary>编辑结果数据</summary>
        public string outData
        {
            get { return _outData; }
            set { _outData = value; }
        }

        /// <summary>生成的SQL条件(过滤)或排序语句</summary>
        public string outStringValue
        {
            get { return _outStringValue; }
            set { _outStringValue = value; }
        }
    }

    /// <summary>
    /// 过滤选项卡：过滤列集合
    /// </summary>
    public class FiltrateTab : ConditionOfSelectTab
    {
        private FiltrateColoumnsCol _filtrateColoumnsCol = new FiltrateColoumnsCol();

        public FiltrateColoumnsCol FiltrateColoumnsCol
        {
            get { return _filtrateColoumnsCol; }
            set { _filtrateColoumnsCol = value; }
        }
    }

    /// <summary>
    /// 排序选项卡：排序列集合
    /// </summary>
    public class SortTab : ConditionOfSelectTab
    {
        private SortDatas _sortDatas = new SortDatas();

        public SortDatas sortDatas
        {
            get { return _sortDatas; }
            set { _sortDatas = value; }
        }
    }

    /// <summary>
    /// 一个过滤条件：左括号 来源表.字段 比较符 值 右括号 逻辑符，及字段的参照、控件信息
    /// </summary>
    public class FiltrateColoumn
    {
        private DataTable _childColDataSource;

        public FiltrateColoumn()
        {
            schemaID = 0;
            leftBracket = rightBracket = logicOperation = compareOperation = "";
            SourceTable = SourceTableName = Field = FieldName = FieldType = ValueType = "";
            FieldValue = compareValue = "";
            FRefTableName = FRefTableNameAS = FRefFieldName = FRefShowFieldName = RefShowFieldID = BusinessTypeID = "";
            FDataTypeFormat = "";
            CurControlType = ReportCase.ChildControlType.TEXTEDIT;
            F7FieldInfo = new FieldF7Info();
            // 下拉选项：Value、Text 两列
            _childColDataSource = new DataTable();
            _childColDataSource.Columns.Add("Value", typeof(string));
            _childColDataSource.Columns.Add("Text", typeof(string));
        }

        public int schemaID { get; set; }
        public string leftBracket { get; set; }
        public string SourceTable { get; set; }
        public string SourceTableName { get; set; }
        public string Field { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string ValueType { get; set; }
        public string compareOperation { get; set; }
        /// <summary>传值</summary>
        public string FieldValue { get; set; }
        public string compareValue { get; set; }
        public string rightBracket { get; set; }
        public string logicOperation { get; set; }
        public string FRefTableName { get; set; }
        public string FRefTableNameAS { get; set; }
        public string FRefFieldName { get; set; }
        public string FRefShowFieldName { get; set; }
        public string RefShowFieldID { get; set; }
        public string BusinessTypeID { get; set; }
        public string FDataTypeFormat { get; set; }
        public int maxLength { get; set; }
        public ChildControlType CurControlType { get; set; }
        public FieldF7Info F7FieldInfo { get; set; }

        /// <summary>
        /// 复制一个过滤列(下拉选项表一并复制，F7参数共用)
        /// </summary>
        public object Clone()
        {
            FiltrateColoumn column = (FiltrateColoumn)MemberwiseClone();
            column._childColDataSource = _childColDataSource == null ? null : _childColDataSource.Copy();
            return column;
        }

        /// <summary>下拉选项(Value、Text)</summary>
        public DataTable ChildColDataSource
        {
            get { return _childColDataSource; }
            set { _childColDataSource = value; }
        }
    }

    /// <summary>
    /// 过滤条件集合
    /// </summary>
    public class FiltrateColoumnsCol : System.Collections.CollectionBase
    {
        public FiltrateColoumn this[int index]
        {
            get { return ((FiltrateColoumn)List[index]); }
            set { List[index] = value; }
        }

        public int Add(FiltrateColoumn filtrateColoumn)
        {
            return List.Add(filtrateColoumn);
        }

        /// <summary>
        /// 按显示名(FieldName)查找，没有时返回 null
        /// </summary>
        public FiltrateColoumn GetFiltrateColoumn(string fieldName)
        {
            foreach (FiltrateColoumn filtrateColoumn in List)
            {
                if (filtrateColoumn.FieldName == fieldName)
                    return filtrateColoumn;
            }
            return null;
        }

        /// <summary>
        /// 是否有显示名(FieldName)为 fieldName 的过滤列
        /// </summary>
        public bool Contains(string fieldName)
        {
            return GetFiltrateColoumn(fieldName) != null;
        }

        /// <summary>
        /// 按 "来源表#字段" 查找(过滤表格模式)，没有时返回 null
        /// </summary>
        public FiltrateColoumn GetFiltrateColoumnEx(string tableAndField)
        {
            foreach (FiltrateColoumn filtrateColoumn in List)
            {
                if (filtrateColoumn.SourceTable + "#" + filtrateColoumn.Field == tableAndField)
                    return filtrateColoumn;
            }
            return null;
        }

        /// <summary>
        /// 是否有 "来源表#字段" 为 tableAndField 的过滤列
        /// </summary>
        public bool ContainsEx(string tableAndField)
        {
            return GetFiltrateColoumnEx(tableAndField) != null;
        }

        /// <summary>
        /// 过滤列的下拉数据源：字段(Filed)、显示名(FiledName)、来源表(SourceTable)、值类型(ValueType)
        /// </summary>
        public DataTable ConverToDT()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Filed", typeof(string));
            dt.Columns.Add("FiledName", typeof(string));
            dt.Columns.Add("SourceTable", typeof(string));
            dt.Columns.Add("ValueType", typeof(string));
            foreach (FiltrateColoumn filtrateColoumn in List)
            {
                dt.Rows.Add(filtrateColoumn.Field, filtrateColoumn.FieldName, filtrateColoumn.SourceTable, filtrateColoumn.ValueType);
            }
            return dt;
        }

        /// <summary>
        /// 过滤表格模式的下拉数据源：ConverToDT 的列，加上 "来源表#字段"(TableAndField)和来源表名(SourceTableName)
        /// </summary>
        public DataTable ConverToDTEx()
        {
            DataTable dt = ConverToDT();
            dt.Columns.Add("TableAndField", typeof(string));
            dt.Columns.Add("SourceTableName", typeof(string));
            for (int i = 0; i < List.Count; i++)
            {
                dt.Rows[i]["TableAndField"] = this[i].SourceTable + "#" + this[i].Field;
                dt.Rows[i]["SourceTableName"] = this[i].SourceTableName;
            }
            return dt;
        }
    }

    /// <summary>
    /// 一个排序列
    /// </summary>
    public class SortData
    {
        public int schemaID { get; set; }
        public string sortName { get; set; }
        public string sourceTable { get; set; }
        public string field { get; set; }
        public string fieldName { get; set; }
        /// <summary>ASC 或 DESC</summary>
        public string sort { get; set; }
        public string displayStatistic { get; set; }
        public string statistic { get; set; }
    }

    /// <summary>
    /// 排序列集合
    /// </summary>
    public class SortDatas : System.Collections.CollectionBase
    {
        public SortData this[int index]
        {
            get { return ((SortData)List[index]); }
            set { List[index] = value; }
        }

        public int Add(SortData sortData)
        {
            return List.Add(sortData);
        }

        /// <summary>
        /// 按显示名(fieldName)判断是否已有
        /// </summary>
        public bool Contains(string fieldName)
        {
            foreach (SortData sortData in List)
            {
                if (sortData.fieldName == fieldName)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 报表方案的内容(content 列)：筛选条件与高级条件存成一个XML
    /// &lt;Content&gt;&lt;Conditions/&gt;&lt;ConditionSql/&gt;&lt;Projects/&gt;&lt;Filtrates/&gt;&lt;Sorts/&gt;&lt;Advance/&gt;&lt;/Content&gt;
    /// </summary>
    public class XmlSchemaBuild
    {
        private string _strConditions = "";
        private string _advance = "";

        /// <summary>筛选条件</summary>
        public string strConditions
        {
            get { return _strConditions; }
        }

        /// <summary>高级条件</summary>
        public string advance
        {
            get { return _advance; }
        }

        /// <summary>
        /// 解析方案内容
        /// </summary>
        public void ParseContent(string content)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(content);
            _strConditions = GetText(doc, "Content/Conditions");
            _advance = GetText(doc, "Content/Advance");
        }

        private static string GetText(XmlDocument doc, string path)
        {
            XmlNode node = doc.SelectSingleNode(path);
            return node == null ? "" : node.InnerText;
        }

        /// <summary>
        /// 生成方案内容
        /// </summary>
        public static string CreateContent(string conditions, string conditionSql, string projects, string filtrates, string sorts, string advance)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Content");
            doc.AppendChild(root);
            AddText(root, "Conditions", conditions);
            AddText(root, "ConditionSql", conditionSql);
            AddText(root, "Projects", projects);
            AddText(root, "Filtrates", filtrates);
            AddText(root, "Sorts", sorts);
            AddText(root, "Advance", advance);
            return doc.OuterXml;
        }

        private static void AddText(XmlElement root, string name, string value)
        {
            XmlElement element = root.OwnerDocument.CreateElement(name);
            element.InnerText = value ?? "";
            root.AppendChild(element);
        }
    }
}
