/*
 * Configures a DevExpress lookup or grid lookup repository item from a data source, and keeps
 * swapping which field the editor shows while it has focus. Every constructor binds the value and
 * display members and the data source. It then passes the item to a plain-lookup or grid-lookup
 * setup method that hides chrome and, when captions were supplied, rebuilds the popup columns.
 * Finally it hooks Enter and Leave handlers. Enter switches DisplayMember to an entry field so the
 * user can type, for example, a code. Leave clears blank input to null and restores the resting
 * display field. The decorator must stay alive as long as the item, because the handlers read its
 * fields.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 查找编辑器装饰类
    /// </summary>
    public class LookupEditDecorator
    {
        /// <summary>
        /// The item being configured; its Enter and Leave events are hooked, and the Leave handlers
        /// read its AllowNullInput.
        /// </summary>
        private RepositoryItemLookUpEditBase _repositoryEditor = null;
        private object _dataSource = null;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        /// <summary>
        /// The field that Enter shows while focused. In the constructor taking leaveDisplayMember
        /// it holds editMember2, which is only a popup column; there, Enter shows _displayMember
        /// (editMember1) instead.
        /// </summary>
        private string _editMember = string.Empty;
        /// <summary>
        /// Captions for the popup columns; they are read only when _allowCreateColumn is true, and
        /// remain empty with the constructors that take no captions.
        /// </summary>
        private string _displayMemberName = string.Empty;
        private string _valueMemberName = string.Empty;
        private string _editMemberName = string.Empty;
        /// <summary>
        /// Set only by the constructor taking leaveDisplayMember; it is the resting DisplayMember,
        /// restored on leave, and it never gets its own popup column.
        /// </summary>
        private string _leaveDisplayMember = string.Empty;
        /// <summary>
        /// True in every constructor that takes column captions; it makes the setup methods clear
        /// the popup columns and rebuild them from the value, edit and display members.
        /// </summary>
        private bool _allowCreateColumn = false;

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        /// <param name="editor">要装饰的查找编辑器</param>
        /// <param name="editMember">录入值属性</param>
        /// <param name="dataSource">数据源</param>
        public LookupEditDecorator(LookUpEditBase editor, string editMember, object dataSource)
            : this(editor, editor.Properties.ValueMember, editor.Properties.DisplayMember, editMember, dataSource)
        { }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        public LookupEditDecorator(LookUpEditBase editor, string valueMember, string displayMember, string editMember, object dataSource)
            : this(editor.Properties, valueMember, displayMember, editMember, dataSource)
        {
        }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        public LookupEditDecorator(LookUpEditBase editor, string valueMember, string valueMemberName, string displayMember, string displayMemberName, string editMember,
            string editMemberName, object dataSource)
            : this(editor.Properties, valueMember, valueMemberName, displayMember, displayMemberName, editMember, editMemberName, dataSource)
        {
        }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        public LookupEditDecorator(RepositoryItemLookUpEditBase editor, string valueMember, string displayMember, string editMember, object dataSource)
        {
            // Both LookUpEditBase overloads without captions end here, the first one reusing the
            // editor's existing ValueMember and DisplayMember; existing popup columns are kept and
            // headers stay hidden.
            this._repositoryEditor = editor;
            this._dataSource = dataSource;
            this._displayMember = displayMember;
            this._valueMember = valueMember;
            this._editMember = editMember;
            this._allowCreateColumn = false;
            // An editor's Properties report that editor as OwnerEdit, so the popup opens as wide
            // as the editor; without an owner the popup width is left unchanged.
            if (this._repositoryEditor.OwnerEdit != null)
            {
                this._repositoryEditor.PopupFormWidth = this._repositoryEditor.OwnerEdit.Width;
            }
            // A grid lookup gets the grid view setup and a plain lookup gets the column list
            // setup; any other RepositoryItemLookUpEditBase is only bound through the events
            // below.
            if (this._repositoryEditor is RepositoryItemGridLookUpEdit)
            {
                this.DecoratorRepositoryGridLookupEdit(this._repositoryEditor as RepositoryItemGridLookUpEdit);
            }
            if (this._repositoryEditor is RepositoryItemLookUpEdit)
            {
                this.DecoratorRepositoryLookupEdit(this._repositoryEditor as RepositoryItemLookUpEdit);
            }
            // These are hooked unconditionally here, unlike the enableInput constructors; the
            // Validating handler never sets Cancel.
            editor.Enter += new EventHandler(repositoryEditor_Enter);
            editor.Leave += new EventHandler(repositoryEditor_Leave);
            editor.Validating += new System.ComponentModel.CancelEventHandler(editor_Validating);
        }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        public LookupEditDecorator(RepositoryItemLookUpEditBase editor, string valueMember, string valueMemberName, string displayMember, string displayMemberName, string editMember
            , string editMemberName, object dataSource)
        {
            // Same flow as the five-argument constructor, but it also sets AutoHeight and rebuilds
            // the popup columns with captions; it does not hook Validating.
            this._repositoryEditor = editor;
            this._dataSource = dataSource;
            this._displayMember = displayMember;
            this._valueMember = valueMember;
            this._editMember = editMember;
            this._displayMemberName = displayMemberName;
            this._valueMemberName = valueMemberName;
            this._editMemberName = editMemberName;
            this._allowCreateColumn = true;
            if (this._repositoryEditor.OwnerEdit != null)
            {
                this._repositoryEditor.PopupFormWidth = this._repositoryEditor.OwnerEdit.Width;
            }
            this._repositoryEditor.AutoHeight = true;
            if (this._repositoryEditor is RepositoryItemGridLookUpEdit)
            {
                this.DecoratorRepositoryGridLookupEdit(this._repositoryEditor as RepositoryItemGridLookUpEdit);
            }
            if (this._repositoryEditor is RepositoryItemLookUpEdit)
            {
                this.DecoratorRepositoryLookupEdit(this._repositoryEditor as RepositoryItemLookUpEdit);
            }
            editor.Enter += new EventHandler(repositoryEditor_Enter);
            editor.Leave += new EventHandler(repositoryEditor_Leave);
        }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        /// <param name="enableInput">是否允许录入</param>
        public LookupEditDecorator(RepositoryItemLookUpEditBase editor, string valueMember, string valueMemberName, string displayMember, string displayMemberName, string editMember
        , string editMemberName, object dataSource, bool enableInput)
        {
            this._repositoryEditor = editor;
            this._dataSource = dataSource;
            this._displayMember = displayMember;
            this._valueMember = valueMember;
            this._editMember = editMember;
            this._displayMemberName = displayMemberName;
            this._valueMemberName = valueMemberName;
            this._editMemberName = editMemberName;
            this._allowCreateColumn = true;
            if (this._repositoryEditor.OwnerEdit != null)
            {
                this._repositoryEditor.PopupFormWidth = this._repositoryEditor.OwnerEdit.Width;
            }
            this._repositoryEditor.AutoHeight = true;
            if (this._repositoryEditor is RepositoryItemGridLookUpEdit)
            {
                this.DecoratorRepositoryGridLookupEdit(this._repositoryEditor as RepositoryItemGridLookUpEdit);
            }
            if (this._repositoryEditor is RepositoryItemLookUpEdit)
            {
                this.DecoratorRepositoryLookupEdit(this._repositoryEditor as RepositoryItemLookUpEdit);
            }
            // With enableInput false no handlers are attached, so the editor keeps showing
            // _displayMember even while focused and blank text is not cleared on leave.
            if (enableInput)
            {
                editor.Enter += new EventHandler(repositoryEditor_Enter);
                editor.Leave += new EventHandler(repositoryEditor_Leave);
            }
        }

        /// <summary>
        /// 查找编辑器装饰
        /// </summary>
        /// <param name="enableInput">是否允许录入</param>
        public LookupEditDecorator(RepositoryItemLookUpEditBase editor, string valueMember, string valueMemberName, string editMember1, string editMemberName1, string editMember2,
            string editMemberName2, string leaveDisplayMember, object dataSource, bool enableInput)
        {
            // The parameters map onto the fields differently here: editMember1 becomes
            // _displayMember (shown while focused), editMember2 becomes _editMember (popup column
            // only), and leaveDisplayMember is shown at rest.
            this._repositoryEditor = editor;
            this._dataSource = dataSource;
            this._displayMember = editMember1;
            this._valueMember = valueMember;
            this._editMember = editMember2;
            this._displayMemberName = editMemberName1;
            this._valueMemberName = valueMemberName;
            this._editMemberName = editMemberName2;
            this._leaveDisplayMember = leaveDisplayMember;
            this._allowCreateColumn = true;
            if (this._repositoryEditor.OwnerEdit != null)
            {
                this._repositoryEditor.PopupFormWidth = this._repositoryEditor.OwnerEdit.Width;
            }
            this._repositoryEditor.AutoHeight = true;
            if (this._repositoryEditor is RepositoryItemGridLookUpEdit)
            {
                // The Ex setup methods differ from the others only in binding DisplayMember to
                // _leaveDisplayMember.
                this.DecoratorRepositoryGridLookupEditEx(this._repositoryEditor as RepositoryItemGridLookUpEdit);
            }
            if (this._repositoryEditor is RepositoryItemLookUpEdit)
            {
                this.DecoratorRepositoryLookupEditEx(this._repositoryEditor as RepositoryItemLookUpEdit);
            }
            if (enableInput)
            {
                // The Ex handlers swap between _displayMember on enter and _leaveDisplayMember on
                // leave.
                editor.Enter += new EventHandler(repositoryEditor_EnterEx);
                editor.Leave += new EventHandler(repositoryEditor_LeaveEx);
            }
        }

        #region 装饰查找编辑器本身的方法
        private void DecoratorRepositoryLookupEdit(RepositoryItemLookUpEdit repLookupEdit)
        {
            DecoratorLookupEditor(repLookupEdit);
        }

        private void DecoratorRepositoryLookupEditEx(RepositoryItemLookUpEdit repLookupEdit)
        {
            DecoratorLookupEditorEx(repLookupEdit);
        }

        /// <summary>
        /// 装饰查找编辑器
        /// </summary>
        private void DecoratorLookupEditor(RepositoryItemLookUpEdit repLookupEdit)
        {
            // Empty NullText makes a null value show as blank text.
            repLookupEdit.NullText = string.Empty;
            repLookupEdit.DisplayMember = _displayMember;
            repLookupEdit.ValueMember = _valueMember;
            repLookupEdit.DataSource = _dataSource;
            // Standard style lets the user type into the editor, and the Enter handlers swap the
            // display member only in this style.
            repLookupEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            repLookupEdit.ShowFooter = false;
            repLookupEdit.ShowHeader = false;
            repLookupEdit.ShowLines = false;
            repLookupEdit.ShowPopupShadow = false;
            // The drop-down only shrinks, to the row count plus 2, and only for a DataTable
            // source. For example, with DropDownRows 7 and 3 rows, 5 < 7 so it becomes 5. With 10
            // rows, 12 is not below 7, so it stays 7.
            DataTable dtb = _dataSource as DataTable;
            if (dtb != null && dtb.Rows.Count + 2 < repLookupEdit.DropDownRows)
            {
                repLookupEdit.DropDownRows = dtb.Rows.Count + 2;
            }

            if (this._allowCreateColumn)
            {
                repLookupEdit.ShowHeader = _allowCreateColumn;
                // After the clear, the existence checks only catch members that share a name. This
                // stops a second column being added when, for example, editMember equals
                // valueMember.
                repLookupEdit.Columns.Clear();
                if (!ExistsLookupEditColumn(repLookupEdit, this._valueMember))
                {
                    // The value column is hidden so the key is bound but not displayed; it may
                    // still become visible below if the edit or display member names the same
                    // field.
                    LookUpColumnInfo valueCol = new LookUpColumnInfo(this._valueMember);
                    valueCol.Caption = this._valueMemberName;
                    valueCol.Visible = false;
                    repLookupEdit.Columns.Add(valueCol);
                }

                if (!ExistsLookupEditColumn(repLookupEdit, this._editMember))
                {
                    LookUpColumnInfo editMemberCol = new LookUpColumnInfo(this._editMember);
                    repLookupEdit.Columns.Add(editMemberCol);
                }
                // This runs whether or not the column was just added, so a column shared with the
                // hidden value column is made visible and takes the edit caption.
                repLookupEdit.Columns[this._editMember].Visible = true;
                repLookupEdit.Columns[this._editMember].Caption = _editMemberName;
                if (!ExistsLookupEditColumn(repLookupEdit, this._displayMember))
                {
                    LookUpColumnInfo displayMemberCol = new LookUpColumnInfo(this._displayMember);
                    repLookupEdit.Columns.Add(displayMemberCol);
                }
                // The display column comes after the edit column, so the popup lists the edit
                // field first; if it shares a name with an earlier member, the caption set here
                // wins.
                repLookupEdit.Columns[this._displayMember].Visible = true;
                repLookupEdit.Columns[this._displayMember].Caption = _displayMemberName;

            }
        }

        /// <summary>
        /// Same column rebuild as DecoratorLookupEditor; only the initial DisplayMember differs,
        /// being _leaveDisplayMember.
        /// </summary>
        private void DecoratorLookupEditorEx(RepositoryItemLookUpEdit repLookupEdit)
        {
            repLookupEdit.NullText = string.Empty;
            repLookupEdit.DisplayMember = _leaveDisplayMember;
            repLookupEdit.ValueMember = _valueMember;
            repLookupEdit.DataSource = _dataSource;
            repLookupEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            repLookupEdit.ShowFooter = false;
            repLookupEdit.ShowHeader = false;
            repLookupEdit.ShowLines = false;
            repLookupEdit.ShowPopupShadow = false;
            DataTable dtb = _dataSource as DataTable;
            if (dtb != null && dtb.Rows.Count + 2 < repLookupEdit.DropDownRows)
            {
                repLookupEdit.DropDownRows = dtb.Rows.Count + 2;
            }

            if (this._allowCreateColumn)
            {
                repLookupEdit.ShowHeader = _allowCreateColumn;
                repLookupEdit.Columns.Clear();
                if (!ExistsLookupEditColumn(repLookupEdit, this._valueMember))
                {
                    LookUpColumnInfo valueCol = new LookUpColumnInfo(this._valueMember);
                    valueCol.Caption = this._valueMemberName;
                    valueCol.Visible = false;
                    repLookupEdit.Columns.Add(valueCol);
                }

                if (!ExistsLookupEditColumn(repLookupEdit, this._editMember))
                {
                    LookUpColumnInfo editMemberCol = new LookUpColumnInfo(this._editMember);
                    repLookupEdit.Columns.Add(editMemberCol);
                }
                repLookupEdit.Columns[this._editMember].Visible = true;
                repLookupEdit.Columns[this._editMember].Caption = _editMemberName;
                if (!ExistsLookupEditColumn(repLookupEdit, this._displayMember))
                {
                    LookUpColumnInfo displayMemberCol = new LookUpColumnInfo(this._displayMember);
                    repLookupEdit.Columns.Add(displayMemberCol);
                }
                repLookupEdit.Columns[this._displayMember].Visible = true;
                repLookupEdit.Columns[this._displayMember].Caption = _displayMemberName;

            }
        }

        /// <summary>
        /// Names match ignoring case and surrounding spaces, so " code" and "CODE" count as the
        /// same column.
        /// </summary>
        private bool ExistsLookupEditColumn(RepositoryItemLookUpEdit repLookupEdit, string columnName)
        {
            foreach (LookUpColumnInfo columnInfo in repLookupEdit.Columns)
            {
                if (columnInfo.FieldName.ToUpper().Trim().Equals(columnName.ToUpper().Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        private void DecoratorRepositoryGridLookupEdit(RepositoryItemGridLookUpEdit repGridEditor)
        {
            // Grid version of the setup: besides binding, it makes popup rows read-only and adds
            // an auto filter row so typed text can filter the list.
            GridView repView = repGridEditor.View;
            repGridEditor.NullText = string.Empty;
            repGridEditor.DisplayMember = _displayMember;
            repGridEditor.ValueMember = _valueMember;
            repGridEditor.DataSource = _dataSource;
            repGridEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            // ImmediatePopup opens the list as soon as the user types. AllowNullInput True means
            // the Leave handler will set EditValue to null when the text is blank.
            repGridEditor.ImmediatePopup = true;
            repGridEditor.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            repView.OptionsBehavior.Editable = false;
            repView.OptionsView.ShowAutoFilterRow = true;
            repView.OptionsView.RowAutoHeight = true;
            repView.OptionsView.ShowColumnHeaders = false;
            repView.OptionsView.ShowGroupPanel = false;
            repView.OptionsView.ShowIndicator = false;
            repView.OptionsCustomization.AllowColumnMoving = false;
            repView.OptionsMenu.EnableColumnMenu = false;

            if (this._allowCreateColumn)
            {
                repView.OptionsView.ShowColumnHeaders = _allowCreateColumn;
                // The visible index is read after the clear, so new columns start from the count
                // of visible columns left, and each added column gets the next index.
                repView.Columns.Clear();
                int visibleIndex = repView.VisibleColumns.Count;

                GridColumn gridColumn;
                if (!ExistsGridLookupEditColumn(repGridEditor, this._valueMember))
                {
                    // The key column is added hidden so it is bound without being displayed.
                    gridColumn = repView.Columns.AddField(this._valueMember);
                    gridColumn.Caption = this._valueMemberName;
                    gridColumn.Visible = false;
                }
                // If the edit member is new, it takes the current index and the index is advanced.
                // If it shares a name with the value column, that column is made visible with the
                // edit caption instead, and the index is not advanced.
                if (!ExistsGridLookupEditColumn(repGridEditor, this._editMember))
                {
                    gridColumn = repView.Columns.AddField(this._editMember);
                    gridColumn.Caption = this._editMemberName;
                    gridColumn.VisibleIndex = visibleIndex++;
                }
                else
                {
                    repView.Columns[this._editMember].Caption = this._editMemberName;
                    repView.Columns[this._editMember].Visible = true;
                }
                // A new display column goes right after the edit column; an existing one is only
                // made visible and given the display caption.
                if (!ExistsGridLookupEditColumn(repGridEditor, this._displayMember))
                {
                    gridColumn = repView.Columns.AddField(this._displayMember);
                    gridColumn.Caption = this._displayMemberName;
                    gridColumn.VisibleIndex = visibleIndex;
                }
                else
                {
                    repView.Columns[this._displayMember].Visible = true;
                    repView.Columns[this._displayMember].Caption = this._displayMemberName;
                }
            }
        }

        /// <summary>
        /// Identical to DecoratorRepositoryGridLookupEdit except that DisplayMember starts as
        /// _leaveDisplayMember.
        /// </summary>
        private void DecoratorRepositoryGridLookupEditEx(RepositoryItemGridLookUpEdit repGridEditor)
        {
            GridView repView = repGridEditor.View;
            repGridEditor.NullText = string.Empty;
            repGridEditor.DisplayMember = _leaveDisplayMember;
            repGridEditor.ValueMember = _valueMember;
            repGridEditor.DataSource = _dataSource;
            repGridEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            repGridEditor.ImmediatePopup = true;
            repGridEditor.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            repView.OptionsBehavior.Editable = false;
            repView.OptionsView.ShowAutoFilterRow = true;
            repView.OptionsView.RowAutoHeight = true;
            repView.OptionsView.ShowColumnHeaders = false;
            repView.OptionsView.ShowGroupPanel = false;
            repView.OptionsView.ShowIndicator = false;
            repView.OptionsCustomization.AllowColumnMoving = false;
            repView.OptionsMenu.EnableColumnMenu = false;

            if (this._allowCreateColumn)
            {
                repView.OptionsView.ShowColumnHeaders = _allowCreateColumn;
                repView.Columns.Clear();
                int visibleIndex = repView.VisibleColumns.Count;

                GridColumn gridColumn;
                if (!ExistsGridLookupEditColumn(repGridEditor, this._valueMember))
                {
                    gridColumn = repView.Columns.AddField(this._valueMember);
                    gridColumn.Caption = this._valueMemberName;
                    gridColumn.Visible = false;
                }
                if (!ExistsGridLookupEditColumn(repGridEditor, this._editMember))
                {
                    gridColumn = repView.Columns.AddField(this._editMember);
                    gridColumn.Caption = this._editMemberName;
                    gridColumn.VisibleIndex = visibleIndex++;
                }
                else
                {
                    repView.Columns[this._editMember].Caption = this._editMemberName;
                    repView.Columns[this._editMember].Visible = true;
                }
                if (!ExistsGridLookupEditColumn(repGridEditor, this._displayMember))
                {
                    gridColumn = repView.Columns.AddField(this._displayMember);
                    gridColumn.Caption = this._displayMemberName;
                    gridColumn.VisibleIndex = visibleIndex;
                }
                else
                {
                    repView.Columns[this._displayMember].Visible = true;
                    repView.Columns[this._displayMember].Caption = this._displayMemberName;
                }
            }
        }

        /// <summary>
        /// Same case-insensitive, trimmed name match as ExistsLookupEditColumn, applied to the grid
        /// view's columns.
        /// </summary>
        private bool ExistsGridLookupEditColumn(RepositoryItemGridLookUpEdit repGridEditor, string columnName)
        {
            foreach (GridColumn gridColumn in repGridEditor.View.Columns)
            {
                if (gridColumn.FieldName.ToUpper().Trim().Equals(columnName.ToUpper().Trim()))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 失去焦点时事件
        /// </summary>
        private void repositoryEditor_Leave(object sender, EventArgs e)
        {
            // The sender is the editor that lost focus, which tells the handler which editor to
            // change when one repository item serves several editors.
            LookUpEditBase lookUpEditer = sender as LookUpEditBase;
            // Blank or whitespace-only text clears the value unless AllowNullInput is explicitly
            // False. Grid lookups always qualify, since their setup sets it to True.
            if (this._repositoryEditor.AllowNullInput != DevExpress.Utils.DefaultBoolean.False && lookUpEditer != null && lookUpEditer.Text.Trim().Length == 0)
            {
                lookUpEditer.EditValue = null;
            }

            try
            {
                // Restores the resting display field that Enter swapped out; any exception from
                // this assignment is swallowed.
                lookUpEditer.Properties.DisplayMember = _displayMember;
            }
            catch { }
        }

        private void repositoryEditor_LeaveEx(object sender, EventArgs e)
        {
            LookUpEditBase lookUpEditer = sender as LookUpEditBase;
            if (this._repositoryEditor.AllowNullInput != DevExpress.Utils.DefaultBoolean.False && lookUpEditer != null && lookUpEditer.Text.Trim().Length == 0)
            {
                lookUpEditer.EditValue = null;
            }
            try
            {
                // Restores the leave-time field, so at rest the editor shows _leaveDisplayMember
                // rather than the field typed while focused.
                lookUpEditer.Properties.DisplayMember = _leaveDisplayMember;
            }
            catch { }
        }

        /// <summary>
        /// 获得焦点时事件
        /// </summary>
        private void repositoryEditor_EnterEx(object sender, EventArgs e)
        {
            // In Standard style the focused editor shows _displayMember (editMember1 in the Ex
            // constructor) until LeaveEx swaps it back.
            LookUpEditBase lookUpEditer = sender as LookUpEditBase;
            if (lookUpEditer.Properties.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.Standard)
            {
                lookUpEditer.Properties.DisplayMember = _displayMember;
            }
        }

        /// <summary>
        /// In Standard style the focused editor shows the entry field, for example a code instead
        /// of a name, until Leave restores _displayMember.
        /// </summary>
        private void repositoryEditor_Enter(object sender, EventArgs e)
        {
            LookUpEditBase lookUpEditer = sender as LookUpEditBase;
            if (lookUpEditer.Properties.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.Standard)
            {
                lookUpEditer.Properties.DisplayMember = _editMember;
            }
        }

        /// <summary>
        /// Hooked only by the five-argument repository constructor; it leaves e.Cancel unchanged,
        /// so validation always proceeds.
        /// </summary>
        private void editor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
