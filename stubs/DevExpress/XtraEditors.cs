// Stand-in for DevExpress.XtraEditors (DevExpress is not available): the editors as plain
// Windows Forms controls. A button editor is a text box; its Properties hold the editor
// settings the program sets.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class ButtonEdit : TextBox
    {
        private readonly RepositoryItemButtonEdit properties;

        public ButtonEdit() : this(new RepositoryItemButtonEdit())
        {
        }

        protected ButtonEdit(RepositoryItemButtonEdit properties)
        {
            this.properties = properties;
        }

        public RepositoryItemButtonEdit Properties
        {
            get { return properties; }
        }

        /// <summary>The editor's border; NoBorder draws none.</summary>
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }
    }

    public class LookUpEdit : ButtonEdit
    {
        public LookUpEdit() : base(new RepositoryItemLookUpEdit())
        {
        }

        public new RepositoryItemLookUpEdit Properties
        {
            get { return (RepositoryItemLookUpEdit)base.Properties; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        DropDown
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

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Controls;

    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons
        {
            get { return buttons; }
        }

        public BorderStyles BorderStyle { get; set; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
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
