/*
 * Lets a user view and save two address settings, a web portal site and a client install address,
 * both kept under one system setting category. On Load it localizes the toolbar and labels,
 * creates the remote ISystemSetting proxy and calls ReloadSystemSetting, which fills both text
 * boxes and keeps the fetched tables. Toolbar clicks arrive in barManager_ItemClick. Save trims
 * each text, turns it into an http or https address ending in a slash, and then SaveSystemSetting
 * inserts or updates each key depending on whether its kept table had rows. A fully successful
 * save reloads, so the kept tables then reflect what was just stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraBars;
using Kingdee.K3.HR.BusinessFacade.Interface;
using DevExpress.XtraEditors;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.FactoryService;

namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    /// <summary>
    /// Settings page for the web portal address and the client install address, both stored under
    /// one system setting category.
    /// </summary>
    [Authentication(default(ObjectType), 0, 0)]
    public class HRWebSystemSetting : XtraUserControl
    {
        /// <summary>
        /// Category under which both addresses are read and written; the keys "K3HR" and
        /// "HRClientURL" tell them apart.
        /// </summary>
        private const int SystemCategoryHRWeb = 16394;

        /// <summary>
        /// Remote settings service. It stays null until the Load handler creates it, so a reload or
        /// save before Load throws a NullReferenceException.
        /// </summary>
        private ISystemSetting _systemSetting;
        /// <summary>
        /// Rows last read for the portal key. SaveSystemSetting checks only whether this table has
        /// rows to choose insert or update, so it must be refreshed after a first insert; the
        /// reload after a successful save does that.
        /// </summary>
        private DataTable _dtHRWebSetting;
        private DataTable _dtHRClientSetting;

        public HRWebSystemSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both text boxes are read and normalized before either is stored, and the user sees
        /// exactly one message: the first failure, or success.
        /// </summary>
        private void SaveHRWebSite()
        {
            string strHRWebsite = txtHRWebSite.Text.Trim();
            string strHRClickOnce = txtHRClickOnce.Text.Trim();

            // An empty box normalizes to an empty string, which is still passed to
            // SaveSystemSetting rather than skipped.
            strHRWebsite = ChangeSystemSetting(strHRWebsite);
            strHRClickOnce = ChangeSystemSetting(strHRClickOnce);

            // The client address is saved only after the portal address succeeds. A failure on the
            // second leaves the first already stored.
            if (!SaveSystemSetting(_dtHRWebSetting, "K3HR", strHRWebsite))
            {
                DialogFactory.ShowMessage(ResManager.LoadKDString("系统设置保存失败！", "005034000369",
                    SubSystemType.HR));
                return;
            }
            if (!SaveSystemSetting(_dtHRClientSetting, "HRClientURL", strHRClickOnce))
            {
                DialogFactory.ShowMessage(ResManager.LoadKDString("系统设置保存失败！", "005034000369",
                    SubSystemType.HR));
                return;
            }
            DialogFactory.ShowMessage(ResManager.LoadKDString("系统设置保存成功！", "005034000368",
                    SubSystemType.HR));

            //保存成功 重新加载系统参数
            ReloadSystemSetting();
        }

        /// <summary>
        /// 调整系统参数格式为http:// website /
        /// </summary>
        /// <param name="setting"></param>
        private string ChangeSystemSetting(string setting)
        {
            string strNewSetting = "";
            if (setting.Length > 0)
            {
                if (!setting.ToLower().StartsWith("http://") && !setting.ToLower().StartsWith("https://"))
                {
                    setting = "http://" + setting;
                }

                if (setting.LastIndexOf('/') != setting.Length - 1)
                {
                    setting = setting + "/";
                }
                strNewSetting = setting;
            }
            return strNewSetting;
        }

        /// <summary>
        /// Returns true only when the insert or update call returns without throwing. Any exception
        /// becomes false, so the caller cannot tell the cause. The table passed in is the snapshot
        /// from the last reload, not a fresh query.
        /// </summary>
        private bool SaveSystemSetting(DataTable dtSystemSetting, string keyName, string setting)
        {
            bool isSuccessful = false;
            // A missing or empty table means no stored row yet, so the value is inserted instead
            // of updated.
            if (dtSystemSetting == null || dtSystemSetting.Rows.Count <= 0)
            {
                try
                {
                    _systemSetting.InsertSystemSettings(SystemCategoryHRWeb, keyName, setting);
                    isSuccessful = true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    _systemSetting.UpdateSystemSettings(SystemCategoryHRWeb, keyName, setting);
                    isSuccessful = true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return isSuccessful;
        }

        private void barManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Bar items that are not BarButtonItem instances are ignored.
            BarButtonItem item = e.Item as BarButtonItem;

            if (item == null)
                return;
            // Buttons are matched by their upper-cased Name, so renaming a button in the designer
            // disconnects its action.
            switch (item.Name.ToUpper())
            {
                case "BTNSAVE":
                    this.SaveHRWebSite();
                    break;
                case "BTNEXIT":
                    // Assumes the control sits on a form; ParentForm is null otherwise.
                    base.ParentForm.Close();
                    break;
                case "BTNHELP":
                    HelpLib.ShowHelp(this, "160352");
                    break;
                default:
                    break;
            }
        }

        private void HRWebSystemSetting_Load(object sender, EventArgs e)
        {
            ResManager.LoadBarImages(barManager);

            //工具栏
            this.toolbar.Text = ResManager.LoadKDString("工具栏", "005034049051",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            // Captions and hints are set here from localized strings. This replaces whatever the
            // designer resources applied to these items in InitializeComponent.
            btnSave.Caption = ResManager.LoadKDString("保存", "005034049052",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            btnSave.Hint = ResManager.LoadKDString("保存", "005034049052",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            btnHelp.Caption = ResManager.LoadKDString("帮助", "005034049053",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            btnHelp.Hint = ResManager.LoadKDString("帮助", "005034049053",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            btnExit.Caption = ResManager.LoadKDString("退出", "005034049054",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            btnExit.Hint = ResManager.LoadKDString("退出", "005034049054",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);

            this.labelControl2.Text = ResManager.LoadKDString("HR 客户端平台 ClickOnce安装地址", "005034049055",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);
            this.labelControl1.Text = ResManager.LoadKDString("HR Web平台站点名称", "005034049056",
                Kingdee.K3.HR.Common.Resource.SubSystemType.HR);

            // The proxy must exist before ReloadSystemSetting and before any save, since both go
            // through _systemSetting.
            _systemSetting = RemotingHelper.CreateProxy<ISystemSetting>();
            //加载参数
            ReloadSystemSetting();
        }

        private void ReloadSystemSetting()
        {
            // Each key is queried separately within the same category. Both tables are kept so
            // that a later save can choose between insert and update per key.
            _dtHRWebSetting = _systemSetting.GetSystemSettings(SystemCategoryHRWeb, "K3HR");
            _dtHRClientSetting = _systemSetting.GetSystemSettings(SystemCategoryHRWeb, "HRClientURL");

            if (_dtHRWebSetting != null && _dtHRWebSetting.Rows.Count > 0)
            {
                // Only the first row's FValue is shown, and a text box whose key has no row keeps
                // its current text.
                txtHRWebSite.Text = _dtHRWebSetting.Rows[0]["FValue"].ToString();
            }
            if (_dtHRClientSetting != null && _dtHRClientSetting.Rows.Count > 0)
            {
                txtHRClickOnce.Text = _dtHRClientSetting.Rows[0]["FValue"].ToString();
            }
        }

        #region Windows 窗体设计器生成的代码程序
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolbar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private System.Windows.Forms.TableLayoutPanel tlpSetting;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Kingdee.K3.Controls.CommonCtrls.KDTextEdit txtHRWebSite;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Kingdee.K3.Controls.CommonCtrls.KDTextEdit txtHRClickOnce;
        private DevExpress.XtraBars.BarButtonItem btnExit;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private System.Windows.Forms.Label lblNote1;
        private System.Windows.Forms.Label lblNote3;
        private System.Windows.Forms.Label lblNote2;

        /// <summary>
        /// Disposing the designer container also disposes barManager, because barManager was
        /// created with components as its container.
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
        /// Designer layout. Besides building the controls, it attaches barManager_ItemClick and the
        /// Load handler. It also gives the save, help and exit buttons the shortcuts Ctrl+S, F1 and
        /// Ctrl+W.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HRWebSystemSetting));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolbar = new DevExpress.XtraBars.Bar();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.tlpSetting = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtHRWebSite = new Kingdee.K3.Controls.CommonCtrls.KDTextEdit();
            this.txtHRClickOnce = new Kingdee.K3.Controls.CommonCtrls.KDTextEdit();
            this.lblNote1 = new System.Windows.Forms.Label();
            this.lblNote2 = new System.Windows.Forms.Label();
            this.lblNote3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.tlpSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHRWebSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHRClickOnce.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolbar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnSave,
            this.btnExit,
            this.btnHelp});
            this.barManager.MaxItemId = 3;
            this.barManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager_ItemClick);
            // 
            // toolbar
            // 
            this.toolbar.BarName = "toolbar";
            this.toolbar.DockCol = 0;
            this.toolbar.DockRow = 0;
            this.toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSave, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.btnHelp, false),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExit)});
            this.toolbar.OptionsBar.AllowQuickCustomization = false;
            this.toolbar.OptionsBar.DisableClose = true;
            this.toolbar.OptionsBar.DisableCustomization = true;
            this.toolbar.OptionsBar.DrawDragBorder = false;
            this.toolbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.toolbar, "toolbar");
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Id = 0;
            this.btnSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.btnSave.Name = "btnSave";
            this.btnSave.Tag = "imgTbtn_save";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Id = 2;
            this.btnHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Tag = "imgTbtn_help";
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Id = 1;
            this.btnExit.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W));
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "imgTbtn_quit";
            // 
            // tlpSetting
            // 
            resources.ApplyResources(this.tlpSetting, "tlpSetting");
            this.tlpSetting.Controls.Add(this.labelControl2, 0, 1);
            this.tlpSetting.Controls.Add(this.labelControl1, 0, 0);
            this.tlpSetting.Controls.Add(this.txtHRWebSite, 1, 0);
            this.tlpSetting.Controls.Add(this.txtHRClickOnce, 1, 1);
            this.tlpSetting.Name = "tlpSetting";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // txtHRWebSite
            // 
            resources.ApplyResources(this.txtHRWebSite, "txtHRWebSite");
            this.txtHRWebSite.Name = "txtHRWebSite";
            // 
            // txtHRClickOnce
            // 
            resources.ApplyResources(this.txtHRClickOnce, "txtHRClickOnce");
            this.txtHRClickOnce.Name = "txtHRClickOnce";
            // 
            // lblNote1
            // 
            resources.ApplyResources(this.lblNote1, "lblNote1");
            this.lblNote1.Name = "lblNote1";
            // 
            // lblNote2
            // 
            resources.ApplyResources(this.lblNote2, "lblNote2");
            this.lblNote2.Name = "lblNote2";
            // 
            // lblNote3
            // 
            resources.ApplyResources(this.lblNote3, "lblNote3");
            this.lblNote3.Name = "lblNote3";
            // 
            // HRWebSystemSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNote3);
            this.Controls.Add(this.lblNote2);
            this.Controls.Add(this.lblNote1);
            this.Controls.Add(this.tlpSetting);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "HRWebSystemSetting";
            this.Load += new System.EventHandler(this.HRWebSystemSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.tlpSetting.ResumeLayout(false);
            this.tlpSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHRWebSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHRClickOnce.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
