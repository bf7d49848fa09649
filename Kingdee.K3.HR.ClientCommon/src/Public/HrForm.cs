/*
 * Builds a data-entry form from a scheme definition on a DevExpress LayoutControl and keeps its
 * controls, DataSet and saved layout in step. An Init method resets the form and fills HrTableList
 * with HrTable and HrField definitions taken from a SchemeInfo. GenForm then runs InitField, which
 * groups fields by source table, renames data columns to colN, builds one SQL builder per HrTable,
 * loads each result into the shared DataSet ds and relates child tables to primaryTable.
 * InitGenForm then creates editors or grids bound to ds and applies the saved layout. Main-entity
 * ids in Parameter drive the "in (...)" filter, AddMainEntityItem and RemoveMainEntity add or drop
 * rows, and SaveForm validates the data and sends a copy of ds to DBInfo.HrFormProvider. The
 * events let callers replace load SQL and loaded data, and intercept row add, row delete and save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.SqlBuilder;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Xml;
using System.IO;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using Kingdee.K3.HR.ClientCommon.UserControls;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.HRControl;
using DevExpress.XtraEditors.Mask;
using Kingdee.K3.HR.Common.SqlBuilder.Metadata;
using DevExpress.XtraGrid.Views.BandedGrid;
using Kingdee.K3.HR.ClientCommon.Framework;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using Kingdee.K3.HR.BusinessFacade;
using Environment = Kingdee.K3.HR.Common.Environment;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 公用动态表单
    /// </summary>
    public class HrForm
    {
        #region 事件定义
        #region 表加载前执行的事件,(加载数据Filter SQL语句前执行)
        /// <summary>
        /// Raised by GetHrTableFilter only on full loads, not on merge loads from
        /// AddMainEntityItem. ActiveHrTable is set before the call. The subscriber may supply its
        /// own SqlBuilder or set Ehandle to skip loading that table.
        /// </summary>
        public event HrFormBeforeLoadData OnHrFormBeforeLoadData;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="h"> h.IsSaveForm=false;不保存表单内容，但程度不会停止</param>
        public event HrFormBeforeSave OnHrFormBeforeSave;
        #endregion

        #region 在Grid上,新建行(删除行的前后)事件
        /// <summary>
        /// 在HRForm上用所属grid控件新增及删除数据时，在事件执行前会产生此事件，通过设置HrFormOperationEventArgs参数，可包含执行自定义的SQL事务成功之前
        /// 通过设置HrFormOperationEventArgs.Action所属的状态，设置不同的处理方式
        /// </summary>
        public event HrFormBeforeOperation OnHrFormBeforeOperation;

        /// <summary>
        /// 在新增一行后,在事件执行后会产生此事件，通过设置HrFormOperationEventArgs参数，可包含执行自定义的SQL事务成功之后
        /// 通过设置HrFormOperationEventArgs.Action所属的状态，设置不同的处理方式
        /// </summary>
        public event HrFormAfterOperation OnHrFormAfterOperation;
        #endregion

        #region 保存后产生的事件，事件执行成功后产生

        /// <summary>
        /// 保存动态表单数据之后，发生的修改数据库中数据的事件。也可修改表中的数据,将修改好的数据反馈到表单中
        /// </summary>
        public event HrFormAfterSave OnHrFormAfterSave;
        #endregion

        /// <summary>
        /// 表数据加载后产生的事件
        /// </summary>
        public event HRFormLoadData OnHrFormLoadData;
        #endregion

        /// <summary>
        /// Comma-separated list of main-entity ids in the form produced by SetItemInFilterFormList,
        /// for example "'a','b'", inserted into an "in (...)" filter. When it is empty, the load
        /// filter becomes "1=2".
        /// </summary>
        private string m_parameter;
        /// <summary>
        /// Set by the Init methods. InitGenForm, SetLayout and ResetLayoutItemText read it for the
        /// saved layout, group names and tab pages.
        /// </summary>
        public SchemeInfo schemeInfo;
        /// <summary>
        /// Table whose key column identifies each main-entity row. The other tables filter on that
        /// entity's id, and InitField relates them to this table. It is set by InitPrimaryTable or
        /// InitSchemeDisplayItemList.
        /// </summary>
        public HrTable primaryTable;
        /// <summary>
        /// Recreated by every InitField call. It holds one DataTable per HrTable, named by
        /// table.ID, and every editor, grid, BindingContext and relation refers to it.
        /// </summary>
        public DataSet ds;
        /// <summary>
        /// Set by ControlFactory when it builds the band for the group with the fixed group id. It
        /// stays at its previous value if no such group exists.
        /// </summary>
        public GridBand PrimaryTableDefaultBand;
        /// <summary>
        /// Passed to the provider in SaveForm and used there to choose which success or failure
        /// message is shown.
        /// </summary>
        private bool m_isSynPaForbided;
        /// <summary>
        /// Layout that hosts every generated control; its default layout is captured in the
        /// constructor.
        /// </summary>
        private LayoutControl m_layout;

        #region 与自动表单绑定的属性
        /// <summary>
        /// 配置了Grid或F7或已绑定的权限的Form参数，所有的HrForm参数
        /// 图片参数作用相同
        /// </summary>
        public string Parameter { get { return m_parameter; } set { m_parameter = value; } }

        /// <summary>
        /// F7帮助功能所属的菜单ID号
        /// </summary>
        public Guid PermissionMenuID { get { return m_permissionMenuID; } set { m_permissionMenuID = value; } }

        /// <summary>
        /// 使用业务单元做权限过滤
        /// </summary>
        public string UnitPermission { get { return m_unitPermission; } set { m_unitPermission = value; } }
        /// <summary>
        /// 保存时是否禁止向关联的工资系统同步
        /// </summary>
        public bool IsSynPaForbided { get { return m_isSynPaForbided; } set { m_isSynPaForbided = value; } }
        #endregion
        /// <summary>
        /// 表当中是否应用上次的布局
        /// </summary>
        public bool IsApplyLatSetting = true;

        /// <summary>
        /// Order matters: InitField relates each child to primaryTable's DataTable, so the primary
        /// table must precede the others. AddDefField and AddBindControl(string) work on the first
        /// entry only.
        /// </summary>
        public List<HrTable> HrTableList = new List<HrTable>();
        /// <summary>
        /// Generated controls keyed by Name. Single editors use "control_field_" + key and grids
        /// use table.ID, which the grid event handlers recover by stripping "gridCtrl_" from the
        /// grid control name.
        /// </summary>
        public Hashtable HrFormControl = new Hashtable();
        /// <summary>
        /// GridViewDecorator per grid, keyed by table ID. AddNewRow uses the presence of a key here
        /// to decide whether to add through the grid or directly to the DataTable.
        /// </summary>
        public Hashtable HrFormGridViewDecorator = new Hashtable();
        /// <summary>
        /// Selects mode-specific behaviour: the five fixed batch-edit columns and six-column
        /// relation, read-only grids without handlers in LayoutSetting, and the shift join in
        /// EmpAttendTotal.
        /// </summary>
        public HrFormShowStyle ShowFormStyle = HrFormShowStyle.GeneralMaintain;
        /// <summary>
        /// Cache of table metadata by lower-cased id, filled by FindMetaData and cleared by
        /// ResetForm.
        /// </summary>
        public Hashtable HrTableMetaDataList = new Hashtable();
        /// <summary>
        /// When false, CreateFieldControl builds Lookup and LookKey editors without querying data
        /// or attaching decorators, so those editors show no choices.
        /// </summary>
        public bool bindData = true;
        /// <summary>
        /// Entity ids recorded by SetItemInFilterFormList and read by IsExistMainEntity. It is
        /// emptied by CleraAllData and shrunk by the RemoveMainEntity calls.
        /// </summary>
        private List<string> _mainEntityList = new List<string>();
        /// <summary>
        /// Menu id passed to every F7 lookup decorator when UnitPermission is empty.
        /// </summary>
        private Guid m_permissionMenuID = new Guid("A32EC6AD-5947-43D5-8FE0-9795683994CB");
        /// <summary>
        /// When non-empty, F7 lookups filter by this business unit permission instead of
        /// PermissionMenuID.
        /// </summary>
        private string m_unitPermission = string.Empty;

        /// <summary>
        /// The layout passed in should hold only the static items, because its state here becomes
        /// the default that RemoveAllControl and ResetForm restore.
        /// </summary>
        public HrForm(LayoutControl layout)
        {
            m_layout = layout;
            // The blank layout is saved first so RemoveAllControl and ResetForm can go back to it
            // before rebuilding.
            m_layout.SetDefaultLayout();

            // Replaces the GeneralMaintain value from the field initializer. A caller that needs
            // another style sets ShowFormStyle after construction and before calling an Init
            // method.
            ShowFormStyle = HrFormShowStyle.DefaultModifyEmployeeList;
        }

        #region 初始化表单



        /// <summary>
        /// issave is not read; this only calls InitHumanMaintain.
        /// </summary>
        public void InitForm(SchemeInfo schemeInfo, bool issave)
        {
            // The field is assigned here and again inside InitHumanMaintain, so the form reads the
            // same scheme either way.
            this.schemeInfo = schemeInfo;
            InitHumanMaintain(schemeInfo);
        }

        /// <summary>
        /// 初始化表单数据，布局，创建的控件类型
        /// </summary>
        public void GenForm()
        {
            // InitField must run before the form is generated, because the controls bind to the
            // DataSet and column names it creates.
            InitField();
            // The flag overload prefetches all LookKey reference metadata in two queries, rather
            // than fetching metadata field by field.
            InitGenForm(schemeInfo, 1);

        }
        #endregion

        /// <summary>
        /// 添加一个默认的表单控制字段
        /// </summary>
        /// <param name="field"></param>
        public void AddDefField(HrField field)
        {
            // The key is the field id, so adding the same field twice throws from Hashtable.Add.
            field.key = field.DictField.ID.ToString();
            // This fixed field is given "email" validation, the same rule InitPrimaryTable applies
            // to scheme fields. ValidateField checks it during SaveForm.
            if (field.DictField.ID == new Guid("CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D"))
            {
                field.AvailabilityString = "email";
            }

            // The field always goes into the first table, so an Init method must have created one.
            // The call must also come before GenForm so that InitField gives it a column.
            HrTableList[0].HtFieldList.Add(field.key, field);

        }

        /// <summary>
        /// 添加一个默认的表单控制字段
        /// </summary>
        /// <param name="field"></param>
        public void AddDefField(HrField field, bool isAutoCreateControl, bool isReadOnly)
        {
            // Both flags are set before delegating, so the base overload only has to assign the
            // key and add the field.
            field.isCreateControl = isAutoCreateControl;
            field.ReadOnly = isReadOnly;
            AddDefField(field);
        }

        /// <summary>
        /// 添加一个默认的表单控制字段
        /// </summary>
        /// <param name="field"></param>
        public void AddDefField(string metaFieldID, string metaTableID, bool isAutoCreateControl, bool isReadOnly)
        {

            // The string ids are parsed with new Guid, which throws a FormatException for
            // malformed text before anything is added.
            HrField field = new HrField(
                new HrFieldMetaData(new Guid(metaFieldID), new Guid(metaTableID)));

            AddDefField(field, isAutoCreateControl, isReadOnly);

        }

        /// <summary>
        /// Private variant that adds to HrTableList[i] and skips the email rule applied by the
        /// public overloads.
        /// </summary>
        private void AddDefField(string metaFieldID, string metaTableID, bool isAutoCreateControl, int i)
        {

            HrField field = new HrField(
                new HrFieldMetaData(new Guid(metaFieldID), new Guid(metaTableID)));
            field.key = field.DictField.ID.ToString();
            field.isCreateControl = isAutoCreateControl;

            HrTableList[i].HtFieldList.Add(field.DictField.ID.ToString(), field);

        }
        /// <summary>
        /// Same as the previous overload, but also sets ReadOnly so the created editor or column
        /// cannot be edited.
        /// </summary>
        private void AddDefField(string metaFieldID, string metaTableID, bool isAutoCreateControl, int i, bool isReadOnly)
        {

            HrField field = new HrField(
                new HrFieldMetaData(new Guid(metaFieldID), new Guid(metaTableID)));
            field.key = field.DictField.ID.ToString();

            field.isCreateControl = isAutoCreateControl;
            field.ReadOnly = isReadOnly;
            HrTableList[i].HtFieldList.Add(field.DictField.ID.ToString(), field);

        }

        #region 清除或重置动态表单数据及布局

        /// <summary>
        /// 移除页面上动态生成的页面映射的对象（UC,控件）
        /// </summary>
        private void RemoveAllControl()
        {
            //HrFormControl
            foreach (Control item in HrFormControl.Values)
            {
                // Controls are only detached from the layout here; the layout items that
                // referenced them are dropped when the default layout is restored below.
                m_layout.Controls.Remove(item);
            }
            // Both tables are cleared so that rebuilding can reuse the same names; Hashtable.Add
            // would otherwise throw on the duplicate keys.
            HrFormControl.Clear();
            HrFormGridViewDecorator.Clear();

            // The default layout is restored after the controls are removed, so no layout items
            // are left pointing at removed controls.
            m_layout.RestoreDefaultLayout();

        }

        /// <summary>
        /// 重设动态表单上的所有配置及数据
        /// </summary>
        public void ResetForm()
        {
            // Updates are batched so the layout redraws once after all data, tables, controls and
            // metadata are cleared.
            m_layout.BeginUpdate();
            // This must run while HrTableList still holds the old tables, because it empties their
            // DataTables and _mainEntityList.
            CleraAllData();
            HrTableList.Clear();
            RemoveAllControl();
            // Dropping the metadata cache makes FindMetaData read table definitions again for the
            // next scheme.
            HrTableMetaDataList.Clear();
            m_layout.RestoreDefaultLayout();
            m_layout.EndUpdate();
        }
        public void EditForm()
        {
            // Opens the layout's own customization window so items can be rearranged; storing the
            // result is not handled here.
            m_layout.ShowCustomizationForm();
        }

        #endregion


        /// <summary>
        /// 创建表单控件
        /// </summary>
        private void InitGenForm(SchemeInfo schemeInfo)
        {
            // This overload has no metadata prefetch, so every LookKey editor or column queries
            // its field and table metadata one at a time.
            m_layout.BeginUpdate();
            RemoveAllControl();

            foreach (HrTable table in HrTableList)
            {//控件,数据集绑定
                // Single tables get one editor per field, bound to ds at "tableID.colN". All other
                // tables get one navigator grid for the whole table.
                if (table.ShowStyle == TableShowStyle.Single)
                {
                    foreach (HrField item in table.HtFieldList.Values)
                    {
                        if (item.isCreateControl)
                        {
                            // The binding path relies on InitField having already named the column
                            // through item.FormatStr.
                            BaseEdit ctrl = ControlFactory(item, table);
                            ctrl.DataBindings.Add("EditValue", ds, table.ID + "." + item.FormatStr);
                            // Hashtable.Add throws if two fields produce the same control name,
                            // that is, the same key.
                            HrFormControl.Add(ctrl.Name, ctrl);
                            // The layout item is captioned with the field's display name and named
                            // "lay_" + control name, which is the name ResetLayoutItemText
                            // searches for.
                            LayoutControlItem layItem = m_layout.AddItem(item.GridShowName, ctrl);
                            layItem.Name = "lay_" + ctrl.Name;
                            layItem.TextVisible = true;
                        }
                    }

                    // The error provider shows the column errors that SaveForm sets on rows of
                    // this DataTable next to the bound editors.
                    DXErrorProvider dxErrorProvider = new DXErrorProvider(m_layout);
                    dxErrorProvider.DataSource = ds;
                    dxErrorProvider.DataMember = table.ID;
                }
                else
                {
                    // A grid table with isCreateControl false still has its DataTable loaded but
                    // gets no grid on the form.
                    if (table.isCreateControl)
                    {
                        ControlFactory(table);
                    }
                }
            }

            ///加载布局
            if (IsApplyLatSetting)
            {
                // The saved layout is applied only after every item exists, so the item names in
                // the XML can match the generated ones.
                SetLayout(schemeInfo);
            }
            m_layout.EndUpdate();
        }
        /// <summary>
        /// 创建表单控件
        /// </summary>
        private void InitGenForm(SchemeInfo schemeInfo, int flag)
        {
            // keys collects an "ID='g' OR" filter for field metadata and fkeys collects
            // comma-separated field ids whose table metadata is needed. For two references A and K
            // this gives keys " ID='A' OR ID='K' OR" and fkeys "A,".
            string keys = "";
            string fkeys = "";
            Hashtable hashTableInfo;
            Hashtable hashFieldInfo;

            m_layout.BeginUpdate();
            RemoveAllControl();

            //获取所有的元数据信息，列元数据hashFieldInfo,表元数据hashTableInfo
            foreach (HrTable hrtable in HrTableList)
            {
                // Single tables consider only fields that get a control and gather RefShowFieldID
                // for table lookup. Grid tables consider every LookKey field and gather RefFieldID
                // instead. This matches CreateFieldControl, which uses the show field's table, and
                // SetRespositoryItemLookUpEdit, which uses the key field's table.
                if (hrtable.ShowStyle == TableShowStyle.Single)
                {
                    foreach (HrField field in hrtable.HtFieldList.Values)
                    {
                        if (field.isCreateControl && field.ControlType == HrControlShowType.LookKey)
                        {
                            // Ids are collected into an "ID='x' OR" list; checking with IndexOf
                            // keeps each Guid once, and the trailing "OR" is cut off below.
                            if (keys.IndexOf(field.DictField.RefShowFieldID.ToString()) == -1)
                            {
                                keys = keys + " ID='" + field.DictField.RefShowFieldID + "' OR";
                            }
                            if (fkeys.IndexOf(field.DictField.RefShowFieldID.ToString()) == -1)
                            {
                                fkeys = fkeys + field.DictField.RefShowFieldID.ToString() + ",";
                            }
                            if (keys.IndexOf(field.DictField.RefFieldID.ToString()) == -1)
                            {
                                keys = keys + " ID='" + field.DictField.RefFieldID + "' OR";
                            }
                        }
                    }
                }
                else
                {
                    foreach (HrField field in hrtable.HtFieldList.Values)
                    {
                        if (field.ControlType == HrControlShowType.LookKey)
                        {
                            if (keys.IndexOf(field.DictField.RefShowFieldID.ToString()) == -1)
                            {
                                keys = keys + " ID='" + field.DictField.RefShowFieldID + "' OR";
                            }
                            if (keys.IndexOf(field.DictField.RefFieldID.ToString()) == -1)
                            {
                                keys = keys + " ID='" + field.DictField.RefFieldID + "' OR";
                            }
                            if (fkeys.IndexOf(field.DictField.RefFieldID.ToString()) == -1)
                            {
                                fkeys = fkeys + field.DictField.RefFieldID.ToString() + ",";
                            }
                        }
                    }
                }
            }
            // Both stay null when no LookKey field exists. That is harmless, because only the
            // LookKey branches of the factories read them.
            hashFieldInfo = null;
            hashTableInfo = null;
            if (keys.Length > 0)
            {
                // Drops the final "OR" (2 characters), leaving a trailing space that does not
                // change the filter.
                keys = keys.Substring(0, keys.Length - 2);
                // The returned Hashtable is read later by field id string, using Guid.ToString(),
                // in the factories.
                hashFieldInfo = DBInfo.GetHrFieldsMeta(keys);
                if (fkeys.Length > 0)
                {
                    string tableids = "";
                    string[] arrkeys = fkeys.Split(',');
                    foreach (string table in arrkeys)
                    {
                        // fkeys ends with ",", so Split yields an empty last entry; Contains skips
                        // it.
                        if (hashFieldInfo.Contains(table))
                        {
                            // Only ids that were found in the field metadata add their table id;
                            // unknown ids are skipped.
                            tableids = tableids + " ID='" + ((HrFieldMetaData)hashFieldInfo[table]).TableID + "' OR";
                        }
                    }
                    if (tableids.Length > 0)
                    {
                        tableids = tableids.Substring(0, tableids.Length - 2);
                        // The table metadata is keyed by table id string and read by the factories
                        // with TableID.ToString().
                        hashTableInfo = DBInfo.GetHrTablesMeta(tableids);
                    }
                }
            }



            // Same build pass as the single-argument InitGenForm, but every factory call receives
            // the prefetched metadata tables.
            foreach (HrTable table in HrTableList)
            {//数据集绑定
                if (table.ShowStyle == TableShowStyle.Single)
                {
                    foreach (HrField item in table.HtFieldList.Values)
                    {
                        if (item.isCreateControl)
                        {
                            // If a LookKey field's reference is missing from the prefetched
                            // tables, this call throws, and the form build stops partway.
                            BaseEdit ctrl = ControlFactory(item, table, hashTableInfo, hashFieldInfo);
                            ctrl.DataBindings.Add("EditValue", ds, table.ID + "." + item.FormatStr);
                            HrFormControl.Add(ctrl.Name, ctrl);
                            LayoutControlItem layItem = m_layout.AddItem(item.GridShowName, ctrl);
                            layItem.Name = "lay_" + ctrl.Name;
                            layItem.TextVisible = true;

                        }
                    }
                    DXErrorProvider dxErrorProvider = new DXErrorProvider(m_layout);
                    dxErrorProvider.DataSource = ds;
                    dxErrorProvider.DataMember = table.ID;
                }
                else
                {
                    if (table.isCreateControl)
                    {
                        // Grid columns for LookKey fields read the same prefetched tables.
                        ControlFactory(table, hashTableInfo, hashFieldInfo);
                    }
                }
            }

            ///加载布局
            if (IsApplyLatSetting)
            {
                // Captions in the restored layout are then refreshed from the scheme by SetLayout
                // through ResetLayoutItemText.
                SetLayout(schemeInfo);

            }

            m_layout.EndUpdate();
        }

        /// <summary>
        /// 表单配置应用系统设置
        /// </summary>
        /// <param name="doc"></param>
        private void SetLayout(SchemeInfo schemeInfo)
        {
            // The layout XML is stored as a string on the scheme.
            string layoutXml = schemeInfo.LayoutSetting;

            // An empty or missing saved layout keeps the default layout that was just generated.
            if (layoutXml != null && layoutXml.Length > 0)
            {
                // The XML is encoded as UTF-8 bytes for RestoreLayoutFromStream; items in the XML
                // are matched to the generated items by name.
                byte[] info = System.Text.Encoding.UTF8.GetBytes(layoutXml);
                MemoryStream ms = new MemoryStream(info);
                m_layout.RestoreLayoutFromStream(ms);
                // The restored layout carries the captions saved with it, so they are overwritten
                // with the current scheme names.
                ResetLayoutItemText(schemeInfo);
            }
        }
        /// <summary>
        /// 通用单据配置
        /// </summary>
        /// <param name="schemeinfo">单据配置</param>
        public void InitHumanMaintain(SchemeInfo schemeinfo)
        {
            // The field is set first, because the InitPrimaryTable and InitMultiLineTable calls
            // below read from it.
            schemeInfo = schemeinfo;
            // ResetForm needs the previous HrTableList to clear its data, so it must run before
            // the new tables are added.
            ResetForm();
            //单行表信息
            InitPrimaryTable(schemeInfo, "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", HrTableTag.SINGLETABLE);
            //多行表信息
            InitMultiLineTable(schemeInfo);
        }
        /// <summary>
        /// //通用维护界面
        /// </summary>
        /// <param name="schemeinfo"></param>
        /// <param name="hrtableTag"></param>
        /// <param name="strKeyTableStr"></param>
        public void InitGeneralMaintain(SchemeInfo schemeinfo, string strKeyTableStr, string hrtableTag)
        {
            // strKeyTableStr becomes the primary table's KeyTableStr. InitField then picks that
            // table as the key table and filters on its primary key.
            schemeInfo = schemeinfo;
            ResetForm();
            //单行表信息
            InitPrimaryTable(schemeInfo, strKeyTableStr, hrtableTag);
            //多行表信息
            InitMultiLineTable(schemeInfo);
        }


        /// <summary>
        /// Builds a single read-only grid from the display item list, with no multi-line tables.
        /// </summary>
        public void InitNewEmployeeList(SchemeInfo schemeinfo)
        {
            // In this method ResetForm runs before schemeInfo is assigned; either order works
            // because ResetForm does not read schemeInfo.
            ResetForm();
            schemeInfo = schemeinfo;
            // The table built here becomes primaryTable and turns off the saved layout.
            InitSchemeDisplayItemList(schemeInfo);
        }
        /// <summary>
        /// Builds only the primary table, with the fixed key table; the scheme's multi-line groups
        /// are not added.
        /// </summary>
        public void InitBatchAddEmp(SchemeInfo schemeinfo)
        {
            schemeInfo = schemeinfo;
            // ResetForm clears the previous tables and controls before the primary table is
            // rebuilt.
            ResetForm();
            //单行表信息
            InitPrimaryTable(schemeInfo, "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", HrTableTag.SINGLETABLE);
        }
        /// <summary>
        /// 生成新人列表使用的的数据表，取FEve_hrUnitMaintain表设置的字段
        /// </summary>
        /// <param name="schemeinfo"></param>
        private void InitSchemeDisplayItemList(SchemeInfo schemeinfo)
        {
            HrTable table = new HrTable();

            foreach (SchemeDisplayItem item in schemeinfo.SchemeDisplayItemList)
            {
                // Invisible items are skipped entirely, so they get neither a column nor a field
                // in the SQL.
                if (item.FieldRightType != FieldRihtType.InVisible)
                {
                    HrField hrField = new HrField(new HrFieldMetaData(item.FieldID, item.TableID));
                    hrField.key = item.FieldID.ToString();
                    hrField.Sequence = item.Sequence;
                    // A FieldID that appears twice in the list makes Hashtable.Add throw an
                    // ArgumentException.
                    table.HtFieldList.Add(item.FieldID.ToString(), hrField);
                }
            }
            // The list is always shown as a grid, so ControlFactory builds plain columns, because
            // this table has no HrTableTag.
            table.ShowStyle = TableShowStyle.Grid;
            // The new-employee list turns off the saved layout for the rest of this form's life,
            // since IsApplyLatSetting is never set back.
            IsApplyLatSetting = false;
            // "NewEmployee" becomes the DataTable name, the grid control name and the key in
            // HrFormControl.
            table.ID = "NewEmployee";
            // A read-only table gets a grid with editing and the panel turned off.
            table.ReadOnly = true;
            HrTableList.Add(table);
            // Making this the primary table means its loads filter on the key table's primary key.
            primaryTable = table;
        }
        /// <summary>
        /// 初始化单行表数据
        /// </summary>
        /// <param name="schemeinfo"></param>
        private void InitPrimaryTable(SchemeInfo schemeinfo, string keyTableStr, string hrtableTag)
        {
            HrTable table = new HrTable();
            // Stays 0 outside batch edit, so scheme sequences are used unchanged.
            int seqPara = 0;
            // Batch edit puts five fixed read-only columns in front of the scheme fields.
            // InitField later uses them with the key column to relate parent and child rows.
            if (ShowFormStyle == HrFormShowStyle.BatchEditEmpList)
            {
                seqPara = 5;
                AddBTFieldToHrtable("E4CF25D5-BE8E-44F5-B171-73E938735E8A", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, 0);
                AddBTFieldToHrtable("CB25FACB-5849-47AB-8142-CDD91F1FA3A3", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, 1);
                AddBTFieldToHrtable("AC875681-330F-4C8F-95F4-DAE175884A1E", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);
                AddBTFieldToHrtable("6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);
                AddBTFieldToHrtable("17228F52-5217-4A39-92FD-9B5456760758", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);

            }
            foreach (SchemeSingleDetail ssd in schemeinfo.SchemeSingleDetail)
            {
                if (ssd.FieldRightType != FieldRihtType.InVisible)
                {
                    HrField field = new HrField(new HrFieldMetaData(ssd.FieldID, ssd.TableID));
                    if (ssd.FieldID == new Guid("CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D"))
                    {
                        field.AvailabilityString = "email";
                    }
                    field.key = ssd.FieldID.ToString();
                    field.NullAble = ssd.AllowNull;
                    // Disabled fields become read-only. Any other visible right leaves the field
                    // editable.
                    field.ReadOnly = ssd.FieldRightType == FieldRihtType.Disabled ? true : false;
                    // Offsetting by seqPara places scheme fields after the batch-edit columns,
                    // which use sequences 0, 1 and -1.
                    field.Sequence = (int)ssd.Sequence + seqPara;
                    // The field id is the HtFieldList key, so a field listed twice in the scheme
                    // throws here.
                    table.HtFieldList.Add(ssd.FieldID.ToString(), field);
                }
            }
            // The single-row table is still shown as a grid. Its SINGLETABLE tag makes
            // ControlFactory build a banded view with one band per group.
            table.ShowStyle = TableShowStyle.Grid;
            // The fixed ID "singletable" names its DataTable, its grid and the parent side of
            // every relation name.
            table.ID = "singletable";
            // The tag carries the group list that ControlFactory reads back as
            // List<SchemeSingleGroup> to build the bands.
            table.Tag = new HrTableTag(hrtableTag, schemeinfo.SchemeSingleGroupList);
            // Added before InitMultiLineTable runs, so it precedes every child table in
            // HrTableList, as InitField requires.
            HrTableList.Add(table);
            table.KeyTableStr = keyTableStr;
            primaryTable = table;
        }

        /// <summary>
        /// 初始化多行表数据
        /// </summary>
        /// <param name="schemeinfo"></param>
        private void InitMultiLineTable(SchemeInfo schemeinfo)
        {
            // Each multi-row group becomes its own HrTable and grid, keyed by the group's table
            // id.
            foreach (SchemeMultiGroup smg in schemeinfo.SchemeMultiGroupList)
            {
                HrTable table = new HrTable();
                int seqPara = 0;
                // Each group table gets its own copy of the five batch-edit columns, so the
                // six-column relation in InitField can find them on both sides.
                if (ShowFormStyle == HrFormShowStyle.BatchEditEmpList)
                {
                    seqPara = 5;
                    AddBTFieldToHrtable("E4CF25D5-BE8E-44F5-B171-73E938735E8A", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, 0);
                    AddBTFieldToHrtable("CB25FACB-5849-47AB-8142-CDD91F1FA3A3", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, 1);
                    AddBTFieldToHrtable("AC875681-330F-4C8F-95F4-DAE175884A1E", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);
                    AddBTFieldToHrtable("6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);
                    AddBTFieldToHrtable("17228F52-5217-4A39-92FD-9B5456760758", "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", table, -1);
                }
                foreach (SchemeMultiDetail smd in smg.SchemeMultiDetailList)
                {
                    if (smd.FieldRightType != FieldRihtType.InVisible)
                    {
                        HrField field = new HrField(new HrFieldMetaData(smd.FieldID, smd.TableID));
                        field.NullAble = smd.AllowNull;
                        field.key = smd.FieldID.ToString();
                        field.Sequence = (int)smd.Sequence + seqPara;
                        field.ReadOnly = smd.FieldRightType == FieldRihtType.Disabled ? true : false;
                        // Hashtable.Add throws if a field id repeats within one group.
                        table.HtFieldList.Add(smd.FieldID.ToString(), field);
                    }
                }
                // A group is kept only if it has visible fields beyond the seqPara fixed
                // batch-edit columns; in batch mode seqPara matches the five columns added above.
                if (table.HtFieldList.Count > seqPara)
                {
                    table.ShowStyle = TableShowStyle.Grid;
                    // The ID is the lower-case Guid text of the group's table. ResetLayoutItemText
                    // parses tab page names as Guids to match them back to these groups.
                    table.ID = smg.TableID.ToString();
                    // The key table is the group's own table, so its rows are filtered and related
                    // through that table's foreign key to the main entity.
                    table.KeyTableStr = smg.TableID.ToString();
                    // The tag marks the table as multi-row and keeps its detail list.
                    table.Tag = new HrTableTag(HrTableTag.MULTITABLE, smg.SchemeMultiDetailList);
                    HrTableList.Add(table);
                }

            }
        }
        /// <summary>
        /// 寻找指定key的字段包装类
        /// </summary>
        /// <param name="key">机座系统字段唯一标识</param>
        /// <param name="hrFieldList"></param>
        /// <returns></returns>
        private HrField FindHrField(Guid key, List<HrField> hrFieldList)
        {
            // Linear search over the list; it returns the first field whose id matches, or null
            // when none does.
            foreach (HrField item in hrFieldList)
            {
                if (item.DictField.ID == key)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 为所有的字段包装类指定唯一的标识
        /// 转换为SingletReportForm所定义的数据结构
        /// </summary>
        /// <returns></returns>
        private void SetFieldListControlLink()
        {
            // Assigns every field in every table a fresh Guid key. Control and column names built
            // afterwards then no longer equal the field ids, and they differ from one run to the
            // next.
            foreach (HrTable ht in HrTableList)
            {
                foreach (HrField item in ht.HtFieldList.Values)
                {
                    SetFieldControlLink(item);
                }
            }
        }
        /// <summary>
        /// 为所有的字段包装类指定唯一的标识
        /// 转换为SingletReportForm所定义的数据结构
        /// </summary>
        /// <returns></returns>
        private void SetFieldControlLink(HrField field)
        {
            // A new random key per call; the previous key is discarded.
            String strKey = System.Guid.NewGuid().ToString();
            field.key = strKey;
        }

        /// <summary>
        /// 支持数据源中表的父子结构，不用在关联的表中重复保存
        /// </summary>
        public void SaveForm()
        {
            // Focusing a temporary textbox moves focus off the active editor, so its pending value
            // is written back to the DataSet before saving. IsModify does the same.
            TextBox textbox = new TextBox();
            // The box is placed at the layout's far corner and removed right after taking focus.
            textbox.Location = new Point(m_layout.Width, m_layout.Height);
            m_layout.Controls.Add(textbox);
            textbox.Focus();
            textbox.Visible = false;
            m_layout.Controls.Remove(textbox);

            // BindingContext[ds, table.ID] is the same currency manager used by the bindings and
            // by SuspendBinding, keyed by the table ID.
            foreach (HrTable table in HrTableList)
            {
                // EndCurrentEdit commits the current row of each table; otherwise HasChanges and
                // the validation below would miss a row still being edited.
                m_layout.BindingContext[ds, table.ID].EndCurrentEdit();
            }
            if (OnHrFormBeforeSave != null)
            {
                // The arguments carry no data; a subscriber reads the form's tables directly and
                // can only cancel.
                HrFormEventArgs ea = new HrFormEventArgs();
                OnHrFormBeforeSave(ea);
                // A before-save subscriber can cancel by clearing IsSaveForm; it sees the data
                // only after the commits above.
                if (!ea.IsSaveForm) return;
            }
            // When nothing has changed, it returns without any message.
            if (!ds.HasChanges()) return;
            //保存表单时，是否有表行失败
            bool isvalue = false;

            // Collects one line per validation error for the message's advanced section.
            StringBuilder sb = new StringBuilder();
            foreach (HrTable table in HrTableList)
            {
                // The DataTable is shared by every source table grouped under this HrTable, so one
                // pass covers them all.
                DataTable dt = table.datatablesource;
                foreach (DataRow datarow in dt.Rows)
                {
                    // Errors from an earlier save attempt are cleared first, so only this pass's
                    // problems are shown.
                    datarow.ClearErrors();
                    {
                        // Only added or modified rows are validated; unchanged and deleted rows
                        // are skipped.
                        if (datarow.RowState == DataRowState.Added || datarow.RowState == DataRowState.Modified)
                        {
                            // Each field is checked against its FormatStr column in the row.
                            foreach (HrField field in table.HtFieldList.Values)
                            {
                                string availabiliyMsg = "";
                                // Read-only fields are never validated, since the user cannot fix
                                // them.
                                if (!field.ReadOnly)
                                {
                                    if (field.NullAble == false)
                                    {
                                        //如果为不允许为空
                                        if ((datarow[field.FormatStr] == System.DBNull.Value) ||
                                            (datarow[field.FormatStr].ToString().Length == 0))
                                        {
                                            // The message is loaded from the resource table by its
                                            // id, so its text follows the client language.
                                            availabiliyMsg = ResManager.LoadKDString("不能为空!", "005042014367", SubSystemType.HR);
                                        }
                                    }
                                    // The format check runs only when the field is not empty, so a
                                    // required empty field reports a single "cannot be empty"
                                    // message.
                                    if (availabiliyMsg.Length == 0)
                                    {
                                        if (field.AvailabilityString != null && field.AvailabilityString.Length > 0)
                                        {
                                            // ValidateField returns an empty string when the value
                                            // passes.
                                            availabiliyMsg = ValidateField(field, datarow[field.FormatStr]);
                                        }
                                    }
                                }
                                if (availabiliyMsg.Length > 0)
                                {
                                    // The message is prefixed with the field caption, for example
                                    // "[Email]" before the format error.
                                    availabiliyMsg = string.Format("[{0}]{1}", field.GridShowName, availabiliyMsg);
                                    // The column error sets the row's error state, which makes
                                    // dt.HasErrors true and lets the grid or DXErrorProvider mark
                                    // the cell.
                                    datarow.SetColumnError(dt.Columns[field.FormatStr], availabiliyMsg);
                                    sb.AppendLine(availabiliyMsg);
                                }
                            }
                        }
                    }
                    // Once any table reports errors, the flag stays set, and the save is refused
                    // after the loop.
                    if (!isvalue && dt.HasErrors)
                    {
                        isvalue = true;
                    }

                }
            }
            // Any validation error stops the save before the provider is called, so nothing is
            // written.
            if (isvalue)
            {
                TipMessage tShow = new TipMessage();
                tShow.Text = ResManager.LoadKDString("数据填写不完整或者格式不正确！", "005042011417", SubSystemType.HR);
                tShow.AppendAdvance(sb.ToString());
                DialogFactory.ShowMessage(tShow);
                return;
            }
            // The module passes the table definitions and the primary table to the provider with
            // the data copy.
            HrFormModule HrModule = new HrFormModule(HrTableList, primaryTable);

            // A copy is sent to the provider. If it throws, the bound DataSet is left exactly as
            // the user edited it.
            DataSet dsCopy = ds.Copy();

            // dsCopy is passed by ref and comes back as the saved result. Row errors on it are how
            // the checks below learn which tables failed.
            DBInfo.HrFormProvider.SaveForm(ref dsCopy, HrModule, m_isSynPaForbided);

            //如果保存成功
            SuspendBinding();
            ds.Clear();
            ResumeBinding();
            // Merge brings back the provider's rows, including their row states and any row errors
            // it set.
            ds.Merge(dsCopy);

            // The arguments report whether the whole DataSet and the primary table are error-free,
            // whether any table has rows with Error-type messages, and which tables failed.
            HrFormSaveResultEventArgs re = new HrFormSaveResultEventArgs(ds.HasErrors == false, primaryTable.datatablesource.HasErrors == false, HasError(), GetNotSuccessHrTable());
            if (OnHrFormAfterSave != null)
            {
                OnHrFormAfterSave(re);
            }
            // A subscriber that sets Ehandle takes over all result messages, and none of the
            // dialogs below are shown.
            if (!re.Ehandle)
            {
                // Partial failure: the copy was merged, but the dialog lists each table with
                // errors and the success message is skipped.
                if (ds.HasErrors)
                {
                    TipMessage tShow = new TipMessage();
                    // The wording depends on whether payroll synchronisation was turned off for
                    // this save.
                    if (m_isSynPaForbided)
                    {
                        tShow.Text = ResManager.LoadKDString("保存完成，但部分表记录保存失败。请点击“高级”查看详细信息！", "005042011418", SubSystemType.HR);
                    }
                    else
                    {
                        tShow.Text = ResManager.LoadKDString("保存完成，但部分表记录保存失败。请点击“高级”查看详细信息！将按照系统参数中设置的同步规则将职员信息同步至工资系统！", "005042014368", SubSystemType.HR);
                    }

                    foreach (HrTable err in re.NotSuccessHrTable)
                    {
                        // Each failing table is named by its Name in the advanced section.
                        tShow.AppendAdvanceLine(String.Format(ResManager.LoadKDString("表【{0}】存在错误！请修改后再保存！", "005042014369", SubSystemType.HR), err.Name));
                    }
                    DialogFactory.ShowMessage(tShow);
                    return;
                }
            }
            else
                return;

            // Reached only when no row has errors and no subscriber handled the result.
            if (m_isSynPaForbided)
            {
                DialogFactory.ShowMessage(ResManager.LoadKDString("保存成功！", "005042010998", SubSystemType.HR));
            }
            else
            {
                DialogFactory.ShowMessage(ResManager.LoadKDString("保存成功,将按照系统参数中设置的同步规则将职员信息同步至工资系统！", "005042014370", SubSystemType.HR));
            }
        }
        #region 自动创建表单所用的控件函数
        /// <summary>
        /// 创建表单控件工厂
        /// <param name="field"></param>
        /// <returns></returns>
        /// </summary>
        private BaseEdit ControlFactory(HrField field, HrTable table)
        {
            // The editor type follows field.ControlType. Its name "control_field_" + key is what
            // layout items, the saved layout XML and ResetLayoutItemText refer to.
            BaseEdit ctrl = CreateFieldControl(field);
            ControlSetting.SetControlReadonly(ctrl, field.ReadOnly);
            ctrl.Name = "control_field_" + field.key.ToString();
            return ctrl;
        }
        /// <summary>
        /// 创建表单控件工厂
        /// <param name="field"></param>
        /// <returns></returns>
        /// </summary>
        private BaseEdit ControlFactory(HrField field, HrTable table, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            // Same as the previous overload, but LookKey editors read their reference metadata
            // from the prefetched tables.
            BaseEdit ctrl = CreateFieldControl(field, tabInfoHT, fieldInfoHT);
            ControlSetting.SetControlReadonly(ctrl, field.ReadOnly);
            ctrl.Name = "control_field_" + field.key.ToString();
            return ctrl;
        }


        /// <summary>
        /// 创建表单控件工厂
        /// <param name="field"></param>
        /// <returns></returns>
        /// </summary>
        private Control ControlFactory(HrTable table)
        {
            GridView gridView = null;
            GridControl gridCtrl = null;
            HrTableTag tableTag = table.Tag as HrTableTag;

            // The navigator built here is replaced in both branches below, with false for a
            // single-row table and true otherwise.
            UCGridControlNavigator gridUC = new UCGridControlNavigator(true);
            GridColumn gridViewClomn = null;

            if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
            {
                gridUC = new UCGridControlNavigator(false);
            }
            else
            {
                gridUC = new UCGridControlNavigator(true);
            }

            gridView = gridUC.gridView1;
            string tableName = table.ID;
            gridCtrl = gridUC.gridControl1;

            // The view is attached to the grid control before columns are added, so column views
            // are set when the F7 decorators read them.
            gridView.GridControl = gridCtrl;
            // With only predefined details shown, the grid does not open the DataSet relations as
            // nested child views under each master row.
            gridCtrl.ShowOnlyPredefinedDetails = true;

            gridView.Name = "gridView_" + tableName;
            // Cell selection with multi-select is what GetSelectedCells and the copy-paste handler
            // work on.
            gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            gridView.OptionsSelection.MultiSelect = true;

            // Column and band changes are batched until EndUpdate, after the data source and
            // member are set.
            gridView.BeginUpdate();
            foreach (HrField field in table.HtFieldList.Values)
            {
                if (field.isCreateControl)
                {
                    // A single-row table gets banded columns so they can be moved into group bands
                    // below; other tables get plain columns.
                    if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
                    {
                        gridViewClomn = new BandedGridColumn();
                    }
                    else
                    {
                        gridViewClomn = new GridColumn();
                    }
                    BuildGridViewColumn(gridView, gridViewClomn, field);
                }
            }
            //如果是单行表信息则加入分组信息
            if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
            {
                List<SchemeSingleGroup> schemeSingleGroupList = tableTag.Tag as List<SchemeSingleGroup>;
                // Each scheme group becomes one band in list order. This cast needs gridView1 to
                // be a BandedGridView when the navigator is built with false.
                foreach (SchemeSingleGroup item in schemeSingleGroupList)
                {
                    GridBand band = (gridView as BandedGridView).Bands.Add();
                    band.Caption = item.GroupName;
                    // The band name is the group id text, the same name ResetLayoutItemText looks
                    // up to refresh group captions.
                    band.Name = item.GroupID.ToString();
                    if (item.GroupID == new Guid("278D9554-2208-493D-9643-5C456A473A28"))
                    {
                        PrimaryTableDefaultBand = band;
                    }
                    foreach (SchemeSingleDetail def in item.SchemeSingleDetailList)
                    {
                        // Columns are found by name, which BuildGridViewColumn sets to field.key;
                        // for scheme fields that equals the field id text.
                        BandedGridColumn col = gridView.Columns.ColumnByName(def.FieldID.ToString()) as BandedGridColumn;
                        // Each scheme field is moved into its group band. A scheme detail without
                        // a created column gives null here and fails.
                        band.Columns.Add(col);
                        // VisibleIndex within the band comes from the scheme's Sequence for that
                        // detail.
                        col.VisibleIndex = def.Sequence;
                    }

                    // Bands with no columns are hidden rather than removed, so the band names used
                    // by the saved layout remain valid.
                    if (band.Columns.Count == 0)
                        band.Visible = false;
                }
            }
            // The navigator is named by table.ID, the key used in HrFormControl, RemoveSelectedEmp
            // and AddNewRowWithEvent.
            gridCtrl.Name = "gridCtrl_" + tableName;
            gridUC.Name = tableName;
            gridCtrl.MainView = gridView;
            // The grid's Tag holds the HrTable, which the navigator and key handlers read back to
            // know which table they act on.
            gridUC.gridControl1.Tag = table;
            // Read-only tables and layout-setting mode get a grid without editing or the panel.
            if (table.ReadOnly || ShowFormStyle == HrFormShowStyle.LayoutSetting)
            {
                gridUC.AllowEdit = false;
                gridUC.IsShowPannel = false;
            }
            // In layout-setting mode no handlers are attached, so the grid only serves for
            // arranging the layout.
            if (ShowFormStyle != HrFormShowStyle.LayoutSetting)
            {
                gridUC.controlNavigator1.ButtonClick += new NavigatorButtonClickEventHandler(dataNavigator_ButtonClick);
                gridUC.gridControl1.KeyDown += new KeyEventHandler(gridCtrl_KeyDown);
            }
            HrFormControl.Add(gridUC.Name, gridUC);
            // The decorator is stored by grid name. AddNewRow later finds it by table ID to add
            // rows through the view.
            GridViewDecorator gridDeco = new GridViewDecorator(gridView);
            gridDeco.AllowModifyRow = false;
            HrFormGridViewDecorator.Add(gridUC.Name, gridDeco);
            gridDeco.CheckCellAllowEditHandler = table.CheckCellAllowEditHandler;
            // The layout item is captioned with the table name and named "lay_" + table ID; its
            // caption text is hidden.
            LayoutControlItem layItem = m_layout.AddItem(table.Name, gridUC);
            layItem.Name = "lay_" + gridUC.Name;
            layItem.TextVisible = false;
            // The DataSource is the whole DataSet; DataMember below picks either the table or the
            // relation path.
            gridCtrl.DataSource = ds;
            // Grids of tables with children bind at top level. Child tables bind through the
            // parent relation so they follow the focused primary row, except in batch edit, where
            // they show all rows flat.
            if (table.datatablesource.ChildRelations.Count > 0)
            {
                gridCtrl.DataMember = tableName;
            }
            else if (table.datatablesource.ParentRelations.Count > 0 && ShowFormStyle != HrFormShowStyle.BatchEditEmpList)
            {
                // For example "singletable.singletable_<tableID>", the relation InitField added
                // from the primary table.
                gridCtrl.DataMember = primaryTable.ID + "." + table.datatablesource.ParentRelations[0].RelationName;
            }
            else
            {
                gridCtrl.DataMember = tableName;
            }


            // Selected rows use the shared selection colour.
            gridView.Appearance.SelectedRow.BackColor = BackgroundColor.Selected;
            gridView.EndUpdate();

            if (ShowFormStyle != HrFormShowStyle.LayoutSetting)
            {
                // Switches the grid's IME on or off as focus moves between numeric or date columns
                // and text columns.
                gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gridView_FocusedColumnChanged);

                // Child tables get the default-singleton handling on edit and paste; the primary
                // table only gets plain paste, guarded by its edit check.
                if (table != primaryTable)
                {
                    //规则：多行表头表格增加新增一行时,相关单行表列头默认值
                    gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView_CellValueChanging);
                    gridCtrl.KeyPress += new KeyPressEventHandler(gridCtrl_KeyPress);
                }
                else
                {
                    gridUC.GridCopyPaste.CheckCellAllowEditHandler = table.CheckCellAllowEditHandler;
                    gridCtrl.KeyPress += new KeyPressEventHandler(gridUC.GridCopyPaste.OnKeyPress);
                }
            }
            return gridUC;
        }
        /// <summary>
        /// 创建表单控件工厂
        /// <param name="field"></param>
        /// <returns></returns>
        /// </summary>
        private Control ControlFactory(HrTable table, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            // Same grid build as the previous overload, except that columns receive the prefetched
            // metadata, so LookKey columns need no query of their own.
            GridView gridView = null;
            GridControl gridCtrl = null;
            HrTableTag tableTag = table.Tag as HrTableTag;

            UCGridControlNavigator gridUC = new UCGridControlNavigator(true);
            GridColumn gridViewClomn = null;

            if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
            {
                gridUC = new UCGridControlNavigator(false);
            }
            else
            {
                gridUC = new UCGridControlNavigator(true);
            }

            gridView = gridUC.gridView1;
            string tableName = table.ID;
            gridCtrl = gridUC.gridControl1;

            gridView.GridControl = gridCtrl;
            gridCtrl.ShowOnlyPredefinedDetails = true;

            gridView.Name = "gridView_" + tableName;


            gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            gridView.OptionsSelection.MultiSelect = true;

            gridView.BeginUpdate();
            foreach (HrField field in table.HtFieldList.Values)
            {
                if (field.isCreateControl)
                {
                    if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
                    {
                        gridViewClomn = new BandedGridColumn();
                    }
                    else
                    {
                        gridViewClomn = new GridColumn();
                    }
                    // Prefetched tables are passed on, so a missing reference throws from
                    // SetRespositoryItemLookUpEdit.
                    BuildGridViewColumn(gridView, gridViewClomn, field, tabInfoHT, fieldInfoHT);
                }
            }
            //如果是单行表信息则加入分组信息
            if (tableTag != null && tableTag.TableType == HrTableTag.SINGLETABLE)
            {
                List<SchemeSingleGroup> schemeSingleGroupList = tableTag.Tag as List<SchemeSingleGroup>;
                foreach (SchemeSingleGroup item in schemeSingleGroupList)
                {
                    GridBand band = (gridView as BandedGridView).Bands.Add();
                    band.Caption = item.GroupName;
                    band.Name = item.GroupID.ToString();
                    if (item.GroupID == new Guid("278D9554-2208-493D-9643-5C456A473A28"))
                    {
                        PrimaryTableDefaultBand = band;
                    }
                    foreach (SchemeSingleDetail def in item.SchemeSingleDetailList)
                    {
                        // Same name lookup as the other overload. A detail without a created
                        // column yields null and fails on band.Columns.Add.
                        BandedGridColumn col = gridView.Columns.ColumnByName(def.FieldID.ToString()) as BandedGridColumn;
                        band.Columns.Add(col);
                        col.VisibleIndex = def.Sequence;
                    }

                    if (band.Columns.Count == 0)
                        band.Visible = false;
                }
            }
            gridCtrl.Name = "gridCtrl_" + tableName;
            gridUC.Name = tableName;

            gridCtrl.MainView = gridView;
            gridUC.gridControl1.Tag = table;
            if (table.ReadOnly || ShowFormStyle == HrFormShowStyle.LayoutSetting)
            {
                gridUC.AllowEdit = false;
                gridUC.IsShowPannel = false;
            }
            if (ShowFormStyle != HrFormShowStyle.LayoutSetting)
            {
                gridUC.controlNavigator1.ButtonClick += new NavigatorButtonClickEventHandler(dataNavigator_ButtonClick);
                gridUC.gridControl1.KeyDown += new KeyEventHandler(gridCtrl_KeyDown);
            }
            HrFormControl.Add(gridUC.Name, gridUC);
            GridViewDecorator gridDeco = new GridViewDecorator(gridView);
            gridDeco.AllowModifyRow = false;
            HrFormGridViewDecorator.Add(gridUC.Name, gridDeco);
            gridDeco.CheckCellAllowEditHandler = table.CheckCellAllowEditHandler;
            LayoutControlItem layItem = m_layout.AddItem(table.Name, gridUC);
            layItem.Name = "lay_" + gridUC.Name;
            layItem.TextVisible = false;
            gridCtrl.DataSource = ds;
            // Same DataMember rule as the other overload: tables with children bind directly, and
            // children bind through the primary table's relation except in batch edit.
            if (table.datatablesource.ChildRelations.Count > 0)
            {
                gridCtrl.DataMember = tableName;
            }
            else if (table.datatablesource.ParentRelations.Count > 0 && ShowFormStyle != HrFormShowStyle.BatchEditEmpList)
            {
                gridCtrl.DataMember = primaryTable.ID + "." + table.datatablesource.ParentRelations[0].RelationName;
            }
            else
            {
                gridCtrl.DataMember = tableName;
            }

            gridView.Appearance.SelectedRow.BackColor = BackgroundColor.Selected;
            gridView.EndUpdate();
            if (ShowFormStyle != HrFormShowStyle.LayoutSetting)
            {
                gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gridView_FocusedColumnChanged);
                if (table != primaryTable)
                {
                    //规则：多行表头表格增加新增一行时,相关单行表列头默认值
                    gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView_CellValueChanging);
                    gridCtrl.KeyPress += new KeyPressEventHandler(gridCtrl_KeyPress);
                }
                else
                {
                    gridUC.GridCopyPaste.CheckCellAllowEditHandler = table.CheckCellAllowEditHandler;
                    gridCtrl.KeyPress += new KeyPressEventHandler(gridUC.GridCopyPaste.OnKeyPress);
                }
            }
            return gridUC;
        }
        #region 事件
        /// <summary>
        /// 当选中行改变时焦点仍在日期列时
        /// 目前暂通过此方法解决，应当重写gridview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            // The navigator is found by stripping "gridCtrl_" from the grid control name, which
            // leaves the table ID it was registered under.
            UCGridControlNavigator parent = HrFormControl[((GridControl)view.GridControl).Name.Replace("gridCtrl_", "")] as UCGridControlNavigator;
            HrTable table = parent.gridControl1.Tag as HrTable;
            // Only columns named with a Guid field id are looked up; key and other helper columns
            // fall back to normal IME handling.
            if (e.FocusedColumn != null && Regex.Match(e.FocusedColumn.Name, "^[0-9a-f]{8}(-[0-9a-f]{4}){3}-[0-9a-f]{12}$", RegexOptions.IgnoreCase).Success)
            {
                // Looks up the field for the focused column by its id. A column whose field is not
                // found, or is read-only, falls to NoControl below.
                HrField h = table.GetHrFieldByFieldID(e.FocusedColumn.Name);
                HrField field = h;
                if (h != null && !field.ReadOnly)
                {
                    // Numeric and date columns, identified by ControlType, disable the IME.
                    if (table.GetHrFieldByFieldID(e.FocusedColumn.Name).ControlType == HrControlShowType.Decimal
                        || table.GetHrFieldByFieldID(e.FocusedColumn.Name).ControlType == HrControlShowType.Int
                        || table.GetHrFieldByFieldID(e.FocusedColumn.Name).ControlType == HrControlShowType.Date)
                    {
                        // The IME is turned off for numeric and date columns so that composed
                        // full-width characters cannot be typed into them.
                        parent.gridControl1.ImeMode = ImeMode.Disable;
                    }
                    else
                    {
                        // Text columns restore the normal IME so composed input is allowed there.
                        parent.gridControl1.ImeMode = ImeMode.NoControl;
                    }
                }
                else
                {
                    parent.gridControl1.ImeMode = ImeMode.NoControl;
                }
            }
            else
            {
                parent.gridControl1.ImeMode = ImeMode.NoControl;
            }
        }

        private void gridCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+Delete and Ctrl+Insert are handled; every other key is left to the grid.
            GridControl gridCtrl = sender as GridControl;
            UCGridControlNavigator parent = HrFormControl[gridCtrl.Name.Replace("gridCtrl_", "")] as UCGridControlNavigator;
            //首先判断组合键
            if (e.Control && e.KeyCode == Keys.Delete)//如果按Ctrl+Delete键
            {
                onClickOperationButton(parent, HrFormOperationStyle.DeleteRow);
            }
            else if (e.Control && e.KeyCode == Keys.Insert)//如果按Ctrl+Inset键
            {
                onClickOperationButton(parent, HrFormOperationStyle.AddRow);
            }
        }

        private void onClickOperationButton(UCGridControlNavigator parent, HrFormOperationStyle operate)
        {
            // A table without a navigator control is ignored, which also covers callers passing a
            // failed lookup.
            if (parent == null)
            {
                return;
            }
            if (operate == HrFormOperationStyle.AddRow)
            {
                // The add is only simulated when the navigator allows adding; otherwise the
                // shortcut does nothing.
                if (parent.AllowAdd == true)
                {
                    // A synthetic click on the Append button runs the same path as a real click,
                    // including the before- and after-operation events.
                    NavigatorButtonClickEventArgs e = new NavigatorButtonClickEventArgs(parent.controlNavigator1.Buttons.Append);
                    dataNavigator_ButtonClick(parent.controlNavigator1, e);
                }
            }
            else if (operate == HrFormOperationStyle.DeleteRow)
            {
                if (parent.AllowDelete == true)
                {
                    // Ctrl+Delete with no selected rows does nothing, so it never deletes a row
                    // just because it has focus.
                    if (parent.gridView1.SelectedRowsCount == 0)
                    {
                        //没有选择删除的行
                        return;
                    }
                    // Same for Remove: the before-operation event runs first and may cancel the
                    // default delete.
                    NavigatorButtonClickEventArgs e = new NavigatorButtonClickEventArgs(parent.controlNavigator1.Buttons.Remove);
                    dataNavigator_ButtonClick(parent.controlNavigator1, e);

                    // If the handler did not mark the event handled, the plain navigator Remove
                    // runs as the fallback.
                    if (!e.Handled)
                    {
                        parent.controlNavigator1.Buttons.Remove.DoClick();
                    }
                }
            }
        }

        private void gridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            GridView view = (GridView)sender;

            // The navigator and its HrTable are recovered from the grid name, in the same way as
            // in the column-focus handler.
            UCGridControlNavigator parent = HrFormControl[((GridControl)view.GridControl).Name.Replace("gridCtrl_", "")] as UCGridControlNavigator;
            HrTable table = parent.gridControl1.Tag as HrTable;
            // The default-singleton rule only applies to tables whose key table defines such a
            // field.
            if (view != null && table.KeyTable.DefaultSingletonField != null)
            {
                // Both column names are upper-cased, and the comparison with the edited column's
                // FieldName is upper-cased too.
                string fieldName = table.KeyTable.DefaultSingletonField.FormatStr.ToUpper();
                string key = table.KeyTable.ForeignKey.FormatStr.ToUpper();

                // When the default flag is edited, every row with the same foreign key is cleared
                // and the edited row is set to true. This keeps at most one default per main
                // entity.
                if (e.Column.FieldName.ToUpper() == fieldName)
                {
                    DataTable dt = view.GetDataRow(e.RowHandle).Table;
                    // The foreign key is parsed as a Guid, so a DBNull or non-Guid value throws
                    // here.
                    Guid keyValue = new Guid(view.GetDataRow(e.RowHandle)[key].ToString());

                    DataView dv = view.DataSource as DataView;
                    // The search runs on the view's whole underlying table, so rows of the same
                    // entity hidden by a grid filter are cleared too.
                    DataRow[] drs = dv.Table.Select(string.Format("{0} = '{1}'", key, keyValue.ToString()));
                    foreach (DataRow item in drs)
                    {
                        item[fieldName] = false;
                    }
                    // The edited row is set to true whatever value is being entered.
                    view.GetDataRow(e.RowHandle)[fieldName] = true;
                    // Focus is taken off the row so the editor does not write its pending value
                    // back over the flag just set.
                    view.FocusedRowHandle = -1;
                }
            }
        }

        /// <summary>
        /// 每次CTRL+V粘贴时保证默认项在同一主实体下唯一，目前只处理cells
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            GridControl gridCtrl = sender as GridControl;
            UCGridControlNavigator parent = HrFormControl[gridCtrl.Name.Replace("gridCtrl_", "")] as UCGridControlNavigator;
            // The navigator's copy-paste helper does the actual paste; this handler only corrects
            // the default flags afterwards.
            XtraGridCopyPaste copyPaste = parent.GridCopyPaste;
            HrTable table = parent.gridControl1.Tag as HrTable;
            // The paste is done first so that the pasted values exist before the default flag is
            // fixed up below.
            copyPaste.OnKeyPress(sender, new KeyPressEventArgs(e.KeyChar));
            copyPaste.CheckCellAllowEditHandler = table.CheckCellAllowEditHandler;
            // Character 22 is Ctrl+V.
            if (e.KeyChar == 22)
            {
                // Tables whose key table has no default-singleton field only get the plain paste.
                if (table.KeyTable.DefaultSingletonField != null)
                {
                    string fieldName = table.KeyTable.DefaultSingletonField.FormatStr.ToUpper();
                    string key = table.KeyTable.ForeignKey.FormatStr.ToUpper();

                    GridControl ctrl = sender as GridControl;
                    GridView view = ctrl.FocusedView as GridView;

                    // The selected cells are searched for the default-flag column in each selected
                    // row.
                    DevExpress.XtraGrid.Views.Base.GridCell[] cells = view.GetSelectedCells();

                    // Selected row handles as returned by ControlSetting; negative handles are
                    // skipped below.
                    int[] selectRowHandles = ControlSetting.GetSelectedRows(view);//用于记录Delete掉的rowhandles

                    List<int> defaultRowHandle = new List<int>();                //用于过滤rowhanles有重复的行
                    List<Guid> defaultRow = new List<Guid>();                    //用于过滤rowhanles有重复的行
                    Dictionary<DevExpress.XtraGrid.Views.Base.GridCell, bool> oldValues = new Dictionary<DevExpress.XtraGrid.Views.Base.GridCell, bool>();

                    foreach (int handle in selectRowHandles)
                    {
                        // Negative handles are the new-item row or group rows, which have no data
                        // row.
                        if (handle >= 0)
                        {
                            bool cellFound = false;
                            DevExpress.XtraGrid.Views.Base.GridCell DefaultCell = null;
                            foreach (DevExpress.XtraGrid.Views.Base.GridCell cell in cells)
                            {
                                // A row only takes part when its default-flag cell was itself
                                // selected, so pasting into other columns leaves the flags
                                // unchanged.
                                if (cell.RowHandle == handle && cell.Column.FieldName.ToUpper() == fieldName)
                                {
                                    cellFound = true;
                                    DefaultCell = cell;
                                    break;
                                }
                            }
                            if (cellFound)
                            {
                                defaultRowHandle.Add(handle);
                                Guid keyValue = new Guid(view.GetDataRow(handle)[key].ToString());

                                // Only the first row per main entity that is pasted as default
                                // keeps that value. Later rows for the same entity are ignored, so
                                // each entity ends up with one default.
                                if (!defaultRow.Contains(keyValue))
                                {
                                    // Only a pasted value of true is recorded. Selected cells
                                    // pasted as false need no fix-up.
                                    if (DefaultCell != null && Convert.ToBoolean(view.GetRowCellValue(DefaultCell.RowHandle, DefaultCell.Column)))
                                    {
                                        defaultRow.Add(keyValue);
                                        oldValues.Add(DefaultCell, true);
                                    }
                                }

                            }
                        }
                    }
                    // For example, with rows r1, r2 and r3 of entity E and true pasted into r1 and
                    // r2, only r1's cell is recorded. All E rows are then cleared and r1 is set
                    // back to true, leaving r2 false.
                    foreach (Guid item in defaultRow)
                    {
                        DataView dv = view.DataSource as DataView;
                        DataRow[] drs = dv.Table.Select(string.Format("{0} = '{1}'", key, item.ToString()));
                        foreach (DataRow dr in drs)
                        {
                            dr[fieldName] = false;
                        }
                    }

                    // The recorded cells are set back to true through the view after all flags of
                    // their entities were cleared.
                    foreach (DevExpress.XtraGrid.Views.Base.GridCell item in oldValues.Keys)
                    {
                        view.SetRowCellValue(item.RowHandle, item.Column, true);
                    }
                }
                // Ctrl+V is marked handled whether or not the table has a default field, so the
                // grid never pastes a second time.
                e.Handled = true;//关闭默认行为
            }
        }

        #endregion

        private void BuildGridViewColumn(GridView gridView, GridColumn gridViewClomn, HrField field)
        {
            string fieldKey = field.DictField.ID.ToString();
            string caption = field.GridShowName;

            string fieldName = field.DictField.Sys_field_name_;

            //将格式化后的名称赋值到Caption属性
            gridViewClomn.Caption = caption;
            // FieldName is the colN name given by InitField, so the column binds to that DataTable
            // column.
            gridViewClomn.FieldName = field.FormatStr;
            // The column name is field.key, which ControlFactory uses to move the column into its
            // band.
            gridViewClomn.Name = field.key;

            // VisibleIndex comes from field.Sequence; the batch-edit columns use 0, 1 and -1, and
            // -1 leaves a column hidden.
            gridViewClomn.VisibleIndex = field.Sequence;
            gridViewClomn.Visible = field.Visible;
            // Editing is blocked per column for read-only fields, in addition to the grid-wide
            // setting.
            gridViewClomn.OptionsColumn.AllowEdit = !field.ReadOnly;

            // The column is added before SetGridColumn, so gridViewClomn.View is already set when
            // the F7 decorator's Owner is assigned.
            gridView.Columns.Add(gridViewClomn);

            SetGridColumn(gridViewClomn, field);

            if (field.ReadOnly)
            {
                gridViewClomn.AppearanceCell.Options.HighPriority = false;
                // Read-only cells are tinted with the "cannot edit" colour.
                gridViewClomn.AppearanceCell.BackColor = BackgroundColor.CanNotEdit;
            }
        }


        /// <summary>
        /// 将普通gridView中的字段控制列设置为F7控件
        /// 传入field.DictField为单据头的数据结构，获得过滤条件可能为其他字段的值
        /// </summary>
        /// <param name="gridViewClomn"></param>
        /// <param name="field"></param>
        private void SetGridColumn(GridColumn gridViewClomn, HrField field)
        {
            string fieldKey = field.DictField.ID.ToString();
            RepositoryItem repItem = null;
            repItem = CreateRepositoryItem(field);
            // The repository item is named by field id.
            repItem.Name = "repositoryItem_" + fieldKey;

            // F7 lookups need the owning view to read other cells when building their filter.
            if (repItem.Tag != null && repItem.Tag is F7LookupEditDecorator)
            {
                (repItem.Tag as F7LookupEditDecorator).Owner = gridViewClomn.View as GridView;
            }
            gridViewClomn.ColumnEdit = repItem;
        }

        #region 构造GridViewColumn
        /// <summary>
        /// Differs from the other overload in two ways: it filters on display text and formats date
        /// columns, and it passes the prefetched metadata on.
        /// </summary>
        private void BuildGridViewColumn(GridView gridView, GridColumn gridViewClomn, HrField field, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            string fieldKey = field.DictField.ID.ToString();

            string caption = field.GridShowName;

            string fieldName = field.DictField.Sys_field_name_;

            //将格式化后的名称赋值到Caption属性
            gridViewClomn.Caption = caption;
            gridViewClomn.FieldName = field.FormatStr;
            gridViewClomn.Name = field.key;

            gridViewClomn.VisibleIndex = field.Sequence;
            gridViewClomn.Visible = field.Visible;
            gridViewClomn.OptionsColumn.AllowEdit = !field.ReadOnly;
            // Filtering by display text lets lookup columns be filtered by the names shown rather
            // than by stored keys.
            gridViewClomn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            //添加列显示格式
            string format = "yyyy-MM-dd";
            if (field.DataTypeFormat != String.Empty)
            {
                format = field.DataTypeFormat;
            }
            if (field.ControlType == HrControlShowType.Date)
            {
                gridViewClomn.DisplayFormat.FormatType = FormatType.DateTime;
                gridViewClomn.DisplayFormat.FormatString = format;
            }

            gridView.Columns.Add(gridViewClomn);

            SetGridColumn(gridViewClomn, field, tabInfoHT, fieldInfoHT);

            if (field.ReadOnly)
            {
                gridViewClomn.AppearanceCell.Options.HighPriority = false;
                gridViewClomn.AppearanceCell.BackColor = BackgroundColor.CanNotEdit;
            }
        }


        /// <summary>
        /// 将普通gridView中的字段控制列设置为F7控件
        /// 传入field.DictField为单据头的数据结构，获得过滤条件可能为其他字段的值
        /// </summary>
        /// <param name="gridViewClomn"></param>
        /// <param name="field"></param>
        private void SetGridColumn(GridColumn gridViewClomn, HrField field, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            string fieldKey = field.DictField.ID.ToString();
            RepositoryItem repItem = null;
            repItem = CreateRepositoryItem(field, tabInfoHT, fieldInfoHT);
            repItem.Name = "repositoryItem_" + fieldKey;

            if (repItem.Tag != null && repItem.Tag is F7LookupEditDecorator)
            {
                (repItem.Tag as F7LookupEditDecorator).Owner = gridViewClomn.View as GridView;
            }
            gridViewClomn.ColumnEdit = repItem;
        }
        #endregion

        /// <summary>
        /// 创建不同类型的字段控制列
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private RepositoryItem CreateRepositoryItem(HrField field)
        {
            // Returns an in-grid editor for the field's ControlType. Unknown types get a plain
            // text editor.
            RepositoryItem ctrl = null;
            string fieldKey = field.DictField.ID.ToString();

            // Used as the edit format, display format and edit mask of date editors.
            string format = "yyyy-MM-dd";
            if (field.DataTypeFormat != String.Empty)
            {
                format = field.DataTypeFormat;
            }

            switch (field.ControlType)
            {
                case HrControlShowType.Text:
                    RepositoryItemTextEdit repositemtext = new RepositoryItemTextEdit();
                    ctrl = repositemtext;
                    //设置最大长度
                    repositemtext.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Password:
                    RepositoryItemTextEdit repositempwd = new RepositoryItemTextEdit();
                    ctrl = repositempwd;
                    // Password text is masked with '*' and limited to DataLength.
                    repositempwd.PasswordChar = '*';
                    repositempwd.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Memo:
                    RepositoryItemMemoExEdit repositemmemo = new RepositoryItemMemoExEdit();
                    ctrl = repositemmemo;
                    // The popup memo editor is shown without its icon; length is limited to
                    // DataLength.
                    repositemmemo.ShowIcon = false;
                    repositemmemo.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Date:
                    HRRepositoryItemDateEdit repositemdate = new HRRepositoryItemDateEdit();
                    ctrl = repositemdate;

                    // The date range comes from the shared MINDATE and MAXDATE constants.
                    repositemdate.MinValue = Environment.MINDATE;
                    repositemdate.MaxValue = Environment.MAXDATE;

                    repositemdate.EditFormat.FormatType = FormatType.DateTime;
                    repositemdate.EditFormat.FormatString = format;

                    repositemdate.DisplayFormat.FormatType = FormatType.DateTime;
                    repositemdate.DisplayFormat.FormatString = format;

                    // The edit mask reuses the display format, so typed dates follow the same
                    // pattern.
                    repositemdate.EditMask = format;
                    //防止输入中文
                    repositemdate.KeyPress += new KeyPressEventHandler(temp4_KeyPress);

                    break;
                case HrControlShowType.Checkbox:
                    RepositoryItemCheckEdit repositemcheck = new RepositoryItemCheckEdit();
                    // DBNull values are shown as unchecked rather than greyed.
                    repositemcheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
                    ctrl = repositemcheck;
                    break;
                case HrControlShowType.Lookup:
                    // FF7Parameter is split on "~", and the first segment is the lookup source
                    // name passed to the decorator.
                    string parms = field.DictField.FF7Parameter;
                    string dbName = parms.Split('~')[0].ToString();
                    Object constParam = null;
                    Guid categoryID = field.DictField.FBusinessTypeID;
                    // For the public code table, the field's business type id is passed as the
                    // constant parameter.
                    if (field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                    {
                        constParam = field.DictField.FBusinessTypeID;
                    }


                    RepositoryItemLookUpEdit repositemlookup = new RepositoryItemLookUpEdit();
                    repositemlookup.ShowHeader = false;

                    F7LookupEditDecorator f7Decorator;

                    // A business unit permission takes the place of the menu permission id; the
                    // two are never used together.
                    if (UnitPermission != string.Empty)//如果使用业务单元权限
                    {
                        // With a unit permission, the decorator is built without a menu id, and
                        // the permission is set on it afterwards.
                        f7Decorator = new F7LookupEditDecorator(repositemlookup, null, field.DictField.Sys_field_name_, dbName,
                           constParam, false, DisplayMode.TreeList);//开放F7查询，让用户查询所有的数据
                        f7Decorator.SetUnitPermisssion(UnitPermission);
                    }
                    else
                    {
                        f7Decorator = new F7LookupEditDecorator(repositemlookup, null, field.DictField.Sys_field_name_, dbName,
                          constParam, false, DisplayMode.TreeList, PermissionMenuID);//开放F7查询，让用户查询所有的数据
                    }
                    // The decorator is kept in Tag, where SetGridColumn finds it to set its Owner
                    // view.
                    repositemlookup.Tag = f7Decorator;
                    ctrl = repositemlookup;
                    break;

                case HrControlShowType.Int:
                    RepositoryItemTextEdit itemtextint = new RepositoryItemTextEdit();
                    ctrl = itemtextint;
                    MaskProperties maskint = itemtextint.Mask;
                    maskint.MaskType = MaskType.Numeric;
                    // "n0" gives an integer numeric mask with no decimals.
                    maskint.EditMask = "n0";
                    itemtextint.DisplayFormat.FormatType = FormatType.Numeric;
                    itemtextint.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    // Null input is allowed only for nullable fields.
                    itemtextint.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.Decimal:
                    RepositoryItemTextEdit itemtexteddec = new RepositoryItemTextEdit();
                    ctrl = itemtexteddec;

                    MaskProperties maskdec = itemtexteddec.Mask;
                    maskdec.MaskType = MaskType.Numeric;
                    // The mask comes from length and scale, for example 10 and 2 give
                    // "#######0.##".
                    maskdec.EditMask = GetNumericEditMaskString(field.DictField.DataLength, field.DictField.FWeiSu);
                    itemtexteddec.DisplayFormat.FormatType = FormatType.Numeric;
                    itemtexteddec.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    itemtexteddec.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.LookKey:
                    RepositoryItemLookUpEdit itemlookuped = new RepositoryItemLookUpEdit();
                    ctrl = itemlookuped;
                    // An empty NullText shows nothing for a null key instead of the default
                    // placeholder.
                    itemlookuped.NullText = string.Empty;
                    // Fills the lookup from its reference table with one query per field.
                    SetRespositoryItemLookUpEdit(itemlookuped, field);
                    break;
                // Same settings as Date, but without the digits-only key filter.
                case HrControlShowType.QueryDate:
                    HRRepositoryItemDateEdit queryDateRep = new Kingdee.K3.HR.HRControl.HRRepositoryItemDateEdit();
                    queryDateRep.MinValue = Environment.MINDATE;
                    queryDateRep.MaxValue = Environment.MAXDATE;

                    queryDateRep.EditFormat.FormatType = FormatType.DateTime;
                    queryDateRep.EditFormat.FormatString = format;

                    queryDateRep.DisplayFormat.FormatType = FormatType.DateTime;
                    queryDateRep.DisplayFormat.FormatString = format;

                    queryDateRep.EditMask = format;
                    ctrl = queryDateRep;
                    break;
                default:
                    ctrl = new RepositoryItemTextEdit();
                    break;
            }
            return ctrl;
        }

        /// <summary>
        /// 不同类型的字段控制列的字段显示属性设置
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private RepositoryItem CreateRepositoryItem(HrField field, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            // Same as the previous overload, but LookKey fields read the prefetched metadata, and
            // the work-type lookup gets a constant parameter.
            RepositoryItem ctrl = null;
            string fieldKey = field.DictField.ID.ToString();

            string format = "yyyy-MM-dd";
            if (field.DataTypeFormat != String.Empty)
            {
                format = field.DataTypeFormat;
            }

            switch (field.ControlType)
            {
                case HrControlShowType.Text:
                    RepositoryItemTextEdit repositemtext = new RepositoryItemTextEdit();
                    ctrl = repositemtext;
                    repositemtext.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Password:
                    RepositoryItemTextEdit repositempwd = new RepositoryItemTextEdit();
                    ctrl = repositempwd;
                    repositempwd.PasswordChar = '*';
                    repositempwd.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Memo:
                    RepositoryItemMemoExEdit repositemmemo = new RepositoryItemMemoExEdit();
                    ctrl = repositemmemo;
                    repositemmemo.ShowIcon = false;
                    repositemmemo.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Date:
                    HRRepositoryItemDateEdit repositemdate = new Kingdee.K3.HR.HRControl.HRRepositoryItemDateEdit();
                    ctrl = repositemdate;

                    repositemdate.MinValue = Environment.MINDATE;
                    repositemdate.MaxValue = Environment.MAXDATE;

                    repositemdate.EditFormat.FormatType = FormatType.DateTime;
                    repositemdate.EditFormat.FormatString = format;

                    repositemdate.DisplayFormat.FormatType = FormatType.DateTime;
                    repositemdate.DisplayFormat.FormatString = format;

                    repositemdate.EditMask = format;
                    //防止输入中文
                    repositemdate.KeyPress += new KeyPressEventHandler(temp4_KeyPress);
                    break;
                case HrControlShowType.Checkbox:
                    RepositoryItemCheckEdit repositemcheck = new RepositoryItemCheckEdit();
                    repositemcheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
                    ctrl = repositemcheck;
                    break;
                case HrControlShowType.Lookup:
                    string parms = field.DictField.FF7Parameter;
                    string dbName = parms.Split('~')[0].ToString();
                    Object constParam = null;
                    if (field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                    {
                        constParam = field.DictField.FBusinessTypeID;
                    }
                    // Only this overload gives the work-type lookup its constant parameter, taken
                    // from the second "~" segment of FF7Parameter.
                    if (dbName.ToLower() == "hm_em_worktype")
                    {
                        // If FF7Parameter has no "~", index 1 does not exist and this throws.
                        constParam = parms.Split('~')[1];
                    }

                    RepositoryItemLookUpEdit repositemlookup = new RepositoryItemLookUpEdit();
                    repositemlookup.ShowHeader = false;

                    F7LookupEditDecorator f7Decorator;

                    if (UnitPermission != string.Empty)//如果使用业务单元权限
                    {
                        f7Decorator = new F7LookupEditDecorator(repositemlookup, null, field.DictField.Sys_field_name_, dbName,
                            constParam, false, DisplayMode.TreeList);//开放F7查询，让用户查询所有的数据
                        f7Decorator.SetUnitPermisssion(UnitPermission);
                    }
                    else
                    {
                        f7Decorator = new F7LookupEditDecorator(repositemlookup, null, field.DictField.Sys_field_name_, dbName,
                            constParam, false, DisplayMode.TreeList, PermissionMenuID);//开放F7查询，让用户查询所有的数据
                    }
                    repositemlookup.Tag = f7Decorator;
                    ctrl = repositemlookup;
                    break;

                case HrControlShowType.Int:
                    RepositoryItemTextEdit itemtextint = new RepositoryItemTextEdit();
                    ctrl = itemtextint;
                    MaskProperties maskint = itemtextint.Mask;
                    maskint.MaskType = MaskType.Numeric;
                    maskint.EditMask = "n0";
                    itemtextint.DisplayFormat.FormatType = FormatType.Numeric;
                    itemtextint.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    itemtextint.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.Decimal:
                    RepositoryItemTextEdit itemtexteddec = new RepositoryItemTextEdit();
                    ctrl = itemtexteddec;
                    MaskProperties maskdec = itemtexteddec.Mask;
                    maskdec.MaskType = MaskType.Numeric;
                    maskdec.EditMask = GetNumericEditMaskString(field.DictField.DataLength, field.DictField.FWeiSu);
                    itemtexteddec.DisplayFormat.FormatType = FormatType.Numeric;
                    itemtexteddec.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    itemtexteddec.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.LookKey:
                    RepositoryItemLookUpEdit itemlookuped = new RepositoryItemLookUpEdit();
                    ctrl = itemlookuped;
                    itemlookuped.NullText = string.Empty;
                    //获得展现类型为LookKey的字段主从表关联的显示字段如K3Type的不重复数据
                    SetRespositoryItemLookUpEdit(itemlookuped, field, tabInfoHT, fieldInfoHT);
                    break;
                case HrControlShowType.QueryDate:
                    HRRepositoryItemDateEdit queryDateRep = new Kingdee.K3.HR.HRControl.HRRepositoryItemDateEdit();

                    queryDateRep.MinValue = Environment.MINDATE;
                    queryDateRep.MaxValue = Environment.MAXDATE;

                    queryDateRep.EditFormat.FormatType = FormatType.DateTime;
                    queryDateRep.EditFormat.FormatString = format;

                    queryDateRep.DisplayFormat.FormatType = FormatType.DateTime;
                    queryDateRep.DisplayFormat.FormatString = format;

                    queryDateRep.EditMask = format;
                    ctrl = queryDateRep;
                    break;
                default:
                    ctrl = new RepositoryItemTextEdit();
                    break;
            }
            return ctrl;
        }


        private void temp4_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key except 0-9 is swallowed, including separators and Backspace; the edit mask
            // supplies the date separators.
            if (!(e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 单行表头绑定使用的控制列
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private BaseEdit CreateFieldControl(HrField field)
        {
            // Returns a stand-alone editor for a single-table field; it is bound to ds by the
            // caller.
            BaseEdit ctrl = null;

            HrControlShowType type = field.ControlType;

            // Same date format rule as the grid editors.
            string format = "yyyy-MM-dd";
            if (field.DataTypeFormat != String.Empty)
            {
                format = field.DataTypeFormat;
            }

            switch (type)
            {
                case HrControlShowType.Text:
                    TextEdit textedit = new TextEdit();
                    ctrl = textedit;
                    // Length limited to DataLength.
                    textedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Password:
                    TextEdit pwdedit = new TextEdit();
                    ctrl = pwdedit;
                    pwdedit.Properties.PasswordChar = '*';
                    pwdedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Memo:
                    MemoEdit memoedit = new MemoEdit();
                    ctrl = memoedit;
                    memoedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Date:
                    //以前在此可以防止搜索窗口的日期类型的纯空白化打开
                    if (!field.ReadOnly)
                    {
                        HRDateEdit dateedit = new Kingdee.K3.HR.HRControl.HRDateEdit();
                        //中文系统可能会造成乱码
                        dateedit.ImeMode = ImeMode.Disable;
                        dateedit.Properties.MinValue = Environment.MINDATE;
                        dateedit.Properties.MaxValue = Environment.MAXDATE;
                        dateedit.Properties.EditFormat.FormatType = FormatType.DateTime;
                        dateedit.Properties.EditFormat.FormatString = format;
                        dateedit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        dateedit.Properties.DisplayFormat.FormatString = format;
                        // The edit mask follows the display format.
                        dateedit.Properties.EditMask = format;
                        // For nullable dates the editor starts empty instead of showing a default
                        // date.
                        if (field.NullAble)
                        {
                            dateedit.EditValue = null;
                        }
                        ctrl = dateedit;
                    }
                    else
                    {
                        // A read-only date is shown as text formatted with the same pattern.
                        TextEdit dateedittext = new TextEdit();
                        dateedittext.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        dateedittext.Properties.DisplayFormat.FormatString = format;
                        dateedittext.Properties.EditFormat.FormatType = FormatType.DateTime;
                        dateedittext.Properties.EditFormat.FormatString = format;
                        ctrl = dateedittext;
                    }
                    break;
                case HrControlShowType.Checkbox:
                    CheckEdit checkedit = new CheckEdit();
                    // The check box caption is emptied so that blanking the form does not show it
                    // as checked.
                    checkedit.Text = "";//去掉后面的文字，不然在空白化的时候会莫名产生选中状态
                    // Null values show unchecked.
                    checkedit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
                    ctrl = checkedit;
                    break;

                case HrControlShowType.Lookup:
                    {
                        string parms = field.DictField.FF7Parameter;
                        // The first "~" segment of FF7Parameter names the lookup source.
                        string dbName = parms.Split('~')[0];
                        Object constParam = null;
                        LookUpEdit lookupedit = new LookUpEdit();
                        // Without bindData the editor stays empty, with no query or decorator.
                        if (bindData)
                        {


                            if (field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                            {
                                constParam = field.DictField.FBusinessTypeID;
                            }
                            else if (field.DictField.ID == new System.Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16"))
                            {
                                constParam = parms.Split('~')[1];
                            }

                            F7LookupEditDecorator f7Decorator;

                            // Unit permission and menu permission are exclusive, as in the grid
                            // editors.
                            if (UnitPermission != string.Empty)//如果使用业务单元权限
                            {
                                f7Decorator = new F7LookupEditDecorator(lookupedit.Properties, null, field.DictField.Sys_field_name_, dbName,
                                   constParam, false, DisplayMode.TreeList);//开放F7查询，让用户查询所有的数据
                                f7Decorator.SetUnitPermisssion(UnitPermission);
                            }
                            else
                            {
                                f7Decorator = new F7LookupEditDecorator(lookupedit.Properties, null, field.DictField.Sys_field_name_, dbName,
                                    constParam, false, DisplayMode.TreeList, PermissionMenuID);//开放F7查询，让用户查询所有的数据
                            }
                        }
                        ctrl = lookupedit;
                        break;
                    }
                case HrControlShowType.Int:
                    TextEdit intedit = new TextEdit();
                    ctrl = intedit;
                    MaskProperties maskint = intedit.Properties.Mask;
                    maskint.MaskType = MaskType.Numeric;
                    // Integer numeric mask.
                    maskint.EditMask = "n0";
                    intedit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
                    intedit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    // The IME is disabled for numeric input.
                    intedit.ImeMode = ImeMode.Disable;
                    intedit.Properties.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.Decimal:
                    TextEdit decedit = new TextEdit();
                    ctrl = decedit;
                    MaskProperties maskdec = decedit.Properties.Mask;
                    maskdec.MaskType = MaskType.Numeric;
                    // The decimal mask is derived from DataLength and FWeiSu, for example 5 and 0
                    // give "####0".
                    maskdec.EditMask = GetNumericEditMaskString(field.DictField.DataLength, field.DictField.FWeiSu);
                    decedit.Properties.DisplayFormat.FormatType = FormatType.Numeric;

                    decedit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    decedit.ImeMode = ImeMode.Disable;
                    //#159624 禁止显示.10000,必须填写数字
                    decedit.Properties.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.LookKey:
                    LookUpEdit klookupedit = new LookUpEdit();
                    ctrl = klookupedit;
                    //获得展现类型为LookKey的字段主从表关联的显示字段如K3Type的不重复数据
                    if (bindData)
                    {
                        // Metadata is fetched one field at a time here. The query table is the one
                        // owning RefShowFieldID.
                        HrFieldMetaData fieldMetadata1 = DBInfo.GetHrFieldMetaData(field.DictField.RefShowFieldID);
                        HrFieldMetaData fieldMetadata2 = DBInfo.GetHrFieldMetaData(field.DictField.RefFieldID);
                        HrTableMetaData tableMetadata1 = DBInfo.GetHrTableMetaData(fieldMetadata1.TableID, false);

                        DataTable reftabledt = null;
                        string strSql = "";
                        // This fixed field converts its key column to bit, so lookup keys match a
                        // boolean column.
                        if (field.DictField.ID == new System.Guid("A5384156-B91C-42AF-BA5A-223A50519102"))
                        {
                            // For example "Select Convert(bit,FK) as FK, FNAME From T".
                            strSql = String.Format("Select Convert(bit,{0}) as {0}, {1} From {2}", fieldMetadata2.Sys_field_name_, field.DictField.FRefShowFieldName, tableMetadata1.Sys_table_name);
                        }
                        else
                        {
                            strSql = String.Format("select {0},{1} from {2}", fieldMetadata2.Sys_field_name_, field.DictField.FRefShowFieldName, tableMetadata1.Sys_table_name);
                        }
                        // FBusinessTypeID is a Guid, so its string is never empty, and the
                        // category filter depends only on the reference table name.
                        if (field.DictField.FBusinessTypeID.ToString().Length > 0 && field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                        {
                            strSql += String.Format(" WHERE FCategoryTypeID='{0}' ", field.DictField.FBusinessTypeID);
                        }
                        // The whole statement, including any category id literal, is upper-cased
                        // before it runs.
                        reftabledt = DBInfo.GetDataTable(strSql.ToUpper());
                        // Key column, display column and caption are passed to the decorator
                        // together with the loaded rows.
                        new LookupEditDecorator(klookupedit,
                            fieldMetadata2.Sys_field_name_.ToUpper(),
                            fieldMetadata2.Sys_field_name_,
                            field.DictField.FRefShowFieldName.ToUpper(), fieldMetadata1.Name,
                            field.DictField.FRefShowFieldName.ToUpper(), fieldMetadata1.Name,
                            reftabledt);
                    }
                    break;
                case HrControlShowType.QueryDate:
                    HRDateEdit queryDateEdit = new Kingdee.K3.HR.HRControl.HRDateEdit();
                    queryDateEdit.Properties.MinValue = Environment.MINDATE;
                    queryDateEdit.Properties.MaxValue = Environment.MAXDATE;
                    queryDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
                    queryDateEdit.Properties.EditFormat.FormatString = format;
                    queryDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                    queryDateEdit.Properties.DisplayFormat.FormatString = format;
                    queryDateEdit.Properties.EditMask = format;
                    ctrl = queryDateEdit;
                    break;
                case HrControlShowType.Time:
                    // A time field gets a plain time editor without format settings.
                    TimeEdit timeEdit = new TimeEdit();
                    ctrl = timeEdit;
                    break;
                default:
                    // Unknown control types fall back to a plain text box.
                    TextEdit textEdit = new TextEdit();
                    ctrl = textEdit;
                    break;
            }

            return ctrl;
        }
        /// <summary>
        /// Same as the previous overload, except that LookKey editors read the prefetched metadata
        /// and throw when an entry is missing, and decimal editors also get a fixed display
        /// precision.
        /// </summary>
        private BaseEdit CreateFieldControl(HrField field, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            BaseEdit ctrl = null;

            HrControlShowType type = field.ControlType;

            string format = "yyyy-MM-dd";
            if (field.DataTypeFormat != String.Empty)
            {
                format = field.DataTypeFormat;
            }

            switch (type)
            {
                case HrControlShowType.Text:
                    TextEdit textedit = new TextEdit();
                    ctrl = textedit;
                    textedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Password:
                    TextEdit pwdedit = new TextEdit();
                    ctrl = pwdedit;
                    pwdedit.Properties.PasswordChar = '*';
                    pwdedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Memo:
                    MemoEdit memoedit = new MemoEdit();
                    ctrl = memoedit;
                    memoedit.Properties.MaxLength = field.DataLength;
                    break;
                case HrControlShowType.Date:
                    //以前在此可以防止搜索窗口的日期类型的纯空白化打开
                    if (!field.ReadOnly)
                    {
                        HRDateEdit dateedit = new Kingdee.K3.HR.HRControl.HRDateEdit();
                        //中文系统可能会造成乱码
                        dateedit.ImeMode = ImeMode.Disable;
                        dateedit.Properties.MinValue = Environment.MINDATE;
                        dateedit.Properties.MaxValue = Environment.MAXDATE;
                        dateedit.Properties.EditFormat.FormatType = FormatType.DateTime;
                        dateedit.Properties.EditFormat.FormatString = format;
                        dateedit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        dateedit.Properties.DisplayFormat.FormatString = format;
                        dateedit.Properties.EditMask = format;
                        if (field.NullAble)
                        {
                            dateedit.EditValue = null;
                        }
                        ctrl = dateedit;
                    }
                    else
                    {
                        TextEdit dateedittext = new TextEdit();
                        dateedittext.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        dateedittext.Properties.DisplayFormat.FormatString = format;
                        dateedittext.Properties.EditFormat.FormatType = FormatType.DateTime;
                        dateedittext.Properties.EditFormat.FormatString = format;
                        ctrl = dateedittext;
                    }
                    break;
                case HrControlShowType.Checkbox:
                    CheckEdit checkedit = new CheckEdit();
                    checkedit.Text = "";//去掉后面的文字，不然在空白化的时候会莫名产生选中状态
                    checkedit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
                    ctrl = checkedit;
                    break;

                case HrControlShowType.Lookup:
                    {
                        string parms = field.DictField.FF7Parameter;
                        string dbName = parms.Split('~')[0];
                        Object constParam = null;
                        LookUpEdit lookupedit = new LookUpEdit();
                        if (bindData)
                        {


                            if (field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                            {
                                constParam = field.DictField.FBusinessTypeID;
                            }
                            else if (field.DictField.ID == new System.Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16"))
                            {
                                constParam = parms.Split('~')[1];
                            }

                            F7LookupEditDecorator f7Decorator;

                            if (UnitPermission != string.Empty)//如果使用业务单元权限
                            {
                                f7Decorator = new F7LookupEditDecorator(lookupedit.Properties, null, field.DictField.Sys_field_name_, dbName,
                                   constParam, false, DisplayMode.TreeList);//开放F7查询，让用户查询所有的数据
                                f7Decorator.SetUnitPermisssion(UnitPermission);
                            }
                            else
                            {
                                f7Decorator = new F7LookupEditDecorator(lookupedit.Properties, null, field.DictField.Sys_field_name_, dbName,
                                    constParam, false, DisplayMode.TreeList, PermissionMenuID);//开放F7查询，让用户查询所有的数据
                            }
                        }
                        ctrl = lookupedit;
                        break;
                    }
                case HrControlShowType.Int:
                    TextEdit intedit = new TextEdit();
                    ctrl = intedit;
                    MaskProperties maskint = intedit.Properties.Mask;
                    maskint.MaskType = MaskType.Numeric;
                    maskint.EditMask = "n0";
                    intedit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
                    intedit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    intedit.ImeMode = ImeMode.Disable;
                    intedit.Properties.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;
                    break;
                case HrControlShowType.Decimal:
                    TextEdit decedit = new TextEdit();
                    ctrl = decedit;
                    MaskProperties maskdec = decedit.Properties.Mask;
                    maskdec.MaskType = MaskType.Numeric;
                    maskdec.EditMask = GetNumericEditMaskString(field.DictField.DataLength, field.DictField.FWeiSu);
                    decedit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
                    // The display precision matches the mask scale, e.g. FWeiSu 2 gives "f2"; the
                    // overload without metadata leaves the default format.
                    decedit.Properties.DisplayFormat.FormatString = "f" + field.DictField.FWeiSu.ToString(); //添加精度
                    decedit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    decedit.ImeMode = ImeMode.Disable;
                    //#159624 禁止显示.10000,必须填写数字
                    decedit.Properties.AllowNullInput = field.NullAble ? DefaultBoolean.True : DefaultBoolean.False;

                    break;
                case HrControlShowType.LookKey:
                    LookUpEdit klookupedit = new LookUpEdit();
                    ctrl = klookupedit;
                    //获得展现类型为LookKey的字段主从表关联的显示字段如K3Type的不重复数据
                    if (bindData)
                    {
                        // This placeholder is always replaced from the table or the method throws,
                        // so the empty instance is never used.
                        HrFieldMetaData fieldMetadata1 = new HrFieldMetaData();

                        if (fieldInfoHT.Contains(field.DictField.RefShowFieldID.ToString()))
                        {
                            fieldMetadata1 = (HrFieldMetaData)fieldInfoHT[field.DictField.RefShowFieldID.ToString()];
                        }
                        else
                        {
                            // The reference metadata is prefetched in InitGenForm. A missing entry
                            // here means that prefetch did not include this field, so the code
                            // fails early instead of building an empty lookup.
                            throw new Exception(String.Format("field[{0}] is not found in hrms_fields", field.DictField.RefShowFieldID.ToString()));
                        }


                        HrFieldMetaData fieldMetadata2 = new HrFieldMetaData();

                        // The key field must also be in the prefetched table, because its name
                        // forms the key column of the query.
                        if (fieldInfoHT.Contains(field.DictField.RefFieldID.ToString()))
                        {
                            fieldMetadata2 = (HrFieldMetaData)fieldInfoHT[field.DictField.RefFieldID.ToString()];
                        }
                        else
                        {
                            throw new Exception(String.Format("field[{0}] is not found in hrms_fields", field.DictField.RefShowFieldID.ToString()));
                        }


                        HrTableMetaData tableMetadata1 = new HrTableMetaData();
                        // The table is looked up by the show field's TableID, which InitGenForm
                        // collects in fkeys for single tables.
                        if (tabInfoHT.Contains(fieldMetadata1.TableID.ToString()))
                        {
                            tableMetadata1 = (HrTableMetaData)tabInfoHT[fieldMetadata1.TableID.ToString()];
                        }
                        else
                        {
                            throw new Exception(String.Format("table[{0}] is not found in hrms_tables", fieldMetadata1.TableID));
                        }


                        DataTable reftabledt = null;
                        string strSql = "";
                        // The same bit conversion for the fixed field as in the other overload.
                        if (field.DictField.ID == new System.Guid("A5384156-B91C-42AF-BA5A-223A50519102"))
                        {
                            strSql = String.Format("Select Convert(bit,{0}) as {0}, {1} From {2}", fieldMetadata2.Sys_field_name_, field.DictField.FRefShowFieldName, tableMetadata1.Sys_table_name);
                        }
                        else
                        {
                            strSql = String.Format("select {0},{1} from {2}", fieldMetadata2.Sys_field_name_, field.DictField.FRefShowFieldName, tableMetadata1.Sys_table_name);
                        }
                        if (field.DictField.FBusinessTypeID.ToString().Length > 0 && field.DictField.FRefTableName.ToUpper() == "HR_BASE_PUBLICCODE")
                        {
                            strSql += String.Format(" WHERE FCategoryTypeID='{0}' ", field.DictField.FBusinessTypeID);
                        }
                        // Upper-cased SQL is run once per editor; the rows become the lookup's
                        // data source.
                        reftabledt = DBInfo.GetDataTable(strSql.ToUpper());
                        new LookupEditDecorator(klookupedit,
                            fieldMetadata2.Sys_field_name_.ToUpper(),
                            fieldMetadata2.Sys_field_name_,
                            field.DictField.FRefShowFieldName.ToUpper(), fieldMetadata1.Name,
                            field.DictField.FRefShowFieldName.ToUpper(), fieldMetadata1.Name,
                            reftabledt);
                    }
                    break;
                case HrControlShowType.QueryDate:
                    HRDateEdit queryDateEdit = new Kingdee.K3.HR.HRControl.HRDateEdit();
                    queryDateEdit.Properties.MinValue = Environment.MINDATE;
                    queryDateEdit.Properties.MaxValue = Environment.MAXDATE;
                    queryDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
                    queryDateEdit.Properties.EditFormat.FormatString = format;
                    queryDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                    queryDateEdit.Properties.DisplayFormat.FormatString = format;
                    queryDateEdit.Properties.EditMask = format;
                    ctrl = queryDateEdit;
                    break;
                case HrControlShowType.Time:
                    TimeEdit timeEdit = new TimeEdit();
                    ctrl = timeEdit;
                    break;
                default:
                    TextEdit textEdit = new TextEdit();
                    ctrl = textEdit;
                    break;
            }

            return ctrl;
        }
        /// <summary>
        /// 为展现类型为LookupKey的单行表和列表创建关联
        /// </summary>
        /// <param name="LookUpEdit"></param>
        /// <param name="field"></param>
        private void SetRespositoryItemLookUpEdit(RepositoryItemLookUpEdit LookUpEdit, HrField field)
        {
            // Fetches reference metadata per field for a grid column, with one database call for
            // each lookup.
            HrFieldMetaData fieldMetaData1 = DBInfo.GetHrFieldMetaData(field.DictField.RefShowFieldID);
            HrFieldMetaData fieldMetaData2 = DBInfo.GetHrFieldMetaData(field.DictField.RefFieldID);
            // The query table here comes from the key field's table.
            HrTableMetaData tableMetaData = DBInfo.GetHrTableMetaData(fieldMetaData2.TableID, false);

            DataTable dtRelationKey;
            // The key column name is upper-cased to match the upper-cased query results.
            string fkfilter = fieldMetaData2.Sys_field_name_.ToUpper();
            string fiter = field.DictField.FRefShowFieldName.ToUpper();
            // An empty business type id yields "", which keeps the category filter off.
            string strCategoryTableID = field.DictField.FBusinessTypeID == System.Guid.Empty ? "" : field.DictField.FBusinessTypeID.ToString();
            string refOtherTableName = tableMetaData.Sys_table_name;
            // In this overload the key table comes from RefFieldID's metadata, while
            // CreateFieldControl uses RefShowFieldID's table.
            string strRefSql = ""; ;
            // If either name is empty, the repository item is left without data or decorator.
            if (fkfilter.Length > 0 && refOtherTableName.Length > 0)
            {
                if (field.DictField.ID == new System.Guid("A5384156-B91C-42AF-BA5A-223A50519102"))
                {
                    // For this field the key column is fixed as FENUM and converted to bit, so the
                    // lookup keys match a boolean column.
                    strRefSql = "Select Convert(bit,FENUM) as FENUM, " + fiter + " From " + refOtherTableName;
                }
                else
                {
                    strRefSql = "Select " + fkfilter + "," + fiter + " From " + refOtherTableName;
                }
                // The category filter applies only to the public code table when a type id exists.
                if (refOtherTableName.ToUpper() == "HR_BASE_PUBLICCODE" && strCategoryTableID.Length > 0)//如果是代码表要加上代码表的类型ID
                {
                    strRefSql += " WHERE FCategoryTypeID='" + strCategoryTableID + "'";
                }
                // The SQL is upper-cased as a whole, including the category id literal.
                dtRelationKey = DBInfo.GetDataTable(strRefSql.ToUpper());
                // Key and display columns are both upper-cased, to match the upper-cased result
                // columns.
                new LookupEditDecorator(LookUpEdit,
                    fkfilter,
                    fkfilter,
                    fiter, fieldMetaData1.Name,
                    fiter, fieldMetaData1.Name,
                    dtRelationKey);
            }
        }
        /// <summary>
        /// 实现select p1,p2,p3 from 表的过滤作用
        /// 此处 select * from 已经实现
        /// </summary>
        /// <param name="LookUpEdit"></param>
        /// <param name="field"></param>
        private void SetRespositoryItemLookUpEdit(RepositoryItemLookUpEdit LookUpEdit, HrField field, Hashtable tabInfoHT, Hashtable fieldInfoHT)
        {
            // Uses the prefetched metadata tables and throws when an entry is missing, so the grid
            // column is never built without data.
            HrFieldMetaData fieldMetadata1 = new HrFieldMetaData();

            if (fieldInfoHT.Contains(field.DictField.RefShowFieldID.ToString()))
            {
                fieldMetadata1 = (HrFieldMetaData)fieldInfoHT[field.DictField.RefShowFieldID.ToString()];
            }
            else
            {
                throw new Exception(String.Format("field[{0}] is not found in hrms_fields", field.DictField.RefShowFieldID.ToString()));
            }


            HrFieldMetaData fieldMetadata2 = new HrFieldMetaData();

            if (fieldInfoHT.Contains(field.DictField.RefFieldID.ToString()))
            {
                fieldMetadata2 = (HrFieldMetaData)fieldInfoHT[field.DictField.RefFieldID.ToString()];
            }
            else
            {
                throw new Exception(String.Format("field[{0}] is not found in hrms_fields", field.DictField.RefShowFieldID.ToString()));
            }


            HrTableMetaData tableMetaData = new HrTableMetaData();
            // The table comes from the key field's TableID, which InitGenForm collects in fkeys
            // for grid tables.
            if (tabInfoHT.Contains(fieldMetadata2.TableID.ToString()))
            {
                tableMetaData = (HrTableMetaData)tabInfoHT[fieldMetadata2.TableID.ToString()];
            }
            else
            {
                throw new Exception(String.Format("table[{0}] is not found in hrms_tables", fieldMetadata2.TableID.ToString()));
            }

            DataTable dtRelationKey;
            string fkfilter = fieldMetadata2.Sys_field_name_.ToUpper();
            string fiter = field.DictField.FRefShowFieldName.ToUpper();
            string strCategoryTableID = field.DictField.FBusinessTypeID == System.Guid.Empty ? "" : field.DictField.FBusinessTypeID.ToString();
            string refOtherTableName = tableMetaData.Sys_table_name;
            string strRefSql = ""; ;
            if (fkfilter.Length > 0 && refOtherTableName.Length > 0)
            {
                if (field.DictField.ID == new System.Guid("A5384156-B91C-42AF-BA5A-223A50519102"))
                {
                    strRefSql = "Select Convert(bit,FENUM) as FENUM, " + fiter + " From " + refOtherTableName;
                }
                else
                {
                    strRefSql = "Select " + fkfilter + "," + fiter + " From " + refOtherTableName;
                }
                if (refOtherTableName.ToUpper() == "HR_BASE_PUBLICCODE" && strCategoryTableID.Length > 0)//如果是代码表要加上代码表的类型ID
                {
                    strRefSql += " WHERE FCategoryTypeID='" + strCategoryTableID + "'";
                }
                // Same upper-cased query as the other overload.
                dtRelationKey = DBInfo.GetDataTable(strRefSql.ToUpper());

                new LookupEditDecorator(LookUpEdit,
                     fkfilter,
                     fkfilter,
                     fiter,
                     fieldMetadata1.Name,
                     fiter,
                     fieldMetadata1.Name,
                     dtRelationKey);
            }

        }

        #endregion

        #region 初始化表信息
        /// <summary>
        /// 初始化表信息
        /// </summary>
        private void InitField()
        {
            //表信息与结构的包装类
            ds = new DataSet();
            // Tables are processed in HrTableList order. For each one, the SQL is built, its data
            // is loaded and its relation to primaryTable is added before the next table starts.
            foreach (HrTable table in HrTableList)
            {
                //主从表中表步相同
                Hashtable tempTable = table.tempTable;
                // Grouping is rebuilt on every call, so a repeated InitField does not keep groups
                // from a previous scheme.
                tempTable.Clear();

                // The column counter restarts for each HrTable, so names like "col0" repeat across
                // tables but are unique within one.
                int seq = 0;
                foreach (HrField item in table.HtFieldList.Values)
                {
                    // The key is stored lower-cased, but the else branch looks it up with the
                    // un-lowered TableID string. Guid.ToString() already produces lower case, so
                    // the two keys agree.
                    if (!tempTable.ContainsKey(item.DictField.TableID.ToString().ToLower()))
                    {
                        // Metadata comes through the FindMetaData cache, so a table shared by
                        // several HrTables is read once.
                        HrTable newHT = new HrTable(FindMetaData(item.DictField.TableID.ToString()));
                        // Every table grouped under this HrTable starts read-only. AfterAddNewRow
                        // only generates keys for tables whose ReadOnly is false.
                        newHT.ReadOnly = true;//表控制中的列均为只读，可用用户控制列
                        // The field is attached to the wrapper for its own database table.
                        newHT.AddHrField(item);
                        tempTable.Add(item.DictField.TableID.ToString().ToLower(), newHT);
                    }
                    else
                    {
                        (tempTable[item.DictField.TableID.ToString()] as HrTable).AddHrField(item);
                    }
                    // Data columns are renamed positionally to "col0", "col1", ... in HtFieldList
                    // enumeration order. Key, foreign key, default-singleton and extra query
                    // fields continue the same counter, so every FormatStr in one HrTable is
                    // unique and all bindings, filters and relations use these names.
                    item.FormatStr = "col" + seq.ToString();
                    seq++;
                }

                foreach (HrTable item in tempTable.Values)
                {
                    //为各表，主键，外检，默认值项建立包装类
                    if (item.KeyField == null)
                    {
                        // If no configured field is the table's key, a key column is created so
                        // the row can be identified.
                        item.CreateKeyField();
                        item.KeyField.FormatStr = "col" + seq.ToString();
                        seq++;
                    }
                    // A foreign key column is added only when the metadata declares one.
                    if (item.ForeignKey == null && item.HrTableMetaData1.ForeignKeyID != System.Guid.Empty)
                    {
                        item.CreateForeignKeyField();
                        item.ForeignKey.FormatStr = "col" + seq.ToString();
                        seq++;
                    }
                    if (item.DefaultSingletonField == null && item.HrTableMetaData1.DefaultSingletonValueFieldID != System.Guid.Empty)
                    {
                        item.CreateDefaultSingletonField();
                        // CreateDefaultSingletonField may leave the field null, so seq is advanced
                        // only when a column really exists.
                        if (item.DefaultSingletonField != null)
                        {
                            item.DefaultSingletonField.FormatStr = "col" + seq.ToString();
                            seq++;
                        }
                    }

                    // For this table id, a companion field is added when the HrTable holds a given
                    // field and the group lacks its companion; it takes the next colN.
                    if (item.HrTableMetaData1.ID == new Guid("44FA8026-BA52-4C08-8B8B-BFBD559720D6"))
                    {
                        if (table.HrFieldContainsKey("EF4DEC59-4E07-4DE9-AB5D-E39241A18447") && !item.EntryFieldContainsKey("71D642EC-B147-4172-B4CC-C6CF66E9C16D"))
                        {
                            HrField qryDateField = item.CreateHrField(new Guid("71D642EC-B147-4172-B4CC-C6CF66E9C16D"));
                            qryDateField.FormatStr = "col" + seq.ToString();
                            seq++;
                        }
                        if (table.HrFieldContainsKey("75FC2949-F3BF-47BB-AB16-A1041ED61C1C") && !item.EntryFieldContainsKey("A0B31E53-AEED-40FF-97FA-A258CE1824E6"))
                        {
                            HrField qryDateField = item.CreateHrField(new Guid("A0B31E53-AEED-40FF-97FA-A258CE1824E6"));
                            qryDateField.FormatStr = "col" + seq.ToString();
                            seq++;
                        }
                    }
                    // A similar companion-field rule applies to another table id.
                    if (item.HrTableMetaData1.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD") &&
                        table.HrFieldContainsKey("8B27D948-C2EC-41CD-86EE-2B01FF91F97B") &&
                        !item.EntryFieldContainsKey("1CC9063C-52D1-416D-AB69-F25A5F9F7E37"))
                    {
                        HrField qryDateField = item.CreateHrField(new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37"));
                        qryDateField.FormatStr = "col" + seq.ToString();
                        seq++;
                    }
                }
                // The key table decides which column identifies the main entity. It comes from
                // KeyTableStr when set, otherwise from the fixed table id used below, and it is
                // created on demand if no configured field belonged to it.
                if (table.KeyTableStr != null && table.KeyTableStr.Length > 0)
                {
                    if (!tempTable.ContainsKey(table.KeyTableStr.ToLower()))
                    {
                        // The configured key table had no fields of its own, so its wrapper is
                        // built here with just key and foreign key.
                        HrTable keytable = new HrTable(FindMetaData(table.KeyTableStr));

                        keytable.CreateKeyField();
                        // This reuses seq without incrementing it, because this column is the last
                        // one numbered for the table.
                        keytable.KeyField.FormatStr = "col" + seq.ToString();
                        tempTable.Add(table.KeyTableStr, keytable);
                        keytable.CreateForeignKeyField();

                        table.KeyTable = keytable;
                    }
                    else
                    {
                        table.KeyTable = tempTable[table.KeyTableStr.ToLower()] as HrTable;
                    }
                }
                else
                {
                    // Without KeyTableStr, the fixed default key table is used, taken from the
                    // groups when present or created.
                    if (tempTable.ContainsKey("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F".ToLower()))
                    {
                        table.KeyTable = tempTable["F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F".ToLower()] as HrTable;
                    }
                    else
                    {
                        HrTable keytable = new HrTable(FindMetaData("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"));
                        keytable.CreateKeyField();
                        keytable.KeyField.FormatStr = "col" + seq.ToString();
                        tempTable.Add("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F".ToLower(), keytable);
                        table.KeyTable = keytable;
                        keytable.CreateForeignKeyField();
                    }
                }

                //排列表的优先级
                table.tempTableBySequence = SortHrTableByKey(table);
                // One builder per HrTable; the tables are added key table first, so the joins
                // start from it.
                SqlBuildFacotry sql = new SqlBuildFacotry();

                //根据优先级添加表及表间关系
                foreach (HrTable ht in table.tempTableBySequence)
                {
                    // Every field of the wrapper is selected, each aliased by its colN name
                    // through DataTableMetadataToSimploySqlBuilder.
                    TableDef tableDef = new TableDef(DataTableMetadataToSimploySqlBuilder(ht));
                    tableDef.SeletAllFields();
                    sql.AddDef(tableDef);

                    //只加入主表关联其它子表的主外键关系
                    //不加入	 有主键主表的其它
                    if (ht != table.KeyTable && tempTable.Count > 1)
                    {
                        // For this pair of key table and child table no join is added; the child's
                        // columns are still selected through its TableDef.
                        if (table.KeyTable.HrTableMetaData1.ID == new Guid("6172EB7C-DAAB-47D1-9104-3DF8D465263F")
                            && ht.HrTableMetaData1.ID == new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467"))
                        {
                            continue;
                        }

                        // Each non-key table is joined to the key table by GetTableRelationDef.
                        RelationDef relationDef = GetTableRelationDef(table, ht);
                        sql.AddRelation(relationDef);
                    }
                }
                //关联班次表
                if (ShowFormStyle == HrFormShowStyle.EmpAttendTotal)
                {
                    // In attendance-total mode, a left join from the attendance table to the shift
                    // table on FShiftID is added.
                    RelationDef relationDef = new RelationDef(String.Format("{0}:{1}", "HR_ATS_EmpCalcAttend", "HR_ATS_ShiftInfo"));
                    relationDef.RelationType = "LEFT JOIN";
                    relationDef.AddRelationDetail(new RelationDetail("FShiftID:FShiftID"));
                    sql.AddRelation(relationDef);
                }
                // The builder is stored; each later load clones it before setting the filter.
                table.SqlBuild = sql;
                // Loading data here creates table.datatablesource. The DataSet relation below
                // needs both this table's and primaryTable's sources to already exist, so
                // primaryTable must be earlier in HrTableList than its children.
                GetHrTableFilter(table, Parameter, false);
                // No relation is added for the primary table itself, or when the key table has no
                // foreign key.
                if (primaryTable != null && primaryTable != table && table.KeyTable.ForeignKey != null)
                {
                    // In batch edit mode, parent and child rows are matched on the key plus the
                    // five fixed fields added by AddBTFieldToHrtable. A child row is linked only
                    // when all six values agree.
                    if (ShowFormStyle == HrFormShowStyle.BatchEditEmpList)
                    {

                        // The relation name "<primaryID>_<tableID>" is rebuilt by RemoveMainEntity
                        // and read back via ParentRelations in ControlFactory; keep the format in
                        // step with both.
                        ds.Relations.Add(String.Format("{0}_{1}", primaryTable.ID, table.ID)
                            , new DataColumn[] { primaryTable.datatablesource.Columns[primaryTable.KeyTable.KeyField.FormatStr],
                                GetColumnByFieldID("E4CF25D5-BE8E-44F5-B171-73E938735E8A",primaryTable),
                                GetColumnByFieldID("CB25FACB-5849-47AB-8142-CDD91F1FA3A3",primaryTable),
                                GetColumnByFieldID("AC875681-330F-4C8F-95F4-DAE175884A1E",primaryTable),
                                GetColumnByFieldID("6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3",primaryTable),
                                GetColumnByFieldID("17228F52-5217-4A39-92FD-9B5456760758",primaryTable)
                                }
                            , new DataColumn[] { table.datatablesource.Columns[table.KeyTable.ForeignKey.FormatStr],
                                GetColumnByFieldID("E4CF25D5-BE8E-44F5-B171-73E938735E8A",table),
                                GetColumnByFieldID("CB25FACB-5849-47AB-8142-CDD91F1FA3A3",table),
                                GetColumnByFieldID("AC875681-330F-4C8F-95F4-DAE175884A1E",table),
                                GetColumnByFieldID("6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3",table),
                                GetColumnByFieldID("17228F52-5217-4A39-92FD-9B5456760758",table)}
                            );
                    }
                    else
                    {

                        // The relation also creates a unique constraint on the parent column and a
                        // foreign key constraint on the child column, so it throws if already
                        // loaded rows break them, for example a child whose entity is missing from
                        // the primary table.
                        ds.Relations.Add(String.Format("{0}_{1}", primaryTable.ID, table.ID)
                            , primaryTable.datatablesource.Columns[primaryTable.KeyTable.KeyField.FormatStr],
                            table.datatablesource.Columns[table.KeyTable.ForeignKey.FormatStr]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取多表间关系
        /// 为了修正问题，添加了一些赛选条件
        /// 此区域可适当修改类封装
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tableChild"></param>
        /// <returns></returns>
        private static RelationDef GetTableRelationDef(HrTable table, HrTable tableChild)
        {
            // The join is named "keyTableName:childTableName". The conditions come from
            // GetRelationDetail, which special-cases certain table pairs.
            IList<RelationDetail> relationDetailList = GetRelationDetail(table, tableChild);
            // The join is named with the database table names, for example "KEYTABLE:CHILDTABLE".
            RelationDef def = new RelationDef(String.Format("{0}:{1}", table.KeyTable.HrTableMetaData1.Sys_table_name
                        , tableChild.HrTableMetaData1.Sys_table_name));
            // Left joins keep key-table rows that have no child row.
            def.RelationType = "LEFT JOIN";
            foreach (RelationDetail relationDetail in relationDetailList)
            {
                def.RelationDetails.Add(relationDetail);
            }
            return def;
        }

        /// <summary>
        /// 多表间关系
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tableChild"></param>
        /// <returns></returns>
        private static IList<RelationDetail> GetRelationDetail(HrTable table, HrTable tableChild)
        {
            // Each detail has the form "left:right" column names. Specific table pairs get fixed
            // column pairs; all others use key-to-foreign-key.
            IList<RelationDetail> reDetailList = new List<RelationDetail>();
            if (table.KeyTable.HrTableMetaData1.ID == new Guid("6172EB7C-DAAB-47D1-9104-3DF8D465263F")
                    && tableChild.HrTableMetaData1.ID == new Guid("7E25590E-2516-43D7-8952-E1EB17DAAC1B"))
            {
                // This pair joins on both the employee and the day, so each row matches a single
                // day's record and not every day of the same employee.
                reDetailList.Add(new RelationDetail("FEmpID:FEmpID"));
                reDetailList.Add(new RelationDetail("FAttendDay:FAttendDay"));
            }
            else if (table.KeyTable.HrTableMetaData1.ID == new Guid("6172EB7C-DAAB-47D1-9104-3DF8D465263F")
                    && tableChild.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))
            {
                // These pairs join the key table's FEmpID to the child's own key field.
                reDetailList.Add(new RelationDetail(String.Format("FEmpID:{0}", tableChild.KeyField.DictField.Sys_field_name_)));
            }
            else if (table.KeyTable.HrTableMetaData1.ID == new Guid("D4D3F0DF-E7F2-42DC-8422-4E9565F8F802")
                    && tableChild.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))
            {
                reDetailList.Add(new RelationDetail(String.Format("FEmpID:{0}", tableChild.KeyField.DictField.Sys_field_name_)));
            }
            else if (table.KeyTable.HrTableMetaData1.ID == new Guid("69A82150-F82B-4965-BE64-4AC80E572E60")
                    && tableChild.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))
            {
                reDetailList.Add(new RelationDetail(String.Format("FEmpID:{0}", tableChild.KeyField.DictField.Sys_field_name_)));
            }
            else if (table.KeyTable.HrTableMetaData1.ID == new Guid("A3ADEE90-AB31-4314-9F7A-8F6892AE67F2")
                 && tableChild.HrTableMetaData1.ID == new Guid("326D4721-B1CA-498E-AF0C-84CA4C251E99"))
            {//关联宿舍楼表和宿舍表主键关系： 宿舍楼ID
                reDetailList.Add(new RelationDetail("FRoomID:FRoomID"));
            }
            else
            {
                // The default join matches the key table's primary key to the child's foreign key,
                // so the child must have a ForeignKey here or this throws.
                reDetailList.Add(new RelationDetail(String.Format("{0}:{1}", table.KeyTable.KeyField.DictField.Sys_field_name_, tableChild.ForeignKey.DictField.Sys_field_name_)));
            }
            return reDetailList;
        }
        #endregion
        #region 设置表单按实际需求

        public void SetParameter<T>(IList<T> items)
        {
            // The list replaces the previous Parameter but is appended to _mainEntityList, which
            // only CleraAllData resets.
            Parameter = SetItemInFilterFormList(items);
        }

        private string SetItemInFilterFormList<T>(IList<T> items)
        {
            // For strings ["a","b"] the result is "'a','b'", and for ints [1,2] it is "1,2"; an
            // empty list gives "".
            StringBuilder StrTempbuilderParam = new StringBuilder();
            string format = "'{0}'";
            // int items are written unquoted; all other types are quoted with embedded single
            // quotes doubled, e.g. O'Neil becomes 'O''Neil'. The result goes into an SQL "in
            // (...)" list.
            if (typeof(T) == typeof(int))
            {
                format = "{0}";
            }
            foreach (object item in items)
            {
                // Every item is recorded as given, without lower-casing. IsExistMainEntity and the
                // Remove calls lower-case their argument, so mixed-case ids added here are never
                // matched or removed.
                _mainEntityList.Add(item.ToString());
                if (StrTempbuilderParam.Length > 0)
                {
                    StrTempbuilderParam.Append(",");
                }
                // Each item is written with the chosen format after doubling its single quotes.
                StrTempbuilderParam.Append(string.Format(format, item.ToString().Replace("'", "''")));
            }
            return StrTempbuilderParam.ToString();
        }
        /// <summary>
        /// 在一种筛选过滤条件下，加入其他主实体数据项
        /// 用户筛选添加快捷方式，原来用的AddEmployee(List<string> empids)已不能满足要求
        /// 用户使用快捷方式添加员工进列表，现存数据项不能被删除
        /// 此方法可用于可以使用快捷多方式添加主实体数据项的列表
        /// </summary>
        /// <param name="empids"></param>
        public void AddMainEntityItem<T>(IList<T> items)
        {
            // The new ids are merged into the loaded tables, but Parameter keeps its old value, so
            // RefreshAllData reloads only the original entities.
            string strParameter = SetItemInFilterFormList(items);
            // An empty list would produce "in ()", so nothing is reloaded.
            if (strParameter.Length == 0)
            {
                return;
            }
            foreach (HrTable hrtable in HrTableList)
            {
                // Merge loads skip OnHrFormBeforeLoadData and append rows instead of replacing
                // them.
                GetHrTableFilter(hrtable, strParameter, true);
            }
        }
        /// <summary>
        /// 为指定的表提供SQL工作语句，如果表可以正确取到数据，不做修改，否则指定为主实体过滤条件
        /// </summary>
        /// <param name="table"></param>
        /// <param name="addItems">此参数可为默认参数，用于拼装多个主实体的过滤</param>
        /// <returns></returns>
        private DataTable GetHrTableFilter(HrTable table, string addItems, bool isMergeMainEntityItem)
        {
            SqlBuildFacotry sqlBuilder;
            // These arguments are also read below when no event was raised, so their Ehandle
            // decides whether loading goes ahead.
            HrFormLoadDataEventArgs ae = new HrFormLoadDataEventArgs();
            //判断有无事件定义
            if (!isMergeMainEntityItem && OnHrFormBeforeLoadData != null)
            {//由使用函数可自定义处理SQL

                ae.ActiveHrTable = table;
                OnHrFormBeforeLoadData(ae);
                // If a subscriber leaves SqlBuilder unset, a clone is used so the stored
                // table.SqlBuild is never changed by a subscriber.
                if (ae.SqlBuilder == null)
                {
                    ae.SqlBuilder = (SqlBuildFacotry)table.SqlBuild.Clone();
                }

                // The subscriber's builder is used as-is; the main-entity filter is not added in
                // this branch.
                sqlBuilder = ae.SqlBuilder;
            }
            else
            {//未定义事件，采用默认的SQL语句

                // The builder is cloned because WhereFilter and Order are set per call. Writing
                // them on table.SqlBuild would leak one load's filter into the next.
                SqlBuildFacotry temp = (SqlBuildFacotry)table.SqlBuild.Clone();

                if (addItems == null || addItems.Length == 0)
                {//无主实体数据项在表单上
                    // With no main entities the filter "1=2" returns an empty table that still has
                    // the full column schema, so grids and relations can bind.
                    temp.WhereFilter = "1=2";
                }
                else
                {
                    // The primary table filters on the key table's primary key; the others filter
                    // on its foreign key, which holds the same entity ids.
                    if (primaryTable == table)
                    {//单行表单表Key时
                        // For example "T.FID in ('a','b')", where T and FID are the key table's
                        // name and key field.
                        temp.WhereFilter = String.Format("{0}.{1} in ({2})",
                            table.KeyTable.HrTableMetaData1.Sys_table_name, table.KeyTable.KeyField.DictField.Sys_field_name_, addItems);
                    }
                    else
                    {
                        temp.WhereFilter = String.Format("{0}.{1} in ({2})",
                            table.KeyTable.HrTableMetaData1.Sys_table_name, table.KeyTable.ForeignKey.DictField.Sys_field_name_, addItems);
                    }
                    if (ShowFormStyle == HrFormShowStyle.BatchEditEmpList)
                    {
                        // Batch edit orders rows by name taken from a view's column.
                        temp.Order = "v_HR_EmployeeMaintainInfo.Name";
                    }
                }
                sqlBuilder = temp;
            }
            // Ehandle set by the before-load subscriber cancels loading and returns an empty,
            // unnamed table that is not added to the DataSet.
            if (!ae.Ehandle)
            {
                return BindData(table, sqlBuilder, isMergeMainEntityItem);
            }
            else
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// 缓存中无此数据的表，从数据库中获取数据，并格式化数据
        /// </summary>
        /// <param name="table"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        private DataTable BindData(HrTable table, SqlBuildFacotry sqlBuilder, bool isMergeMainEntityItem)
        {
            // The whole builder is run through DBInfo; the result comes back as PageData.
            PageData pData = DBInfo.GetPageDataByStringBuilder(sqlBuilder);
            HrFormLoadDataEventArgs ae = new HrFormLoadDataEventArgs();
            ae.ActiveHrTable = table;
            ae.PageData = pData;
            if (OnHrFormLoadData != null)
            {
                // A subscriber may replace PageData or its table before the column defaults are
                // set.
                OnHrFormLoadData(ae);
            }
            // The DataTable actually used is whatever PageData holds after the event.
            DataTable dt = ae.PageData.Data;

            foreach (HrField field in table.HtFieldList.Values)
            {//针对CheckEdit控件设置默认值
                if (field.ControlType == HrControlShowType.Checkbox)
                {
                    // New rows default checkbox columns to false instead of DBNull; the check
                    // editors' NullStyle only covers how null is shown.
                    dt.Columns[field.FormatStr].DefaultValue = false;
                }
            }

            // A load-data subscriber that sets Ehandle keeps the table out of the DataSet; the
            // caller still receives it.
            if (!ae.Ehandle)
            {//DataTable数据添加到DataSet中
                ChangeHrTableData(table, isMergeMainEntityItem, dt);

            }
            return dt;
        }

        /// <summary>
        /// Public so callers can push a DataTable into the form with the same replace-or-append
        /// rules used by loading.
        /// </summary>
        public void ChangeHrTableData(HrTable table, bool isMergeMainEntityItem, DataTable dt)
        {
            // A full load replaces the contents: the first time the table is added under table.ID,
            // later loads clear the existing one. A merge load only appends the new rows to what
            // is already shown.
            if (!isMergeMainEntityItem)
            {
                //添加新的HrTable
                dt.TableName = table.ID;
                // The table name must match table.ID, since bindings and BindingContext lookups
                // use that name.
                if (!ds.Tables.Contains(table.ID))
                {
                    ds.Tables.Add(dt);

                    // All grouped tables share one DataTable, so datatablesource is the same
                    // object for the HrTable and its tempTable entries.
                    foreach (HrTable item in table.tempTable.Values)
                    {
                        item.datatablesource = dt;
                    }
                    table.datatablesource = dt;
                }
                else
                {
                    // A later full load empties the existing table so the new rows replace the old
                    // ones.
                    table.datatablesource.Clear();
                }
            }
            //主表数据包含在主表数据源中，
            //每次过滤主实体变化时都要添加或移出主表数据，再绑定
            table.datatablesource.Merge(dt);
        }
        #region 添加员工
        /// <summary>
        /// 添加指定的员工信息，更新动态表单上的tableGrid中的数据，单行表信息不改变
        /// </summary>
        /// <param name="empids">主表数据量过大时，使用List减少内存占用</param>
        [Obsolete("请使用AddMainEntityItem<T>(IList<T> items)方法替换该方法")]
        public void AddEmployee(List<string> empids)
        {
            // Same as AddMainEntityItem with string ids.
            this.AddMainEntityItem<string>(empids);
        }

        /// <summary>
        /// 添加指定的员工信息，更新动态表单上的tableGrid中的数据，单行表信息不改变
        /// </summary>
        /// <param name="empid"></param>
        [Obsolete("请使用AddMainEntityItem<T>(IList<T> items)方法替换该方法")]
        public void AddEmployee(string empid)
        {
            // Wraps the single id in a list.
            List<string> list = new List<string>();
            list.Add(empid);
            AddEmployee(list);
        }
        #endregion

        #region 移除指定员工
        /// <summary>
        /// 从动态表单的tableGrid中移除指定的员工信息
        /// </summary>
        /// <param name="empids">主表数据量过大时，使用List减少内存占用</param>
        [Obsolete("请使用RemoveMainEntity<T>(IList<T> items)方法替换该方法")]
        public void RemoveEmployee(List<string> empids)
        {
            // Same as RemoveMainEntity with string ids.
            this.RemoveMainEntity<string>(empids);
        }

        /// <summary>
        /// 从动态表单的tableGrid中移除指定的员工信息
        /// </summary>
        /// <param name="empid"></param>
        [Obsolete("请使用RemoveMainEntity<T>(IList<T> items)方法替换该方法")]
        public void RemoveEmployee(string empid)
        {
            // Wraps the single id in a list.
            List<string> list = new List<string>();
            list.Add(empid);
            RemoveEmployee(list);
        }
        #endregion
        /// <summary>
        /// 移除选中某些条件下的指定主实体数据
        /// </summary>
        /// <param name="empids">待增加数据</param>
        /// <returns>重复数据项数目</returns>
        public void RemoveMainEntity<T>(IList<T> items)
        {
            // Builds "colN='id' or colN='id' or ..."; the final " or " (4 characters) is cut off
            // below. int ids are unquoted; ids are not escaped here.
            string strformat = "{0}='{1}' or ";
            // int ids are compared unquoted, for example "col7=5".
            if (typeof(T) == typeof(int))
            {
                strformat = "{0}={1} or ";
            }
            StringBuilder wherefilter = new StringBuilder();
            foreach (object id in items)
            {
                // For ids a and b with key column col7 this gives "col7='a' or col7='b' or ".
                wherefilter.Append(String.Format(strformat, primaryTable.KeyTable.KeyField.FormatStr, id.ToString()));
                // Removal from _mainEntityList lower-cases the id, so it only matches entries that
                // were added in lower case.
                _mainEntityList.Remove(id.ToString().ToLower());
            }
            if (wherefilter.Length > 0)
            {
                // Drops the trailing " or " before running the Select.
                wherefilter.Remove(wherefilter.Length - 4, 4);

                // Ids that are not loaded simply match nothing. An empty match still runs
                // RemoveMainEntity, which then only clamps focus.
                DataRow[] rows = primaryTable.datatablesource.Select(wherefilter.ToString());
                RemoveMainEntity(rows);
            }
        }
        /// <summary>
        /// 移除表单上选中的主实体
        /// </summary>
        public void RemoveSelectedEmp()
        {
            // Nothing to remove before any table exists.
            if (HrTableList.Count == 0)
            {
                return;
            }
            // The grid is found by table ID, the same name ControlFactory gives the navigator
            // control.
            GridView view = (HrFormControl[primaryTable.ID] as UCGridControlNavigator).gridControl1.MainView as GridView;
            // An empty grid returns early before reading selections.
            if (view.DataRowCount == 0)
            {
                return;
            }
            //唯一标识
            string uniqueKey = primaryTable.KeyTable.KeyField.FormatStr;

            // Selected data-row handles as returned by ControlSetting.
            int[] selectRowHandles = ControlSetting.GetSelectedRows(view);
            // With no selection, the focused row is removed, but only if it is a real data row and
            // not the new-item or group row.
            if (selectRowHandles.Length == 0 && view.IsDataRow(view.FocusedRowHandle))
            {
                selectRowHandles = new int[] { view.FocusedRowHandle };//记录Delete掉的rowhandles
            }
            if (selectRowHandles.Length > 0)
            {
                DataRow[] rows = new DataRow[selectRowHandles.Length];
                for (int i = 0; i < selectRowHandles.Length; i++)
                {
                    rows[i] = view.GetDataRow(selectRowHandles[i]);
                    // The entity id is dropped from the tracked list, lower-cased.
                    _mainEntityList.Remove(rows[i][uniqueKey].ToString().ToLower());
                }
                RemoveMainEntity(rows);
            }
        }
        /// <summary>
        /// 所有的子表记录也被移出
        /// 单行表记录不影响
        /// 
        /// 获取关联的多行表格记录，并从数据集中DataTable移除
        /// 不同的模式下，DataTable的存储不一样
        /// </summary>
        /// <param name="dataRows"></param>
        private void RemoveMainEntity(DataRow[] dataRows)
        {
            // Bindings are suspended so the grids do not react to each row removed while parents
            // and children are deleted in turn.
            SuspendBinding();
            try
            {
                GridView view = null;
                // Relation names follow InitField's "<primaryID>_<tableID>" format.
                string relationName = primaryTable.ID + "_";
                // Every table, the primary one included, has its grid focus clamped below, so each
                // must have a grid in HrFormControl.
                foreach (HrTable item in HrTableList)
                {
                    if (item != primaryTable)
                    {
                        foreach (DataRow dr in dataRows)
                        {
                            // Children are fetched twice: by current version and by original
                            // version. The second pass catches rows whose current key no longer
                            // points to this parent but whose original value did.
                            DataRow[] childRow = dr.GetChildRows(relationName + item.ID);
                            foreach (DataRow datarow in childRow)
                            {
                                // Rows.Remove drops the rows outright instead of marking them
                                // deleted, so removal only affects what the form shows and saves.
                                item.datatablesource.Rows.Remove(datarow);
                            }
                            childRow = dr.GetChildRows(relationName + item.ID, DataRowVersion.Original);
                            foreach (DataRow datarow in childRow)
                            {
                                item.datatablesource.Rows.Remove(datarow);
                            }
                        }

                    }
                    // Once rows are gone, the focused handle may point past the end. It is clamped
                    // to the last row, which is -1 when the grid is empty.
                    view = (HrFormControl[item.ID] as UCGridControlNavigator).gridControl1.MainView as GridView;
                    if (view.FocusedRowHandle >= view.DataRowCount)
                    {
                        view.FocusedRowHandle = view.DataRowCount - 1;
                    }
                }
                // Parent rows are removed last, because GetChildRows above needs them still
                // attached to the table.
                foreach (DataRow dr in dataRows)
                {
                    // Parent rows are removed outright as well, so no delete of them reaches the
                    // database on save.
                    primaryTable.datatablesource.Rows.Remove(dr);
                }
                view = (HrFormControl[primaryTable.ID] as UCGridControlNavigator).gridControl1.MainView as GridView;
                if (view.FocusedRowHandle >= view.DataRowCount)
                {
                    view.FocusedRowHandle = view.DataRowCount - 1;
                }
            }
            finally
            {
                ResumeBinding();
            }
        }

        /// <summary>
        /// 判断表单中是否己经存在改员工信息
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public bool IsEmpInHrForm(string empid)
        {
            // Same as IsExistMainEntity.
            return IsExistMainEntity(empid);
        }

        public bool IsExistMainEntity(string entityKey)
        {
            // Only the argument is lower-cased; stored ids are compared exactly as recorded.
            return _mainEntityList.Contains(entityKey.ToLower());
        }
        #endregion

        #region 构造Box相关结构

        private Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataFieldMetadata DataFieldMetadataToSimploySqlBuilder(HrField field)
        {
            // Builds builder field metadata with a fixed size of 100 and type 1. The database name
            // comes from DictField, and the alias is the colN FormatStr.
            Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataFieldMetadata fieldDef = new Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataFieldMetadata(field.DictField.Table, field.DictField.Name, 1);
            fieldDef.DefaultValueStr = "";
            fieldDef.FormatStr = field.FormatStr;
            fieldDef.IsNullable = field.DictField.AllowNull;
            fieldDef.Name = field.DictField.Sys_field_name_;
            fieldDef.Size = 100;
            fieldDef.Table = field.DictField.TableID.ToString();
            fieldDef.TypeID = 1;
            return fieldDef;
        }
        /// <summary>
        /// Views and normal tables are told apart only by the metadata's IsView flag.
        /// </summary>
        private TableType TableTypeToSimploySqlBuilder(bool isview)
        {
            if (isview == false)
            {
                return global::Kingdee.K3.HR.Common.SqlBuilder.Metadata.TableType.Normal;
            }
            return global::Kingdee.K3.HR.Common.SqlBuilder.Metadata.TableType.View;
        }
        private Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataTableMetadata DataTableMetadataToSimploySqlBuilder(HrTable table)
        {
            // Named by the database table name; every field of the wrapper becomes a field of the
            // definition.
            global::Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataTableMetadata dataTable = new global::Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataTableMetadata(table.HrTableMetaData1.Sys_table_name);

            dataTable.Type = TableTypeToSimploySqlBuilder(table.HrTableMetaData1.IsView);
            List<Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataFieldMetadata> fieldList = new List<Kingdee.K3.HR.Common.SqlBuilder.Metadata.DataFieldMetadata>();
            foreach (HrField field in table.HtFieldList.Values)
            {
                fieldList.Add(DataFieldMetadataToSimploySqlBuilder(field));
            }
            dataTable.Fields = fieldList;
            return dataTable;
        }

        #endregion

        private Control FindControlBySourceID(object id)
        {
            // Returns null for an unknown id instead of throwing.
            if (HrFormControl.ContainsKey(id))
            {
                return HrFormControl[id] as Control;
            }
            return null;
        }

        private void dataNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            // Handles Append and Remove for every grid; other buttons fall through to the
            // navigator.
            ControlNavigator navigator = sender as ControlNavigator;
            GridControl ctrl = navigator.NavigatableControl as GridControl;
            GridView view = ctrl.MainView as GridView;
            // Pending cell edits are committed first, so an Append or Remove does not act on a
            // half-edited row.
            navigator.Buttons.EndEdit.DoClick();

            // The HrTable comes from the grid Tag set in ControlFactory.
            HrTable activeTab = (ctrl).Tag as HrTable;
            if (e.Button.ButtonType == NavigatorButtonType.Append)//新建行
            {
                HrFormOperationEventArgs operationArgs = new HrFormOperationEventArgs(activeTab, HrFormOperationStyle.AddRow);
                if (OnHrFormBeforeOperation != null)
                {
                    OnHrFormBeforeOperation(operationArgs);
                }
                // A before-operation subscriber can turn off the default action. The navigator's
                // own handling stays blocked because e.Handled is still set below.
                if (operationArgs.DefaultAction)
                {
                    // A new row is added with a fresh Guid as its main-entity key.
                    DataRow dataRow = AddNewRow(activeTab);
                    HrFormOperationEventArgs operationArgs2 = new HrFormOperationEventArgs(activeTab, HrFormOperationStyle.AddRow);
                    operationArgs2.CurrentDataRow = dataRow;
                    if (OnHrFormAfterOperation != null)
                    {
                        OnHrFormAfterOperation(operationArgs2);
                    }
                    //结束编辑
                    if (operationArgs2.DefaultAction)
                    {
                        // The new row is selected and its edit ended, so it is committed into the
                        // DataTable; a subscriber can turn this off.
                        view.SelectRow(view.FocusedRowHandle);
                        navigator.Buttons.EndEdit.DoClick();
                    }
                }
                e.Handled = true;
            }
            else if (e.Button.ButtonType == NavigatorButtonType.Remove)
            {
                HrFormOperationEventArgs operationArgs = new HrFormOperationEventArgs(activeTab, HrFormOperationStyle.DeleteRow);
                if (OnHrFormBeforeOperation != null)
                {
                    OnHrFormBeforeOperation(operationArgs);
                }
                if (operationArgs.DefaultAction)
                {
                    // The default delete runs through the navigator's own Remove button. This
                    // works here because e.Handled keeps the outer click from doing it a second
                    // time.
                    navigator.Buttons.Remove.DoClick();
                    // After deleting, the focused row is reselected and the grid refocused so
                    // keyboard work continues.
                    view.SelectRow(view.FocusedRowHandle);
                    view.Focus();
                }
                e.Handled = true;
            }

        }
        /// <summary>
        /// 为表添加新行，并将自动生成关联表所需要的主外键值
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public DataRow AddNewRow(HrTable table, Guid keyID)
        {
            DataRow dr;
            // With a grid, the row is added through the view so that it gets focus and uses the
            // grid's new-row handling. Without a grid, the row is built directly and added only
            // after its keys are filled, so required key columns are never empty when it is
            // inserted.
            if (HrFormGridViewDecorator.ContainsKey(table.ID))
            {
                GridViewDecorator gridDeco = HrFormGridViewDecorator[table.ID] as GridViewDecorator;
                // The view adds the row and focuses it, so the focused handle identifies the new
                // row's DataRow.
                gridDeco.GridView.AddNewRow();

                dr = gridDeco.GridView.GetDataRow(gridDeco.GridView.FocusedRowHandle);

                AfterAddNewRow(table, keyID, dr);
            }
            else
            {
                // Without a grid, the row is built from the table's schema.
                dr = table.datatablesource.NewRow();
                AfterAddNewRow(table, keyID, dr);
                table.datatablesource.Rows.Add(dr);
            }
            return dr;
        }

        public void AfterAddNewRow(HrTable table, Guid keyID, DataRow dr)
        {
            // keyID becomes the main entity key of the new row; foreign keys of the grouped tables
            // are copied from it below.
            dr[table.KeyTable.KeyField.FormatStr] = keyID;
            // Each source table grouped under this HrTable gets its keys filled in turn.
            foreach (HrTable item in table.tempTable.Values)
            {
                if (!item.ReadOnly)
                {
                    // A fresh Guid is created only for writable non-key tables whose primary key
                    // is a separate column from their foreign key; otherwise the foreign key copy
                    // below would overwrite it.
                    if (item.KeyField != null && table.KeyTable != item && item.KeyField != item.ForeignKey)
                    {
                        dr[item.KeyField.FormatStr] = System.Guid.NewGuid();
                    }
                    if (item != table.KeyTable)
                    {
                        if (item.HrTableMetaData1.ForeignKeyID != System.Guid.Empty)
                        {
                            // The foreign key receives the main-entity key, which ties the row to
                            // its parent.
                            dr[item.ForeignKey.FormatStr] = dr[table.KeyTable.KeyField.FormatStr];
                        }
                    }
                }
            }
            // Ending the edit commits the key values before the row is shown or added.
            dr.EndEdit();
        }

        /// <summary>
        /// 点击添加按钮(一般由快捷键触发)，方便用户日常操作
        /// </summary>
        /// <param name="table"></param>
        public void AddNewRowWithEvent(HrTable table)
        {
            // Runs the same path as Ctrl+Insert, events included; a table without a grid is
            // ignored.
            onClickOperationButton(HrFormControl[table.ID] as UCGridControlNavigator, HrFormOperationStyle.AddRow);
        }
        /// <summary>
        /// 点击删除按钮(一般由快捷键触发)，方便用户日常操作
        /// </summary>
        /// <param name="table"></param>
        public void DeleteNewRowWithEvent(HrTable table)
        {
            // Runs the same path as Ctrl+Delete and needs at least one selected row.
            onClickOperationButton(HrFormControl[table.ID] as UCGridControlNavigator, HrFormOperationStyle.DeleteRow);
        }
        /// <summary>
        /// 为表添加新行，并将自动生成关联表所需要的主外键值
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public DataRow AddNewRow(HrTable table)
        {
            // A new Guid is used as the main-entity key of the row.
            return AddNewRow(table, Guid.NewGuid());
        }

        #region 数据绑定
        /// <summary>
        /// 清除动态表单对映的数据，但不清除表单结构
        /// 指定表中 ID 在数据集中关联的记录，避免术知道父子表间关系
        /// </summary>
        public void CleraAllData()
        {
            // Child tables are cleared before the primary table, so no relation is left with
            // children whose parent is missing partway through.
            SuspendBinding();
            try
            {
                // primaryTable is used only when tables exist; before the first InitField there
                // are no sources to clear.
                if (HrTableList.Count > 0)
                {
                    // Every non-primary table is emptied first, then the primary table.
                    foreach (HrTable item in HrTableList)
                    {
                        if (item != primaryTable)
                        {
                            item.datatablesource.Clear();
                        }
                    }
                    primaryTable.datatablesource.Clear();
                }
                // Tracked entity ids are dropped with the data.
                _mainEntityList.Clear();
            }
            finally
            {
                ResumeBinding();
            }
        }

        public void RefreshAllData()
        {
            // Each table is reloaded with Parameter, replacing its rows and raising the
            // before-load event.
            foreach (HrTable item in HrTableList)
            {
                RefreshData(item);
            }
        }

        private void RefreshData(HrTable hrtable)
        {
            // A full load with the current Parameter; merged entities added earlier are not
            // included.
            GetHrTableFilter(hrtable, Parameter, false);
        }
        #endregion

        #region table中保存的字段id对应的类和指定id对应的类
        /// <summary>
        /// 在静态类dbinfo中查找表的信息，
        /// 性能可以提升
        /// </summary>
        /// <param name="metaTableID"></param>
        /// <returns></returns>
        private HrTableMetaData FindMetaData(string key)
        {
            // Metadata is cached by lower-cased table id, so the same table is fetched from DBInfo
            // only once per form; ResetForm clears the cache.
            key = key.ToLower();
            if (HrTableMetaDataList.ContainsKey(key))
            {
                return HrTableMetaDataList[key] as HrTableMetaData;
            }
            // A table not in the cache is read from DBInfo and stored under the lower-cased id.
            HrTableMetaData fd = DBInfo.CreateHrTableMetaData(key);
            HrTableMetaDataList.Add(key, fd);
            return fd;
        }

        public void AddBindControl(Control control, string property, HrField field)
        {
            // Any existing binding for the property is removed first, because adding a second one
            // for the same property fails.
            if (control.DataBindings[property] != null)
            {
                control.DataBindings.Remove(control.DataBindings[property]);
            }
            // Binds to the primary table's DataTable by its name and the field's colN column.
            control.DataBindings.Add(property, ds, primaryTable.datatablesource.TableName + "." + field.FormatStr);
        }

        public void AddBindControl(Control control, string property, string metaFieldID)
        {
            string key = metaFieldID.ToLower();
            // Only the first table in HrTableList is searched, and the lookup uses the lower-cased
            // id. Keys made from Guid.ToString() are already lower case.
            if (HrTableList[0].HtFieldList.ContainsKey(key))
            {
                AddBindControl(control, property, HrTableList[0].HtFieldList[key] as HrField);
            }
            else
            {
                // An unknown field id throws with a localized message naming it.
                throw new Exception(String.Format(ResManager.LoadKDString("绑定控件失败，单行表中找不到对应的Key值{0}", "005042014371", SubSystemType.HR), metaFieldID));
            }
        }
        #endregion


        /// <summary>
        /// 通过字段的验证方式格式化数据
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string ValidateField(HrField field, object value)
        {
            // Returns "" when the value passes or the field has no rule; only "email" is checked.
            string formatError = "";
            if (field.AvailabilityString != null && field.AvailabilityString.Length > 0)
            {
                string ss = field.AvailabilityString.ToLower();
                switch (ss)
                {
                    //如果字段包含电子邮箱格式的验证，验证数据输入是否正确
                    case "email":
                        // Null and empty values pass; the required check in SaveForm handles them.
                        if (value != System.DBNull.Value && value.ToString().Length > 0
                            && !RuleCheckUtil.CheckEmail(value as string))
                        {
                            formatError = ResManager.LoadKDString("电子邮箱格式不正确!", "005042014372", SubSystemType.HR);
                        }
                        break;
                    default:
                        break;
                }
            }
            return formatError;
        }

        /// <summary>
        /// 显示预览
        /// </summary>
        public void ShowPrintPreview()
        {
            // Previews the layout as currently arranged.
            m_layout.ShowPrintPreview();
        }

        /// <summary>
        /// 判断表单是修改否已经被修改
        /// </summary>
        public bool IsModify
        {
            get
            {
                // Same focus trick as SaveForm, so the active editor's value is committed before
                // the check.
                TextBox textbox = new TextBox();
                textbox.Location = new Point(m_layout.Width, m_layout.Height);
                m_layout.Controls.Add(textbox);
                textbox.Focus();
                textbox.Visible = false;
                m_layout.Controls.Remove(textbox);

                foreach (HrTable table in HrTableList)
                {
                    m_layout.BindingContext[ds, table.ID].EndCurrentEdit();
                }
                // Calling this commits pending edits as a side effect, in the same way SaveForm
                // does.
                return ds.HasChanges();
            }
        }


        #region 控制DataTable中的数据更改，用于新添表，修改信息时
        /*
         * 动态表单需要使用Hrtable中的值为控件对象绑定控件
         * 绑定时需要使用最新的数据
         * 由于不知道DataSet何时改变表信息，tableLisit需要知道最新消息
         * 所以使DataSet冻结绑定
         */

        /// <summary>
        /// 控制控件与数据源的绑定
        /// </summary>
        private void SuspendBinding()
        {
            // One currency manager per table, taken from the layout's BindingContext for ds and
            // the table ID.
            foreach (HrTable ht in HrTableList)
            {
                m_layout.BindingContext[ds, ht.ID].SuspendBinding();
            }
        }
        private void ResumeBinding()
        {
            // Resumes each manager in the same order used to suspend them.
            foreach (HrTable ht in HrTableList)
            {
                m_layout.BindingContext[ds, ht.ID].ResumeBinding();

            }
        }
        #endregion

        /// <summary>
        /// 是否有错误行
        /// </summary>
        /// <returns></returns>
        private bool HasError()
        {
            // Stops at the first table with any Error-type row message.
            bool hasError = false;
            foreach (HrTable item in HrTableList)
            {
                int len = item.GetRowError(HrFormInfoType.Error).Length;
                if (len > 0)
                {
                    hasError = true;
                    break;
                }
            }
            return hasError;
        }
        private HrTable[] GetNotSuccessHrTable()
        {
            // Collects tables whose DataTable reports row errors after the merge in SaveForm.
            List<HrTable> temp = new List<HrTable>();
            foreach (HrTable item in HrTableList)
            {
                if (item.datatablesource.HasErrors)
                {
                    temp.Add(item);
                }
            }

            HrTable[] arr = new HrTable[temp.Count];
            temp.CopyTo(arr);
            return arr;
        }


        //动态界面初始化

        public void InitForm(XmlDocument doc)
        {
            //表信息与结构的包装类
            InitField();
            //由xml文件生成从左到右
            //forms表
            InitGenForm(doc);
        }


        #region 由xml文件生成动态从左到右生成窗口
        /// <summary>
        /// 按xml布局配置生成表单控件
        /// </summary>
        private void InitGenForm(XmlDocument doc)
        {
            // Single-table editors are not data-bound in this path; AddBindControl can bind them
            // afterwards.
            m_layout.BeginUpdate();
            RemoveAllControl();
            //生成工作区的界面

            foreach (HrTable table in HrTableList)
            {//控件,数据集绑定
                if (table.ShowStyle == TableShowStyle.Single)
                {
                    foreach (HrField item in table.HtFieldList.Values)
                    {
                        if (item.isCreateControl)
                        {
                            Control ctrl = ControlFactory(item, table);
                            HrFormControl.Add(ctrl.Name, ctrl);
                            LayoutControlItem layItem = m_layout.AddItem(item.GridShowName, ctrl);
                            layItem.Name = "lay_" + ctrl.Name;
                        }
                    }

                    DXErrorProvider dxErrorProvider = new DXErrorProvider(m_layout);
                    dxErrorProvider.DataSource = ds;
                    dxErrorProvider.DataMember = table.ID;
                }
                else
                {
                    if (table.isCreateControl)
                    {
                        ControlFactory(table);
                    }
                }
            }
            ///加载布局
            if (doc != null)
            {
                // A null document keeps the generated default layout.
                SetLayout(doc);
            }
            m_layout.EndUpdate();
        }

        /// <summary>
        /// 表单配置应用系统设置
        /// </summary>
        /// <param name="doc"></param>
        private void SetLayout(XmlDocument doc)
        {
            // The layout is taken from the document rather than the scheme.
            string layoutXml = GetLayOutSetting(doc);
            byte[] info = System.Text.Encoding.UTF8.GetBytes(layoutXml);
            MemoryStream ms = new MemoryStream(info);
            m_layout.RestoreLayoutFromStream(ms);
            // Captions are refreshed only when a scheme was loaded.
            if (schemeInfo != null)
            {
                ResetLayoutItemText(schemeInfo);
            }
        }
        #endregion
        /// <summary>
        /// 换取配置文件中的数据，应该移进BLL层
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string GetLayOutSetting(XmlDocument doc)
        {
            // The layout XML is read from the second child element of the document root; a
            // document with fewer children throws here.
            XmlNode node = doc.DocumentElement.ChildNodes[1];
            // The layout is returned as the node's inner XML text.
            return node.InnerXml;
        }

        /// <summary>
        /// 动态表单保存时表格的排序问题
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private List<HrTable> SortHrTableByKey(HrTable table)
        {
            // The key table is moved to the front; the other tables keep their enumeration order.
            List<HrTable> list = new List<HrTable>();
            foreach (HrTable item in table.tempTable.Values)
            {
                if (item == table.KeyTable)
                {
                    list.Insert(0, item);
                }
                else
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取表的类型
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private HrFormInfoType GetInfoType(string info)
        {
            // An empty message is rejected. A message holding any of these codes is treated as
            // information, and all others as errors.
            if (info.Length == 0) throw new Exception("GetInfoType is wrong");
            // Messages default to Error unless one of the listed codes occurs in the text.
            HrFormInfoType type = HrFormInfoType.Error;
            if (info.IndexOf((1656470913).ToString()) > -1 || info.IndexOf((250850795).ToString()) > -1 || info.IndexOf((1306818687).ToString()) > -1 || info.IndexOf((1306818689).ToString()) > -1)
            {
                type = HrFormInfoType.Information;
            }
            return type;
        }


        //添加部门。员工批量修改界面使用的Hrtable信息
        private void AddBTFieldToHrtable(string metaFieldID, string metaTableID, HrTable hrtable, int sequence)
        {

            // Builds a read-only field from the fixed ids, with its own control.
            HrField field = new HrField(
                new HrFieldMetaData(new Guid(metaFieldID), new Guid(metaTableID)));
            // The key is the field id in Guid format, and the relations in InitField look the
            // field up by the same id.
            field.key = new Guid(metaFieldID).ToString();
            // The sequence places the column among the fixed batch-edit columns.
            field.Sequence = sequence;
            field.ReadOnly = true;
            field.isCreateControl = true;
            hrtable.HtFieldList.Add(field.key, field);
        }
        /// <summary>
        /// 获取指定单元格中的数据
        /// </summary>
        /// <param name="metafieldID"></param>
        /// <param name="hrtable"></param>
        /// <returns></returns>
        private DataColumn GetColumnByFieldID(string metafieldID, HrTable hrtable)
        {
            // The field is looked up by id in the HrTable; a missing field throws a null reference
            // before the column is read.
            return hrtable.datatablesource.Columns[hrtable.GetHrFieldByFieldID(metafieldID).FormatStr];
        }

        /// <summary>
        /// 获取数字编辑控件的应用样式
        /// </summary>
        /// <param name="strMask"></param>
        /// <returns></returns>
        public static string GetNumericEditMaskString(int datalength, int weisu)
        {
            // Rejects a scale larger than the total length, since the integer part would need a
            // negative digit count. Equal values are allowed and still give a mask with a single
            // leading "0".
            if (datalength < weisu)
            {
                throw new System.Exception("datalength is smaller than weisu");
            }
            StringBuilder strbulider = new StringBuilder();
            // Integer digits are datalength - weisu; one of them is the mandatory "0" appended
            // below, so the loop emits one fewer "#". Example: datalength 10, weisu 2 gives
            // "#######0.##" (7 "#" + "0" + "." + 2 "#").
            for (int i = 0; i < datalength - weisu - 1; i++)
            {
                strbulider.Append("#");
            }
            strbulider.Append("0");
            // A scale of zero yields an integer-only mask with no decimal point, e.g. datalength
            // 5, weisu 0 gives "####0".
            if (weisu > 0)
            {
                strbulider.Append(".");
                for (int i = 0; i < weisu; i++)
                {
                    strbulider.Append("#");
                }
            }
            return strbulider.ToString();
        }

        /// <summary>
        /// 将动态生成后的布局控件与scheme包含的显示名称相关联
        /// </summary>
        /// <param name="schemeInfo"></param>
        public void ResetLayoutItemText(SchemeInfo schemeInfo)
        {
            // Renames layout items, group bands and tab pages after a saved layout is restored, so
            // captions follow the current scheme.
            m_layout.BeginUpdate();
            foreach (HrTable table in HrTableList)
            {
                if (table.ShowStyle == TableShowStyle.Single)
                {
                    foreach (HrField item in table.HtFieldList.Values)
                    {
                        if (item.isCreateControl)
                        {
                            // Single editors are found by "lay_control_field_" + key, the name
                            // InitGenForm gave their items.
                            BaseLayoutItem layoutItem = m_layout.Items.FindByName(String.Format("lay_control_field_{0}", item.key));
                            if (layoutItem != null)
                            {
                                layoutItem.Text = item.GridShowName;
                            }
                        }
                    }
                }
                else
                {
                    if (table.isCreateControl)
                    {
                        // Grid layout items are named "lay_" + table ID, so this lookup by the
                        // bare ID only finds items named that way in the restored layout.
                        BaseLayoutItem layoutItem = m_layout.Items.FindByName(table.ID.ToString());
                        if (layoutItem != null)
                        {
                            layoutItem.Text = table.Name;
                        }
                    }
                }
            }
            // Group captions are matched by group id, the name given to the bands.
            foreach (SchemeSingleGroup ssg in schemeInfo.SchemeSingleGroupList)
            {
                BaseLayoutItem layoutItem = m_layout.Items.FindByName(ssg.GroupID.ToString());
                if (layoutItem != null)
                {
                    layoutItem.Text = ssg.GroupName;
                }
            }
            // The multi-row tab group is found by this fixed name in the restored layout.
            TabbedControlGroup tabGroup = m_layout.Items.FindByName(TAB_GROUP_MULTI_NAME) as TabbedControlGroup;
            if (tabGroup != null)
            {
                bool hasTag = false;
                // Tab pages are walked backwards so RemoveAt does not shift pages that have not
                // been checked yet. A page stays only if its name, parsed as a Guid, matches a
                // multi-row group that has at least one field.
                for (int i = tabGroup.TabPages.Count - 1; i >= 0; i--)
                {
                    hasTag = false;
                    LayoutGroup layoutGroup = tabGroup.TabPages[i];
                    foreach (SchemeMultiGroup smg in schemeInfo.SchemeMultiGroupList)
                    {
                        // Each page name is parsed as a Guid; a page whose name is not a Guid
                        // makes this throw.
                        if (smg.TableID == new Guid(layoutGroup.Name))
                        {
                            if (smg.SchemeMultiDetailList.Count > 0)
                            {
                                hasTag = true;
                            }
                        }
                    }
                    if (!hasTag)
                    {
                        // The page's index is looked up again before removal.
                        int index = tabGroup.TabPages.IndexOf(layoutGroup);
                        tabGroup.TabPages.RemoveAt(index);

                    }
                }
            }
            m_layout.EndUpdate();
        }

        /// <summary>
        /// Name of the tabbed group that holds the multi-row tables in saved layouts.
        /// </summary>
        public readonly static string TAB_GROUP_MULTI_NAME = "TabGroup_Muti";
    }
}
