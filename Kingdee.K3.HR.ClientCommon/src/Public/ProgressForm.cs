/*
 * Shows a progress dialog that uses either an indeterminate marquee bar or a stepped bar with a
 * range, chosen once in the constructor. The unused bar is hidden and its table row is collapsed.
 * Callers set the range, step and position, then call RunProgressBar to advance the stepped bar or
 * restart the marquee. The form is dismissed through the new Close, which raises _allowClose so
 * that the FormClosing handler does not cancel. The FormStyle setter shows or hides the cancel
 * button and the control box; styles without a cancel button block every close that does not go
 * through Close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using Kingdee.K3.Controls.CommonCtrls;
using DevExpress.XtraEditors.Repository;

namespace Kingdee.K3.HR.ClientCommon.Public
{
	public class ProgressForm : FrmBase
	{
		public enum ProgressBarType
		{
			MarqueeProgressBar,
			AccurateProgressBar
		}

		public enum ProgressFormBorderStyle
		{
			BorderWithCancelButton,
			BorderWithoutCancelButton,
			NoBorder
		}

		public enum ProgressTextDisplayMode
		{
			None,
			PercentFormat,
			CurrentPosition
		}

		/// <summary>
		/// SetFormStyle does not run until FormStyle is assigned, so the initial look comes from
		/// resources. The closing guard reads this default from the start.
		/// </summary>
		private ProgressForm.ProgressFormBorderStyle _formStyle = ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton;

		private System.ComponentModel.IContainer components;

		//控件
		private TableLayoutPanel tlpTop;

		private Panel panel1;

		private KDLabel lblTitle;

		private ProgressBarControl progressBar;

		private SimpleButton btnCancel;

		private MarqueeProgressBarControl marqueeProgressBar;

		private ProgressForm.ProgressTextDisplayMode _textDisplayMode;

		private ProgressForm.ProgressBarType _barType;

		/// <summary>
		/// Only Close sets this flag, and nothing clears it afterwards.
		/// </summary>
		private bool _allowClose;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
			this.tlpTop = new TableLayoutPanel();
			this.lblTitle = new KDLabel();
			this.progressBar = new ProgressBarControl();
			this.marqueeProgressBar = new MarqueeProgressBarControl();
			this.panel1 = new Panel();
			this.btnCancel = new SimpleButton();
			this.tlpTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.tlpTop, "tlpTop");
			this.tlpTop.Controls.Add(this.lblTitle, 2, 1);
			this.tlpTop.Controls.Add(this.progressBar, 1, 3);
			this.tlpTop.Controls.Add(this.marqueeProgressBar, 1, 4);
			this.tlpTop.Name = "tlpTop";
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			resources.ApplyResources(this.progressBar, "progressBar");
			this.tlpTop.SetColumnSpan(this.progressBar, 2);
			this.progressBar.Name = "progressBar";
			this.progressBar.TabStop = false;
			resources.ApplyResources(this.marqueeProgressBar, "marqueeProgressBar");
			this.tlpTop.SetColumnSpan(this.marqueeProgressBar, 2);
			this.marqueeProgressBar.Name = "marqueeProgressBar";
			this.marqueeProgressBar.Properties.ProgressAnimationMode = ProgressAnimationMode.Default;
			this.marqueeProgressBar.Properties.Stopped = false;
			this.marqueeProgressBar.TabStop = false;
			this.panel1.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.tlpTop);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ProgressForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.tlpTop.ResumeLayout(false);
			this.tlpTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		public ProgressForm()
			: this(ProgressForm.ProgressBarType.MarqueeProgressBar)
		{
		}

		/// <summary>
		/// InitializeComponent places the stepped bar in row 3 and the marquee in row 4. Setting
		/// the unused row's height to zero removes its gap.
		/// </summary>
		public ProgressForm(ProgressForm.ProgressBarType barType)
		{
			this.InitializeComponent();
			this._barType = barType;
			if (this._barType == ProgressForm.ProgressBarType.MarqueeProgressBar)
			{
				this.tlpTop.RowStyles[3].Height = (float)0;
				this.progressBar.Visible = false;
				this.marqueeProgressBar.Visible = true;
				this.marqueeProgressBar.Properties.Stopped = false;
				return;
			}
			this.tlpTop.RowStyles[4].Height = (float)0;
			this.marqueeProgressBar.Visible = false;
			this.marqueeProgressBar.Properties.Stopped = true;
			this.progressBar.Visible = true;
		}

		private void ProgressForm_Load(object sender, System.EventArgs e)
		{
		}

		public string ProgressBarHintInfo
		{
			get
			{
				return this.lblTitle.Text;
			}
			set
			{
				this.lblTitle.Text = value;
			}
		}

		/// <summary>
		/// Reads or writes the text of whichever bar is active, and turns on its title so the text
		/// is shown.
		/// </summary>
		public string ProgressBarText
		{
			get
			{
				if (this._barType == ProgressForm.ProgressBarType.AccurateProgressBar)
				{
					return this.progressBar.Text;
				}
				return this.marqueeProgressBar.Text;
			}
			set
			{
				if (this._barType == ProgressForm.ProgressBarType.AccurateProgressBar)
				{
					this.progressBar.Text = value;
					progressBar.Properties.ShowTitle = true;
				}
				else
				{
					this.marqueeProgressBar.Text = value;
					marqueeProgressBar.Properties.ShowTitle = true;
				}
			}
		}

		public ProgressForm.ProgressFormBorderStyle FormStyle
		{
			get
			{
				return this._formStyle;
			}
			set
			{
				this._formStyle = value;
				this.SetFormStyle(this._formStyle);
			}
		}

		public int ProgressMaxValue
		{
			get
			{
				return this.progressBar.Properties.Maximum;
			}
			set
			{
				// An invalid value is dropped without notice. For example, with a minimum of 10, a
				// value of 5 leaves the maximum unchanged.
				if (value > 0 && value > this.ProgressMinValue)
				{
					this.progressBar.Properties.Maximum = value;
				}
			}
		}

		public int ProgressMinValue
		{
			get
			{
				return this.progressBar.Properties.Minimum;
			}
			set
			{
				// A minimum of 0 is never accepted, and the minimum must stay below the maximum.
				// To move the range from 0..100 to 200..300, set the maximum to 300 first and then
				// the minimum to 200.
				if (value > 0 && value < this.ProgressMaxValue)
				{
					this.progressBar.Properties.Minimum = value;
				}
			}
		}

		public int ProgressStep
		{
			get
			{
				return this.progressBar.Properties.Step;
			}
			set
			{
				// The step size is checked against the min..max bounds, not against the width of
				// the range.
				if (value >= this.ProgressMinValue && value <= this.ProgressMaxValue)
				{
					this.progressBar.Properties.Step = value;
				}
			}
		}

		public int CurrentProgressPosition
		{
			get
			{
				return this.progressBar.Position;
			}
			set
			{
				// Out-of-range positions are ignored rather than clamped.
				if (value >= this.ProgressMinValue && value <= this.ProgressMaxValue)
				{
					this.progressBar.Position = value;
				}
			}
		}

		public ProgressForm.ProgressTextDisplayMode TextDisplayMode
		{
			get
			{
				return this._textDisplayMode;
			}
			set
			{
				this._textDisplayMode = value;
				// The default branch leaves the bar unchanged for undefined values. None also
				// hides any ProgressBarText on the stepped bar.
				switch (this._textDisplayMode)
				{
				default:
					return;
				case ProgressForm.ProgressTextDisplayMode.None:
					this.progressBar.Properties.ShowTitle = false;
					return;
				case ProgressForm.ProgressTextDisplayMode.PercentFormat:
					this.progressBar.Properties.PercentView = true;
					this.progressBar.Properties.ShowTitle = true;
					return;
				case ProgressForm.ProgressTextDisplayMode.CurrentPosition:
					this.progressBar.Properties.PercentView = false;
					this.progressBar.Properties.ShowTitle = true;
					return;
				}
			}
		}

		public int ProgressAnimationSpeed
		{
			get
			{
				return this.marqueeProgressBar.Properties.MarqueeAnimationSpeed;
			}
			set
			{
				if (value > 0)
				{
					this.marqueeProgressBar.Properties.MarqueeAnimationSpeed = value;
				}
			}
		}

		/// <summary>
		/// NoBorder leaves ControlBox at whatever value it had before.
		/// </summary>
		private void SetFormStyle(ProgressForm.ProgressFormBorderStyle style)
		{
			switch (style)
			{
			case ProgressForm.ProgressFormBorderStyle.BorderWithCancelButton:
				this.btnCancel.Visible = true;
				this.ControlBox = true;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				return;
			case ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton:
				this.btnCancel.Visible = false;
				this.ControlBox = false;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				return;
			case ProgressForm.ProgressFormBorderStyle.NoBorder:
				this.btnCancel.Visible = false;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				return;
			default:
				return;
			}
		}

		public void StopProgressBar()
		{
			// Has no effect on the stepped bar.
			this.marqueeProgressBar.Properties.Stopped = true;
		}

		public void RunProgressBar()
		{
			if (this._barType == ProgressForm.ProgressBarType.MarqueeProgressBar)
			{
				this.marqueeProgressBar.Properties.Stopped = false;
				return;
			}
			// Advances Position by Step. Update repaints at once, so the change shows even while
			// the caller keeps the UI thread busy.
			this.progressBar.PerformStep();
			this.progressBar.Update();
		}

		public new void Close()
		{
			// The flag must be set before base.Close, because FormClosing runs inside that call. A
			// close through a Form-typed reference skips this method.
			this._allowClose = true;
			base.Close();
		}

		private void ProgressForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Under BorderWithCancelButton, every close is allowed, including the title bar
			// button.
			if ((this._formStyle == ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton || this._formStyle == ProgressForm.ProgressFormBorderStyle.NoBorder))
			{
				e.Cancel = (!this._allowClose);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Goes through the new Close, so the flag is set. The button is visible only under
			// BorderWithCancelButton.
			this.Close();
		}
	}
}
