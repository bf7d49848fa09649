using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 下拉选择的F7：下拉列表为该F7类型的全部数据（F7查询服务），值为F7的值字段，显示F7的显示字段；F7键与双击仍打开F7窗口
    /// </summary>
    public class F7LookupEditDecorator : F7Decorator
    {
        public F7LookupEditDecorator(RepositoryItemLookUpEdit editor, object defaultValue, string displayMember, string type,
            object businessCondition, bool multiSelect, DisplayMode displayMode)
            : base(editor, defaultValue, displayMember, type, businessCondition, multiSelect, displayMode)
        {
            DataTable data = _f7Search.GetDetailData(_f7Type, new List<F7FieldCondition>(), _f7BusinessCondition);
            editor.ValueMember = _f7Parameter.ValueMember;
            editor.DisplayMember = _f7Parameter.DisplayMember;
            editor.DataSource = data;
        }

        /// <summary>
        /// 同上，并按菜单的权限过滤
        /// </summary>
        public F7LookupEditDecorator(RepositoryItemLookUpEdit editor, object defaultValue, string displayMember, string type,
            object businessCondition, bool multiSelect, DisplayMode displayMode, Guid permissionMenuID)
            : this(editor, defaultValue, displayMember, type, businessCondition, multiSelect, displayMode)
        {
            SetPermissionMenuID(permissionMenuID);
        }

        /// <summary>
        /// 使用它的表格视图
        /// </summary>
        public GridView Owner { get; set; }
    }
}
