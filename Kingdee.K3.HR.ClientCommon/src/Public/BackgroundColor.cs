using System.Drawing;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表格的背景色（推断：选中行浅蓝，不可编辑的单元格浅灰）
    /// </summary>
    public static class BackgroundColor
    {
        /// <summary>选中的行</summary>
        public static readonly Color Selected = Color.FromArgb(198, 222, 245);

        /// <summary>不可编辑的单元格</summary>
        public static readonly Color CanNotEdit = Color.FromArgb(236, 236, 236);
    }
}
