/*
 * Describes one field of an HR table: its metadata (HrFieldMetaData), grid and form display
 * settings, current value and delete flag. Assigning DictField derives the control type, narrows
 * nullability and caps DataLength for character text boxes. The constructors that take metadata
 * store it without that derivation, and ResetByFieldMetaData re-derives control type and
 * nullability afterwards. DataTypeToHrControlShowType is the shared rule that turns metadata into
 * a control type.
 */
using System;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 描述HR表的字段
    /// </summary>
    [Serializable]
    public class HrField
    {
        /// <summary>
        /// Key
        /// </summary>
        public string key, FormatStr;
        public string _gridShowName;
        public int Sequence;
        public object DefaultValue;
        /// <summary>
        /// 工作流fieldkey和tablekey
        /// </summary>
        public object fieldKey;
        public object tableKey;
        public bool ReadOnly;
        public int DataLength;
        public string AvailabilityString;
        /// <summary>
        /// 日期的显示格式；空时客户端表单用 yyyy-MM-dd（推断：没有调用处设置它）
        /// </summary>
        public string DataTypeFormat = string.Empty;

        // 表格对应当前列的名字
        public string GridShowName
        {
            get
            {
                // A null or empty explicit name falls back to the metadata Name; DictField must
                // then be set, or this throws NullReferenceException.
                if (_gridShowName == null || _gridShowName.Length == 0)
                    return DictField.Name;
                return _gridShowName;
            }
            set { _gridShowName = value; }
        }

        /// <summary>
        /// 用指定的字段元数据操作初始化HR类表初始化派生类HR实例
        /// </summary>
        /// <param name="hrFieldMetaDataID"></param>
        /// <param name="hrTableMetaID"></param>
        /// <param name="key"></param>
        public HrField(string hrFieldMetaDataID, string hrTableMetaID, string key)
            : this()
        {
            // This constructor only records the two metadata ids and the key, so DictField stays
            // null.
            _hrFieldMetaDataID = hrFieldMetaDataID;
            _hrTableMetaID = hrTableMetaID;
            this.key = key;
        }

        /// <summary>
        /// Starts true and, through the DictField setter, can only become false; NullAble or
        /// ResetByFieldMetaData can set it back to true.
        /// </summary>
        private bool _nullable = true;
        public bool isChange = true;
        public bool Visible = true;
        public bool isCreateControl = true;

        private string _hrFieldMetaDataID = "";
        private string _hrTableMetaID = "";


        public HrField()
        {
            _isDelete = false;
            _value = null;
        }

        /// <summary>
        /// Stores the metadata directly and bypasses the DictField setter, so control type,
        /// nullability and DataLength are not derived here. Call ResetByFieldMetaData to get
        /// control type and nullability.
        /// </summary>
        public HrField(HrFieldMetaData dictField)
            : this()
        {
            _dictField = dictField;
        }

        public HrField(HrFieldMetaData dictField, string fieldkey)
            : this(dictField)
        {
            this.key = fieldkey;
        }

        /// <summary>
        /// 将数据类型转换为Control类型
        /// </summary>
        /// <param name="dictField"></param>
        /// <returns></returns>
        public static HrControlShowType DataTypeToHrControlShowType(HrFieldMetaData dictField)
        {
            string datatype = dictField.DataType;
            HrControlShowType result;
            // Checks run in order of precedence: an F7 input type wins over a reference field,
            // which wins over the data type. A reference column whose InputType is F7 therefore
            // gets F7Select, not Combox.
            if (dictField.InputType.ToLower() == "f7")
            {
                result = HrControlShowType.F7Select;
            }
            else if (dictField.IsReference)
            {
                result = HrControlShowType.Combox;
            }
            else
            {
                // Data type names are compared ignoring case, and unlisted types such as nchar or
                // varchar fall to the default TextBox. Text types get a multi-line box only when
                // InputType is multilinetextbox.
                switch (datatype.ToLower())
                {
                    case "nvarchar":
                    case "ntext":
                    case "text":
                        if (dictField.InputType.ToLower() == "multilinetextbox")
                        {
                            result = HrControlShowType.MutiLineTextBox;
                        }
                        else
                        {
                            result = HrControlShowType.TextBox;
                        }
                        break;
                    case "datetime":
                        result = HrControlShowType.DateTime;
                        break;
                    case "tinyint":
                    case "int":
                        result = HrControlShowType.Number;
                        break;
                    case "decimal":
                    case "float":
                        result = HrControlShowType.Deciaml;
                        break;
                    case "bit":
                        result = HrControlShowType.CheckBox;
                        break;
                    default:
                        result = HrControlShowType.TextBox;
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// 该字段对应的Contorl类型
        /// </summary>
        public HrControlShowType ControlType
        {
            get { return _controlType; }
            set { _controlType = value; }
        }

        /// <summary>
        /// 该字段的元数据描述
        /// </summary>
        public HrFieldMetaData DictField
        {
            get { return _dictField; }
            set
            {
                _dictField = value;
                // Nullability is ANDed, so a field already marked non-nullable stays so even when
                // the new metadata allows null. A null value throws NullReferenceException here.
                _nullable = _nullable && _dictField.AllowNull;
                _controlType = DataTypeToHrControlShowType(_dictField);
                // 如果控件是TextBox，则用元数据描述中的数据长度来设定当前的文本最长数据
                if (_controlType == HrControlShowType.TextBox || _controlType == HrControlShowType.MutiLineTextBox)
                {
                    // Only types containing "char" (nvarchar, varchar, nchar) are capped; ntext
                    // and text are not. The smaller positive length wins: an existing DataLength
                    // of 20 with a metadata length of 50 keeps 20, while a DataLength of 0 takes
                    // 50.
                    if (_dictField.DataType.ToLower().IndexOf("char") > -1)
                    {
                        int dataLen = _dictField.DataLength;
                        if (DataLength > 0)
                        {
                            DataLength = dataLen > DataLength ? DataLength : dataLen;
                        }
                        else
                        {
                            DataLength = dataLen;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 该Field是否允许为空
        /// </summary>
        public bool NullAble
        {
            get { return _nullable; }
            set { _nullable = value; }
        }

        /// <summary>
        /// 该字段的的值
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 指定是否删除
        /// </summary>
        public bool IsDelete
        {
            get { return _isDelete; }
            set { _isDelete = value; }
        }

        /// <summary>
        /// 根据Field的Data元数据定义，对自己的一些属性进行重设
        /// </summary>
        public void ResetByFieldMetaData()
        {
            // Unlike the DictField setter, this overwrites nullability with AllowNull instead of
            // narrowing it, and it leaves DataLength unchanged. It does nothing while no metadata
            // is set.
            if (_dictField != null)
            {
                _controlType = DataTypeToHrControlShowType(_dictField);
                _nullable = _dictField.AllowNull;
            }
        }

        private HrFieldMetaData _dictField;
        private HrControlShowType _controlType;
        private bool _isDelete;
        private object _value;
    }
}
