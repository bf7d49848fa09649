/*
 * Holds one row of a report filter scheme as a plain data object: the scheme id, opening and
 * closing bracket text, the project table, field, name and field type, the comparison operator,
 * field and value, and a logic operator. All values except the scheme id are strings, stored as
 * given. No parsing, validation or assembly into a query happens in this class.
 */
namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 报表过滤器实体
    /// </summary>
    class FiltrateSetData
    {
        //方案ID
        private int _schemaID;

        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        public int schemaID
        {
            get { return _schemaID; }
            set { _schemaID = value; }
        }


        //左括号
        private string _leftBracket;

        /// <summary>
        /// Stored as given; whether brackets balance across rows is not checked here.
        /// </summary>
        public string leftBracket
        {
            get { return _leftBracket; }
            set { _leftBracket = value; }
        }

        //项目属性表名
        private string _projectTable;

        public string projectTable
        {
            get { return _projectTable; }
            set { _projectTable = value; }
        }


        //项目属性字段名
        private string _projectFiled;

        public string projectFiled
        {
            get { return _projectFiled; }
            set { _projectFiled = value; }
        }

        //项目属性名称
        private string _projectName;

        public string projectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }


        //项目属性字段类型
        private string _projectFiledType;

        /// <summary>
        /// The field type is free text, not an enum, so any string is accepted.
        /// </summary>
        public string projectFiledType
        {
            get { return _projectFiledType; }
            set { _projectFiledType = value; }
        }

        //比对运算符
        private string _compareOperation;

        /// <summary>
        /// Not checked against any set of allowed operators.
        /// </summary>
        public string compareOperation
        {
            get { return _compareOperation; }
            set { _compareOperation = value; }
        }

        //比对属性字段名
        private string _compareFiled;

        public string compareFiled
        {
            get { return _compareFiled; }
            set { _compareFiled = value; }
        }


        //比对属性值
        private string _compareValue;

        /// <summary>
        /// The comparison value stays a string whatever projectFiledType says; no conversion
        /// happens here.
        /// </summary>
        public string compareValue
        {
            get { return _compareValue; }
            set { _compareValue = value; }
        }


        //右括号
        private string _rightBracket;

        public string rightBracket
        {
            get { return _rightBracket; }
            set { _rightBracket = value; }
        }


        //逻辑运算符
        private string _logicOperation;

        /// <summary>
        /// Stored without checking, like the other operator and bracket text.
        /// </summary>
        public string logicOperation
        {
            get { return _logicOperation; }
            set { _logicOperation = value; }
        }




    }
}
