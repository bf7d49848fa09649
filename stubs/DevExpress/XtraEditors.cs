// Stand-in for DevExpress.XtraEditors (DevExpress is not available): the editors as plain
// Windows Forms controls. An editor (BaseEdit) holds one Windows Forms control that does the
// work (a text box, check box, combo box, picture box, progress bar or radio buttons); its
// Properties hold the editor settings the program sets and are applied to that control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
    }

    public enum ImageLocation
    {
        Default,
        MiddleCenter,
        MiddleLeft,
        MiddleRight
    }

    /// <summary>A button.</summary>
    public class SimpleButton : Button
    {
        private DevExpress.Utils.ImageCollection imageList;

        /// <summary>The images the button's ImageIndex picks from.</summary>
        public new DevExpress.Utils.ImageCollection ImageList
        {
            get { return imageList; }
            set { imageList = value; base.ImageList = value == null ? null : value.ImageList; }
        }

        /// <summary>Where the image sits on the button.</summary>
        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleLeft ? ImageLocation.MiddleLeft : ImageAlign == ContentAlignment.MiddleRight ? ImageLocation.MiddleRight : ImageLocation.MiddleCenter; }
            set { ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter; }
        }
    }

    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    /// <summary>A panel.</summary>
    /// <summary>The splitter between docked controls.</summary>
    public class SplitterControl : Splitter
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        /// <summary>The panel's border; NoBorder draws none.</summary>
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Style3D; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A captioned group box.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// An editor: the Windows Forms control it holds fills it; its text and value are that
    /// control's.
    /// </summary>
    public class BaseEdit : Control
    {
        private readonly Control editor;
        private readonly RepositoryItem properties;

        protected BaseEdit(Control editor, RepositoryItem properties)
        {
            this.editor = editor;
            this.properties = properties;
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            Size = new Size(100, 20);
            properties.OwnerEdit = this;
            editor.TextChanged += delegate(object sender, EventArgs e)
            {
                // Text typed by the user becomes the value; text shown for a value leaves it.
                if (!showingValue)
                {
                    editValue = editor.Text.Length == 0 ? null : editor.Text;
                    typed = true;
                }
                OnTextChanged(e);
                OnEditValueChanged();
            };
            editor.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); properties.RaiseDoubleClick(this, e); };
            editor.Validating += delegate(object sender, CancelEventArgs e) { OnValidating(e); properties.RaiseValidating(this, e); };
            editor.Enter += delegate(object sender, EventArgs e) { properties.RaiseEnter(this, e); };
            editor.KeyPress += delegate(object sender, KeyPressEventArgs e) { properties.RaiseKeyPress(this, e); };
            editor.Leave += delegate(object sender, EventArgs e) { properties.RaiseLeave(this, e); };
            editor.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                OnKeyDown(e);
                properties.RaiseKeyDown(this, e);
                if (EnterMoveNextControl && e.KeyCode == Keys.Enter && Parent != null)
                    Parent.SelectNextControl(this, true, true, true, true);
            };
            properties.Changed += delegate(object sender, EventArgs e) { ApplyProperties(); };
        }

        /// <summary>Enter moves the focus to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        /// <summary>The Windows Forms control that does the editing.</summary>
        protected Control Editor
        {
            get { return editor; }
        }

        public RepositoryItem Properties
        {
            get { return properties; }
        }

        public override string Text
        {
            get { return editor.Text; }
            set { editor.Text = value; }
        }

        private object editValue;
        private bool showingValue;

        /// <summary>
        /// The edited value: any object (typed text gives a string, empty text null); it is shown
        /// through Properties.DisplayFormat.
        /// </summary>
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                object newValue = value == DBNull.Value ? null : value;
                if (EditValueChanging != null)
                {
                    ChangingEventArgs args = new ChangingEventArgs(editValue, newValue);
                    EditValueChanging(this, args);
                    if (args.Cancel)
                    {
                        ShowValue();
                        return;
                    }
                }
                editValue = newValue;
                typed = false;
                ShowValue();
                OnEditValueChanged();
            }
        }

        private bool typed;

        /// <summary>Shows the value through the display format.</summary>
        private void ShowValue()
        {
            showingValue = true;
            try
            {
                editor.Text = FormatValue(editValue);
            }
            finally
            {
                showingValue = false;
            }
        }

        private string FormatValue(object value)
        {
            if (value == null)
                return properties.NullText ?? "";
            DevExpress.Utils.FormatInfo format = properties.DisplayFormat;
            ICustomFormatter formatter = format.Format == null ? null : format.Format.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
            if (formatter != null)
                return formatter.Format(format.FormatString, value, format.Format);
            if (!string.IsNullOrEmpty(format.FormatString) && value is IFormattable)
                return ((IFormattable)value).ToString(format.FormatString, null);
            return Convert.ToString(value);
        }

        public event EventHandler EditValueChanged;

        /// <summary>Raised before a value is set through EditValue; a cancel keeps the old value.</summary>
        public event ChangingEventHandler EditValueChanging;

        protected void OnEditValueChanged()
        {
            if (EditValueChanged != null)
                EditValueChanged(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Applies the settings of Properties to the control held.</summary>
        protected virtual void ApplyProperties()
        {
            if (!typed && editValue != null)
                ShowValue();
            editor.Enabled = properties.Enabled;
            if (properties.Appearance.Options.UseBackColor)
                editor.BackColor = properties.Appearance.BackColor;
        }
    }

    /// <summary>A text box editor; text that does not fit Properties.Mask raises InvalidValue on validating.</summary>
    public class TextEdit : BaseEdit
    {
        public event InvalidValueExceptionEventHandler InvalidValue;

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel || Text.Length == 0 || Properties.Mask.IsValid(Text))
                return;
            InvalidValueExceptionEventArgs args = new InvalidValueExceptionEventArgs("Invalid value: " + Text, Text);
            if (InvalidValue != null)
                InvalidValue(this, args);
            if (args.ExceptionMode == ExceptionMode.DisplayError)
            {
                MessageBox.Show(args.ErrorText);
                e.Cancel = true;
            }
            else if (args.ExceptionMode == ExceptionMode.ThrowException)
            {
                throw new FormatException(args.ErrorText);
            }
        }

        public TextEdit() : this(new TextBox(), new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(Control editor, RepositoryItemTextEdit properties) : base(editor, properties)
        {
        }

        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            TextBox box = Editor as TextBox;
            if (box != null)
            {
                box.ReadOnly = Properties.ReadOnly;
                box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                box.PasswordChar = Properties.PasswordChar;
                box.TextAlign = Properties.Appearance.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }
    }

    /// <summary>A multi-line text box editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }, new RepositoryItemMemoEdit())
        {
        }
    }

    /// <summary>A text box editor with buttons (the buttons are listed in Properties.Buttons).</summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit() : this(new TextBox(), new RepositoryItemButtonEdit())
        {
        }

        protected ButtonEdit(Control editor, RepositoryItemButtonEdit properties) : base(editor, properties)
        {
        }

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        /// <summary>The editor's border; NoBorder draws none.</summary>
        public BorderStyles BorderStyle
        {
            get { return Properties.BorderStyle; }
            set
            {
                Properties.BorderStyle = value;
                TextBox box = Editor as TextBox;
                if (box != null)
                    box.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            BorderStyle = Properties.BorderStyle;
            ShowButtons();
        }

        private readonly List<Button> shownButtons = new List<Button>();

        /// <summary>A small button at the right for each of Properties.Buttons; a click raises ButtonClick.</summary>
        private void ShowButtons()
        {
            if (Editor is ComboBox)
                return;
            foreach (Button b in shownButtons)
                Controls.Remove(b);
            shownButtons.Clear();
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                Button button = new Button();
                button.Dock = DockStyle.Right;
                button.Width = 20;
                button.Text = editorButton.Kind == ButtonPredefines.DropDown ? "v" : "...";
                button.Image = editorButton.Image;
                EditorButton clicked = editorButton;
                button.Click += delegate(object sender, EventArgs e) { Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(clicked)); };
                shownButtons.Add(button);
                Controls.Add(button);
            }
            Editor.BringToFront();
        }
    }

    /// <summary>A combo box editor: its items are Properties.Items.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit() : base(new ComboBox(), new RepositoryItemComboBox())
        {
            Properties.Items.Owner = (ComboBox)Editor;
            ((ComboBox)Editor).SelectedIndexChanged += delegate(object sender, EventArgs e) { OnEditValueChanged(); };
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public int SelectedIndex
        {
            get { return ((ComboBox)Editor).SelectedIndex; }
            set { ((ComboBox)Editor).SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return ((ComboBox)Editor).SelectedItem; }
            set { ((ComboBox)Editor).SelectedItem = value; }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ((ComboBox)Editor).DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }

    /// <summary>
    /// A lookup editor: a combo box listing the rows of Properties.DataSource by DisplayMember;
    /// its value is the chosen row's ValueMember (typed text when no row is chosen).
    /// </summary>
    public class LookUpEditBase : ButtonEdit
    {
        protected LookUpEditBase(RepositoryItemLookUpEditBase properties) : base(new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }, properties)
        {
            Combo.SelectedIndexChanged += delegate(object sender, EventArgs e) { OnEditValueChanged(); };
        }

        private ComboBox Combo
        {
            get { return (ComboBox)Editor; }
        }

        public new RepositoryItemLookUpEditBase Properties
        {
            get { return (RepositoryItemLookUpEditBase)base.Properties; }
        }

        private bool IsBound
        {
            get { return Combo.DataSource != null && !string.IsNullOrEmpty(Combo.ValueMember); }
        }

        public override object EditValue
        {
            get { return IsBound && Combo.SelectedIndex >= 0 ? Combo.SelectedValue : base.EditValue; }
            set
            {
                if (IsBound)
                {
                    if (value == null || value == DBNull.Value)
                    {
                        Combo.SelectedIndex = -1;
                        base.EditValue = null;
                    }
                    else
                    {
                        Combo.SelectedValue = value;
                        OnEditValueChanged();
                    }
                }
                else
                {
                    base.EditValue = value;
                }
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            object selected = IsBound && Combo.SelectedIndex >= 0 ? Combo.SelectedValue : null;
            if (Combo.DataSource != Properties.DataSource)
                Combo.DataSource = Properties.DataSource;
            if (Properties.DataSource != null)
            {
                if (!string.IsNullOrEmpty(Properties.DisplayMember) && Combo.DisplayMember != Properties.DisplayMember)
                    Combo.DisplayMember = Properties.DisplayMember;
                if (!string.IsNullOrEmpty(Properties.ValueMember) && Combo.ValueMember != Properties.ValueMember)
                    Combo.ValueMember = Properties.ValueMember;
            }
            Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (selected != null && IsBound)
                Combo.SelectedValue = selected;
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public LookUpEdit() : base(new RepositoryItemLookUpEdit())
        {
        }

        public new RepositoryItemLookUpEdit Properties
        {
            get { return (RepositoryItemLookUpEdit)base.Properties; }
        }
    }

    /// <summary>A lookup editor whose list is described by a grid view (Properties.View).</summary>
    public class GridLookUpEdit : LookUpEditBase
    {
        public GridLookUpEdit() : base(new RepositoryItemGridLookUpEdit())
        {
        }

        public new RepositoryItemGridLookUpEdit Properties
        {
            get { return (RepositoryItemGridLookUpEdit)base.Properties; }
        }
    }

    /// <summary>
    /// A date editor: a text box whose value is a DateTime (typed text is read as a date; text
    /// that is no date gives no value), kept between Properties.MinValue and MaxValue.
    /// </summary>
    public class DateEdit : ButtonEdit
    {
        public DateEdit() : this(new RepositoryItemDateEdit())
        {
        }

        protected DateEdit(RepositoryItemDateEdit properties) : base(new TextBox(), properties)
        {
        }

        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        public override object EditValue
        {
            get
            {
                object value = base.EditValue;
                if (value is string)
                {
                    DateTime date;
                    if (!DateTime.TryParse((string)value, out date))
                        return null;
                    value = date;
                }
                if (value is DateTime)
                {
                    DateTime date = (DateTime)value;
                    if (date < Properties.MinValue || date > Properties.MaxValue)
                        return null;
                }
                return value;
            }
            set { base.EditValue = value; }
        }

        /// <summary>The value as a date; DateTime.MinValue when there is none.</summary>
        public DateTime DateTime
        {
            get { object value = EditValue; return value is DateTime ? (DateTime)value : DateTime.MinValue; }
            set { EditValue = value; }
        }
    }

    /// <summary>A check box editor: its value is Checked.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new CheckBox(), new RepositoryItemCheckEdit())
        {
            ((CheckBox)Editor).CheckedChanged += delegate(object sender, EventArgs e)
            {
                if (CheckedChanged != null)
                    CheckedChanged(this, e);
                OnEditValueChanged();
            };
        }

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        public bool Checked
        {
            get { return ((CheckBox)Editor).Checked; }
            set { ((CheckBox)Editor).Checked = value; }
        }

        public event EventHandler CheckedChanged;

        public override object EditValue
        {
            get { return Checked; }
            set { Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Properties.Caption != null)
                Editor.Text = Properties.Caption;
            ((CheckBox)Editor).AutoCheck = !Properties.ReadOnly;
        }
    }

    /// <summary>A picture editor: shows Image.</summary>
    public class PictureEdit : BaseEdit
    {
        public PictureEdit() : base(new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage }, new RepositoryItemPictureEdit())
        {
        }

        public new RepositoryItemPictureEdit Properties
        {
            get { return (RepositoryItemPictureEdit)base.Properties; }
        }

        public Image Image
        {
            get { return ((PictureBox)Editor).Image; }
            set { ((PictureBox)Editor).Image = value; }
        }

        public override object EditValue
        {
            get { return Image; }
            set { Image = value as Image; }
        }
    }

    /// <summary>A progress bar: Position between Properties.Minimum and Maximum.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() : this(new RepositoryItemProgressBar())
        {
        }

        protected ProgressBarControl(RepositoryItemBaseProgressBar properties) : base(new ProgressBar(), properties)
        {
        }

        public new RepositoryItemProgressBar Properties
        {
            get { return (RepositoryItemProgressBar)base.Properties; }
        }

        public int Position
        {
            get { return ((ProgressBar)Editor).Value; }
            set { ((ProgressBar)Editor).Value = Math.Max(((ProgressBar)Editor).Minimum, Math.Min(((ProgressBar)Editor).Maximum, value)); }
        }

        public void PerformStep()
        {
            ((ProgressBar)Editor).PerformStep();
        }

        public override object EditValue
        {
            get { return Position; }
            set { Position = Convert.ToInt32(value); }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            RepositoryItemProgressBar p = base.Properties as RepositoryItemProgressBar;
            if (p != null)
            {
                ProgressBar bar = (ProgressBar)Editor;
                bar.Minimum = p.Minimum;
                bar.Maximum = p.Maximum;
                bar.Step = p.Step;
            }
        }
    }

    /// <summary>A looping progress bar.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        public MarqueeProgressBarControl() : base(new ProgressBar { Style = ProgressBarStyle.Marquee }, new RepositoryItemMarqueeProgressBar())
        {
        }

        public new RepositoryItemMarqueeProgressBar Properties
        {
            get { return (RepositoryItemMarqueeProgressBar)base.Properties; }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ProgressBar bar = (ProgressBar)Editor;
            bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed;
        }
    }

    /// <summary>Radio buttons for Properties.Items; the value is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        public RadioGroup() : base(new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown }, new RepositoryItemRadioGroup())
        {
            Properties.Items.Changed += delegate(object sender, EventArgs e) { BuildButtons(); };
        }

        public new RepositoryItemRadioGroup Properties
        {
            get { return (RepositoryItemRadioGroup)base.Properties; }
        }

        private void BuildButtons()
        {
            Editor.Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                RadioButton button = new RadioButton();
                button.AutoSize = true;
                button.Text = item.Description;
                button.Tag = item;
                button.CheckedChanged += delegate(object sender, EventArgs e) { if (((RadioButton)sender).Checked) { OnEditValueChanged(); if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); } };
                Editor.Controls.Add(button);
            }
        }

        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Editor.Controls.Count; i++)
                {
                    if (((RadioButton)Editor.Controls[i]).Checked)
                        return i;
                }
                return -1;
            }
            set
            {
                for (int i = 0; i < Editor.Controls.Count; i++)
                    ((RadioButton)Editor.Controls[i]).Checked = i == value;
            }
        }

        public event EventHandler SelectedIndexChanged;

        public override object EditValue
        {
            get { int index = SelectedIndex; return index < 0 ? null : Properties.Items[index].Value; }
            set { SelectedIndex = Properties.Items.FindIndex(delegate(RadioGroupItem item) { return Equals(item.Value, value); }); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Style3D,
        Office2003
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        DropDown,
        Combo,
        Minus
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    /// <summary>What the editor does with a value that does not fit its mask.</summary>
    public enum ExceptionMode
    {
        DisplayError,
        NoAction,
        ThrowException
    }

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, object value)
        {
            ErrorText = errorText;
            Value = value;
            ExceptionMode = ExceptionMode.DisplayError;
        }

        public string ErrorText { get; set; }
        public object Value { get; private set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public enum StyleIndeterminate
    {
        Unchecked
    }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, DevExpress.XtraEditors.ImageLocation imageLocation, System.Drawing.Image image) : this(kind)
        {
            Image = image;
        }

        public ButtonPredefines Kind { get; set; }
        public System.Drawing.Image Image { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>One radio button: its value and caption.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem()
        {
        }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>The radio group's items; a change rebuilds the buttons.</summary>
    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        internal event EventHandler Changed;

        public new void Add(RadioGroupItem item)
        {
            base.Add(item);
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public new void AddRange(IEnumerable<RadioGroupItem> items)
        {
            base.AddRange(items);
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public new void Clear()
        {
            base.Clear();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The combo box's items, kept in the combo box itself.</summary>
    public class ComboBoxItemCollection
    {
        private readonly List<object> pending = new List<object>();
        private ComboBox owner;

        internal ComboBox Owner
        {
            set
            {
                owner = value;
                owner.Items.AddRange(pending.ToArray());
                pending.Clear();
            }
        }

        public int Count
        {
            get { return owner != null ? owner.Items.Count : pending.Count; }
        }

        public object this[int index]
        {
            get { return owner != null ? owner.Items[index] : pending[index]; }
        }

        public void Add(object item)
        {
            if (owner != null) owner.Items.Add(item); else pending.Add(item);
        }

        public void AddRange(object[] items)
        {
            if (owner != null) owner.Items.AddRange(items); else pending.AddRange(items);
        }

        public void Clear()
        {
            if (owner != null) owner.Items.Clear(); else pending.Clear();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>How a lookup editor finds the typed text in its list.</summary>
    public enum SearchMode
    {
        OnlyInPopup,
        AutoComplete,
        AutoFilter
    }

    /// <summary>A column of a lookup editor's list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo()
        {
            Visible = true;
        }

        public LookUpColumnInfo(string fieldName)
        {
            FieldName = fieldName;
            Caption = fieldName;
            Visible = true;
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString, bool visible, DevExpress.Utils.HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            Visible = visible;
        }

        public int Width { get; set; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string fieldName]
        {
            get { return Find(delegate(LookUpColumnInfo c) { return string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase); }); }
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        Numeric,
        RegEx,
        DateTime
    }

    /// <summary>The input mask settings; IsValid tells whether a text fits them.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public char PlaceHolder { get; set; }
        public bool ShowPlaceHolders { get; set; }

        public bool IsValid(string text)
        {
            switch (MaskType)
            {
                case MaskType.RegEx:
                    return string.IsNullOrEmpty(EditMask) || System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + EditMask + ")$");
                case MaskType.Numeric:
                    decimal number;
                    return decimal.TryParse(text, out number);
                case MaskType.DateTime:
                    System.DateTime date;
                    return string.IsNullOrEmpty(EditMask)
                        ? System.DateTime.TryParse(text, out date)
                        : System.DateTime.TryParseExact(text, EditMask, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date);
                default:
                    return true;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;

    /// <summary>
    /// The settings of an editor; a change (or EndInit) is applied to the editor that owns them.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        private bool readOnly;
        private bool enabled = true;
        private int initCount;
        private readonly AppearanceObject appearance = new AppearanceObject();

        internal event EventHandler Changed;

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
                initCount--;
            OnChanged();
        }

        protected void OnChanged()
        {
            if (initCount == 0 && Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        public bool AllowFocused { get; set; }

        public string Name { get; set; }

        /// <summary>The editor these settings belong to.</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        /// <summary>The text shown for no value.</summary>
        public string NullText { get; set; }

        private readonly FormatInfo displayFormat = new FormatInfo();
        private readonly FormatInfo editFormat = new FormatInfo();

        public RepositoryItem()
        {
            displayFormat.Changed += delegate(object sender, EventArgs e) { OnChanged(); };
        }

        public FormatInfo DisplayFormat
        {
            get { return displayFormat; }
        }

        public FormatInfo EditFormat
        {
            get { return editFormat; }
        }

        public event System.Windows.Forms.KeyEventHandler KeyDown;
        public event System.Windows.Forms.KeyPressEventHandler KeyPress;

        /// <summary>Any object the program keeps with the settings.</summary>
        public object Tag { get; set; }

        internal void RaiseKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (KeyPress != null)
                KeyPress(sender, e);
        }
        public event EventHandler DoubleClick;
        public event EventHandler EditValueChanged;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event CancelEventHandler Validating;

        public bool AutoHeight { get; set; }

        internal void RaiseEnter(object sender, EventArgs e)
        {
            if (Enter != null)
                Enter(sender, e);
        }

        internal void RaiseEditValueChanged(object sender, EventArgs e)
        {
            if (EditValueChanged != null)
                EditValueChanged(sender, e);
        }

        internal void RaiseLeave(object sender, EventArgs e)
        {
            if (Leave != null)
                Leave(sender, e);
        }

        internal void RaiseValidating(object sender, CancelEventArgs e)
        {
            if (Validating != null)
                Validating(sender, e);
        }

        internal void RaiseKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(sender, e);
        }

        internal void RaiseDoubleClick(object sender, EventArgs e)
        {
            if (DoubleClick != null)
                DoubleClick(sender, e);
        }

        public BorderStyles BorderStyle { get; set; }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private char passwordChar;
        private readonly MaskProperties mask = new MaskProperties();

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; OnChanged(); }
        }

        public char PasswordChar
        {
            get { return passwordChar; }
            set { passwordChar = value; OnChanged(); }
        }

        public MaskProperties Mask
        {
            get { return mask; }
        }

        public DefaultBoolean AllowNullInput { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons
        {
            get { return buttons; }
        }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(sender, e);
        }

        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();

        public ComboBoxItemCollection Items
        {
            get { return items; }
        }
    }

    /// <summary>The list settings of a lookup editor.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit
    {
        private object dataSource;
        private string displayMember;
        private string valueMember;
        private int dropDownRows = 7;

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; OnChanged(); }
        }

        public string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value; OnChanged(); }
        }

        public string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; OnChanged(); }
        }

        public int DropDownRows
        {
            get { return dropDownRows; }
            set { dropDownRows = value; OnChanged(); }
        }

        public int PopupFormWidth { get; set; }
        public int PopupWidth { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public SearchMode SearchMode { get; set; }
        public bool ImmediatePopup { get; set; }

        /// <summary>The row (a DataRowView) of the data source whose ValueMember is the value; null when none.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            System.Data.DataView view = dataSource as System.Data.DataView;
            if (view == null && dataSource is System.Data.DataTable)
                view = ((System.Data.DataTable)dataSource).DefaultView;
            if (view == null || string.IsNullOrEmpty(valueMember) || !view.Table.Columns.Contains(valueMember))
                return null;
            foreach (System.Data.DataRowView row in view)
            {
                if (object.Equals(row[valueMember], keyValue) || (keyValue != null && Convert.ToString(row[valueMember]) == Convert.ToString(keyValue)))
                    return row;
            }
            return null;
        }
        public bool ShowFooter { get; set; }
        public bool ShowPopupShadow { get; set; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        private readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();

        public LookUpColumnInfoCollection Columns
        {
            get { return columns; }
        }

        public bool ShowHeader { get; set; }
        public bool ShowLines { get; set; }
    }

    /// <summary>A lookup editor whose list is a grid view.</summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        private DevExpress.XtraGrid.Views.Grid.GridView view = new DevExpress.XtraGrid.Views.Grid.GridView();

        public DevExpress.XtraGrid.Views.Grid.GridView View
        {
            get { return view; }
            set { view = value; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly RepositoryItemButtonEdit vistaTimeProperties = new RepositoryItemButtonEdit();

        public RepositoryItemDateEdit()
        {
            MinValue = DateTime.MinValue;
            MaxValue = DateTime.MaxValue;
        }

        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public string EditMask { get; set; }

        /// <summary>The settings of the time part.</summary>
        public RepositoryItemButtonEdit VistaTimeProperties
        {
            get { return vistaTimeProperties; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnChanged(); }
        }

        public StyleIndeterminate NullStyle { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        private int minimum;
        private int maximum = 100;
        private int step = 10;

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; OnChanged(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; OnChanged(); }
        }

        public int Step
        {
            get { return step; }
            set { step = value; OnChanged(); }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        private bool stopped;
        private int marqueeAnimationSpeed = 100;

        public bool Stopped
        {
            get { return stopped; }
            set { stopped = value; OnChanged(); }
        }

        public int MarqueeAnimationSpeed
        {
            get { return marqueeAnimationSpeed; }
            set { marqueeAnimationSpeed = value; OnChanged(); }
        }

        public DevExpress.Utils.Drawing.ProgressAnimationMode ProgressAnimationMode { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection items = new RadioGroupItemCollection();

        public RadioGroupItemCollection Items
        {
            get { return items; }
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>The kinds of editor the suite registers; the program names this namespace only.</summary>
    public enum EditorKind
    {
        ButtonEdit,
        LookUpEdit
    }
}
