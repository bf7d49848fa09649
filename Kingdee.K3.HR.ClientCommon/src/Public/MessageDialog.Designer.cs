namespace Kingdee.K3.HR.ClientCommon.Public {
    partial class MessageDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
            this.tlpInfo = new System.Windows.Forms.TableLayoutPanel();
            this.picIcon = new DevExpress.XtraEditors.PictureEdit();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnAdvance = new Kingdee.K3.Controls.CommonCtrls.KDButton();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAdvance = new DevExpress.XtraEditors.PanelControl();
            this.memoAdvance = new Kingdee.K3.Controls.CommonCtrls.KDMemoEdit();
            this.tlpInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.tlpButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAdvance)).BeginInit();
            this.pnlAdvance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoAdvance.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpInfo
            // 
            resources.ApplyResources(this.tlpInfo, "tlpInfo");
            this.tlpInfo.Controls.Add(this.picIcon, 0, 0);
            this.tlpInfo.Controls.Add(this.lblMessage, 1, 1);
            this.tlpInfo.Name = "tlpInfo";
            // 
            // picIcon
            // 
            this.picIcon.CausesValidation = false;
            resources.ApplyResources(this.picIcon, "picIcon");
            this.picIcon.Name = "picIcon";
            this.picIcon.Properties.AllowFocused = false;
            this.picIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.Properties.Appearance.Options.UseBackColor = true;
            this.picIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlpInfo.SetRowSpan(this.picIcon, 3);
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnAdvance
            // 
            resources.ApplyResources(this.btnAdvance, "btnAdvance");
            this.btnAdvance.Name = "btnAdvance";
            this.btnAdvance.Click += new System.EventHandler(this.btnAdvance_Click);
            // 
            // tlpButtons
            // 
            resources.ApplyResources(this.tlpButtons, "tlpButtons");
            this.tlpButtons.Controls.Add(this.btnAdvance, 1, 0);
            this.tlpButtons.Name = "tlpButtons";
            // 
            // pnlAdvance
            // 
            this.pnlAdvance.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlAdvance.Controls.Add(this.memoAdvance);
            resources.ApplyResources(this.pnlAdvance, "pnlAdvance");
            this.pnlAdvance.Name = "pnlAdvance";
            // 
            // memoAdvance
            // 
            resources.ApplyResources(this.memoAdvance, "memoAdvance");
            this.memoAdvance.Name = "memoAdvance";
            this.memoAdvance.Properties.ReadOnly = true;
            // 
            // MessageDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlAdvance);
            this.Controls.Add(this.tlpButtons);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.tlpInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageDialog";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.MessageDialog_Load);
            this.tlpInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlAdvance)).EndInit();
            this.pnlAdvance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoAdvance.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpInfo;
        private DevExpress.XtraEditors.PictureEdit picIcon;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private Kingdee.K3.Controls.CommonCtrls.KDButton btnAdvance;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private DevExpress.XtraEditors.PanelControl pnlAdvance;
        private Kingdee.K3.Controls.CommonCtrls.KDMemoEdit memoAdvance;
    }
}
