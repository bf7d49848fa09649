/*
 * Hosts a single input control for one table field. Only the field's GUID is kept, in view state,
 * so the same field is available again on postback. BuildChildControls turns the field's
 * InputControlType into one child control, and Value reads the entered value back from Controls[0]
 * using the same type switch. TableField must be set before child controls are created; otherwise
 * the control renders no input.
 */
namespace Kingdee.ERP.HRMS.WebControls
{   
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Collections.Specialized;
    using System.Drawing.Design;
    using System.Web;
    using System.Web.UI;
    using System.Drawing;
    using System.Web.SessionState;
    using System.Security.Principal;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    
	/// <summary>
	/// Summary description for TableFieldInputControl.
	/// </summary>
	[
        ParseChildren(false,"TableFieldInputControl"),
        DefaultProperty("Text"), 
        ToolboxData("<{0}:TableFieldInputControl runat=server></{0}:TableFieldInputControl>")
    ]
    
    public class TableFieldInputControl : System.Web.UI.Control, IPostBackEventHandler, IPostBackDataHandler, INamingContainer
	{
        public TableFieldInputControl()
        {
            Init+=new EventHandler(Control_Init);
        }

        private void Control_Init(object sender, EventArgs e)
        {
            Load+=new EventHandler(Control_Load);
        }

        ///<summary>
        /// This method gets called by the ASP.NET page framework to
        /// give the composite control its chance to create all the
        /// child controls contained within it.
        ///</summary>
        protected override void CreateChildControls()
        {
            // All building goes through BuildChildControls, so creation by the framework and an
            // explicit call share one path.
            BuildChildControls();
        }

        /// <summary>
        /// Build Child Controls. Call this method makes sure the
        /// child control are not recreated twice (recreating child 
        /// controls is not permitted)
        /// </summary>
        public void BuildChildControls()
        {
            // Clearing first means a repeated call replaces the single child instead of adding a
            // second one, which keeps Controls[0] the input that Value reads. With no field set,
            // the control stays empty.
            Controls.Clear();
            TableField field = TableField;
            if (field == null)
            {
                return;
            }
            switch (field.DataType)
            {
                case SqlDbType.Image://Image input
                    throw new Exception("To be supplied");
                default:
                    switch (field.InputControlType)
                    {
                        case InputControlType.DropDownList:
                            this.Controls.Add(BuildDropDownList(field));
                            break;
                        case InputControlType.RadioButtonList:
                            this.Controls.Add(BuildRadioButtonList(field));
                            break;
                        case InputControlType.TextBox:
                            this.Controls.Add(BuildTextBox(field));
                            break;
                        // MemoBox and MultiLineEdit both get the same multi-line text box, and
                        // Value reads both as TextBox text.
                        case InputControlType.MemoBox:
                            this.Controls.Add(BuildTextArea(field));
                            break;
                        case InputControlType.MultiLineEdit:
                            this.Controls.Add(BuildTextArea(field));
                            break;
                        default:
                            throw new Exception("To be supplied");
                    }
                    break;
            }
        }
        
        /// <summary>
        /// A TextBox in MultiLine mode, rendered as a textarea, with no rows or length set from the
        /// field.
        /// </summary>
        private TextBox BuildTextArea(TableField field)
        {
            TextBox all=new TextBox();
            all.TextMode=TextBoxMode.MultiLine;
            return all;
        }

        private TextBox BuildTextBox(TableField field)
        {
            TextBox result=new TextBox();
            return result;
        }

        /// <summary>
        /// Copies the field's InputOptions in order as text and value pairs. No item is
        /// preselected, so Value returns an empty string until the user picks one.
        /// </summary>
        private RadioButtonList BuildRadioButtonList(TableField field)
        {
            RadioButtonList result=new RadioButtonList();            
            for(int i=0;i<field.InputOptions.Count;i++)
            {
                ListItem listitem=new ListItem();
                listitem.Text=field.InputOptions[i].Text;
                listitem.Value=field.InputOptions[i].Value;
                result.Items.Add(listitem);
            }            
            return result;
        }

        /// <summary>
        /// Copies the InputOptions the same way. Because a DropDownList with items always reports a
        /// selection, Value returns the first option's value when the user changes nothing.
        /// </summary>
        private DropDownList BuildDropDownList(TableField field)
        {
            DropDownList result = new DropDownList();
            for (int i = 0; i < field.InputOptions.Count; i++)
            {
                ListItem listitem = new ListItem();
                listitem.Text = field.InputOptions[i].Text;
                listitem.Value = field.InputOptions[i].Value;
                result.Items.Add(listitem);
            }
            return result;
        }
        private void Control_Load(object sender, EventArgs e)
        {
            // Registering for postback makes the page call LoadPostData on every postback.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// Load the post data and return the result
        /// </summary>
        /// <param name="postDataKey">A key for the post data</param>
        /// <param name="values">The post data</param>
        /// <returns>True if it succeeds, otherwise false</returns>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            return true;
        }

        /// <summary>
        /// Raise the post back event
        /// </summary>
        /// <param name="eventArgument">An argument for the event</param>
        public void RaisePostBackEvent(string eventArgument)
        {
        }

        /// <summary>
        /// Raise the post data change event
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {

        }
        #region Properties
        /// <summary>
        /// Gets or sets the table field edited by this control.
        /// </summary>
        public TableField TableField
        {
            // Only the GUID string is stored, so every read builds the field again through
            // GetTableField. It returns null when the property was never set.
            get
            {
                string fieldid = ViewState["TableFieldID"] as string;
                if (fieldid != null)
                {
                    Guid tfieldid = new Guid(fieldid);
                    return TableField.GetTableField(tfieldid);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Only the ID is written to view state, and a null value throws when its ID is
                // read.
                ViewState["TableFieldID"] = value.ID.ToString();
            }
        }

        /// <summary>
        /// Reads the entered value as a string from Controls[0]. It relies on BuildChildControls
        /// having created that control for the same InputControlType, or the cast fails. It throws
        /// when no field is set.
        /// </summary>
        public string Value
        {
            get
            {
                TableField field = TableField;
                if (field == null)
                {
                    throw new Exception("TableField's value is null");
                }
                switch (field.DataType)
                {
                    case SqlDbType.Image://Image input
                        throw new Exception("To be supplied");
                    default:
                        switch (field.InputControlType)
                        {
                            case InputControlType.DropDownList:
                                return ((DropDownList)this.Controls[0]).SelectedItem.Value;
                            case InputControlType.RadioButtonList:
                                return ((RadioButtonList)this.Controls[0]).SelectedValue;
                            case InputControlType.TextBox:
                                return ((TextBox)this.Controls[0]).Text;
                            case InputControlType.MemoBox:
                                return ((TextBox)this.Controls[0]).Text;
                            case InputControlType.MultiLineEdit:
                                return ((TextBox)this.Controls[0]).Text;
                            default:
                                throw new Exception("To be supplied");
                        }
                }
            }
        }
        #endregion
    }
}
