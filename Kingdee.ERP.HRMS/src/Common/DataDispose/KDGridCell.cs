/*
 * Plain data holder for one grid cell: its row and column position, value and display text, and
 * string-typed display and input settings (alignment, width, list items, digits, maximum length,
 * range) whose meaning depends on FType. It has no behavior of its own.
 */
namespace Kingdee.ERP.HRMS.Common.DataDispose
{
    public class KDGridCell
    {
        public int Row;
        public int Col;
        /// <summary>
        /// 控制编辑并显示值(2,3,4)
        /// </summary>
        public string RW = "2";
        public string Value = "";
        public string FType = "";
        /// <summary>
        /// FTYPE = 4时设定List的内容字符串
        /// </summary>
        public string ListItem = "";
        public string Align = "";
        public string FieldName = "";
        public string Text = "";
        public string Width = "0";
        /// <summary>
        /// FTYPE = 1时设定标准显示格式
        /// </summary>
        public string FDigit = "";
        /// <summary>
        /// FTYPE = 2时设定标准显示格式
        /// </summary>
        public string FMaxLen = "";
        public string FMin = "";
        public string FMax = "";

        public KDGridCell()
        {
        }
    }
}
