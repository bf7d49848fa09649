/*
 * Builds a message-box style form whose title, message, icon, buttons and optional detail text are
 * set through properties before it is shown. Most properties write straight into the designer
 * controls, but ButtonType is only stored until the Load handler passes it to CreateButtons to
 * build the button row. Form height is set in two places: MessageText grows the form when the
 * label outgrows its row, and ShowAdvance sets it from the bottom of the button row plus one of
 * two fixed margins. The _displayAdvance flag is shared by btnAdvance's Click handler,
 * DisplayAdvanceButton and Load, and ShowAdvance applies it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Kingdee.K3.HR.ClientCommon;


namespace Kingdee.K3.HR.ClientCommon.Public {
    /// <summary>
    /// 对话框
    /// </summary>
    public partial class MessageDialog : FrmBase {
        /// <summary>
        /// Extra height added below the button row by ShowAdvance: ADVANCEHEIGHT when the detail
        /// panel is shown, NOADVANCEHEIGHT when it is hidden.
        /// </summary>
        private const int ADVANCEHEIGHT = 110;
        private const int NOADVANCEHEIGHT = 30;
        // 对话框图片
        private MessageBoxIcon _icon;
        // 对话框按钮
        private MessageBoxButtons _buttons = MessageBoxButtons.OK;
        // 是否显示详细按钮
        private Boolean _displayAdvance = false;
        /// <summary>
        /// Built in code by CreateButtons. Which DialogResult each one carries depends on the
        /// button set, so in RetryCancel btnNO returns Cancel and in AbortRetryIgnore btnCancel
        /// returns Ignore.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnYes;
        private DevExpress.XtraEditors.SimpleButton btnNO;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageDialog() {
            this.InitializeComponent();
        }

        #region 成员函数
        /// <summary>
        /// 创建按钮
        /// </summary>
        /// <param name="buttons"></param>
        private void CreateButtons(MessageBoxButtons buttons) {
            // Removals are collected first and done in a second loop, because removing from
            // Controls while enumerating it with foreach would throw; btnAdvance from the designer
            // is kept.
            List<Control> listremove = new List<Control>();

            // 清除已有控件
            foreach (Control control in this.tlpButtons.Controls) {
                if (control is DevExpress.XtraEditors.SimpleButton && control != this.btnAdvance) {
                    listremove.Add(control);
                }
            }
            foreach (Control control in listremove) {
                this.tlpButtons.Controls.Remove(control);
            }

            this.tlpInfo.BackgroundImage = ResManager.LoadImage("imgMessage_bgfill");
            // Buttons get tab indexes 0..n-1 in left-to-right order, and btnAdvance gets n at the
            // end, so the result buttons come before the detail button in tab order.
            Int32 tabindex = 0;
            switch (buttons) {
                case MessageBoxButtons.OKCancel:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("确定", "005034000329", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.btnCancel.Text = ResManager.LoadKDString("取消", "005034000139", SubSystemType.BOS);
                    this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.btnYes.TabIndex = tabindex++;
                    this.btnCancel.TabIndex = tabindex++;

                    // Buttons go into columns 2, 4 and 6 of tlpButtons, with btnAdvance in column
                    // 1. Two-button sets use 4 and 6 and three-button sets use 2, 4 and 6, so the
                    // last button always ends in column 6.
                    this.tlpButtons.Controls.Add(this.btnYes, 4, 0);
                    this.tlpButtons.Controls.Add(this.btnCancel, 6, 0);
                    break;
                case MessageBoxButtons.YesNo:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnNO = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("是", "005034000266", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    this.btnNO.Text = ResManager.LoadKDString("否", "005034000149", SubSystemType.BOS);
                    this.btnNO.DialogResult = System.Windows.Forms.DialogResult.No;
                    this.btnYes.TabIndex = tabindex++;
                    this.btnNO.TabIndex = tabindex++;

                    this.tlpButtons.Controls.Add(this.btnYes, 4, 0);
                    this.tlpButtons.Controls.Add(this.btnNO, 6, 0);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnNO = new DevExpress.XtraEditors.SimpleButton();
                    this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("是", "005034000266", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    this.btnNO.Text = ResManager.LoadKDString("否", "005034000149", SubSystemType.BOS);
                    this.btnNO.DialogResult = System.Windows.Forms.DialogResult.No;
                    this.btnCancel.Text = ResManager.LoadKDString("取消", "005034000139", SubSystemType.BOS);
                    this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.btnYes.TabIndex = tabindex++;
                    this.btnNO.TabIndex = tabindex++;
                    this.btnCancel.TabIndex = tabindex++;

                    this.tlpButtons.Controls.Add(this.btnYes, 2, 0);
                    this.tlpButtons.Controls.Add(this.btnNO, 4, 0);
                    this.tlpButtons.Controls.Add(this.btnCancel, 6, 0);
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnNO = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("重试", "005034000484", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Retry;
                    this.btnNO.Text = ResManager.LoadKDString("取消", "005034000139", SubSystemType.BOS);
                    this.btnNO.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.btnYes.TabIndex = tabindex++;
                    this.btnNO.TabIndex = tabindex++;

                    this.tlpButtons.Controls.Add(this.btnYes, 4, 0);
                    this.tlpButtons.Controls.Add(this.btnNO, 6, 0);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnNO = new DevExpress.XtraEditors.SimpleButton();
                    this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("中断", "005034000057", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    this.btnNO.Text = ResManager.LoadKDString("重试", "005034000484", SubSystemType.BOS);
                    this.btnNO.DialogResult = System.Windows.Forms.DialogResult.Retry;
                    this.btnCancel.Text = ResManager.LoadKDString("忽略", "005034000214", SubSystemType.BOS);
                    this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
                    this.btnYes.TabIndex = tabindex++;
                    this.btnNO.TabIndex = tabindex++;
                    this.btnCancel.TabIndex = tabindex++;

                    this.tlpButtons.Controls.Add(this.btnYes, 2, 0);
                    this.tlpButtons.Controls.Add(this.btnNO, 4, 0);
                    this.tlpButtons.Controls.Add(this.btnCancel, 6, 0);
                    break;
                // OK and any value not listed above fall back to a single OK button in column 6.
                default:
                    this.btnYes = new DevExpress.XtraEditors.SimpleButton();
                    this.btnYes.Text = ResManager.LoadKDString("确定", "005034000329", SubSystemType.BOS);
                    this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.btnYes.TabIndex = tabindex++;

                    this.tlpButtons.Controls.Add(this.btnYes, 6, 0);
                    break;
            }
            // The new buttons take btnAdvance's height so the whole row lines up. The null checks
            // skip fields that this button set did not create.
            if (this.btnYes != null) {
                this.btnYes.Height = this.btnAdvance.Height;
            }
            if (this.btnNO != null) {
                this.btnNO.Height = this.btnAdvance.Height;
            }
            if (this.btnCancel != null) {
                this.btnCancel.Height = this.btnAdvance.Height;
            }
            this.btnAdvance.TabIndex = tabindex;
        }
        /// <summary>
        /// 显示详细
        /// </summary>
        /// <param name="displayAdvance">显示详细</param>
        private void ShowAdvance(Boolean displayAdvance) {
            // The height is recomputed from scratch, not adjusted. For example, with tlpButtons at
            // Top 100 and Height 30, the form becomes 240 when the panel is shown and 160 when it
            // is hidden.
            this.pnlAdvance.Visible = displayAdvance;
            if (displayAdvance) {
                this.Height = this.tlpButtons.Top + this.tlpButtons.Height + MessageDialog.ADVANCEHEIGHT;
            } else {
                this.Height = this.tlpButtons.Top + this.tlpButtons.Height + MessageDialog.NOADVANCEHEIGHT;
            }
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 标题显示
        /// </summary>
        public String Caption {
            get {
                return this.Text;
            } set {
                this.Text = value;
            }
        }
        /// <summary>
        /// 消息显示
        /// </summary>
        public String MessageText {
            get {
                return this.lblMessage.Text;
            } set {
                // The label's height is read right after its text is set. Only growth is handled,
                // so a shorter message never shrinks the form.
                this.lblMessage.Text = value;
                if (this.lblMessage.Height > this.tlpInfo.RowStyles[1].Height) {
                    // RowStyles[1].Height is a float, so the difference is truncated to an int.
                    // For example, a 50-pixel label in a 20-pixel row gives an offset of 30, and
                    // both tlpInfo and the form grow by 30 so the button row keeps its space.
                    Int32 offset = (Int32)(this.lblMessage.Height - this.tlpInfo.RowStyles[1].Height);
                    this.tlpInfo.Height += offset;
                    this.Height += offset;
                }
            }
        }
        /// <summary>
        /// 消息显示图片
        /// </summary>
        public MessageBoxIcon IconType {
            get {
                return this._icon;
            } set {
                // The icon is made visible first, so only the None case hides it. Warning, Error
                // and Stop share enum values with Exclamation and Hand and get the same images.
                this._icon = value;
                this.picIcon.Visible = true;

                switch (this._icon) {
                    case MessageBoxIcon.Exclamation:
                        this.picIcon.EditValue = ResManager.LoadImage("imgMessage_advise");
                        break;
                    case MessageBoxIcon.Question:
                        this.picIcon.EditValue = ResManager.LoadImage("imgMessage_ask");
                        break;
                    case MessageBoxIcon.Hand:
                        this.picIcon.EditValue = ResManager.LoadImage("imgMessage_error");
                        break;
                    case MessageBoxIcon.None:
                        this.picIcon.Visible = false;
                        break;
                    // Asterisk, also reachable as Information, and any other value use the generic
                    // image.
                    default:
                        this.picIcon.EditValue = ResManager.LoadImage("imgMessage_cue");
                        break;
                }
            }
        }
        /// <summary>
        /// 按钮显示
        /// </summary>
        public MessageBoxButtons ButtonType {
            get {
                return this._buttons;
            } set {
                // Only stored here. The button row is built from this value in the Load handler,
                // so setting it after Load does not change the buttons shown.
                this._buttons = value;
            }
        }
        /// <summary>
        /// 详细内容
        /// </summary>
        public String AdvanceContent {
            get {
                return this.memoAdvance.Text;
            } set {
                this.memoAdvance.Text = value;
            }
        }
        /// <summary>
        /// 是否显示详细按钮
        /// </summary>
        public Boolean DisplayAdvanceButton {
            get {
                return this.btnAdvance.Visible;
            } set {
                // If the button is hidden while details are open, the panel is collapsed too,
                // because there would be no control left to close it. While the panel is closed,
                // hiding the button does not change the height.
                this.btnAdvance.Visible = value;
                if (!this.btnAdvance.Visible && this._displayAdvance) {
                    this._displayAdvance = false;
                    this.ShowAdvance(this._displayAdvance);
                }
            }
        }
        #endregion

        #region 事件
        private void btnAdvance_Click(object sender, EventArgs e) {
            // Each click flips the shared flag and re-applies it, so the button both opens and
            // closes the detail panel.
            this._displayAdvance = !this._displayAdvance;
            this.ShowAdvance(this._displayAdvance);
        }
        private void MessageDialog_Load(object sender, EventArgs e) {
            // Buttons are built here, so ButtonType must be set before the form loads. The
            // ShowAdvance call then sets the starting height and panel visibility from the current
            // flag.
            this.CreateButtons(this._buttons);
            this.ShowAdvance(this._displayAdvance);
        }
        #endregion
    }
}
