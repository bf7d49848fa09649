using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表格控件(GridControl)的布局处理：用户保存的列布局(列的显示、位置、宽度)套到表格上，或把表格当前布局加入客户端布局缓存
    /// </summary>
    public class UserGridViewLayout : UserLayoutBase
    {
        public override void SetLayoutFromStream(Control ctrl, string namespaceName, string formName)
        {
            GridView view = GetView(ctrl);
            if (view == null || ClientInfo.UserClientCtrlLayout == null)
                return;
            CtrlLayout layout = ClientInfo.UserClientCtrlLayout.GetCtrlLayout(namespaceName, formName, ctrl.Name);
            if (layout == null || layout.UserCtrlLayout == null)
                return;
            using (MemoryStream stream = new MemoryStream(layout.UserCtrlLayout))
            {
                view.RestoreLayoutFromStream(stream);
            }
        }

        public override void AddLayout(Control ctrl, string namespaceName, string formName)
        {
            GridView view = GetView(ctrl);
            if (view == null || ClientInfo.UserClientCtrlLayout == null)
                return;
            using (MemoryStream stream = new MemoryStream())
            {
                view.SaveLayoutToStream(stream);
                ClientInfo.UserClientCtrlLayout.AddLayout(namespaceName, formName, ctrl.Name, stream.ToArray());
            }
        }

        private static GridView GetView(Control ctrl)
        {
            GridControl grid = ctrl as GridControl;
            return grid == null ? null : grid.MainView as GridView;
        }
    }
}
