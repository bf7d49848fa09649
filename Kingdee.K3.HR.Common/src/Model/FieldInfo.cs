using System;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 字段信息：字段显示格式(字段表 FDataTypeFormat 列)的格式串
    /// </summary>
    public static class FieldInfo
    {
        /// <summary>
        /// 1 日期，2 日期时分，3 日期时间，4 时分，5 时间；其他值无格式(返回空串)
        /// </summary>
        public static string GetFieldDataFormat(int dataTypeFormat)
        {
            switch (dataTypeFormat)
            {
                case 1:
                    return "yyyy-MM-dd";
                case 2:
                    return "yyyy-MM-dd HH:mm";
                case 3:
                    return "yyyy-MM-dd HH:mm:ss";
                case 4:
                    return "HH:mm";
                case 5:
                    return "HH:mm:ss";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// 字段的F7参数(字段表 FF7Parameter 列)："F7类型~业务条件~显示字段"，如 "shift~~FSHIFTNAME"
    /// </summary>
    [Serializable]
    public class FieldF7Info
    {
        public FieldF7Info()
        {
            F7Type = "";
            BusinessCondition = "";
            F7DisplayMember = "";
        }

        public FieldF7Info(string f7Parameter) : this()
        {
            string[] parts = (f7Parameter ?? "").Split('~');
            F7Type = parts[0];
            if (parts.Length > 1)
                BusinessCondition = parts[1];
            if (parts.Length > 2)
                F7DisplayMember = parts[2];
        }

        /// <summary>F7类型</summary>
        public string F7Type { get; set; }

        /// <summary>业务条件</summary>
        public string BusinessCondition { get; set; }

        /// <summary>显示字段</summary>
        public string F7DisplayMember { get; set; }
    }
}

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 报表列的显示控件类型(ProjectData.ControlType 存它的名称)
    /// </summary>
    public enum SysControlType
    {
        textbox
    }
}
