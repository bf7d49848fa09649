namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    partial class ConditionTable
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionTable));
            this.grpEmployee = new System.Windows.Forms.GroupBox();
            this.txtEmployee = new DevExpress.XtraEditors.MemoEdit();
            this.btnEmployee = new DevExpress.XtraEditors.SimpleButton();
            this.grpOrg = new System.Windows.Forms.GroupBox();
            this.txtGroup = new DevExpress.XtraEditors.MemoEdit();
            this.btnGroup = new DevExpress.XtraEditors.SimpleButton();
            this.grpDateTime = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dateStart = new Kingdee.K3.HR.HRControl.HRDateEdit();
            this.lblEnd = new Kingdee.K3.Controls.CommonCtrls.KDLabel();
            this.lblStart = new Kingdee.K3.Controls.CommonCtrls.KDLabel();
            this.dateEnd = new Kingdee.K3.HR.HRControl.HRDateEdit();
            this.grpEmployee.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmployee.Properties)).BeginInit();
            this.grpOrg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroup.Properties)).BeginInit();
            this.grpDateTime.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpEmployee
            // 
            this.grpEmployee.Controls.Add(this.txtEmployee);
            this.grpEmployee.Controls.Add(this.btnEmployee);
            resources.ApplyResources(this.grpEmployee, "grpEmployee");
            this.grpEmployee.Name = "grpEmployee";
            this.grpEmployee.TabStop = false;
            // 
            // txtEmployee
            // 
            resources.ApplyResources(this.txtEmployee, "txtEmployee");
            this.txtEmployee.Name = "txtEmployee";
            // 
            // btnEmployee
            // 
            this.btnEmployee.Image = ((System.Drawing.Image)(resources.GetObject("btnEmployee.Image")));
            this.btnEmployee.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnEmployee, "btnEmployee");
            this.btnEmployee.Name = "btnEmployee";
            this.btnEmployee.Click += new System.EventHandler(this.btnEmployee_Click);
            // 
            // grpOrg
            // 
            this.grpOrg.Controls.Add(this.txtGroup);
            this.grpOrg.Controls.Add(this.btnGroup);
            resources.ApplyResources(this.grpOrg, "grpOrg");
            this.grpOrg.Name = "grpOrg";
            this.grpOrg.TabStop = false;
            // 
            // txtGroup
            // 
            resources.ApplyResources(this.txtGroup, "txtGroup");
            this.txtGroup.Name = "txtGroup";
            // 
            // btnGroup
            // 
            this.btnGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnGroup.Image")));
            this.btnGroup.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnGroup, "btnGroup");
            this.btnGroup.Name = "btnGroup";
            this.btnGroup.Click += new System.EventHandler(this.btnGroup_Click);
            // 
            // grpDateTime
            // 
            this.grpDateTime.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.grpDateTime, "grpDateTime");
            this.grpDateTime.Name = "grpDateTime";
            this.grpDateTime.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.dateStart, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblEnd, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblStart, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dateEnd, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dateStart
            // 
            resources.ApplyResources(this.dateStart, "dateStart");
            this.dateStart.EditValue = null;
            this.dateStart.EnterMoveNextControl = true;
            this.dateStart.Name = "dateStart";
            this.dateStart.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateStart.Properties.Buttons"))))});
            this.dateStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dateStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dateStart.Properties.Mask.EditMask = resources.GetString("dateStart.Properties.Mask.EditMask");
            this.dateStart.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dateStart.Properties.Mask.MaskType")));
            this.dateStart.Properties.MaxValue = new System.DateTime(9999, 12, 31, 0, 0, 0, 0);
            this.dateStart.Properties.MinValue = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateStart.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.dateEnd_InvalidValue);
            this.dateStart.Validating += new System.ComponentModel.CancelEventHandler(this.dateStart_Validating);
            // 
            // lblEnd
            // 
            resources.ApplyResources(this.lblEnd, "lblEnd");
            this.lblEnd.Name = "lblEnd";
            // 
            // lblStart
            // 
            resources.ApplyResources(this.lblStart, "lblStart");
            this.lblStart.Name = "lblStart";
            // 
            // dateEnd
            // 
            resources.ApplyResources(this.dateEnd, "dateEnd");
            this.dateEnd.EditValue = null;
            this.dateEnd.EnterMoveNextControl = true;
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEnd.Properties.Buttons"))))});
            this.dateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dateEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dateEnd.Properties.Mask.EditMask = resources.GetString("dateEnd.Properties.Mask.EditMask");
            this.dateEnd.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dateEnd.Properties.Mask.MaskType")));
            this.dateEnd.Properties.MaxValue = new System.DateTime(9999, 12, 31, 0, 0, 0, 0);
            this.dateEnd.Properties.MinValue = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEnd.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.dateEnd_InvalidValue);
            this.dateEnd.Validating += new System.ComponentModel.CancelEventHandler(this.dateStart_Validating);
            // 
            // ConditionTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDateTime);
            this.Controls.Add(this.grpOrg);
            this.Controls.Add(this.grpEmployee);
            this.Name = "ConditionTable";
            this.Load += new System.EventHandler(this.ConditionTable_Load);
            this.grpEmployee.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEmployee.Properties)).EndInit();
            this.grpOrg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtGroup.Properties)).EndInit();
            this.grpDateTime.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpEmployee;
        private System.Windows.Forms.GroupBox grpOrg;
        private System.Windows.Forms.GroupBox grpDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Kingdee.K3.Controls.CommonCtrls.KDLabel lblStart;
        private Kingdee.K3.Controls.CommonCtrls.KDLabel lblEnd;
        private DevExpress.XtraEditors.SimpleButton btnEmployee;
        private DevExpress.XtraEditors.SimpleButton btnGroup;
        private DevExpress.XtraEditors.MemoEdit txtEmployee;
        private DevExpress.XtraEditors.MemoEdit txtGroup;
        private Kingdee.K3.HR.HRControl.HRDateEdit dateStart;
        private Kingdee.K3.HR.HRControl.HRDateEdit dateEnd;
    }
}
