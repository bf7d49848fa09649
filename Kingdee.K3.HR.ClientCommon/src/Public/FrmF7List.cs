using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// F7选择窗口：列出F7查询的明细数据(可按显示字段过滤)，确定后返回选中的行
    /// </summary>
    public class FrmF7List : FrmBase
    {
        private readonly string _f7Type;
        private readonly object _businessCondition;
        private readonly bool _multiSelect;
        private readonly string _key;
        private readonly IF7Search _f7Search;
        private readonly F7Parameter _f7Parameter;
        private string _unitPermission = string.Empty;
        private DataRow[] _returnValue;

        private readonly TextBox txtFilter = new TextBox();
        private readonly GridControl gridList = new GridControl();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public FrmF7List(string f7Type, object businessCondition, bool multiSelect, DisplayMode displayMode, string key)
        {
            _f7Type = f7Type;
            _businessCondition = businessCondition;
            _multiSelect = multiSelect;
            _key = key;
            _f7Search = RemotingHelper.CreateProxy<IF7Search>();
            _f7Parameter = _f7Search.GetF7Parameter(f7Type, businessCondition);

            Text = _f7Parameter.F7Title;
            ClientSize = new Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            txtFilter.Dock = DockStyle.Top;
            txtFilter.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) LoadData(); };
            gridList.Dock = DockStyle.Fill;
            gridList.MultiSelect = multiSelect;
            gridList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridList.ReadOnly = true;
            gridList.DoubleClick += delegate(object sender, EventArgs e) { Choose(); };
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 32;
            btnOk.Text = "OK";
            btnOk.Click += delegate(object sender, EventArgs e) { Choose(); };
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(gridList);
            Controls.Add(txtFilter);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += delegate(object sender, EventArgs e) { LoadData(); };
        }

        /// <summary>
        /// 选中的行；取消时为 null
        /// </summary>
        public DataRow[] ReturnValue
        {
            get { return _returnValue; }
        }

        /// <summary>
        /// 组织范围(SQL子查询)；空时不限
        /// </summary>
        public void SetUnitPermission(string unitPermission)
        {
            _unitPermission = unitPermission ?? string.Empty;
        }

        /// <summary>
        /// 按过滤框中的文字(显示字段 like)取明细数据，并定位到传入的键值
        /// </summary>
        private void LoadData()
        {
            List<F7FieldCondition> conditions = new List<F7FieldCondition>();
            if (txtFilter.Text.Trim().Length > 0)
            {
                F7FieldCondition byName = new F7FieldCondition(_f7Parameter.TableName, _f7Parameter.DisplayMember, "like", "string");
                byName.FieldValue = txtFilter.Text.Trim();
                conditions.Add(byName);
            }
            DataTable data = _unitPermission.Length > 0
                ? _f7Search.GetDetailData(_f7Type, conditions, _unitPermission, _businessCondition)
                : _f7Search.GetDetailData(_f7Type, conditions, _businessCondition);
            gridList.DataSource = data;
            GridView view = (GridView)gridList.MainView;
            for (int i = 0; i < view.DataRowCount && _key.Length > 0; i++)
            {
                DataRow row = view.GetDataRow(i);
                if (row != null && data.Columns.Contains(_f7Parameter.ValueMember) && Convert.ToString(row[_f7Parameter.ValueMember]) == _key)
                {
                    view.FocusedRowHandle = i;
                    break;
                }
            }
        }

        private void Choose()
        {
            GridView view = (GridView)gridList.MainView;
            List<DataRow> rows = new List<DataRow>();
            int[] selected = view.GetSelectedRows();
            if (selected.Length == 0 && view.FocusedRowHandle >= 0)
                selected = new int[] { view.FocusedRowHandle };
            foreach (int handle in selected)
            {
                DataRow row = view.GetDataRow(handle);
                if (row != null)
                    rows.Add(row);
                if (!_multiSelect)
                    break;
            }
            if (rows.Count == 0)
                return;
            _returnValue = rows.ToArray();
            DialogResult = DialogResult.OK;
        }
    }
}
