/*
 * Lets a user find employees either through a saved filter scheme or through quick-filter lookup
 * fields, lists them in a DevExpress grid, and exposes the selection as DataRows, Guid IDs or a
 * T-SQL batch that fills a #EmpSelected temp table. Load creates the EmpFiltrateSql query builder
 * and the grid columns. It then either sets up the lookup editors and loads the default scheme,
 * or, in affair mode, binds the rows handed to the constructor. ReloadEmployees picks the
 * condition source from the selected tab, builds SQL, fetches a DataTable through a remoting
 * proxy, and passes it to ReloadData. ReloadData replaces or merges the cached table, restores the
 * sort and reselects the earlier employees. Selection changes restart a 200 ms timer whose tick
 * raises SelectedEmployeesChange, and _allowChangeSelection holds that event back during reloads,
 * programmatic selection and sorting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.Controls;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.BusinessProxy;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.Controls.CommonCtrls;
using Kingdee.K3.HR.HRControl;
using Kingdee.Controls;

namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    /// <summary>
    /// 职员选择器
    /// </summary>
    public class EmployeeSelector : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Owns the image collection and the timer created in InitializeComponent, so Dispose
        /// releases both through this one container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Image list for btnShowFilter; btnShowFilter_Click switches between index 0 (panel
        /// expanded) and index 1 (panel collapsed).
        /// </summary>
        private DevExpress.Utils.ImageCollection images;
        /// <summary>
        /// Debounce timer: gridView_SelectionChanged starts or restarts it, its Tick calls
        /// OnSelectedEmployeesChange, and that method stops it again before raising the event.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// The employee grid. After ReloadData its DataSource is the cached table's DefaultView,
        /// while InitAffairEmployeeView and SetGridView bind the DataTable itself.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridEmployee;
        /// <summary>
        /// Main view of gridEmployee. Every selection property reaches it through
        /// gridEmployee.MainView, so it is the same instance the handlers below work on.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Floats over the grid's top-right corner. RelocateAppendButton positions it, and its
        /// Click raises AppendEmployeeButtonClick.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnAppendEmployee;
        /// <summary>
        /// Vertical split: Panel1 holds the search tabs and buttons, Panel2 holds the grid and the
        /// append button. The Enabled property below toggles this container.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// InitControls binds this lookup to four status key/value pairs, keyed 1 to 4, through
        /// LookupEditDecorator.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit replookStatus;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// Tab 0 opens the schema editor of schemaBaseSelector1, and any other tab opens the
        /// FrmConditionOfSelect dialog. Either result is applied by ReloadFilterScheme.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnScheme;
        /// <summary>
        /// Index 0 merges new results into the current list, and index 1 replaces the list.
        /// ReloadData reads SelectedIndex on every reload.
        /// </summary>
        private Kingdee.K3.Controls.CommonCtrls.KDRadioGroup rdgType;
        /// <summary>
        /// Runs a reload from the active tab without reselecting the previous employees.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnFilter;
        /// <summary>
        /// Tab 0 is the saved-scheme page and tab 1 is the quick-filter page. SelectedTabPageIndex
        /// decides which query path ReloadEmployees takes.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabSearchControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Scheme picker. The main constructor gives it the permission menu ID and the base scheme
        /// parser, and ReloadEmployees calls its CheckData and GetFiltrateParser.
        /// </summary>
        private SchemaBaseSelector schemaBaseSelector1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// Quick-filter grid of labels and ButtonEdit lookups. Row 2 holds the group-leader editor,
        /// and ShowQuickFilterPanel and ShowGroupLeaderControl change its height and row heights.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Stays visible when the panel is collapsed. InitControls gives it the display field
        /// EMPLOYEECODE, and typed or picked codes are matched against HM_Employees.Code.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnEmpCode;
        /// <summary>
        /// Typed text is matched with like against HM_Employees.Name, and picked rows are matched
        /// with = on the same column.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnEmpName;
        /// <summary>
        /// Tag ATSGroupLeader names its lookup. Picked rows are matched on EM_ID in the Leader
        /// table, and typed text on both Code and Name.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnGroupLeader;
        /// <summary>
        /// Unit lookup. Unlike the other editors, both picked and typed values are matched with
        /// like, and typed text also checks fullName.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnUnitCode;
        /// <summary>
        /// Expands or collapses the quick-filter panel through btnShowFilter_Click.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnShowFilter;
        /// <summary>
        /// Job lookup. Picked rows are matched on ORG_Job.ID, and typed text on Name only.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnJob;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Position lookup. Picked rows supply PositionCode matched against ORG_Position.Code, and
        /// typed text is tried against Code and Name.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btnPosition;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Disposing the container releases the timer and images before the base class tears down
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and takes captions, sizes and editor buttons from the resource file.
        /// It also sets the Tag strings that InitControls turns into lookup names and the two
        /// rdgType items that ReloadData reads by index, and it wires the grid, button, timer and
        /// control events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeSelector));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.xtraTabSearchControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.schemaBaseSelector1 = new SchemaBaseSelector();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.tlpFilter = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnEmpCode = new DevExpress.XtraEditors.ButtonEdit();
            this.btnEmpName = new DevExpress.XtraEditors.ButtonEdit();
            this.btnGroupLeader = new DevExpress.XtraEditors.ButtonEdit();
            this.btnUnitCode = new DevExpress.XtraEditors.ButtonEdit();
            this.btnShowFilter = new DevExpress.XtraEditors.SimpleButton();
            this.images = new DevExpress.Utils.ImageCollection(this.components);
            this.btnJob = new DevExpress.XtraEditors.ButtonEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnPosition = new DevExpress.XtraEditors.ButtonEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdgType = new Kingdee.K3.Controls.CommonCtrls.KDRadioGroup();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnScheme = new DevExpress.XtraEditors.SimpleButton();
            this.btnFilter = new DevExpress.XtraEditors.SimpleButton();
            this.btnAppendEmployee = new DevExpress.XtraEditors.SimpleButton();
            this.gridEmployee = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.replookStatus = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabSearchControl)).BeginInit();
            this.xtraTabSearchControl.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.tlpFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmpCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmpName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGroupLeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUnitCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.images)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnJob.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdgType.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEmployee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.replookStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.xtraTabSearchControl);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel2.Controls.Add(this.btnAppendEmployee);
            this.splitContainerControl1.Panel2.Controls.Add(this.gridEmployee);
            this.splitContainerControl1.SplitterPosition = 247;
            // 
            // xtraTabSearchControl
            // 
            resources.ApplyResources(this.xtraTabSearchControl, "xtraTabSearchControl");
            this.xtraTabSearchControl.Name = "xtraTabSearchControl";
            this.xtraTabSearchControl.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabSearchControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.schemaBaseSelector1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // schemaBaseSelector1
            // 
            resources.ApplyResources(this.schemaBaseSelector1, "schemaBaseSelector1");
            this.schemaBaseSelector1.Name = "schemaBaseSelector1";
            this.schemaBaseSelector1.ShowSearchButton = false;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.tlpFilter);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // tlpFilter
            // 
            resources.ApplyResources(this.tlpFilter, "tlpFilter");
            this.tlpFilter.Controls.Add(this.label2, 0, 1);
            this.tlpFilter.Controls.Add(this.label3, 0, 2);
            this.tlpFilter.Controls.Add(this.label1, 0, 0);
            this.tlpFilter.Controls.Add(this.label4, 0, 3);
            this.tlpFilter.Controls.Add(this.btnEmpCode, 1, 0);
            this.tlpFilter.Controls.Add(this.btnEmpName, 1, 3);
            this.tlpFilter.Controls.Add(this.btnGroupLeader, 1, 2);
            this.tlpFilter.Controls.Add(this.btnUnitCode, 1, 1);
            this.tlpFilter.Controls.Add(this.btnShowFilter, 3, 2);
            this.tlpFilter.Controls.Add(this.btnJob, 1, 5);
            this.tlpFilter.Controls.Add(this.label5, 0, 4);
            this.tlpFilter.Controls.Add(this.label6, 0, 5);
            this.tlpFilter.Controls.Add(this.btnPosition, 1, 4);
            this.tlpFilter.Name = "tlpFilter";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnEmpCode
            // 
            resources.ApplyResources(this.btnEmpCode, "btnEmpCode");
            this.btnEmpCode.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnEmpCode.Name = "btnEmpCode";
            this.btnEmpCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnEmpCode.Properties.Buttons"))), resources.GetString("btnEmpCode.Properties.Buttons1"), ((int)(resources.GetObject("btnEmpCode.Properties.Buttons2"))), ((bool)(resources.GetObject("btnEmpCode.Properties.Buttons3"))), ((bool)(resources.GetObject("btnEmpCode.Properties.Buttons4"))), ((bool)(resources.GetObject("btnEmpCode.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnEmpCode.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnEmpCode.Tag = "employee";
            // 
            // btnEmpName
            // 
            resources.ApplyResources(this.btnEmpName, "btnEmpName");
            this.btnEmpName.EnterMoveNextControl = true;
            this.btnEmpName.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnEmpName.Name = "btnEmpName";
            this.btnEmpName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnEmpName.Properties.Buttons"))), resources.GetString("btnEmpName.Properties.Buttons1"), ((int)(resources.GetObject("btnEmpName.Properties.Buttons2"))), ((bool)(resources.GetObject("btnEmpName.Properties.Buttons3"))), ((bool)(resources.GetObject("btnEmpName.Properties.Buttons4"))), ((bool)(resources.GetObject("btnEmpName.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnEmpName.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnEmpName.Tag = "employee";
            // 
            // btnGroupLeader
            // 
            resources.ApplyResources(this.btnGroupLeader, "btnGroupLeader");
            this.btnGroupLeader.EnterMoveNextControl = true;
            this.btnGroupLeader.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnGroupLeader.Name = "btnGroupLeader";
            this.btnGroupLeader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnGroupLeader.Properties.Buttons"))), resources.GetString("btnGroupLeader.Properties.Buttons1"), ((int)(resources.GetObject("btnGroupLeader.Properties.Buttons2"))), ((bool)(resources.GetObject("btnGroupLeader.Properties.Buttons3"))), ((bool)(resources.GetObject("btnGroupLeader.Properties.Buttons4"))), ((bool)(resources.GetObject("btnGroupLeader.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnGroupLeader.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnGroupLeader.Tag = "ATSGroupLeader";
            // 
            // btnUnitCode
            // 
            resources.ApplyResources(this.btnUnitCode, "btnUnitCode");
            this.btnUnitCode.EnterMoveNextControl = true;
            this.btnUnitCode.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnUnitCode.Name = "btnUnitCode";
            this.btnUnitCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnUnitCode.Properties.Buttons"))), resources.GetString("btnUnitCode.Properties.Buttons1"), ((int)(resources.GetObject("btnUnitCode.Properties.Buttons2"))), ((bool)(resources.GetObject("btnUnitCode.Properties.Buttons3"))), ((bool)(resources.GetObject("btnUnitCode.Properties.Buttons4"))), ((bool)(resources.GetObject("btnUnitCode.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnUnitCode.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnUnitCode.Tag = "unit";
            // 
            // btnShowFilter
            // 
            resources.ApplyResources(this.btnShowFilter, "btnShowFilter");
            this.btnShowFilter.ImageIndex = 0;
            this.btnShowFilter.ImageList = this.images;
            this.btnShowFilter.Name = "btnShowFilter";
            this.btnShowFilter.TabStop = false;
            // 
            // images
            // 
            this.images.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("images.ImageStream")));
            // 
            // btnJob
            // 
            resources.ApplyResources(this.btnJob, "btnJob");
            this.btnJob.EnterMoveNextControl = true;
            this.btnJob.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnJob.Name = "btnJob";
            this.btnJob.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnJob.Properties.Buttons"))), resources.GetString("btnJob.Properties.Buttons1"), ((int)(resources.GetObject("btnJob.Properties.Buttons2"))), ((bool)(resources.GetObject("btnJob.Properties.Buttons3"))), ((bool)(resources.GetObject("btnJob.Properties.Buttons4"))), ((bool)(resources.GetObject("btnJob.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnJob.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnJob.Tag = "job";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnPosition
            // 
            resources.ApplyResources(this.btnPosition, "btnPosition");
            this.btnPosition.EnterMoveNextControl = true;
            this.btnPosition.MinimumSize = new System.Drawing.Size(110, 0);
            this.btnPosition.Name = "btnPosition";
            this.btnPosition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnPosition.Properties.Buttons"))), resources.GetString("btnPosition.Properties.Buttons1"), ((int)(resources.GetObject("btnPosition.Properties.Buttons2"))), ((bool)(resources.GetObject("btnPosition.Properties.Buttons3"))), ((bool)(resources.GetObject("btnPosition.Properties.Buttons4"))), ((bool)(resources.GetObject("btnPosition.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnPosition.Properties.Buttons6"))), ((System.Drawing.Image)(null)))});
            this.btnPosition.Tag = "position";
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Controls.Add(this.panel2);
            this.panelControl1.Controls.Add(this.panel1);
            this.panelControl1.Name = "panelControl1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdgType);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // rdgType
            // 
            resources.ApplyResources(this.rdgType, "rdgType");
            this.rdgType.MinimumSize = new System.Drawing.Size(170, 0);
            this.rdgType.Name = "rdgType";
            this.rdgType.Properties.AllowFocused = false;
            this.rdgType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rdgType.Properties.Appearance.Options.UseBackColor = true;
            this.rdgType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.rdgType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "追加列表"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "刷新列表")});
            this.rdgType.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnScheme);
            this.panel1.Controls.Add(this.btnFilter);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnScheme
            // 
            resources.ApplyResources(this.btnScheme, "btnScheme");
            this.btnScheme.Name = "btnScheme";
            this.btnScheme.TabStop = false;
            this.btnScheme.Click += new System.EventHandler(this.btnScheme_Click);
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnAppendEmployee
            // 
            resources.ApplyResources(this.btnAppendEmployee, "btnAppendEmployee");
            this.btnAppendEmployee.Name = "btnAppendEmployee";
            this.btnAppendEmployee.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnAppendEmployee_PreviewKeyDown);
            this.btnAppendEmployee.Click += new System.EventHandler(this.btnAppendEmployee_Click);
            this.btnAppendEmployee.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnAppendEmployee_KeyDown);
            // 
            // gridEmployee
            // 
            this.gridEmployee.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.gridEmployee, "gridEmployee");
            this.gridEmployee.EmbeddedNavigator.Name = "";
            this.gridEmployee.MainView = this.gridView;
            this.gridEmployee.Name = "gridEmployee";
            this.gridEmployee.PrintingSystem = null;
            this.gridEmployee.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView1});
            this.gridEmployee.DataSourceChanged += new System.EventHandler(this.gridEmployee_DataSourceChanged);
            this.gridEmployee.LocationChanged += new System.EventHandler(this.gridEmployee_LocationChanged);
            // 
            // gridView
            // 
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gridEmployee;
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.IndicatorWidth = 35;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowAutoFilterRow = true;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView_CustomUnboundColumnData);
            this.gridView.EndSorting += new System.EventHandler(this.gridView_EndSorting);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView_SelectionChanged);
            this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            this.gridView.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView_CustomDrawRowIndicator);
            this.gridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
            this.gridView.ColumnFilterChanged += new System.EventHandler(this.gridView_ColumnFilterChanged);
            this.gridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.gridView_ShowGridMenu);
            this.gridView.StartSorting += new System.EventHandler(this.gridView_StartSorting);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridEmployee;
            this.gridView1.Name = "gridView1";
            // 
            // replookStatus
            // 
            resources.ApplyResources(this.replookStatus, "replookStatus");
            this.replookStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("replookStatus.Buttons"))))});
            this.replookStatus.Name = "replookStatus";
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // EmployeeSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainerControl1);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "EmployeeSelector";
            this.Load += new System.EventHandler(this.EmployeeSelector_Load);
            this.Resize += new System.EventHandler(this.EmployeeSelector_Resize);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EmployeeSelector_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EmployeeSelector_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabSearchControl)).EndInit();
            this.xtraTabSearchControl.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.tlpFilter.ResumeLayout(false);
            this.tlpFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmpCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmpName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGroupLeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUnitCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.images)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnJob.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdgType.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEmployee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.replookStatus)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each read creates a new IConditionOfSelect proxy. ReloadEmployees uses it to run the
        /// built SQL through GetReportDT.
        /// </summary>
        private IConditionOfSelect _iCondition
        {
            get
            {
                return RemotingHelper.CreateProxy<IConditionOfSelect>();
            }
        }

        /// <summary>
        /// Like _iCondition, each read creates a fresh ITableInfo proxy rather than reusing one.
        /// </summary>
        private ITableInfo _tableInfo
        {
            get
            {
                return RemotingHelper.CreateProxy<ITableInfo>();
            }
        }

        /// <summary>
        /// Chooses between the two query paths in the private ReloadEmployees: quick-filter
        /// editors, or a parsed filter scheme.
        /// </summary>
        private enum ConditionSource
        {
            FromQuickFilter,
            FromFilterScheme
        }

        /// <summary>
        /// Raised from the timer tick with _args, which holds the previous and current focused
        /// handles and rows.
        /// </summary>
        public event SelectedEmployeesChangeEventHandler SelectedEmployeesChange;

        /// <summary>
        /// Raised on every DataSource assignment with IsChanged set, so one ReloadData call raises
        /// it twice.
        /// </summary>
        public event SelectedEmployeesDataChangeEventHandler SelectedEmployeesDataChange;

        public event System.EventHandler AppendEmployeeButtonClick;

        /// <summary>
        /// Raised only when the preceding mouse-down hit a data row inside the column area.
        /// gridView_MouseDown decides this.
        /// </summary>
        public event System.EventHandler EmployeeSelectorDoubleClick;

        /// <summary>
        /// Collapsed height of tlpFilter, also used as the row 0 height when the panel is
        /// collapsed.
        /// </summary>
        private const int FILTERPANELMINHEIGHT = 28;

        /// <summary>
        /// Expanded height of tlpFilter. When the group-leader row is hidden, one BUTTONEDITHEIGHT
        /// is taken off it.
        /// </summary>
        private const int FILTERPANELMAXHEIGHT = 176;

        /// <summary>
        /// Height of one editor row in tlpFilter. It is restored to row 2 when the group leader is
        /// shown again.
        /// </summary>
        private const int BUTTONEDITHEIGHT = 24;

        /// <summary>
        /// Milliseconds of quiet after the last selection change before SelectedEmployeesChange is
        /// raised.
        /// </summary>
        private const int SELECTIONCHANGEINTERVAL = 200;

        /// <summary>
        /// Key for the filter scheme fields, the parser's schema name and the default scheme that
        /// ReloadDefaultFilterScheme loads.
        /// </summary>
        private readonly string FILTERSCHEMENAME = "EmployeeFilterScheme";

        /// <summary>
        /// Starts true to match the designer layout. The ShowGroupLeaderControl setter acts only
        /// when the new value differs from it.
        /// </summary>
        private bool _showGroupLeaderControl = true;

        /// <summary>
        /// Gate checked by OnSelectedEmployeesChange. ReloadData, SelectEmployees and StartSorting
        /// clear it, while EndSorting, the focus handler and the filter handler set it again.
        /// </summary>
        private bool _allowChangeSelection = true;

        private string _schemeCondition = string.Empty;

        private string _schemeSortString = string.Empty;

        /// <summary>
        /// Query builder created in Load. Both query paths in ReloadEmployees dereference it, so
        /// they depend on Load having run.
        /// </summary>
        private EmpFiltrateSql _EmpSql;

        /// <summary>
        /// Table shown by the grid. In append mode ReloadData merges later results into it, keyed
        /// on EM_ID.
        /// </summary>
        private DataTable _employeeData;

        /// <summary>
        /// Cache behind EmployeeDataTable. gridEmployee_DataSourceChanged resets it from the grid's
        /// DataSource.
        /// </summary>
        private DataTable _selectEmployeeData;

        /// <summary>
        /// Arguments for the next SelectedEmployeesChange. The focus handler rebuilds them,
        /// ReloadData resets them with int.MinValue, and OnSelectedEmployeesChange creates them
        /// with -1 handles if none exist yet.
        /// </summary>
        private SelectedEmployeesChangeEventArgs _args;
        /// <summary>
        /// True while the quick-filter panel is expanded. InitControls starts it false, and
        /// btnShowFilter_Click flips it.
        /// </summary>
        private bool _showDetailFilter;
        private int[] _selectedEmpArray;
        /// <summary>
        /// IDs captured before a reselecting reload, so ReloadData can select the same employees in
        /// the new rows.
        /// </summary>
        private Guid[] _selectedEmpIDArray;
        /// <summary>
        /// One-shot flag. ReloadEmployees sets it, and ReloadData clears it when it uses
        /// _selectedEmpIDArray.
        /// </summary>
        private bool _isReselectEmp;
        /// <summary>
        /// When true, selection changes do not start or restart the debounce timer.
        /// </summary>
        private bool _disabledSelectionEvent;
        /// <summary>
        /// Last source used for a reload. The public ReloadEmployees overload sets it per tab and
        /// passes it on.
        /// </summary>
        private ConditionSource _conditionSource;
        /// <summary>
        /// Set on each grid mouse-down and checked by the double-click handler.
        /// </summary>
        private bool _allowRaiseDoubleClickEvent;
        /// <summary>
        /// Passed to the scheme selector and the scheme dialog, to each lookup decorator in
        /// InitControls, and to EmpFiltrateSql in Load.
        /// </summary>
        private Guid _permissionMenuID;
        /// <summary>
        /// Extra conditions. They are appended to the quick-filter list, or passed as
        /// ConditionParams on the scheme path.
        /// </summary>
        private List<F7FieldCondition> m_extendedConditionList;
        /// <summary>
        /// Base scheme parser loaded from the report XML in the main constructor. The affair
        /// constructor leaves it null.
        /// </summary>
        private ParseFiltrate m_FiltrateSchemeParser;
        /// <summary>
        /// Parser of the chosen scheme. Null sends the private ReloadEmployees down the
        /// quick-filter path.
        /// </summary>
        private ParseFiltrate _schemeFiltrate;
        /// <summary>
        /// NoAffair from the main constructor. Load switches on it to choose between the normal
        /// setup and the fixed affair view.
        /// </summary>
        private AffairEmployeeType m_affairEmpType;
        /// <summary>
        /// Column definitions used by AddAffairColumn in affair mode.
        /// </summary>
        private ProjectDatas m_projectDatas;

        /// <summary>
        /// Multi-select with Guid.Empty as the permission menu ID.
        /// </summary>
        public EmployeeSelector()
            : this(true)
        {
            
        }

        /// <summary>
        /// Multi-select with the given permission menu ID.
        /// </summary>
        public EmployeeSelector(Guid permissionMenuID)
            : this(true, permissionMenuID)
        {

        }

        /// <summary>
        /// Chains to the main constructor with Guid.Empty, so no menu-specific permission ID is
        /// set.
        /// </summary>
        public EmployeeSelector(bool allowMultiSelect) : this(allowMultiSelect, Guid.Empty)
        {

        }

        /// <summary>
        /// This constructor is the affair-mode variant: it hides the search pane and append button
        /// and shows only the supplied rows. It never creates the scheme parser.
        /// </summary>
        public EmployeeSelector(AffairEmployeeType affairEmpType, DataTable empData, ProjectDatas projectDatas)
        {
            InitializeComponent();
            btnScheme.Image = ResManager.LoadImage("imgTbtn_stafferbatch");
            ((gridEmployee.MainView as GridView).OptionsSelection).MultiSelect = true;
            this.m_affairEmpType = affairEmpType;
            // The supplied table is kept as-is and bound later by InitAffairEmployeeView during
            // Load.
            this._employeeData = empData;
            this.m_projectDatas = projectDatas;
            this.tlpFilter.Visible = false;
            // Only Panel2 is shown, so the search tabs, radio group and scheme/filter buttons in
            // Panel1 are hidden.
            this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            this.btnAppendEmployee.Visible = false;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Normal constructor: it sets the selection mode, sets up the debounce timer, and builds
        /// the base scheme parser that the scheme selector and dialog share.
        /// </summary>
        public EmployeeSelector(bool allowMultiSelect, Guid permissionMenuID)
        {
            InitializeComponent();
            btnScheme.Image = ResManager.LoadImage("imgTbtn_stafferbatch");

            // NoAffair makes Load take the default branch: set up the lookups and load the default
            // scheme.
            m_affairEmpType = AffairEmployeeType.NoAffair;

            ((gridEmployee.MainView as GridView).OptionsSelection).MultiSelect = allowMultiSelect;
            _permissionMenuID = permissionMenuID;

            // This sets the debounce delay for selection-change notification.
            timer.Interval = SELECTIONCHANGEINTERVAL;
            timer.Enabled = false;

            // Relative path of the filter report definition handed to ParseXml.
            string xmlUrl = @"\xml\EmployeeFilterReport.xml";

            // The parser is named, given the report fields, and then parsed from XML, in that
            // order, before the selector receives it.
            m_FiltrateSchemeParser = new ParseFiltrate();
            m_FiltrateSchemeParser.schemaName = FILTERSCHEMENAME;
            m_FiltrateSchemeParser.LoadFieldFromReport(FILTERSCHEMENAME);
            m_FiltrateSchemeParser.ParseXml(xmlUrl);
            // The advanced tab is turned on here. ReloadEmployees later copies this visibility
            // onto whichever scheme parser is chosen.
            if (m_FiltrateSchemeParser.advanceTab != null)
            {
                m_FiltrateSchemeParser.advanceTab.TabVisible = true;
            }
            // The selector gets the permission ID before the parser it will use.
            this.schemaBaseSelector1.SetPermissionMenuID(permissionMenuID);
            this.schemaBaseSelector1.SetSchemeParser(m_FiltrateSchemeParser);
        }
        
        /// <summary>
        /// Only affects parts set up later. Load copies it into EmpFiltrateSql and InitControls
        /// into each decorator, while the scheme selector received its copy in the constructor.
        /// </summary>
        public Guid PermissionMenuID
        {
            set { _permissionMenuID = value; }
        }

        /// <summary>
        /// The list is stored by reference and read again on every reload, so changes the caller
        /// makes to it apply to the next query.
        /// </summary>
        public System.Collections.Generic.List<F7FieldCondition> ExtendedConditionList
        {
            set { m_extendedConditionList = value; }
        }

        /// <summary>
        /// This property reads the grid's selected row handles rather than the table, so the result
        /// follows what the user sees. In single-select mode with more than one handle, it returns
        /// an empty array instead of guessing.
        /// </summary>
        public DataRow[] SelectedEmployees
        {
            get
            {
                #region 通过判断选择的行，来返回选择的行，而不是判断DataTable，这样在树形下不会有问题
                GridView gdView = gridEmployee.MainView as GridView;
                // Row handles come from the shared ControlSetting helper rather than straight from
                // the view.
                int[] rows = Public.ControlSetting.GetSelectedRows(gdView);
                int selectedRowsCount = rows.Length;
                if (selectedRowsCount == 0)
                {
                    return new DataRow[] { };
                }

                // In single-select mode more than one handle is treated as no selection.
                if (!gdView.OptionsSelection.MultiSelect && selectedRowsCount > 1)
                {
                    return new DataRow[] { };
                }

                DataRow[] selectedRows = new DataRow[selectedRowsCount];
                for (int i = 0; i < selectedRowsCount; i++)
                {
                    // Each entry is the DataRow behind the grid row handle, in the order the
                    // helper returned them.
                    selectedRows[i] = gdView.GetDataRow(rows[i]);
                }

                return selectedRows;
                #endregion
            }
        }

        /// <summary>
        /// This doubles single quotes only, for use inside N'...' literals. It throws on null, so
        /// callers pass ToString() results.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// This builds a T-SQL batch that creates #EmpSelected, inserts one row per selected grid
        /// row, and then indexes FEmpID. With no selection, the table and index are still created,
        /// so callers can always join on it.
        /// </summary>
        public string SelectedEmpTemp
        {
            get
            {
                GridView gdView = gridEmployee.MainView as GridView;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The batch creates the table itself, so the caller must run it in the same SQL
                // Server session as the statements that read #EmpSelected.
                sb.Append(@"
                         Create Table #EmpSelected
                             (
                               FEmpID uniqueidentifier,
                               Name nvarchar(160),
                               CODE nvarchar(200),
                               UNITNAME nvarchar(100),
                               UNITFULLNAME nvarchar(1600)
                             )
                        ");

                // Handles are read directly from the view here, not through ControlSetting as in
                // SelectedEmployees.
                int[] selectedRows = gdView.GetSelectedRows();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    sb.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_EmpSelected
                    ON #EmpSelected(FEmpID)
                    ");
                    return sb.ToString();
                }

                // In single-select mode, a negative handle means only a group or new-item row is
                // focused, so no data row is inserted.
                if (!gdView.OptionsSelection.MultiSelect && selectedRows[0] < 0)
                {
                    sb.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_EmpSelected
                    ON #EmpSelected(FEmpID)
                    ");
                    return sb.ToString();
                }


                int selectedRowsCount = selectedRows.Length;

                for (int i = 0; i < selectedRowsCount; i++)
                {
                    // Columns EM_ID, HM_EMPLOYEES#NAME, HM_EMPLOYEES#CODE, ORG_UNIT#NAME and
                    // ORG_UNIT#FULLNAME must exist in the bound table, or the indexer throws.
                    DataRow row = gdView.GetDataRow(selectedRows[i]);

                    // The values are quoted into the sp_executesql argument list, so
                    // EscapeSqlValue doubles single quotes. For example, O'Neil becomes O''Neil.
                    // Any change to the column sizes must match the parameter declarations.
                    sb.AppendFormat(@"
                      exec sp_executesql N'Insert Into #EmpSelected (FEmpID,Name,CODE,UNITNAME,UNITFULLNAME) Values
                     (@FEmpID,@EmpName,@Code,@UnitName,@UnitFullName)', 
                      N'@FEmpID uniqueidentifier,
                      @EmpName nvarchar(160),
                      @Code nvarchar(200),
                      @UnitName nvarchar(100),
                      @UnitFullName nvarchar(1600)',
                      @FEmpID='{0}', @EmpName=N'{1}', @Code='{2}', @UnitName=N'{3}', @UnitFullName=N'{4}' ", EscapeSqlValue(row["EM_ID"].ToString()), EscapeSqlValue(row["HM_EMPLOYEES#NAME"].ToString()), EscapeSqlValue(row["HM_EMPLOYEES#CODE"].ToString()), EscapeSqlValue(row["ORG_UNIT#NAME"].ToString()), EscapeSqlValue(row["ORG_UNIT#FULLNAME"].ToString()));
                }
                // Each of the three exits ends with the same CREATE INDEX, so FEmpID is indexed
                // whether or not rows were inserted.
                sb.Append(@"
                --创建临时表索引
                CREATE INDEX idx_EmpSelected
                ON #EmpSelected(FEmpID)
                ");
                return sb.ToString();
            }
        }

        /// <summary>
        /// This has the same shape as SelectedEmpTemp, but stores sex text and its id instead of
        /// the unit name.
        /// </summary>
        public string SelectedEmpTempWithSex
        {
            get
            {
                GridView gdView = gridEmployee.MainView as GridView;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(@"
                         Create Table #EmpSelected
                             (
                               FEmpID uniqueidentifier,
                               Name nvarchar(160),
                               CODE nvarchar(200),
                               EMPSEX nvarchar(10),
                               EMPSEXID int,
                               UNITFULLNAME nvarchar(1600)
                             )
                        ");

                // Same empty and negative-handle checks as SelectedEmpTemp, with the same result:
                // an empty indexed table.
                int[] selectedRows = gdView.GetSelectedRows();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    sb.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_EmpSelected
                    ON #EmpSelected(FEmpID)
                    ");
                    return sb.ToString();
                }

                if (!gdView.OptionsSelection.MultiSelect && selectedRows[0] < 0)
                {
                    sb.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_EmpSelected
                    ON #EmpSelected(FEmpID)
                    ");
                    return sb.ToString();
                }


                int selectedRowsCount = selectedRows.Length;

                for (int i = 0; i < selectedRowsCount; i++)
                {
                    // This variant needs HM_EMPLOYEES#SEX and REF_HM_EMPLOYEES#SEX in the bound
                    // table instead of ORG_UNIT#NAME.
                    DataRow row = gdView.GetDataRow(selectedRows[i]);

                    // REF_HM_EMPLOYEES#SEX is passed as a quoted string into the int parameter
                    // @EmpSexID, so its text has to convert to an integer when the batch runs.
                    sb.AppendFormat(@"
                      exec sp_executesql N'Insert Into #EmpSelected (FEmpID,Name,CODE,EMPSEX,EMPSEXID,UNITFULLNAME) Values
                     (@FEmpID,@EmpName,@Code,@EmpSex,@EmpSexID,@UnitFullName)', 
                      N'@FEmpID uniqueidentifier,
                      @EmpName nvarchar(160),
                      @Code nvarchar(200),
                      @EmpSex nvarchar(10),
                      @EmpSexID int,
                      @UnitFullName nvarchar(1600)',
                      @FEmpID='{0}', @EmpName=N'{1}', @Code='{2}', @EmpSex=N'{3}', @EmpSexID=N'{4}', @UnitFullName=N'{5}' ", EscapeSqlValue(row["EM_ID"].ToString()), EscapeSqlValue(row["HM_EMPLOYEES#NAME"].ToString()), EscapeSqlValue(row["HM_EMPLOYEES#CODE"].ToString()), EscapeSqlValue(row["HM_EMPLOYEES#SEX"].ToString()), EscapeSqlValue(row["REF_HM_EMPLOYEES#SEX"].ToString()), EscapeSqlValue(row["ORG_UNIT#FULLNAME"].ToString()));
                }
                sb.Append(@"
                --创建临时表索引
                CREATE INDEX idx_EmpSelected
                ON #EmpSelected(FEmpID)
                ");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Same selection rules as SelectedEmployees. ReloadEmployees snapshots this array before a
        /// reselecting reload.
        /// </summary>
        public Guid[] SelectedEmployeeIDArray
        {
            get
            {

                #region 通过判断选择的行，来返回选择的行，而不是判断DataTable，这样在树形下不会有问题
                GridView gdView = gridEmployee.MainView as GridView;
                int[] rows = Public.ControlSetting.GetSelectedRows(gdView);
                int selectedRowsCount = rows.Length;
                if (selectedRowsCount == 0)
                {
                    return new Guid[] { };
                }

                // Single-select with several handles returns no IDs, which also means nothing is
                // reselected after a reload.
                if (!gdView.OptionsSelection.MultiSelect && selectedRowsCount > 1)
                {
                    return new Guid[] { };
                }

                Guid[] selectedRows = new Guid[selectedRowsCount];
                for (int i = 0; i < selectedRowsCount; i++)
                {
                    // The EM_ID of each selected row must parse as a Guid, otherwise the Guid
                    // constructor throws.
                    selectedRows[i] = new Guid(gdView.GetDataRow(rows[i])["EM_ID"].ToString());
                }

                return selectedRows;
                #endregion
            }
        }

        /// <summary>
        /// Toggles only the split container, which holds every child control, so the user control
        /// itself stays enabled while its contents are disabled.
        /// </summary>
        public bool Enabled
        {
            get { return splitContainerControl1.Enabled; }
            set { splitContainerControl1.Enabled = value; }
        }

        private Control _nextFocusControl;

        /// <summary>
        /// Target for Tab out of the grid or the append button. FocusNextControl skips it when it
        /// is null or disabled.
        /// </summary>
        public Control NextFocusControl
        {
            get { return _nextFocusControl; }
            set { _nextFocusControl = value; }
        }

        /// <summary>
        /// The setter only replaces the cache; it does not rebind the grid, and the next get
        /// overwrites it whenever the grid holds a table.
        /// </summary>
        public DataTable EmployeeDataTable
        {
            get
            {
                // Reading this property rebinds the cached table to the grid's source, so a value
                // set earlier is replaced by the table the grid holds, when it holds one.
                DataView gridDataView = gridEmployee.DataSource as DataView;
                DataTable gridTable = gridDataView != null ? gridDataView.Table : gridEmployee.DataSource as DataTable;
                if (gridTable != null)
                {
                    _selectEmployeeData = gridTable;
                }
                return _selectEmployeeData;
            }
            set
            {
                _selectEmployeeData = value;
            }
        }

        /// <summary>
        /// Showing the button also moves it into place over the grid; hiding it makes
        /// RelocateAppendButton return at once.
        /// </summary>
        public bool ShowAppendButton
        {
            get
            {
                return btnAppendEmployee.Visible;
            }
            set
            {
                btnAppendEmployee.Visible = value;
                RelocateAppendButton();
            }
        }

        /// <summary>
        /// When the quick-filter panel is collapsed, only the row height and the flag change. The
        /// editor's visibility and value are handled once the panel is expanded again.
        /// </summary>
        public bool ShowGroupLeaderControl
        {
            get
            {
                return _showGroupLeaderControl;
            }
            set
            {
                if (value)
                {
                    if (!_showGroupLeaderControl)
                    {
                        // Row 2 of tlpFilter holds the group-leader editor. Hiding it collapses
                        // that row to height 0 and shrinks the panel by one editor height, 176 -
                        // 24 = 152.
                        tlpFilter.RowStyles[2].Height = BUTTONEDITHEIGHT;

                        _showGroupLeaderControl = true;
                        if (_showDetailFilter)
                        {
                            tlpFilter.Height = FILTERPANELMAXHEIGHT;
                            btnGroupLeader.Visible = true;
                            RelocateAppendButton();
                        }
                    }
                }
                else
                {
                    if (_showGroupLeaderControl)
                    {
                        tlpFilter.RowStyles[2].Height = 0;

                        _showGroupLeaderControl = false;
                        if (_showDetailFilter)
                        {
                            tlpFilter.Height = FILTERPANELMAXHEIGHT - BUTTONEDITHEIGHT;
                            // The hidden editor is cleared so its value no longer feeds the
                            // quick-filter conditions.
                            btnGroupLeader.EditValue = null;
                            btnGroupLeader.Visible = false;
                            RelocateAppendButton();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Base parser from the report XML. It is null for a control built with the affair
        /// constructor.
        /// </summary>
        public ParseFiltrate FiltrateSchemeParser
        {
            get
            {
                return m_FiltrateSchemeParser;
            }
        }
        
        /// <summary>
        /// Expands or collapses the quick-filter panel by changing editor visibility, row 0 height
        /// and tlpFilter height, and by moving btnFilter and btnScheme between row 0 and the last
        /// row. It then repositions the append button and focuses the employee code.
        /// </summary>
        private void ShowQuickFilterPanel(bool showPanel)
        {
            foreach (Control control in tlpFilter.Controls)
            {
                // The employee-code editor is the one field that stays visible in the compact
                // panel, and it is matched by upper-cased control name.
                if (control is ButtonEdit && !(control.Name.ToUpper().Equals("BTNEMPCODE")))
                {
                    // Every ButtonEdit except the code editor follows showPanel, including the
                    // group leader even when ShowGroupLeaderControl is false.
                    control.Visible = showPanel;
                }
            }

            if (showPanel)
            {
                // When expanded, row 0 takes the height of row 1 so the code row matches the other
                // editor rows.
                tlpFilter.RowStyles[0].Height = tlpFilter.RowStyles[1].Height;
                tlpFilter.Height = FILTERPANELMAXHEIGHT;

                // The filter and scheme buttons move to the last row when the panel is expanded,
                // and to row 0 when it is collapsed.
                tlpFilter.Controls.Add(btnFilter, tlpFilter.ColumnCount - 2, tlpFilter.RowCount - 1);
                tlpFilter.Controls.Add(btnScheme, tlpFilter.ColumnCount - 1, tlpFilter.RowCount - 1);
            }
            else
            {
                tlpFilter.RowStyles[0].Height = FILTERPANELMINHEIGHT;
                tlpFilter.Height = FILTERPANELMINHEIGHT;

                tlpFilter.Controls.Add(btnFilter, tlpFilter.ColumnCount - 2, 0);
                tlpFilter.Controls.Add(btnScheme, tlpFilter.ColumnCount - 1, 0);

                // Collapsing the panel clears the hidden editors, so values the user can no longer
                // see do not narrow the query.
                foreach (Control control in tlpFilter.Controls)
                {
                    if (control is ButtonEdit && !(control.Name.ToUpper().Equals("BTNEMPCODE")))
                    {
                        (control as ButtonEdit).EditValue = null;
                    }
                }
            }
            RelocateAppendButton();
            FocusEmployeeCode();
        }

        /// <summary>
        /// Runs once from Load in normal mode: resets the detail flag, fills the status lookup,
        /// attaches a lookup decorator to every ButtonEdit in tlpFilter, and focuses the code
        /// editor.
        /// </summary>
        private void InitControls()
        {
            _showDetailFilter = false;

            #region 职员状态Status
            List<KeyValuePair<int, string>> itemList = new List<KeyValuePair<int, string>>();
            // Status keys 1 to 4 with localized captions are what replookStatus stores and
            // displays.
            itemList.Add(new KeyValuePair<int, string>(1, ResManager.LoadKDString("在职", "005034000162", SubSystemType.HR)));
            itemList.Add(new KeyValuePair<int, string>(2, ResManager.LoadKDString("离职", "005034000338", SubSystemType.HR)));
            itemList.Add(new KeyValuePair<int, string>(3, ResManager.LoadKDString("离退休", "005034000337", SubSystemType.HR)));
            itemList.Add(new KeyValuePair<int, string>(4, ResManager.LoadKDString("不在职", "005034000038", SubSystemType.HR)));
            // Key is the stored value and Value the display text, with localized column captions
            // for name and code.
            LookupEditDecorator decorator = new LookupEditDecorator(
                            replookStatus, "Key", "", "Value", ResManager.LoadKDString("名称", "005034000147", SubSystemType.HR), "Key", ResManager.LoadKDString("代码", "005034000066", SubSystemType.HR), itemList);
            #endregion

            #region F7控件
            foreach (Control ctrl in tlpFilter.Controls)
            {
                ButtonEdit btnEdit = ctrl as ButtonEdit;
                if (btnEdit != null)
                {
                    // Every ButtonEdit in tlpFilter needs a non-null Tag, since ToString is called
                    // on it; the designer sets a Tag on all six.
                    string F7Name = btnEdit.Tag.ToString();
                    F7Decorator f7decorator; 
                    // The employee-code editor is set up with an explicit display field
                    // EMPLOYEECODE. The others take their lookup name from their Tag.
                    if (btnEdit.Name == "btnEmpCode")
                    {
                        f7decorator = new F7Decorator(
                            btnEdit, null, "EMPLOYEECODE", "employee", true, Kingdee.K3.HR.ClientCommon.Public.DisplayMode.TreeList);
                    }
                    else
                    {
                        f7decorator = new F7Decorator(
                            btnEdit, F7Name, true, Kingdee.K3.HR.ClientCommon.Public.DisplayMode.TreeList);
                    }
                    // Each decorator gets the menu ID current at Load time.
                    f7decorator.SetPermissionMenuID(_permissionMenuID);
                }
            }
            #endregion

            FocusEmployeeCode();
        }

        /// <summary>
        /// Focus is attempted only when the code editor can take it, so the call is harmless in the
        /// collapsed or disabled state.
        /// </summary>
        private void FocusEmployeeCode()
        {
            if (btnEmpCode.Visible && btnEmpCode.Enabled)
            {
                btnEmpCode.Focus();
            }
        }

        /// <summary>
        /// Applies a fetched table to the grid and restores the user's view: it replaces or merges
        /// per rdgType, rebinds, clears and later restores the sort, reselects stored employees,
        /// scrolls to the first selection, and resets _args.
        /// </summary>
        private void ReloadData(DataTable dataTable)
        {
            // On the first call the incoming table becomes the cache, so the merge branch below
            // never merges a table into itself.
            if (_employeeData == null)
            {
                _employeeData = dataTable;
            }

            // Index 1 of rdgType means replace the list, and index 0 means append by merging. The
            // first load always replaces, because no table exists yet to merge into.
            if (rdgType.SelectedIndex == 1 || _employeeData == null)
            {
                _employeeData = dataTable;
            }
            else
            {
                // Merging needs EM_ID as the primary key so an employee who is already listed is
                // updated in place rather than added twice. This will throw if the existing rows
                // already hold duplicate EM_ID values.
                _employeeData.PrimaryKey = new DataColumn[] { _employeeData.Columns["EM_ID"] };
                _employeeData.Merge(dataTable);
            }

            // This first binding makes the grid build its columns from the table before the sort
            // is captured and the view is bound.
            gridEmployee.DataSource = _employeeData;

            // The sort columns are copied into detached GridColumn objects because ClearSorting
            // below empties SortedColumns. Reading them after that call would give an empty list
            // and the user's sort would be lost.
            GridColumn[] sortedColumns = new GridColumn[gridView.SortedColumns.Count];
            for (int i = 0; i < sortedColumns.Length; i++)
            {
                sortedColumns[i] = new GridColumn();
                sortedColumns[i].FieldName = gridView.SortedColumns[i].FieldName;
                sortedColumns[i].SortOrder = gridView.SortedColumns[i].SortOrder;
                sortedColumns[i].SortMode = gridView.SortedColumns[i].SortMode;
                sortedColumns[i].SortIndex = gridView.SortedColumns[i].SortIndex;
            }

            // Selection and sort changes made by the reload itself are kept out of
            // SelectedEmployeesChange from here on.
            _allowChangeSelection = false;
            gridView.ClearSelection();
            gridView.ClearSorting();
            // The grid is bound first to the table and then to its DefaultView. The second binding
            // is the one that stays, so row handles index the view, and DataSourceChanged fires
            // for each binding.
            gridEmployee.DataSource = _employeeData.DefaultView;

            // An empty result returns before the flag is reset, the sort is restored and _args is
            // rebuilt. The flag comes back on the next focus change, sort or column filter change.
            if (_employeeData.Rows.Count == 0)
            {
                return;
            }

            // Reselection runs only for reloads that asked for it and captured at least one ID.
            if (_isReselectEmp && _selectedEmpIDArray != null && _selectedEmpIDArray.Length > 0)
            {
                _isReselectEmp = false;
                for (int i = 0; i < _selectedEmpIDArray.Length; i++)
                {
                    // The match walks the grid's own data row handles, so rows hidden by a column
                    // filter are skipped and each handle points to the row it was read from.
                    for (int j = 0; j < gridView.DataRowCount; j++)
                    {
                        DataRow gridRow = gridView.GetDataRow(j);
                        if (gridRow != null && gridRow["EM_ID"].ToString() == _selectedEmpIDArray[i].ToString())
                        {
                            // In multi-select mode each match adds to the selection, and the last
                            // matched employee ends up focused.
                            gridView.SelectRow(j);
                            gridView.FocusedRowHandle = j;
                            break;
                        }
                    }
                }
            }

            // Selection events stay suppressed while stored rows are reselected, so listeners get
            // one debounced notice rather than one per row. Sorting is restored only after this
            // flag is set, which lets the sort itself raise a change.
            _allowChangeSelection = true;

            if (sortedColumns.Length > 0)
            {
                // BeginSort and EndSort apply all restored columns in one pass, and StartSorting
                // and EndSorting bracket the change.
                gridView.BeginSort();
                foreach(GridColumn srcColumn in sortedColumns)
                {
                    foreach (GridColumn destColumn in gridView.Columns)
                    {
                        // Columns are matched by FieldName, so a sorted column missing from the
                        // new data is dropped without error.
                        if (destColumn.FieldName == srcColumn.FieldName)
                        {
                            destColumn.SortOrder = srcColumn.SortOrder;
                            destColumn.SortIndex = srcColumn.SortIndex;
                            destColumn.SortMode = srcColumn.SortMode;
                            break;
                        }
                    }
                }
                gridView.EndSort();
            }

            {
                int[] selecteds = gridView.GetSelectedRows();
                if (selecteds.Length > 0)
                {
                    // The first selected row is scrolled into view, so reselected employees are
                    // visible after a reload.
                    gridView.MakeRowVisible(selecteds[0], true);
                }
                // After a reload this stores a handle of int.MinValue with a null previous row, so
                // the next change event can tell a reload from a user move. It also means the
                // previous-row handle is never a real row handle.
                _args = new SelectedEmployeesChangeEventArgs(int.MinValue, null, gridView.FocusedRowHandle, gridView.GetFocusedDataRow()); 
            }

        }

        /// <summary>
        /// Turns one lookup editor's value into F7FieldCondition entries added to list. Picked
        /// DataRow[] values give = conditions on f7mainfieldName using each row's f7fieldName
        /// value. Typed text gives like conditions on mainfieldName and on each extraFieldNames
        /// entry. For example, btnJob with two picked rows adds two ORG_Job conditions ID = &lt;row
        /// ID&gt;.
        /// </summary>
        private void GetFieldCondition(List<F7FieldCondition> list, DevExpress.XtraEditors.BaseEdit editor, string f7fieldName, string tableName, string f7mainfieldName, string mainfieldName, params string[] extraFieldNames)
        {
            object editValue = editor.EditValue;
            // A null or empty editor adds nothing and uses up no group index.
            if (editValue == null || editValue.ToString().Length == 0)
            {
                return;
            }
            F7FieldCondition condition;

            // Every condition built from one editor shares a group index one past the list size at
            // entry. For example, with 3 conditions already in the list, all of this editor's
            // conditions get group 4.
            int groupIndex = list.Count + 1;

            if (editValue is DataRow[])
            {
                DataRow[] rows = editValue as DataRow[];

                foreach (DataRow row in rows)
                {
                    // Picked rows whose key column is blank are skipped, so a pick made only of
                    // blank rows adds nothing.
                    if (row[f7fieldName].ToString().Length != 0)
                    {
                        condition = new F7FieldCondition(
                            f7mainfieldName, "=", "string");
                        condition.FieldValue = row[f7fieldName].ToString();
                        condition.GroupIndex = groupIndex;
                        condition.TableName = tableName;

                        // Unit codes picked from the list are matched with like rather than =,
                        // unlike the other editors.
                        if (editor == this.btnUnitCode)
                        {
                            condition.FieldOperator = "like";
                        }

                        list.Add(condition);

                    }
                }
            }
            else
            {
                // Typed text is split on commas. For example, "A01,,B02" yields two
                // like-conditions, one for A01 and one for B02; the empty piece is skipped.
                string[] fieldValues = editValue.ToString().Split(',');

                foreach (string fieldValue in fieldValues)
                {
                    if (fieldValue.Length != 0)
                    {
                        condition = new F7FieldCondition(
                           mainfieldName, "like", "string");
                        condition.FieldValue = fieldValue;
                        condition.TableName = tableName;
                        condition.GroupIndex = groupIndex;
                        list.Add(condition);


                        // Each extra field gets its own like-condition with the same value and
                        // group. For the unit editor, "A01" becomes Code like A01 plus fullName
                        // like A01.
                        if (extraFieldNames.Length > 0)
                        {
                            condition.GroupIndex = groupIndex;
                            foreach (string extraFieldName in extraFieldNames)
                            {
                                condition = new F7FieldCondition(
                                    extraFieldName, "like", "string");
                                condition.GroupIndex = groupIndex;
                                condition.TableName = tableName;
                                condition.FieldValue = fieldValue;
                                list.Add(condition);
                            }
                        }

                    }
                }
            }
        }
        #region private methods
        /// <summary>
        /// Raises the change event from the timer tick when a handler is attached and the gate is
        /// open. Otherwise it does nothing.
        /// </summary>
        private void OnSelectedEmployeesChange()
        {
            if (SelectedEmployeesChange != null && this._allowChangeSelection)
            {
                // Without a prior focus change or reload, listeners get -1 handles and null rows.
                if (_args == null)
                {
                    _args = new SelectedEmployeesChangeEventArgs(-1, null, -1, null);
                }

                // The debounce timer is stopped before raising the event so it fires once per
                // burst of selection changes. It is stopped only when a handler is attached and
                // changes are allowed.
                timer.Enabled = false;
                SelectedEmployeesChange(this, _args);
            }
        }
        #endregion

        /// <summary>
        /// Loads the saved default scheme for FILTERSCHEMENAME. If none exists, ReloadFilterScheme
        /// returns and the grid stays as it is.
        /// </summary>
        private void ReloadDefaultFilterScheme()
        {
            ParseFiltrate parseFiltrate = ParseDataRow.GetDefaultFiltrate(FILTERSCHEMENAME);
            ReloadFilterScheme(parseFiltrate);
        }

        /// <summary>
        /// Stores the given scheme. A null scheme clears _schemeFiltrate but triggers no reload,
        /// and a non-null one reloads without reselection and focuses the grid.
        /// </summary>
        private void ReloadFilterScheme(ParseFiltrate parseFiltrate)
        {
            _schemeFiltrate = parseFiltrate;
            if (parseFiltrate == null)
            {
                return;
            }

            _conditionSource = ConditionSource.FromFilterScheme;
            ReloadEmployees(false, _conditionSource);
            (gridEmployee.MainView as GridView).Focus();
        }

        /// <summary>
        /// Keeps the floating button aligned with the grid after resize or visibility changes.
        /// </summary>
        private void RelocateAppendButton()
        {
            if (!btnAppendEmployee.Visible)
            {
                return;
            }

            // The button sits 30 px in from the grid's right edge and 7 px below its top,
            // overlaying the header area.
            btnAppendEmployee.Left = gridEmployee.Right - btnAppendEmployee.Width - 30;
            btnAppendEmployee.Top = gridEmployee.Top + 7;
        }

        /// <summary>
        /// Tests whether a mouse point is on a data row within the columns' area. For example, with
        /// ViewRect.X 0 and visible widths 37, 100 and 90, right is 227, so a click at X 300 on
        /// that row counts only if a column was hit there.
        /// </summary>
        private bool IsInGridDetailClientArea(Point point)
        {
            GridView view = gridEmployee.MainView as GridView;
            GridHitInfo info = view.CalcHitInfo(point);
            // Group rows and other negative handles, headers and empty space never count.
            if (info.InRow && info.RowHandle >= 0)
            {
                // A hit counts when it is inside the summed width of the visible columns or on a
                // column. This keeps double-clicks in the empty area to the right from raising
                // EmployeeSelectorDoubleClick.
                int left = view.ViewRect.X;
                int right = left;

                //右侧外边距是没有forcus的
                foreach (GridColumn column in view.VisibleColumns)
                {
                    right += column.VisibleWidth;
                }

                return ((point.X <= right && point.X >= left) || info.Column != null);
            }

            return false;
        }

        /// <summary>
        /// Leaves focus where it is when no next control is set or it is disabled.
        /// </summary>
        private void FocusNextControl()
        {
            if (_nextFocusControl != null && _nextFocusControl.Enabled)
            {
                _nextFocusControl.Focus();
            }
        }

        #region public methods
        /// <summary>
        /// The parameterless reload keeps the current selection by reselecting the same employees
        /// afterwards.
        /// </summary>
        public void ReloadEmployees()
        {
            ReloadEmployees(true);
        }

        public void ReloadEmployees(bool isReselectEmp)
        {
            // Tab 0 is the saved-scheme page and tab 1 is the quick-filter page. An invalid scheme
            // shows a message and leaves the grid unchanged.
            switch (this.xtraTabSearchControl.SelectedTabPageIndex)
            {
                case 0:
                    string strErr = string.Empty;
                    // CheckData reports its error text through strErr, which is shown as is.
                    if (!this.schemaBaseSelector1.CheckData(out strErr))
                    {
                        DialogFactory.ShowMessage(strErr);
                        return;
                    }
                    _schemeFiltrate = this.schemaBaseSelector1.GetFiltrateParser();
                    _conditionSource = ConditionSource.FromFilterScheme;
                    break;
                case 1:
                    _schemeFiltrate = null;
                    _conditionSource = ConditionSource.FromQuickFilter;
                    break;
            }
            // Tab indexes outside 0 and 1 keep the previous _conditionSource and _schemeFiltrate.
            ReloadEmployees(isReselectEmp, _conditionSource);
        }

        /// <summary>
        /// Builds SQL from either the chosen scheme or the quick-filter editors plus the extended
        /// conditions, fetches the rows through _iCondition, and hands them to ReloadData.
        /// </summary>
        private void ReloadEmployees(bool isReselectEmp, ConditionSource conditionSource)
        {
            _isReselectEmp = isReselectEmp;
            if (_isReselectEmp)
            {
                // The current selection is captured before the reload replaces the data, so
                // ReloadData can select the same employees again.
                _selectedEmpIDArray = SelectedEmployeeIDArray;
            }

            DataTable daNew;
            // The scheme branch runs only when a scheme parser is present. Otherwise the query
            // falls back to the quick-filter fields, even when the scheme source was requested.
            if (conditionSource == ConditionSource.FromFilterScheme && _schemeFiltrate!=null)
            {
                // The chosen scheme's advanced tab takes the visibility of the base parser's,
                // which the main constructor turned on.
                if (m_FiltrateSchemeParser != null && _schemeFiltrate != null && m_FiltrateSchemeParser.advanceTab != null && _schemeFiltrate.advanceTab != null)
                {
                    _schemeFiltrate.advanceTab.TabVisible = m_FiltrateSchemeParser.advanceTab.TabVisible;
                }
                if (_schemeFiltrate != null && _schemeFiltrate.advanceTab != null)
                {
                    // When the advanced tab is hidden, its condition is replaced with " 1=1 " so
                    // stale advanced criteria do not apply.
                    if (_schemeFiltrate.advanceTab.TabVisible ==false)
                    {
                        _schemeFiltrate.advanceTab.outData = " 1=1 ";
                    }
                }
                // The scheme parser and the extended list travel on _EmpSql's properties, so they
                // stay set there until the next reload overwrites them.
                _EmpSql.parseFiltrate = _schemeFiltrate;
                _EmpSql.ConditionParams = this.m_extendedConditionList;
                string sql = _EmpSql.GetReportSql();
                daNew = _iCondition.GetReportDT(sql);
            }
            else
            {
                List<F7FieldCondition> list = new List<F7FieldCondition>();

                // Each call gets its own group index, one past the list size at entry. Code
                // conditions from btnEmpCode are therefore group 1 when the code editor has a
                // value.
                GetFieldCondition(list, btnEmpCode, "EMPLOYEECODE", "HM_Employees", "Code", "Code");
                GetFieldCondition(list, btnEmpName, "Name", "HM_Employees", "Name", "Name");

                // Unit example: picked rows give ORG_Unit Code like <code>; typed "A01" gives Code
                // like A01 and fullName like A01 in the same group.
                GetFieldCondition(list, btnUnitCode, "Code", "ORG_Unit", "Code", "Code", "fullName");
                // Group-leader picks are matched on EM_ID, while typed text is tried against both
                // Code and Name.
                GetFieldCondition(list, btnGroupLeader, "EM_ID", "Leader", "EM_ID", "Code", "Name");
                GetFieldCondition(list, btnPosition, "PositionCode", "ORG_Position", "Code", "Code", "Name");
                // Job picks match ORG_Job.ID, and typed text matches Name only, with no extra
                // fields.
                GetFieldCondition(list, btnJob, "ID", "ORG_Job", "ID", "Name");
                if (this.m_extendedConditionList != null && this.m_extendedConditionList.Count > 0)
                {
                    // Extended conditions are appended last and keep whatever group indexes they
                    // already carry.
                    list.AddRange(m_extendedConditionList);
                }

                string sql = _EmpSql.GetF7EmpSql(list);
                daNew = _iCondition.GetReportDT(sql);
            }
            ReloadData(daNew);
        }

        /// <summary>
        /// Called from Load. It adds the FNO column, then one column per _EmpSql.SelectTable entry
        /// that appears in AppearData, showing those also in VisiableData.
        /// </summary>
        private void SetGridHeader()
        {
            string Appear = _EmpSql.AppearData;
            string Visiable = _EmpSql.VisiableData;
            SetIndexColumn();
            // Visible data columns start at index 1 because FNO holds index 0.
            int Index = 1;
            foreach (Kingdee.K3.HR.ClientCommon.ReportCase.ProjectData p in this._EmpSql.SelectTable)
            {
                // Columns are matched as "[TABLE#FIELD]" in upper case inside the appear and
                // visible lists returned by EmpFiltrateSql.
                if (Appear.IndexOf("[" + (p.sourceTable + "#" + p.field).ToUpper() + "]") >= 0)
                {
                    GridColumn col = new GridColumn();
                    col.Caption = p.fieldName;
                    // The field name "TABLE#FIELD" in upper case is the key the SQL result columns
                    // must use, such as HM_EMPLOYEES#NAME.
                    col.FieldName = (p.sourceTable + "#" + p.field).ToUpper();
                    if (Visiable.IndexOf("[" + (p.sourceTable + "#" + p.field).ToUpper() + "]") >= 0)
                    {
                        col.Visible = true;
                        col.VisibleIndex = Index;
                        Index++;
                    }
                    else
                    {
                        col.Visible = false;
                    }
                    // The width estimate uses 9 px per character for English and 20 px per
                    // character otherwise, plus 10. For example, a 4-character caption gets 90 px
                    // when not in English.
                    if (ClientInfo.Session.Language.ToUpper().Equals("EN"))
                    {
                        if (col.Caption.Length * 9 > col.Width)
                        {
                            col.Width = col.Caption.Length * 9 + 10;
                        }
                    }
                    else
                    {
                        if (col.Caption.Length * 20 > col.Width)
                        {
                            col.Width = col.Caption.Length * 20 + 10;
                        }
                    }
                    if (p.fieldType != null && p.fieldType.ToUpper() == "DATETIME")
                    {
                        // Datetime columns get a display format from FDataTypeFormat: "F" for full
                        // date and time with seconds, "f" without seconds, "T" or "t" for time
                        // only, and yyyy-MM-dd for dates. Other formats keep the default display.
                        switch (p.FDataTypeFormat)
                        {
                            case "yyyy-MM-dd HH:mm:ss.000":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "F";
                                break;
                            case "yyyy-MM-dd HH:mm:ss":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "F";
                                break;
                            case "yyyy-MM-dd HH:mm":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "f";
                                break;
                            case "yyyy-MM-dd":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "yyyy-MM-dd";
                                break;
                            case "HH:mm:ss":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "T";
                                break;
                            case "HH:mm":
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "t";
                                break;
                            default:
                                break;
                        }
                    }
                    // Columns left out of AppearData are never added to the view.
                    gridView.Columns.Add(col);
                }
            }
        }

        /// <summary>
        /// FNO is an unbound integer column that CustomUnboundColumnData fills with the row handle
        /// plus 1. Row handle 0 shows as 1.
        /// </summary>
        private void SetIndexColumn()
        {
            GridColumn colIndex = new GridColumn();
            colIndex.Caption = ResManager.LoadKDString("序号", "005034000203", SubSystemType.HR);
            colIndex.OptionsColumn.AllowEdit = false;
            colIndex.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            colIndex.OptionsColumn.AllowIncrementalSearch = false;
            colIndex.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            colIndex.OptionsColumn.AllowMove = false;
            // Sorting, grouping and filtering are off because the value comes from the row handle,
            // not from the data.
            colIndex.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            colIndex.OptionsColumn.ReadOnly = true;
            colIndex.OptionsFilter.AllowAutoFilter = false;
            colIndex.OptionsFilter.AllowFilter = false;
            colIndex.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            colIndex.Visible = true;
            colIndex.VisibleIndex = 0;
            colIndex.Width = 37;
            colIndex.FieldName = "FNO";
            // Fixed on the left, so the row number stays in place while scrolling horizontally.
            colIndex.Fixed = FixedStyle.Left;
            gridView.Columns.Add(colIndex);
        }

        /// <summary>
        /// Selects the rows whose EM_ID is in empIDArray without raising SelectedEmployeesChange
        /// during the loop, then focuses the row found for the last ID, or row 0. A null empIDArray
        /// throws on its Length.
        /// </summary>
        public void SelectEmployees(Guid[] empIDArray)
        {

            // Here DataSource is read as a DataTable, or as the table behind the DataView that
            // ReloadData binds.
            DataView boundView = gridEmployee.DataSource as DataView;
            _employeeData = boundView != null ? boundView.Table : gridEmployee.DataSource as DataTable;
            if (_employeeData == null || _employeeData.Rows.Count == 0 || empIDArray.Length == 0)
            {
                return;
            }

            _allowChangeSelection = false;
            int row = -1;
            // Find needs the view sorted on EM_ID. This replaces any sort the user had on the
            // default view.
            _employeeData.DefaultView.Sort = "EM_ID";
            // Each DataView.Find result is used directly as a grid row handle, so the positions
            // line up only while the grid shows that view in the same order.
            for (int i = 0; i < empIDArray.Length; i++)
            {
                // DataView.Find returns -1 when the ID is missing, and SelectRow(-1) is then
                // called. If the last ID is not found, the code falls back to row 0, so focus
                // always lands on a row when the table has data.
                row = _employeeData.DefaultView.Find(empIDArray[i]);
                gridView.SelectRow(row);
            }
            if (row < 0)
            {
                row = 0;
                gridView.SelectRow(row);
            }

            _allowChangeSelection = true;

            // Focusing after the flag is restored fires FocusedRowChanged, which in single-select
            // mode starts the debounce timer once.
            gridView.FocusedRowHandle = row;
        }
        #endregion

        /// <summary>
        /// Binds the cached table, then walks the columns backwards so RemoveAt does not shift
        /// unvisited indexes. It removes captions missing from the appear list or starting with
        /// REF_, and shows only those also in the visible list.
        /// </summary>
        private void SetGridView()
        {
            gridEmployee.DataSource = _employeeData;
            for (int i = gridView.Columns.Count - 1; i >= 0; i--)
            {
                string filedName = gridView.Columns[i].Caption;
                if (_AppearColumnName.IndexOf("[" + filedName.ToUpper() + "]") < 0 || filedName.ToUpper().StartsWith("REF_"))
                {
                    gridView.Columns.RemoveAt(i);
                }
                else
                {
                    gridView.Columns[i].Visible = false;
                    ///赋值：选择显示的字段
                    if (_VisiableColumnName.IndexOf("[" + filedName.ToUpper() + "]") >= 0)
                    {
                        gridView.Columns[i].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Bracketed upper-case name lists read from _EmpSql in Load.
        /// </summary>
        private string _AppearColumnName = string.Empty;
        private string _VisiableColumnName = string.Empty;

        #region  寻找具体数据

        /// <summary>
        /// Load sets up the query builder and columns, restores the saved layout, and then runs the
        /// normal or the affair setup. Queries can only run after this handler.
        /// </summary>
        private void EmployeeSelector_Load(object sender, EventArgs e)
        {
            _EmpSql = new EmpFiltrateSql();
            _EmpSql.PermissionMenuID = _permissionMenuID;

            _AppearColumnName = _EmpSql.AppearData;
            _VisiableColumnName = _EmpSql.VisiableData;

            // Columns are built before the user layout stored for the host form's namespace and
            // type name is applied.
            SetGridHeader();

            // FindForm is used without a null check, so the control must already sit on a form
            // when Load runs.
            Type type = this.FindForm().GetType();
            UserLayoutBase userLayout = new UserGridViewLayout();
            userLayout.SetLayoutFromStream(gridEmployee, type.Namespace, type.Name);

            // For Redeploy and Dimission, the grid shows the data passed to the constructor, and
            // no quick filter or default scheme is loaded.
            switch (m_affairEmpType)
            {
                case AffairEmployeeType.Redeploy:
                case AffairEmployeeType.Dimission:
                    InitAffairEmployeeView();
                    break;
                default:
                    InitControls();
                    ReloadDefaultFilterScheme();
                    // The designer captions of the two radio items are replaced with localized
                    // text; their order still decides append or replace.
                    rdgType.Properties.Items[0].Description = ResManager.LoadKDString("追加列表", "005034048649", SubSystemType.HR);
                    rdgType.Properties.Items[1].Description = ResManager.LoadKDString("刷新列表", "005034048650", SubSystemType.HR);
                    break;
            }
            
        }

        /// <summary>
        /// Affair mode binds the supplied table directly rather than its DefaultView.
        /// </summary>
        private void InitAffairEmployeeView()
        {
            AddAffairColumn();
            gridEmployee.DataSource = _employeeData;
        }

        /// <summary>
        /// Replaces the columns from SetGridHeader, FNO included, with one visible column per
        /// ProjectData plus a hidden EM_ID.
        /// </summary>
        private void AddAffairColumn()
        {
            GridView gridView = gridEmployee.MainView as GridView;
            gridView.Columns.Clear();


            GridColumn colCode;
            int nextVisibleIndex = 0;
            foreach (ProjectData projectData in m_projectDatas)
            {
                colCode = new GridColumn();
                colCode.Name = projectData.field;
                colCode.FieldName = projectData.field;
                colCode.Caption = projectData.fieldName;
                // ProjectData.Width is scaled by 20 px. For example, a width of 5 gives a 100 px
                // column.
                colCode.Width = projectData.Width * 20;
                colCode.OptionsColumn.AllowEdit = projectData.IsEdit;
                colCode.Visible = true;
                colCode.VisibleIndex = nextVisibleIndex;
                gridView.Columns.Add(colCode);

                nextVisibleIndex++;
            }

            // A hidden EM_ID column is added so the selection properties can still read the
            // employee ID.
            colCode = new GridColumn();
            colCode.Caption = ResManager.LoadKDString("职员ID", "005034052289", SubSystemType.HR);
            colCode.FieldName = "EM_ID";
            colCode.Name = "EM_ID";
            colCode.VisibleIndex = nextVisibleIndex++;
            colCode.Visible = false;
            colCode.OptionsColumn.AllowEdit = false;
            colCode.OptionsColumn.ShowInCustomizationForm = false;
            colCode.OptionsFilter.AllowFilter = false;
            gridView.Columns.Add(colCode);
        }

        #endregion

        #region event handle

        /// <summary>
        /// Flips the detail flag, picks the matching image and resizes the panel.
        /// ShowQuickFilterPanel also clears hidden editors when collapsing.
        /// </summary>
        private void btnShowFilter_Click(object sender, EventArgs e)
        {
            _showDetailFilter = !_showDetailFilter;
            btnShowFilter.ImageIndex = _showDetailFilter ? 0 : 1;
            ShowQuickFilterPanel(_showDetailFilter);
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // Filter-button reloads do not reselect; in append mode rows that were already listed
            // stay in the list.
            ReloadEmployees(false);
            (gridEmployee.MainView as GridView).Focus();
        }

        /// <summary>
        /// Records the previous and current focused rows for the next change event. Negative
        /// handles, such as group rows or none, give null rows.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int prevRowHandle = e.PrevFocusedRowHandle;
            int rowHandle = e.FocusedRowHandle;
            GridView gdView = gridEmployee.MainView as GridView;
            DataRow prevRow = null;
            DataRow row = null;
            // The flag is forced to true before it is tested, so the early return below never
            // happens. It also undoes any suppression that a caller had set.
            this._allowChangeSelection = true;

            if (!_allowChangeSelection)
            {
                return;
            }
            if (prevRowHandle >= 0)
            {
                prevRow = gdView.GetDataRow(prevRowHandle);
            }

            if (rowHandle >= 0)
            {
                row = gdView.GetDataRow(rowHandle);
            }

            _args = new SelectedEmployeesChangeEventArgs(prevRowHandle, prevRow, rowHandle, row);
            
            // In single-select mode, a focus change counts as a selection change and goes through
            // the same debounce.
            if (!gdView.OptionsSelection.MultiSelect)
            {
                gridView_SelectionChanged(sender, null);
            }
        }

        /// <summary>
        /// Also called by the focus handler with null arguments, which this method never reads.
        /// </summary>
        private void gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (_disabledSelectionEvent)
            {
                return;
            }

            // Each selection change restarts the 200 ms timer, so a run of changes gives one
            // SelectedEmployeesChange after the last one.
            if (timer.Enabled)
            {
                timer.Stop();
                timer.Start();
            }
            else
            {
                timer.Enabled = true;
            }
        }

        private void gridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Reopens the selection gate so the next user selection after filtering is reported.
            _allowChangeSelection = true;
            GridView gridView = gridEmployee.MainView as GridView;
            _selectedEmpArray = null;
            gridView.ClearSelection();
            // A filter change clears the selection and focus because row handles from before the
            // filter no longer point to the same rows.
            gridView.FocusedRowHandle = -1;
        }

        private void gridView_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
        }

        /// <summary>
        /// The timer keeps ticking until OnSelectedEmployeesChange stops it, which happens once a
        /// handler is attached and changes are allowed.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            OnSelectedEmployeesChange();
        }

        private void btnEmpName_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Tab 0 edits the selected saved scheme; other tabs open the condition dialog on the base
        /// parser. In both cases a null or cancelled result leaves the grid unchanged.
        /// </summary>
        private void btnScheme_Click(object sender, EventArgs e)
        {
            if(this.xtraTabSearchControl.SelectedTabPageIndex == 0)
            {
                ParseFiltrate parseFiltrate = this.schemaBaseSelector1.PopUpModifySchemaWindow();
                ReloadFilterScheme(parseFiltrate);
            }
            else
            {
                FrmConditionOfSelect frmCondition = new FrmConditionOfSelect();
                frmCondition.OwnerMenuID = _permissionMenuID;
                // The dialog edits the shared base parser, and on OK its ParseFiltrate becomes the
                // active scheme.
                frmCondition.ParseFiltrate = this.m_FiltrateSchemeParser;
                if (this.xtraTabSearchControl.SelectedTabPageIndex == 0 && this.schemaBaseSelector1.SelectedSchemaName != null)
                {
                    frmCondition.SelectedSchemaName = this.schemaBaseSelector1.SelectedSchemaName;
                }
                frmCondition.isPopWind = true;
                frmCondition.isDisplay = true;

                // A cancelled dialog leaves the current scheme and grid unchanged.
                if (frmCondition.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                ParseFiltrate parseFiltrate = frmCondition.ParseFiltrate;
                ReloadFilterScheme(parseFiltrate);
            }
        }

        /// <summary>
        /// Sorting has finished, so selection notices are allowed again.
        /// </summary>
        private void gridView_EndSorting(object sender, EventArgs e)
        {
            _allowChangeSelection = true;
        }

        /// <summary>
        /// StartSorting and EndSorting bracket a sort so the selection churn it causes is not
        /// reported. ReloadData relies on this pair when it restores the sort.
        /// </summary>
        private void gridView_StartSorting(object sender, EventArgs e)
        {
            _allowChangeSelection = false;
        }

        private void btnEmpCode_KeyDown(object sender, KeyEventArgs e)
        {
            // With the detail panel open, Return moves on to the unit field. Otherwise it runs the
            // filter at once.
            if (e.KeyCode == Keys.Return)
            {
                if (this._showDetailFilter)
                {
                    btnUnitCode.Focus();
                }
                else
                {
                    // The filter handler ignores its arguments, so passing null is enough to run
                    // the same reload as the button.
                    btnFilter_Click(null, null);
                }
            }
        }

        /// <summary>
        /// FNO is computed from the row handle at display time, so after sorting or filtering the
        /// numbers still run 1, 2, 3 from the top.
        /// </summary>
        private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName.ToUpper().Equals("FNO") && e.IsGetData)
            {
                e.Value = e.RowHandle + 1;
            }
        }

        /// <summary>
        /// Tab leaves the grid after moving the focused column back to the first column: to the
        /// append button when it is shown, otherwise to NextFocusControl.
        /// </summary>
        private void gridView_KeyDown(object sender, KeyEventArgs e)
        {
            GridView gdView = sender as GridView;
            if (gdView != null && e.KeyCode == Keys.Tab)
            {
                gdView.FocusedColumn = gdView.Columns[0];
                if (btnAppendEmployee.Visible)
                {
                    btnAppendEmployee.Focus();
                }
                else
                {
                    FocusNextControl();
                }
            }
        }

        private void EmployeeSelector_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void EmployeeSelector_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Runs for every DataSource assignment. When the grid is bound to a DataView the cast
        /// gives null, and EmployeeDataTable then reads the table from the view on its next get.
        /// </summary>
        private void gridEmployee_DataSourceChanged(object sender, EventArgs e)
        {
            SelectedEmployeesDataChangeEventArgs args = new SelectedEmployeesDataChangeEventArgs();
            args.IsChanged = true;

            _selectEmployeeData = gridEmployee.DataSource as DataTable;

            if (SelectedEmployeesDataChange != null)
            {
                SelectedEmployeesDataChange(this, args);
            }
        }

        private void gridEmployee_LocationChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The append button is not docked, so it is repositioned on every resize.
        /// </summary>
        private void EmployeeSelector_Resize(object sender, EventArgs e)
        {
            RelocateAppendButton();
        }

        /// <summary>
        /// Forwards the button's EventArgs to listeners with this control as sender.
        /// </summary>
        private void btnAppendEmployee_Click(object sender, EventArgs e)
        {
            if (AppendEmployeeButtonClick != null)
            {
                AppendEmployeeButtonClick(this, e);
            }
        }

        /// <summary>
        /// Double-clicks outside the data area, as decided on mouse-down, are swallowed.
        /// </summary>
        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            if (!_allowRaiseDoubleClickEvent)
            {
                return;
            }

            if (this.EmployeeSelectorDoubleClick != null)
            {
                EmployeeSelectorDoubleClick(this, e);
            }
        }

        /// <summary>
        /// Hit-testing on mouse-down uses the press location, which the later DoubleClick event
        /// does not provide.
        /// </summary>
        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            _allowRaiseDoubleClickEvent = IsInGridDetailClientArea(e.Location);
        }

        /// <summary>
        /// Only column-header menus are changed, and only their BestFit entry; other menus pass
        /// through untouched.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType != GridMenuType.Column)
            {
                return;
            }

            DevExpress.XtraGrid.Localization.GridStringId gridStringId;
            foreach (DevExpress.Utils.Menu.DXMenuItem item in e.Menu.Items)
            {
                try
                {
                    gridStringId = (DevExpress.XtraGrid.Localization.GridStringId)item.Tag;
                    if (gridStringId == DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit)
                    {
                        // The BestFit menu entry is hidden while the append button overlays the
                        // grid. Menu items whose Tag is not a GridStringId make the cast throw,
                        // and those items are skipped.
                        item.Visible = !btnAppendEmployee.Visible;
                        break;
                    }
                }
                catch
                {
                }
            }
            
        }

        private void btnAppendEmployee_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // Tab is marked as an input key so the button's KeyDown sees it and can move focus
                // to NextFocusControl.
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Paired with the PreviewKeyDown handler above, Tab on the append button moves focus to
        /// NextFocusControl.
        /// </summary>
        private void btnAppendEmployee_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                FocusNextControl();
            }
        }
    }
}
