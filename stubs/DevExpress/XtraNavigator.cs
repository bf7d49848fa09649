// Stand-in for DevExpress's data navigator and the rest of the editors part 015's employee form
// uses (DevExpress is not available): the navigator is a row of buttons under the control it
// navigates (a grid), which add a row, remove the focused row and end the edit; the error
// provider is Windows Forms' own, which shows the bound rows' errors; the time editor and the
// memo editor of a grid cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonType
    {
        Custom,
        First,
        PrevPage,
        Prev,
        Next,
        NextPage,
        Last,
        Append,
        Remove,
        Edit,
        EndEdit,
        CancelEdit
    }

    /// <summary>A button of the navigator; DoClick does its action on the navigated control.</summary>
    public class NavigatorButton
    {
        private readonly ControlNavigator navigator;

        internal NavigatorButton(ControlNavigator navigator, NavigatorButtonType buttonType)
        {
            this.navigator = navigator;
            ButtonType = buttonType;
        }

        public NavigatorButtonType ButtonType { get; private set; }

        /// <summary>Does the button's action (without raising the navigator's ButtonClick).</summary>
        public void DoClick()
        {
            navigator.DoAction(ButtonType);
        }
    }

    /// <summary>The navigator's buttons.</summary>
    public class NavigatorButtons
    {
        internal NavigatorButtons(ControlNavigator navigator)
        {
            Append = new NavigatorButton(navigator, NavigatorButtonType.Append);
            Remove = new NavigatorButton(navigator, NavigatorButtonType.Remove);
            EndEdit = new NavigatorButton(navigator, NavigatorButtonType.EndEdit);
        }

        public NavigatorButton Append { get; private set; }
        public NavigatorButton Remove { get; private set; }
        public NavigatorButton EndEdit { get; private set; }
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button)
        {
            Button = button;
        }

        public NavigatorButton Button { get; private set; }

        /// <summary>Set by a handler that did the button's work; the navigator then does nothing more.</summary>
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    /// <summary>
    /// The navigator: a button for each of Buttons; a click raises ButtonClick and, unless a
    /// handler handled it, does the button's action on NavigatableControl.
    /// </summary>
    public class ControlNavigator : FlowLayoutPanel
    {
        private readonly NavigatorButtons buttons;

        public ControlNavigator()
        {
            buttons = new NavigatorButtons(this);
            Height = 26;
            AddButton("+", buttons.Append);
            AddButton("-", buttons.Remove);
            AddButton("OK", buttons.EndEdit);
        }

        private void AddButton(string text, NavigatorButton navigatorButton)
        {
            Button button = new Button();
            button.Text = text;
            button.Width = 36;
            button.Height = 22;
            button.Click += delegate(object sender, EventArgs e)
            {
                NavigatorButtonClickEventArgs args = new NavigatorButtonClickEventArgs(navigatorButton);
                if (ButtonClick != null)
                    ButtonClick(this, args);
                if (!args.Handled)
                    navigatorButton.DoClick();
            };
            Controls.Add(button);
        }

        public NavigatorButtons Buttons
        {
            get { return buttons; }
        }

        /// <summary>The control whose rows the buttons work on (a grid).</summary>
        public Control NavigatableControl { get; set; }

        public event NavigatorButtonClickEventHandler ButtonClick;

        internal void DoAction(NavigatorButtonType buttonType)
        {
            GridControl grid = NavigatableControl as GridControl;
            GridView view = grid == null ? null : grid.MainView as GridView;
            if (view == null)
                return;
            switch (buttonType)
            {
                case NavigatorButtonType.Append:
                    view.AddNewRow();
                    break;
                case NavigatorButtonType.Remove:
                    view.DeleteRow(view.FocusedRowHandle);
                    break;
                case NavigatorButtonType.EndEdit:
                    view.CloseEditor();
                    if (grid.DataSource != null)
                        grid.BindingContext[grid.DataSource, grid.DataMember].EndCurrentEdit();
                    break;
            }
        }
    }

    /// <summary>A time editor: a text box whose value is a time of day.</summary>
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit() : base(new TextBox(), new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit())
        {
            Properties.DisplayFormat.FormatString = "HH:mm:ss";
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Shows the errors of the bound rows (DataSource, DataMember) beside the container's bound controls.</summary>
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider(ContainerControl parentControl) : base(parentControl)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A memo editor of a grid cell (its pop-up window is not drawn).</summary>
    public class RepositoryItemMemoExEdit : RepositoryItemMemoEdit
    {
        public bool ShowIcon { get; set; }
    }
}
