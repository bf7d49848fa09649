using Kingdee.K3.HR.HRControl.Property;
using Kingdee.K3.HR.HRControl.UserControl;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    partial class FrmConditionOfSelect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConditionOfSelect));
            this.imgTrip = new System.Windows.Forms.ImageList(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barCase = new DevExpress.XtraBars.Bar();
            this.btnOtherSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnDel = new DevExpress.XtraBars.BarButtonItem();
            this.btnClear = new DevExpress.XtraBars.BarButtonItem();
            this.btnModifyName = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetPublic = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertLine = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelLine = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.groupControl = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.TabPageCondition = new DevExpress.XtraTab.XtraTabPage();
            this.pnlCondition = new DevExpress.XtraEditors.PanelControl();
            this.TabPageProject = new DevExpress.XtraTab.XtraTabPage();
            this.projectTable1 = new ProjectTable();
            this.TabPageFiltrate = new DevExpress.XtraTab.XtraTabPage();
            this.filtrateSelector1 = new FiltrateSelector();
            this.TabPageSort = new DevExpress.XtraTab.XtraTabPage();
            this.sortTable1 = new SortTable();
            this.tabPageAdvance = new DevExpress.XtraTab.XtraTabPage();
            this.pnlAdvance = new DevExpress.XtraEditors.PanelControl();
            this.pnlDataSource = new DevExpress.XtraEditors.PanelControl();
            this.lookDataSource = new DevExpress.XtraEditors.LookUpEdit();
            this.lblDataSource = new DevExpress.XtraEditors.LabelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridFiltrateCase = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCaseName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSchemeTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUseScheme = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.chkDefualtCase = new DevExpress.XtraEditors.CheckEdit();
            this.pnlButton = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).BeginInit();
            this.groupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.TabPageCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCondition)).BeginInit();
            this.TabPageProject.SuspendLayout();
            this.TabPageFiltrate.SuspendLayout();
            this.TabPageSort.SuspendLayout();
            this.tabPageAdvance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAdvance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDataSource)).BeginInit();
            this.pnlDataSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiltrateCase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDefualtCase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButton)).BeginInit();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgTrip
            // 
            this.imgTrip.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTrip.ImageStream")));
            this.imgTrip.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTrip.Images.SetKeyName(0, "");
            this.imgTrip.Images.SetKeyName(1, "");
            this.imgTrip.Images.SetKeyName(2, "");
            this.imgTrip.Images.SetKeyName(3, "");
            this.imgTrip.Images.SetKeyName(4, "");
            this.imgTrip.Images.SetKeyName(5, "");
            this.imgTrip.Images.SetKeyName(6, "");
            this.imgTrip.Images.SetKeyName(7, "");
            this.imgTrip.Images.SetKeyName(8, "tbtn_quit.gif");
            this.imgTrip.Images.SetKeyName(9, "tbtn_reset.gif");
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barCase});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnOtherSave,
            this.btnSave,
            this.btnDel,
            this.btnModifyName,
            this.barStaticItem1,
            this.btnHelp,
            this.btnInsertLine,
            this.btnDelLine,
            this.barButtonItem1,
            this.btnExit,
            this.btnClear,
            this.btnSetPublic});
            this.barManager.MaxItemId = 12;
            // 
            // barCase
            // 
            this.barCase.BarName = "菜单";
            this.barCase.DockCol = 0;
            this.barCase.DockRow = 0;
            this.barCase.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barCase.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnOtherSave, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSave, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDel, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnClear, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnModifyName, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSetPublic, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertLine, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelLine),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.btnHelp, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExit)});
            this.barCase.OptionsBar.AllowQuickCustomization = false;
            this.barCase.OptionsBar.DisableClose = true;
            this.barCase.OptionsBar.DisableCustomization = true;
            this.barCase.OptionsBar.DrawDragBorder = false;
            this.barCase.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barCase, "barCase");
            // 
            // btnOtherSave
            // 
            resources.ApplyResources(this.btnOtherSave, "btnOtherSave");
            this.btnOtherSave.Id = 0;
            this.btnOtherSave.ImageIndex = 0;
            this.btnOtherSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
            this.btnOtherSave.Name = "btnOtherSave";
            this.btnOtherSave.Tag = "imgTbtn_saveas";
            this.btnOtherSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Id = 1;
            this.btnSave.ImageIndex = 1;
            this.btnSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.btnSave.Name = "btnSave";
            this.btnSave.Tag = "imgTbtn_save";
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnDel
            // 
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.Id = 2;
            this.btnDel.ImageIndex = 2;
            this.btnDel.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control));
            this.btnDel.Name = "btnDel";
            this.btnDel.Tag = "imgTbtn_delete";
            this.btnDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Id = 10;
            this.btnClear.ImageIndex = 9;
            this.btnClear.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control));
            this.btnClear.Name = "btnClear";
            this.btnClear.Tag = "imgTbtn_reset";
            this.btnClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnModifyName
            // 
            resources.ApplyResources(this.btnModifyName, "btnModifyName");
            this.btnModifyName.Id = 3;
            this.btnModifyName.ImageIndex = 7;
            this.btnModifyName.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
            this.btnModifyName.Name = "btnModifyName";
            this.btnModifyName.Tag = "imgTbtn_modifyattribute";
            this.btnModifyName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnSetPublic
            // 
            resources.ApplyResources(this.btnSetPublic, "btnSetPublic");
            this.btnSetPublic.Id = 11;
            this.btnSetPublic.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control));
            this.btnSetPublic.Name = "btnSetPublic";
            this.btnSetPublic.Tag = "imgTbtn_setting";
            this.btnSetPublic.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnSetPublic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnInsertLine
            // 
            resources.ApplyResources(this.btnInsertLine, "btnInsertLine");
            this.btnInsertLine.Id = 6;
            this.btnInsertLine.ImageIndex = 5;
            this.btnInsertLine.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control));
            this.btnInsertLine.Name = "btnInsertLine";
            this.btnInsertLine.Tag = "imgTbtn_insert";
            this.btnInsertLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnDelLine
            // 
            resources.ApplyResources(this.btnDelLine, "btnDelLine");
            this.btnDelLine.Id = 7;
            this.btnDelLine.ImageIndex = 6;
            this.btnDelLine.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Control));
            this.btnDelLine.Name = "btnDelLine";
            this.btnDelLine.Tag = "imgTbtn_deleteline";
            this.btnDelLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Id = 5;
            this.btnHelp.ImageIndex = 4;
            this.btnHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Tag = "imgTbtn_help";
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Id = 9;
            this.btnExit.ImageIndex = 8;
            this.btnExit.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control));
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "imgTbtn_quit";
            this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bar_ItemClick);
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 4;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 8;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // groupControl
            // 
            resources.ApplyResources(this.groupControl, "groupControl");
            this.groupControl.Controls.Add(this.xtraTabControl);
            this.groupControl.Controls.Add(this.pnlDataSource);
            this.groupControl.Controls.Add(this.splitterControl1);
            this.groupControl.Controls.Add(this.panelControl2);
            this.groupControl.Controls.Add(this.panelControl1);
            this.groupControl.Name = "groupControl";
            // 
            // xtraTabControl
            // 
            resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.TabPageCondition;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TabPageCondition,
            this.TabPageProject,
            this.TabPageFiltrate,
            this.TabPageSort,
            this.tabPageAdvance});
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // TabPageCondition
            // 
            this.TabPageCondition.Controls.Add(this.pnlCondition);
            this.TabPageCondition.Name = "TabPageCondition";
            resources.ApplyResources(this.TabPageCondition, "TabPageCondition");
            // 
            // pnlCondition
            // 
            resources.ApplyResources(this.pnlCondition, "pnlCondition");
            this.pnlCondition.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCondition.Name = "pnlCondition";
            // 
            // TabPageProject
            // 
            this.TabPageProject.Controls.Add(this.projectTable1);
            this.TabPageProject.Name = "TabPageProject";
            resources.ApplyResources(this.TabPageProject, "TabPageProject");
            // 
            // projectTable1
            // 
            resources.ApplyResources(this.projectTable1, "projectTable1");
            this.projectTable1.Name = "projectTable1";
            this.projectTable1.projectSchemadt = null;
            // 
            // TabPageFiltrate
            // 
            this.TabPageFiltrate.Controls.Add(this.filtrateSelector1);
            this.TabPageFiltrate.Name = "TabPageFiltrate";
            resources.ApplyResources(this.TabPageFiltrate, "TabPageFiltrate");
            // 
            // filtrateSelector1
            // 
            resources.ApplyResources(this.filtrateSelector1, "filtrateSelector1");
            this.filtrateSelector1.Name = "filtrateSelector1";
            this.filtrateSelector1.OwnerMenuID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.filtrateSelector1.UseFilterGrid = false;
            // 
            // TabPageSort
            // 
            this.TabPageSort.Controls.Add(this.sortTable1);
            this.TabPageSort.Name = "TabPageSort";
            resources.ApplyResources(this.TabPageSort, "TabPageSort");
            // 
            // sortTable1
            // 
            resources.ApplyResources(this.sortTable1, "sortTable1");
            this.sortTable1.Name = "sortTable1";
            // 
            // tabPageAdvance
            // 
            this.tabPageAdvance.Controls.Add(this.pnlAdvance);
            this.tabPageAdvance.Name = "tabPageAdvance";
            resources.ApplyResources(this.tabPageAdvance, "tabPageAdvance");
            // 
            // pnlAdvance
            // 
            resources.ApplyResources(this.pnlAdvance, "pnlAdvance");
            this.pnlAdvance.Name = "pnlAdvance";
            // 
            // pnlDataSource
            // 
            resources.ApplyResources(this.pnlDataSource, "pnlDataSource");
            this.pnlDataSource.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlDataSource.Controls.Add(this.lookDataSource);
            this.pnlDataSource.Controls.Add(this.lblDataSource);
            this.pnlDataSource.Name = "pnlDataSource";
            // 
            // lookDataSource
            // 
            this.lookDataSource.EnterMoveNextControl = true;
            resources.ApplyResources(this.lookDataSource, "lookDataSource");
            this.lookDataSource.Name = "lookDataSource";
            this.lookDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookDataSource.Properties.Buttons"))))});
            this.lookDataSource.Properties.DisplayMember = "Grid";
            this.lookDataSource.Properties.NullText = resources.GetString("lookDataSource.Properties.NullText");
            this.lookDataSource.Properties.ValueMember = "1";
            this.lookDataSource.EditValueChanged += new System.EventHandler(this.lookDataSource_EditValueChanged);
            this.lookDataSource.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.lookDataSource_EditValueChanging);
            // 
            // lblDataSource
            // 
            resources.ApplyResources(this.lblDataSource, "lblDataSource");
            this.lblDataSource.Name = "lblDataSource";
            // 
            // splitterControl1
            // 
            resources.ApplyResources(this.splitterControl1, "splitterControl1");
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.TabStop = false;
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Controls.Add(this.gridFiltrateCase);
            this.panelControl2.Name = "panelControl2";
            // 
            // gridFiltrateCase
            // 
            resources.ApplyResources(this.gridFiltrateCase, "gridFiltrateCase");
            this.gridFiltrateCase.EmbeddedNavigator.Name = "";
            this.gridFiltrateCase.MainView = this.gridView1;
            this.gridFiltrateCase.Name = "gridFiltrateCase";
            this.gridFiltrateCase.PrintingSystem = null;
            this.gridFiltrateCase.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridFiltrateCase.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCaseName,
            this.colSchemeTypeName,
            this.colUseScheme});
            this.gridView1.GridControl = this.gridFiltrateCase;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // colCaseName
            // 
            resources.ApplyResources(this.colCaseName, "colCaseName");
            this.colCaseName.FieldName = "SchemaNameText";
            this.colCaseName.Name = "colCaseName";
            this.colCaseName.OptionsColumn.AllowEdit = false;
            this.colCaseName.OptionsColumn.AllowMove = false;
            // 
            // colSchemeTypeName
            // 
            resources.ApplyResources(this.colSchemeTypeName, "colSchemeTypeName");
            this.colSchemeTypeName.FieldName = "SchemeTypeName";
            this.colSchemeTypeName.MinWidth = 30;
            this.colSchemeTypeName.Name = "colSchemeTypeName";
            this.colSchemeTypeName.OptionsColumn.AllowEdit = false;
            this.colSchemeTypeName.OptionsColumn.AllowMove = false;
            // 
            // colUseScheme
            // 
            resources.ApplyResources(this.colUseScheme, "colUseScheme");
            this.colUseScheme.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colUseScheme.FieldName = "Status";
            this.colUseScheme.MinWidth = 35;
            this.colUseScheme.Name = "colUseScheme";
            this.colUseScheme.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Controls.Add(this.lblMessage);
            this.panelControl1.Controls.Add(this.chkDefualtCase);
            this.panelControl1.Controls.Add(this.pnlButton);
            this.panelControl1.Name = "panelControl1";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // chkDefualtCase
            // 
            resources.ApplyResources(this.chkDefualtCase, "chkDefualtCase");
            this.chkDefualtCase.Name = "chkDefualtCase";
            this.chkDefualtCase.Properties.Caption = resources.GetString("chkDefualtCase.Properties.Caption");
            // 
            // pnlButton
            // 
            resources.ApplyResources(this.pnlButton, "pnlButton");
            this.pnlButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Controls.Add(this.btnOk);
            this.pnlButton.Name = "pnlButton";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FrmConditionOfSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConditionOfSelect";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmConditionOfSelect_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmConditionOfSelect_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).EndInit();
            this.groupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.TabPageCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCondition)).EndInit();
            this.TabPageProject.ResumeLayout(false);
            this.TabPageFiltrate.ResumeLayout(false);
            this.TabPageSort.ResumeLayout(false);
            this.tabPageAdvance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlAdvance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDataSource)).EndInit();
            this.pnlDataSource.ResumeLayout(false);
            this.pnlDataSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiltrateCase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDefualtCase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButton)).EndInit();
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imgTrip;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barCase;
        private DevExpress.XtraBars.BarButtonItem btnOtherSave;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarButtonItem btnDel;
        private DevExpress.XtraBars.BarButtonItem btnModifyName;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraEditors.GroupControl groupControl;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage TabPageCondition;
        private DevExpress.XtraTab.XtraTabPage TabPageProject;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl pnlButton;
        private DevExpress.XtraTab.XtraTabPage TabPageFiltrate;
        private DevExpress.XtraTab.XtraTabPage TabPageSort;
        private DevExpress.XtraGrid.GridControl gridFiltrateCase;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colCaseName;
        private DevExpress.XtraEditors.PanelControl pnlCondition;
        private ProjectTable projectTable1;
        private FiltrateSelector filtrateSelector1;
        private SortTable sortTable1;
        private DevExpress.XtraTab.XtraTabPage tabPageAdvance;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraEditors.PanelControl pnlAdvance;
        private DevExpress.XtraEditors.CheckEdit chkDefualtCase;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraBars.BarButtonItem btnInsertLine;
        private DevExpress.XtraBars.BarButtonItem btnDelLine;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem btnExit;
        private DevExpress.XtraBars.BarButtonItem btnClear;
        private DevExpress.XtraEditors.LookUpEdit lookDataSource;
        private DevExpress.XtraEditors.LabelControl lblDataSource;
        private DevExpress.XtraEditors.PanelControl pnlDataSource;
        private DevExpress.XtraBars.BarButtonItem btnSetPublic;
        private DevExpress.XtraGrid.Columns.GridColumn colSchemeTypeName;
        private DevExpress.XtraGrid.Columns.GridColumn colUseScheme;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
