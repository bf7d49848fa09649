using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.ClientCommon.Public;

namespace Kingdee.K3.HR.ClientCommon.Framework
{
    /// <summary>
    /// 带导航按钮（增行、删行、结束编辑）的表格：动态表单（HrForm）每个表格一个，单行表的表格按分组带状显示
    /// </summary>
    public class UCGridControlNavigator : XtraUserControl
    {
        public GridControl gridControl1;
        public GridView gridView1;
        public ControlNavigator controlNavigator1;
        private XtraGridCopyPaste gridCopyPaste = new XtraGridCopyPaste();
        private bool allowAdd = true;
        private bool allowDelete = true;

        /// <summary>
        /// 表格与导航按钮
        /// </summary>
        /// <param name="isGridView">true 为普通表格（多行表），false 为带状表格（单行表按分组，推断）</param>
        public UCGridControlNavigator(bool isGridView)
        {
            gridControl1 = new GridControl();
            gridControl1.Dock = DockStyle.Fill;
            gridView1 = isGridView ? new GridView() : new BandedGridView();
            gridControl1.MainView = gridView1;
            gridControl1.ContextMenuStrip = gridCopyPaste.MenuStrip;

            controlNavigator1 = new ControlNavigator();
            controlNavigator1.Dock = DockStyle.Bottom;
            controlNavigator1.NavigatableControl = gridControl1;

            Controls.Add(gridControl1);
            Controls.Add(controlNavigator1);
            Size = new Size(480, 180);
        }

        /// <summary>
        /// 表格可否编辑
        /// </summary>
        public bool AllowEdit
        {
            get { return gridView1.OptionsBehavior.Editable; }
            set { gridView1.OptionsBehavior.Editable = value; }
        }

        /// <summary>
        /// 是否显示导航按钮
        /// </summary>
        public bool IsShowPannel
        {
            get { return controlNavigator1.Visible; }
            set { controlNavigator1.Visible = value; }
        }

        /// <summary>
        /// 可否增行
        /// </summary>
        public bool AllowAdd
        {
            get { return allowAdd; }
            set { allowAdd = value; }
        }

        /// <summary>
        /// 可否删行
        /// </summary>
        public bool AllowDelete
        {
            get { return allowDelete; }
            set { allowDelete = value; }
        }

        /// <summary>
        /// 表格的复制粘贴
        /// </summary>
        public XtraGridCopyPaste GridCopyPaste
        {
            get { return gridCopyPaste; }
        }
    }
}
