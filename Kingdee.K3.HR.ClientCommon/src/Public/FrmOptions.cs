/*
 * A dialog for two settings that a caller fills in and reads back: MessageType, one of two radio
 * choices, and StartupFlowchart, a check box. The constructor builds the controls and then adds
 * the radio items. Load copies the two properties into the controls. OK copies the control values
 * back into the same fields, and Cancel leaves them as they were. Those fields are the only state
 * the caller and the controls share.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Kingdee.K3.Controls.CommonCtrls;
using Kingdee.K3.HR.Common;
using System.ComponentModel;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 系统设置窗体
    /// </summary>
    public class FrmOptions : FrmBase
    {
        #region 控件区

        /// <summary>
        /// 必须的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// InitializeComponent puts these on two tab pages: the radio group inside groupProfile on
        /// the first page, and the check box on the second.
        /// </summary>
        private KDGroupControl groupProfile;
        private KDButton btnOk;
        private KDButton btnCancel;
        private KDTabControl TabProfile;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private KDRadioGroup kdRadioGroupStyle;
        private DevExpress.XtraEditors.CheckEdit chkInitFlowchart;
        #endregion

        #region 其他变量

        /// <summary>
        /// Holds "0" or "1", the Values of the two radio items built in InitializeRadio. It is null
        /// until a caller sets MessageType.
        /// </summary>
        private string messageType;
        /// <summary>
        /// Starts false. The form changes it only when OK is clicked.
        /// </summary>
        private bool startupFlowchart;
        /// <summary>
        /// Created in InitializeRadio, not in InitializeComponent, so both are null until the
        /// constructor has called it.
        /// </summary>
        private DevExpress.XtraEditors.Controls.RadioGroupItem rbProp;
        private DevExpress.XtraEditors.Controls.RadioGroupItem rbStatus;
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清除所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为
        /// true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null here and only
            // the base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOptions));
            this.groupProfile = new Kingdee.K3.Controls.CommonCtrls.KDGroupControl();
            this.kdRadioGroupStyle = new Kingdee.K3.Controls.CommonCtrls.KDRadioGroup();
            this.btnOk = new Kingdee.K3.Controls.CommonCtrls.KDButton();
            this.btnCancel = new Kingdee.K3.Controls.CommonCtrls.KDButton();
            this.TabProfile = new Kingdee.K3.Controls.CommonCtrls.KDTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.chkInitFlowchart = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupProfile)).BeginInit();
            this.groupProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kdRadioGroupStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabProfile)).BeginInit();
            this.TabProfile.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInitFlowchart.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupProfile
            // 
            this.groupProfile.Controls.Add(this.kdRadioGroupStyle);
            resources.ApplyResources(this.groupProfile, "groupProfile");
            this.groupProfile.Name = "groupProfile";
            // 
            // kdRadioGroupStyle
            // 
            resources.ApplyResources(this.kdRadioGroupStyle, "kdRadioGroupStyle");
            this.kdRadioGroupStyle.Name = "kdRadioGroupStyle";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TabProfile
            // 
            resources.ApplyResources(this.TabProfile, "TabProfile");
            this.TabProfile.Name = "TabProfile";
            this.TabProfile.SelectedTabPage = this.xtraTabPage1;
            this.TabProfile.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.groupProfile);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.chkInitFlowchart);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // chkInitFlowchart
            // 
            resources.ApplyResources(this.chkInitFlowchart, "chkInitFlowchart");
            this.chkInitFlowchart.Name = "chkInitFlowchart";
            this.chkInitFlowchart.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // FrmOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.TabProfile);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOptions";
            this.Load += new System.EventHandler(this.FrmOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupProfile)).EndInit();
            this.groupProfile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kdRadioGroupStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabProfile)).EndInit();
            this.TabProfile.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkInitFlowchart.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 消息显示方式
        /// </summary>
        public string MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }

        /// <summary>
        /// 启动时显示流程图
        /// </summary>
        public bool StartupFlowchart
        {
            get { return startupFlowchart; }
            set { startupFlowchart = value; }
        }
        #endregion

        #region 构造函数
        public FrmOptions()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it adds items to kdRadioGroupStyle,
            // which is created there.
            InitializeRadio();
        }

        /// <summary>
        /// 初始化单选组中选项
        /// </summary>
        private void InitializeRadio()
        {
            this.rbProp = new RadioGroupItem();
            this.rbStatus = new RadioGroupItem();

            // The item Values are strings, so MessageType must be set to "0" or "1" as a string
            // for an item to be selected on load.
            this.rbProp.Value = "0";
            this.rbProp.Description = ResManager.LoadKDString("弹出框显示", "005034000211", SubSystemType.HR);
            this.rbStatus.Value = "1";
            this.rbStatus.Description = ResManager.LoadKDString("状态栏上显示", "005034000307", SubSystemType.HR);

            // The array order is the display order, so rbProp shows first and rbStatus second.
            // Load and OK match on EditValue, not on the index.
            this.kdRadioGroupStyle.Properties.Items.AddRange(new RadioGroupItem[] { this.rbProp, this.rbStatus });
        }
        #endregion

        #region 事件

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The form also closes through DialogResult.Cancel. Either way the properties keep the
            // values they had before the dialog opened.
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Values are copied back only on OK. btnOk has DialogResult.OK, so the form closes
            // right after this handler.
            messageType = kdRadioGroupStyle.EditValue == null ? messageType : kdRadioGroupStyle.EditValue.ToString();
            // The check box always overwrites the field, because Checked is a bool and cannot be
            // null.
            startupFlowchart = chkInitFlowchart.Checked;
        }
        /// <summary>
        /// If messageType is null or matches neither "0" nor "1", no radio item matches. If the
        /// user then picks nothing, OK leaves messageType as it was.
        /// </summary>
        private void FrmOptions_Load(object sender, EventArgs e)
        {
            // Load pushes the properties into the controls, so set MessageType and
            // StartupFlowchart before showing the form.
            kdRadioGroupStyle.EditValue = messageType;
            chkInitFlowchart.Checked = startupFlowchart;
        }
        #endregion
    }
}
