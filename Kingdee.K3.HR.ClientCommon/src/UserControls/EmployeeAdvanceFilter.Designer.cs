namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    partial class EmployeeAdvanceFilter
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeAdvanceFilter));
            this.tlpSetting = new System.Windows.Forms.TableLayoutPanel();
            this.kdLabel1 = new Kingdee.K3.Controls.CommonCtrls.KDLabel();
            this.txtTimeSpan = new Kingdee.K3.Controls.CommonCtrls.KDTextEdit();
            this.cmbTimeUnit = new Kingdee.K3.Controls.CommonCtrls.KDComboBoxEdit();
            this.kdLabel2 = new Kingdee.K3.Controls.CommonCtrls.KDLabel();
            this.chkRetirement = new DevExpress.XtraEditors.CheckEdit();
            this.chkOnPosition = new DevExpress.XtraEditors.CheckEdit();
            this.chkResignation = new DevExpress.XtraEditors.CheckEdit();
            this.chkOutPosition = new DevExpress.XtraEditors.CheckEdit();
            this.kdLabel3 = new Kingdee.K3.Controls.CommonCtrls.KDLabel();
            this.tlpSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRetirement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResignation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOutPosition.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpSetting
            // 
            resources.ApplyResources(this.tlpSetting, "tlpSetting");
            this.tlpSetting.Controls.Add(this.kdLabel1, 0, 2);
            this.tlpSetting.Controls.Add(this.txtTimeSpan, 1, 2);
            this.tlpSetting.Controls.Add(this.cmbTimeUnit, 2, 2);
            this.tlpSetting.Controls.Add(this.kdLabel2, 0, 1);
            this.tlpSetting.Controls.Add(this.chkRetirement, 2, 0);
            this.tlpSetting.Controls.Add(this.chkOnPosition, 0, 0);
            this.tlpSetting.Controls.Add(this.chkResignation, 1, 0);
            this.tlpSetting.Controls.Add(this.chkOutPosition, 3, 0);
            this.tlpSetting.Name = "tlpSetting";
            // 
            // kdLabel1
            // 
            resources.ApplyResources(this.kdLabel1, "kdLabel1");
            this.kdLabel1.Name = "kdLabel1";
            // 
            // txtTimeSpan
            // 
            resources.ApplyResources(this.txtTimeSpan, "txtTimeSpan");
            this.txtTimeSpan.EnterMoveNextControl = true;
            this.txtTimeSpan.Name = "txtTimeSpan";
            this.txtTimeSpan.Properties.Mask.EditMask = resources.GetString("txtTimeSpan.Properties.Mask.EditMask");
            this.txtTimeSpan.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTimeSpan.Properties.Mask.MaskType")));
            // 
            // cmbTimeUnit
            // 
            resources.ApplyResources(this.cmbTimeUnit, "cmbTimeUnit");
            this.cmbTimeUnit.EnterMoveNextControl = true;
            this.cmbTimeUnit.Name = "cmbTimeUnit";
            this.cmbTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTimeUnit.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbTimeUnit.Properties.Items"),
            resources.GetString("cmbTimeUnit.Properties.Items1"),
            resources.GetString("cmbTimeUnit.Properties.Items2")});
            this.cmbTimeUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // kdLabel2
            // 
            resources.ApplyResources(this.kdLabel2, "kdLabel2");
            this.kdLabel2.Name = "kdLabel2";
            // 
            // chkRetirement
            // 
            resources.ApplyResources(this.chkRetirement, "chkRetirement");
            this.chkRetirement.Name = "chkRetirement";
            this.chkRetirement.Properties.Caption = resources.GetString("chkRetirement.Properties.Caption");
            this.chkRetirement.CheckedChanged += new System.EventHandler(this.chkinPosition_CheckedChanged);
            // 
            // chkOnPosition
            // 
            resources.ApplyResources(this.chkOnPosition, "chkOnPosition");
            this.chkOnPosition.Name = "chkOnPosition";
            this.chkOnPosition.Properties.Caption = resources.GetString("chkOnPosition.Properties.Caption");
            this.chkOnPosition.CheckedChanged += new System.EventHandler(this.chkinPosition_CheckedChanged);
            // 
            // chkResignation
            // 
            resources.ApplyResources(this.chkResignation, "chkResignation");
            this.chkResignation.Name = "chkResignation";
            this.chkResignation.Properties.Caption = resources.GetString("chkResignation.Properties.Caption");
            this.chkResignation.CheckedChanged += new System.EventHandler(this.chkinPosition_CheckedChanged);
            // 
            // chkOutPosition
            // 
            resources.ApplyResources(this.chkOutPosition, "chkOutPosition");
            this.chkOutPosition.Name = "chkOutPosition";
            this.chkOutPosition.Properties.Caption = resources.GetString("chkOutPosition.Properties.Caption");
            this.chkOutPosition.CheckedChanged += new System.EventHandler(this.chkinPosition_CheckedChanged);
            // 
            // kdLabel3
            // 
            resources.ApplyResources(this.kdLabel3, "kdLabel3");
            this.kdLabel3.Name = "kdLabel3";
            // 
            // EmployeeAdvanceFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kdLabel3);
            this.Controls.Add(this.tlpSetting);
            this.Name = "EmployeeAdvanceFilter";
            this.tlpSetting.ResumeLayout(false);
            this.tlpSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeSpan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRetirement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResignation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOutPosition.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpSetting;
        private Kingdee.K3.Controls.CommonCtrls.KDLabel kdLabel1;
        private Kingdee.K3.Controls.CommonCtrls.KDTextEdit txtTimeSpan;
        private Kingdee.K3.Controls.CommonCtrls.KDComboBoxEdit cmbTimeUnit;
        private Kingdee.K3.Controls.CommonCtrls.KDLabel kdLabel2;
        private DevExpress.XtraEditors.CheckEdit chkRetirement;
        private DevExpress.XtraEditors.CheckEdit chkOutPosition;
        private DevExpress.XtraEditors.CheckEdit chkOnPosition;
        private DevExpress.XtraEditors.CheckEdit chkResignation;
        private Kingdee.K3.Controls.CommonCtrls.KDLabel kdLabel3;
    }
}
