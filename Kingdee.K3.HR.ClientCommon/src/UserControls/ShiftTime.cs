/*
 * A Windows Forms control that edits a shift time as a full DateTime. It pairs a masked time text
 * box with a three-item selector for the previous, same or next day relative to a base date. The
 * Datetime getter builds its value from the typed time plus the selected day offset from
 * _standardDateTime. The setter splits a DateTime back into HH:mm text and a selector index. Set
 * StandardDateTime before reading or writing Datetime, since both use it. Events from the two
 * inner editors are re-raised through the control's own public events.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Windows.Forms;

using Kingdee.K3.Controls.CommonCtrls;
using Kingdee.K3.HR.Common;
using DevExpress.XtraEditors;

namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    public class ShiftTime : XtraUserControl
    {
        #region Windows 窗体设计器生成的代码程序
        private IContainer components;

        public KDComboBoxEdit cbTimeBelong;
        public KDTextEdit time;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftTime));
            this.cbTimeBelong = new Kingdee.K3.Controls.CommonCtrls.KDComboBoxEdit();
            this.time = new Kingdee.K3.Controls.CommonCtrls.KDTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeBelong.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.time.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbTimeBelong
            // 
            this.cbTimeBelong.EnterMoveNextControl = true;
            resources.ApplyResources(this.cbTimeBelong, "cbTimeBelong");
            this.cbTimeBelong.Name = "cbTimeBelong";
            this.cbTimeBelong.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTimeBelong.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbTimeBelong.Validating += new System.ComponentModel.CancelEventHandler(this.time_Validating);
            this.cbTimeBelong.EditValueChanged += new System.EventHandler(this.myDatetime_EditValueChanged);
            this.cbTimeBelong.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbTimeBelong_KeyDown);
            // 
            // time
            // 
            this.time.EnterMoveNextControl = true;
            resources.ApplyResources(this.time, "time");
            this.time.Name = "time";
            this.time.Properties.Mask.EditMask = resources.GetString("time.Properties.Mask.EditMask");
            this.time.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("time.Properties.Mask.MaskType")));
            this.time.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("time.Properties.Mask.PlaceHolder")));
            this.time.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.time_InvalidValue);
            this.time.Validating += new System.ComponentModel.CancelEventHandler(this.time_Validating);
            this.time.EditValueChanged += new System.EventHandler(this.myDatetime_EditValueChanged);
            this.time.KeyDown += new System.Windows.Forms.KeyEventHandler(this.time_KeyDown);
            // 
            // ShiftTime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.time);
            this.Controls.Add(this.cbTimeBelong);
            this.Name = "ShiftTime";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ShiftTime_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeBelong.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.time.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.DateTime _standardDateTime = Convert.ToDateTime("1900-01-10 ");
        #region 事件

        public delegate void TimeValidatingEventHandle(object sender, CancelEventArgs e);
        /// <summary>
        /// Each public event keeps its handlers in a private delegate through explicit add and
        /// remove. The forwarding handlers at the end invoke it only when it is not null.
        /// </summary>
        private event TimeValidatingEventHandle _TimeValidating;
        public event TimeValidatingEventHandle Time_Validating
        {
            add
            {
                _TimeValidating = (TimeValidatingEventHandle)Delegate.Combine(_TimeValidating, value);
            }
            remove
            {
                _TimeValidating = (TimeValidatingEventHandle)Delegate.Remove(_TimeValidating, value);
            }
        }

        public delegate void TimeInvalidValueEventHandle(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e);
        private event TimeInvalidValueEventHandle _TimeInvalidValue;
        public event TimeInvalidValueEventHandle Time_InvalidValue
        {
            add
            {
                _TimeInvalidValue = (TimeInvalidValueEventHandle)Delegate.Combine(_TimeInvalidValue, value);
            }
            remove
            {
                _TimeInvalidValue = (TimeInvalidValueEventHandle)Delegate.Remove(_TimeInvalidValue, value);
            }
        }

        public delegate void UCKeyDown(object sender, System.Windows.Forms.KeyEventArgs e);
        private event UCKeyDown _UCKeyDown;
        public event UCKeyDown Time_KeyDown
        {
            add
            {
                _UCKeyDown = (UCKeyDown)Delegate.Combine(_UCKeyDown, value);
            }
            remove
            {
                _UCKeyDown = (UCKeyDown)Delegate.Remove(_UCKeyDown, value);
            }
        }

        public delegate void EditValueChanged(object sender, EventArgs e);
        private event EditValueChanged _EditValueChanged;
        public event EditValueChanged MyDatetime_EditValueChanged
        {
            add
            {
                _EditValueChanged = (EditValueChanged)Delegate.Combine(_EditValueChanged, value);
            }
            remove
            {
                _EditValueChanged = (EditValueChanged)Delegate.Remove(_EditValueChanged, value);
            }
        }

        /// <summary>
        /// 基准日期属性
        /// </summary>
        public DateTime? StandardDateTime
        {
            set
            {
                // Setting null returns to the fixed base day the control starts with, so the
                // previous-day choice still has a day before it.
                _standardDateTime = value ?? Convert.ToDateTime("1900-01-10 ");
            }
        }

        /// <summary>
        /// 根据输入的班次时间及班次归属计算得出的班次实际时间
        /// </summary>
        private System.DateTime? _datetime;
        /// <summary>
        /// Example: with base 1900-01-10, selector index 0 and text "08:30", the result is
        /// 1900-01-09 08:30. Blank or whitespace text yields null.
        /// </summary>
        public System.DateTime? Datetime
        {
            get
            {

                string stDate = "";
                if (time.Text.Trim().Length == 0)
                {
                    return null;
                }
                // Indexes 0, 1 and 2 map to day offsets of -1, 0 and +1 from the base date,
                // matching the item order added in the constructor.
                switch (cbTimeBelong.SelectedIndex)
                {
                    case 0:
                        stDate = Convert.ToDateTime(_standardDateTime).AddDays(-1).ToString("yyyy-MM-dd");
                        break;
                    case 1:
                        stDate = Convert.ToDateTime(_standardDateTime).AddDays(0).ToString("yyyy-MM-dd");
                        break;
                    case 2:
                        stDate = Convert.ToDateTime(_standardDateTime).AddDays(1).ToString("yyyy-MM-dd");
                        break;
                }

                String stTime = time.Text.Trim();
                // Only the first space inside the trimmed text is removed, so "8 :30" becomes
                // "8:30" before parsing.
                int indexA = stTime.IndexOf(" ");
                stTime = (indexA > 0) ? (stTime.Remove(indexA, 1)) : stTime;
                stDate = Convert.ToDateTime(stDate).ToString("yyyy-MM-dd");

                stDate += " " + stTime;
                // The computed value is cached in _datetime, but each get recomputes it from the
                // editors.
                _datetime = Convert.ToDateTime(stDate);
                return _datetime;
            }
            set
            {
                // Clearing empties the text and resets the selector to the same-day item, which is
                // the constructor's default.
                if (value == null)
                {
                    _datetime = null;
                    time.Text = null;
                    cbTimeBelong.SelectedIndex = 1;
                    return;
                }

                _datetime = Convert.ToDateTime((DateTime)value);
                // Only hours and minutes reach the text box, so seconds in the assigned value are
                // dropped.
                this.time.Text = Convert.ToDateTime(_datetime).ToString("HH:mm");

                // Only the date parts are compared. For example, 1900-01-11 06:00 against base
                // 1900-01-10 gives Days = 1, which selects index 2.
                TimeSpan TS = Convert.ToDateTime(((DateTime)value).Date).Subtract(_standardDateTime.Date);
                switch (TS.Days)
                {
                    case -1:
                        this.cbTimeBelong.SelectedIndex = 0;
                        break;
                    case 0:
                        this.cbTimeBelong.SelectedIndex = 1;
                        break;
                    case 1:
                        this.cbTimeBelong.SelectedIndex = 2;
                        break;
                    // Offsets beyond one day leave the selector unchanged, although the time text
                    // has already been updated.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 根据班次时间及班次归属计算得出的班次实际时间
        /// </summary>
        /// <param name="shiftTime">班次时间</param>
        /// <param name="timeBelongFlag">班次归属：0 昨天  1 今天 2 明天</param>
        private Nullable<DateTime> SetTime(string shiftTime, int timeBelongFlag)
        {
            // Uses fixed dates one day either side of the default base, not the StandardDateTime
            // value. A flag outside 0 to 2 leaves only the time text to convert.
            string stDate = "";

            if (shiftTime.Trim().Length == 0)
            {
                return null;
            }
            switch (timeBelongFlag)
            {
                case 0:
                    stDate = "1900-01-09 ";
                    break;
                case 1:
                    stDate = "1900-01-10 ";
                    break;
                case 2:
                    stDate = "1900-01-11 ";
                    break;
            }

            stDate += shiftTime;
            return Convert.ToDateTime(stDate);
        }

        #endregion 事件
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShiftTime()
        {
            InitializeComponent();

            // The item order sets the meaning of the index used by Datetime: 0 is the previous
            // day, 1 the same day and 2 the next day. Captions are loaded from the HR resource
            // strings.
            cbTimeBelong.Properties.Items.Add(ResManager.LoadKDString("昨天", "005034000264", SubSystemType.HR));
            cbTimeBelong.Properties.Items.Add(ResManager.LoadKDString("今天", "005034000063", SubSystemType.HR));
            cbTimeBelong.Properties.Items.Add(ResManager.LoadKDString("明天", "005034000262", SubSystemType.HR));
            cbTimeBelong.SelectedIndex = 1;

        }
        #endregion 构造函数

        private void ShiftTime_Load(object sender, System.EventArgs e)
        {
            Initialize();
        }

        private void Initialize()
        {
            
        }

        private void cbTimeBelong_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Space steps the selector forward and wraps from the last item to the first, so 2
                // becomes 0.
                if (this.cbTimeBelong.SelectedIndex >= this.cbTimeBelong.Properties.Items.Count - 1)
                {
                    this.cbTimeBelong.SelectedIndex = 0;
                }
                else
                {
                    this.cbTimeBelong.SelectedIndex = this.cbTimeBelong.SelectedIndex + 1;
                }
            }
        }

        public void time_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            // NoAction stops the editor's own invalid-value reaction. Subscribers get the same
            // argument object and can set ExceptionMode again.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
            if (_TimeInvalidValue != null)
                _TimeInvalidValue(sender, e);
        }

        private void time_Validating(object sender, CancelEventArgs e)
        {
            // A subscriber setting Cancel keeps focus in the inner editor that raised the event,
            // because the original sender and arguments are passed through.
            if (_TimeValidating != null)
                _TimeValidating(sender, e);
        }
        private void myDatetime_EditValueChanged(object sender, EventArgs e)
        {
            // The sender is replaced with this control, so subscribers see the ShiftTime instance
            // rather than the inner editor.
            if (_EditValueChanged != null)
                _EditValueChanged((object)this, e);
        }

        private void time_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the time box forwards key presses. The selector's own KeyDown handler cycles
            // items and does not raise Time_KeyDown.
            if (_UCKeyDown != null)
                _UCKeyDown((object)this, e);
        }
    }
}
