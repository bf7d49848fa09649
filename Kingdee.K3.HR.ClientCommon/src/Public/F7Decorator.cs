/*
 * Adds a lookup dialog to a DevExpress editor or repository item. Pressing F7, double-clicking or
 * clicking a non-Minus button opens FrmF7List, and the confirmed DataRow[] becomes the owning
 * editor's EditValue. The constructor gets an IF7Search proxy and the F7Parameter for the F7 type.
 * It must do this before FillValue runs, because FillValue uses that parameter's table and column
 * names to load rows through GetDetailData. Both the dialog path and FillValue raise
 * F7ValueUpdated with the stored rows. Callers read the rows back through HasF7Value,
 * GetF7ValueCollection and GetF7KeyValue. A permission set through SetUnitPermisssion or
 * SetPermissionMenuID takes effect when the dialog next opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using DevExpress.Utils;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 公共的F7修饰器
    /// </summary>
    public class F7Decorator
    {

        #region Declare

        /// <summary>
        /// FillValue raises this even when the value it stored is null, and a confirmed dialog
        /// raises it with the chosen rows.
        /// </summary>
        public event F7ValueUpdatedHandler F7ValueUpdated;

        protected string _displayMember = string.Empty;
        protected string _f7Type = string.Empty;
        /// <summary>
        /// Passed to FrmF7List each time the dialog opens, so a change applies from the next
        /// opening; it stays empty until one of the two permission setters runs.
        /// </summary>
        protected string _unitPermission = string.Empty;
        #region 今日取消
        protected RepositoryItem _editor;
        protected object _defaultValue;
        protected IF7Search _f7Search;
        protected bool _multiSelect;
        protected DisplayMode _displayMode;
        /// <summary>
        /// Fetched once in the constructor for _f7Type and _f7BusinessCondition, it supplies the
        /// table name and the key, value and display column names that every lookup here reads.
        /// </summary>
        protected F7Parameter _f7Parameter;
        protected object _f7BusinessCondition;
        /// <summary>
        /// Read only by the constructor when filling the default value; public FillValue calls pass
        /// their own flag.
        /// </summary>
        protected bool _isEditorMultiValue; 
        #endregion

        #endregion

        #region Init

        /// <summary>
        /// Leaves the editor, proxy and parameter null and attaches no handlers, so members that
        /// use them cannot work until a derived class sets them.
        /// </summary>
        protected F7Decorator()
        {
        }

        /// <summary>
        /// Each public overload ends in the eight-argument RepositoryItem constructor; missing
        /// arguments become null, string.Empty or false.
        /// </summary>
        public F7Decorator(BaseEdit editor, object defaultValue, string type, bool multiSelect, DisplayMode displayMode)
            : this(editor, defaultValue, string.Empty, type, multiSelect, displayMode)
        {
        }

        public F7Decorator(BaseEdit editor, string type, bool multiSelect, DisplayMode displayMode)
            : this(editor, null, string.Empty, type, multiSelect, displayMode)
        {
        }



        public F7Decorator(BaseEdit editor, object defaultValue, string displayMember, string type, bool multiSelect, DisplayMode displayMode)
            : this(editor, defaultValue, displayMember, type, null, multiSelect, displayMode)
        {
        }

        /// <summary>
        /// F7Decoratorm 初始方法
        /// </summary>
        /// <param name="editor">ButtonEdit控件或者Grid中的ButtonEdit</param>
        /// <param name="defaultValue">值</param>
        /// <param name="displayMember">显示列</param>
        /// <param name="type">F7类型</param>
        /// <param name="businessCondition">参数</param>
        /// <param name="multiSelect">多选单选</param>
        /// <param name="displayMode">树形列表</param>
        public F7Decorator(BaseEdit editor, object defaultValue, string displayMember, string type, object businessCondition,
            bool multiSelect, DisplayMode displayMode)
            : this(editor.Properties, defaultValue, displayMember, type, businessCondition, multiSelect, displayMode, false)
        {
        }

        /// <summary>
        /// Passes editor.Properties, so the handlers and formats go on the editor's own repository
        /// item.
        /// </summary>
        public F7Decorator(BaseEdit editor, object defaultValue, string displayMember, string type, object businessCondition,
            bool multiSelect, DisplayMode displayMode, bool isF7MultiValue)
            : this(editor.Properties, defaultValue, displayMember, type, businessCondition, multiSelect, displayMode, isF7MultiValue)
        {

        }



        public F7Decorator(RepositoryItem repository, object defaultValue, string displayMember, string type,
            bool multiSelect, DisplayMode displayMode, bool isF7MultiValue) : this(repository, defaultValue, displayMember, type, null, multiSelect, displayMode, isF7MultiValue)
        {
        }
        public F7Decorator(RepositoryItem repository, object defaultValue, string displayMember, string type,
            bool multiSelect, DisplayMode displayMode)
            : this(repository, defaultValue, displayMember, type, null, multiSelect, displayMode, false)
        {
        }

        public F7Decorator(RepositoryItem repository, object defaultValue, string type, bool multiSelect, DisplayMode displayMode)
            : this(repository, defaultValue, string.Empty, type, multiSelect, displayMode)
        {

        }

        public F7Decorator(RepositoryItem repository, string type, bool multiSelect, DisplayMode displayMode)
            : this(repository, null, string.Empty, type, multiSelect, displayMode)
        {

        }



        /// <summary>
        /// F7Decoratorm 初始方法
        /// </summary>
        /// <param name="editor">ButtonEdit控件或者Grid中的ButtonEdit</param>
        /// <param name="defaultValue">值</param>
        /// <param name="displayMember">显示列</param>
        /// <param name="type">F7类型</param>
        /// <param name="businessCondition">参数</param>
        /// <param name="multiSelect">多选单选</param>
        /// <param name="displayMode">树形列表</param>
        public F7Decorator(RepositoryItem editor, object defaultValue, string displayMember, string type, object businessCondition,
            bool multiSelect, DisplayMode displayMode) : this(editor, defaultValue, displayMember, type, businessCondition, multiSelect, displayMode, false)
        {
        }

        /// <summary>
        /// The order of steps matters: FillValue reads _f7Parameter.TableName and calls _f7Search,
        /// so the proxy and parameter must exist before the default value is filled.
        /// </summary>
        public F7Decorator(RepositoryItem editor, object defaultValue, string displayMember, string type, object businessCondition,
            bool multiSelect, DisplayMode displayMode, bool isEditorMultiValue)
        {

            _editor = editor;
            // An editor without a value then shows nothing instead of any placeholder text.
            _editor.NullText = string.Empty;
            _defaultValue = defaultValue;
            _displayMember = displayMember;
            _multiSelect = multiSelect;
            _displayMode = displayMode;
            _f7Type = type;
            _f7BusinessCondition = businessCondition;
            LoadF7ImageToButton();

            _f7Search = RemotingHelper.CreateProxy<IF7Search>();
            _f7Parameter = _f7Search.GetF7Parameter(_f7Type, _f7BusinessCondition);

            _isEditorMultiValue = isEditorMultiValue;
            // The default value is matched against the ValueMember column, not the key column.
            if (_defaultValue != null)
            {
                FillValue(_f7Parameter.ValueMember, _defaultValue, _isEditorMultiValue);
            }

            // An empty display member falls back to the parameter's DisplayMember, for example
            // when the overloads that pass string.Empty are used.
            if (_displayMember == string.Empty)
            {
                _displayMember = _f7Parameter.DisplayMember;
            }

            // The edit value is a DataRow[], so every editor except a LookUpEdit gets
            // CustomDataRowsFormat, with the display column name given as the format string.
            if (!(_editor is RepositoryItemLookUpEdit))
            {
                editor.DisplayFormat.Format = new CustomDataRowsFormat();
                editor.DisplayFormat.FormatString = _displayMember;
                editor.DisplayFormat.FormatType = FormatType.Custom;

                editor.EditFormat.Format = new CustomDataRowsFormat();
                editor.EditFormat.FormatString = _displayMember;
                editor.EditFormat.FormatType = FormatType.Custom;

            }

            // 处理按键
            _editor.KeyDown += new KeyEventHandler(_editor_KeyDown);
            // The handlers are attached to the repository item, so they apply to every editor
            // created from it.
            _editor.DoubleClick += new EventHandler(_editor_DoubleClick);
            if (_editor is RepositoryItemButtonEdit)
            {
                (_editor as RepositoryItemButtonEdit).ButtonClick += new ButtonPressedEventHandler(F7Decorator_ButtonClick); ;
            }
        }

        private void LoadF7ImageToButton()
        {
            RepositoryItemButtonEdit editor = _editor as RepositoryItemButtonEdit;
            if (editor != null && editor.Buttons.Count > 0)
            {
                // Only the first button gets the image; editors that are not ButtonEdits, or that
                // have no buttons, are left unchanged.
                editor.Buttons[0].Image = ResManager.LoadImage("imgHr_textbox_f7");
            }
        }

        private void OnF7ValueUpdated(F7ValueUpdatedEventArgs e)
        {
            if (F7ValueUpdated != null)
            {
                F7ValueUpdated(this, e);
            }
        }

        /// <summary>
        /// When the repository item has no OwnerEdit, writes are dropped and reads return null, so
        /// in that case every value accessor below reports no value.
        /// </summary>
        private bool HasOwnerEditor()
        {
            return _editor.OwnerEdit != null;
        }

        private void SetOwnerEditorValue(object value)
        {
            if (this.HasOwnerEditor())
            {
                _editor.OwnerEdit.EditValue = value;
            }
        }

        private object GetOwnerEditorValue()
        {
            if (this.HasOwnerEditor())
            {
                return _editor.OwnerEdit.EditValue;
            }

            return null;
        }

        #endregion end Private methods

        #region Public method

        #region 更改FillValue方法以满足在HR基础资料中关于HR基础通讯录对人员F7字段的实现

        public void FillValue(string fieldName, object fieldValue)
        {
            FillValue(fieldName, fieldValue, false);
        }

        public void FillValue(string fieldName, object fieldValue, bool isEditorMultiValue)
        {
            List<F7FieldCondition> para = new List<F7FieldCondition>();
            // The match is case-insensitive: the field "positionid" on table "org_position"
            // becomes "ID".
            if (string.Compare(fieldName, "PositionID", true) == 0 && string.Compare(_f7Parameter.TableName, "ORG_POSITION", true) == 0)
                fieldName = "ID";
            if (!isEditorMultiValue)
            {
                F7FieldCondition fc = new F7FieldCondition();
                fc.TableName = _f7Parameter.TableName;
                // An empty field name falls back to the table's key field.
                if (fieldName.Length > 0)
                    fc.FieldName = fieldName;
                else
                    fc.FieldName = _f7Parameter.KeyFieldName;
                fc.FieldOperator = "=";
                fc.FieldValue = fieldValue;
                para.Add(fc);
            }
            else
            {
                // For example, "A,B" yields two conditions, with FieldValue "A" and "B", on the
                // same field. The pieces are not trimmed, so "A, B" gives " B".
                string[] valueList = fieldValue.ToString().Split(',');
                foreach (string value in valueList)
                {
                    F7FieldCondition fc = new F7FieldCondition();
                    fc.TableName = _f7Parameter.TableName;
                    if (fieldName.Length > 0)
                        fc.FieldName = fieldName;
                    else
                        fc.FieldName = _f7Parameter.KeyFieldName;
                    // Every condition built from the list shares GroupIndex 1.
                    fc.GroupIndex = 1;
                    fc.FieldOperator = "=";
                    fc.FieldValue = value;
                    para.Add(fc);
                }
            }

            try
            {
                DataTable dt = _f7Search.GetDetailData(_f7Type, para, _f7BusinessCondition);
                if (dt.Rows.Count > 0)
                {
                    if (!isEditorMultiValue)
                    {
                        // In single-value mode only the first returned row is kept, wrapped in a
                        // one-element array.
                        DataRow[] rows = new DataRow[1];
                        rows[0] = dt.Rows[0];
                        SetOwnerEditorValue(rows);
                    }
                    else
                    {
                        // Select() with no filter returns all rows of the table in multi-value
                        // mode.
                        DataRow[] rows = dt.Select();
                        SetOwnerEditorValue(rows);
                    }
                }
                else
                {
                    // No match clears the editor, and the event below still fires with a null
                    // value.
                    SetOwnerEditorValue(null);
                }

                // The event reports what the editor actually holds, which is null when there is no
                // owning editor.
                F7ValueUpdatedEventArgs args = new F7ValueUpdatedEventArgs(GetOwnerEditorValue() as DataRow[]);
                OnF7ValueUpdated(args);
            }
            catch
            {
                // An exception from the lookup or from an event handler clears the value, and no
                // event follows for that failure.
                SetOwnerEditorValue(null);
            }

        }

        #endregion   end public methods




        public void ShowF7Dialog()
        {
            string strKey = string.Empty;
            DataRow[] chooseRows = null;

            object editorvalue = GetOwnerEditorValue();
            if (editorvalue != null)
            {
                try
                {

                    // Only the first row's value is used to preselect in the dialog. A value that
                    // is not a DataRow[], an empty array or a missing column all give an empty
                    // key.
                    strKey = (editorvalue as DataRow[])[0][_f7Parameter.ValueMember].ToString();
                }
                catch
                {
                    strKey = string.Empty;
                }
            }
            #region 今日完成
            FrmF7List frmList = new FrmF7List(_f7Type, _f7BusinessCondition, _multiSelect, _displayMode, strKey); 
            #endregion
            frmList.SetUnitPermission(_unitPermission);

            try
            {
                DialogResult rtn = frmList.ShowDialog();
                // Cancel, or OK with a null ReturnValue, leaves the current value unchanged and
                // raises no event.
                if (rtn == DialogResult.OK && frmList.ReturnValue != null)
                {
                    chooseRows = frmList.ReturnValue;

                    SetOwnerEditorValue(chooseRows);
                    F7ValueUpdatedEventArgs args = new F7ValueUpdatedEventArgs(chooseRows);
                    OnF7ValueUpdated(args);
                }
            }
            finally
            {
                // The dialog is disposed even when ShowDialog throws.
                frmList.Dispose();
            }

        }

        public bool HasF7Value()
        {
            // A null value, or any value that is not a DataRow[], counts as no value.
            return this.GetOwnerEditorValue() is DataRow[];
        }

        public DataRow[] GetF7ValueCollection()
        {
            if (this.HasF7Value())
            {
                return this.GetOwnerEditorValue() as DataRow[];
            }

            return null;
        }

        public object GetF7KeyValue(int index)
        {
            DataRow[] rows = this.GetF7ValueCollection();
            // Out-of-range indexes return null rather than throwing; for example, with two rows,
            // index 2 or -1 gives null.
            if (rows != null && index >= 0 && index < rows.Length)
            {
                return rows[index][_f7Parameter.ValueMember];
            }

            return null;
        }

        #region Unit Permission
        /// <summary>
        /// 设置数据权限
        /// </summary>
        /// <param name="unitPermission"></param>
        public void SetUnitPermisssion(string unitPermission)
        {
            // The argument must not be null, because Trim is called on it.
            this._unitPermission = unitPermission.Trim();
        }
        /// <summary>
        /// 设置按菜单权限过滤，仅对FF级字段ORGUNITNUMBER有效
        /// </summary>
        /// <param name="menuID"></param>
        public void SetPermissionMenuID(Guid menuID)
        {
            // Guid.Empty leaves any earlier permission in place; any other ID replaces it with the
            // sub-SQL the security service returns.
            if (menuID != Guid.Empty)
            {
                ISecurityService service = RemotingHelper.CreateProxy<ISecurityService>();
                _unitPermission = service.GetUserPermissionRangesAsSubSql(menuID);
            }
        }
        #endregion

        void _editor_DoubleClick(object sender, EventArgs e)
        {

            ShowF7Dialog();
        }


        void F7Decorator_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A Minus button does not open the dialog; any other button kind does.
            if (e.Button.Kind == ButtonPredefines.Minus)
                return;
            ShowF7Dialog();
        }

        void _editor_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.F7)
            {
                ShowF7Dialog();
            }
        }




        #endregion end Public methods


    }
}
