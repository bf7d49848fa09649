/*
 * Builds an editing form for one employee's row in a configurable table, where both the table and
 * the employee come from the TableID and EmployeeID request parameters. CreateChildControls turns
 * each table field into a two-cell row holding a label and an input control, and gives every input
 * the field's GUID string as its ID. Save then walks the same fields and uses GetFieldInputValue
 * to find each input again by that ID and read its posted value. It updates the employee's
 * existing row or creates a new one, then redirects back to the input page. Save depends on
 * CreateChildControls having already filled mytable, because the lookups search that layout table.
 */
namespace Kingdee.ERP.HRMS.WebControls
{   
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Collections.Specialized;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Drawing;
    using System.Web.SessionState;
    using System.Security.Principal;
    using System.Web.Security;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

   
	/// <summary>
	/// Summary description for EmployeeTableInputControl.
	/// </summary>
    [
    ParseChildren(false, "EmployeeTableInputControl"),
    DefaultProperty("Text"), 
    ToolboxData("<{0}:EmployeeTableInputControl runat=server></{0}:EmployeeTableInputControl>")
    ]
    public class EmployeeTableInputControl : System.Web.UI.UserControl, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
    {
        /// <summary>
        /// Layout table that holds every input control. GetFieldInputValue searches it with
        /// FindControl, so it is null until CreateChildControls has run.
        /// </summary>
        private System.Web.UI.WebControls.Table mytable;
        /// <summary>
        /// The constructor hooks only Init, and the Init handler hooks Load. The Load handler is
        /// therefore attached once the control has been initialised in the page.
        /// </summary>
        public EmployeeTableInputControl()
        {
            Init += new EventHandler(EmployeeTableInputControl_Init);
        }

        private void EmployeeTableInputControl_Init(object sender, EventArgs e)
        {
            Load += new EventHandler(EmployeeTableInputControl_Load);
        }

        private void EmployeeTableInputControl_Load(object sender, EventArgs e)
        {
            // Registering for postback makes the page call LoadPostData on every postback, even
            // though no form key matches this control's UniqueID.
            Page.RegisterRequiresPostBack(this);
        }
        ///<summary>
        /// This method gets called by the ASP.NET page framework to
        /// give the control its chance to create all the
        /// child controls contained within it.
        ///</summary>
        protected override void CreateChildControls()
        {
            mytable = new System.Web.UI.WebControls.Table();
            Guid td;
            // Both request parameters are required. The Guid constructor throws when a parameter
            // is missing or is not a valid GUID, so the form cannot be built without them.
            Guid employeeId = new Guid(Request.Params["EmployeeID"]);
            td = new Guid(Request.Params["TableID"]);

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table table = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(td);
            // The field looked up by the literal name 员工 is the key that links a table row to an
            // employee. Pairing its ID with the employee GUID gives the FieldValue used below to
            // test for and fetch the existing row.
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfield = table.GetField("员工");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue myvalue = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue(tfield.ID, employeeId);

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableRow trow;
            // Decides once, for the whole form, whether the text inputs are pre-filled from a
            // stored row or left empty for a new row.
            bool isrow = table.HasRow(myvalue);

            // Each field produces one row: a right-aligned label cell showing the field name
            // followed by a full-width colon, then a left-aligned input cell.
            foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfield1 in table.Fields)
            {
                TableRow tr = new TableRow();
                TableCell tce = new TableCell();
                tce.BorderWidth = new Unit("1px");
                tce.HorizontalAlign = HorizontalAlign.Right;
                tce.Text = tfield1.Name + "：";
                tr.Cells.Add(tce);

                tce = new TableCell();
                tce.BorderWidth = new Unit("1px");
                tce.HorizontalAlign = HorizontalAlign.Left;
                // Image fields get an empty input cell, so no control carrying that field's ID is
                // created.
                if (tfield1.DataType == SqlDbType.Image)
                {
                   
                }
                else
                {
                    // Fields that reference another field always get a DropDownList, whatever
                    // their InputControlType, and GetFieldInputValue reads them the same way. The
                    // list gets an item only when SysName is EM_ID: a single entry for the current
                    // employee, with the GUID as value and the name as text.
                    if (tfield1.RefField != null)
                    {
                        DropDownList mydrop = new DropDownList();
                        mydrop.ID = tfield1.ID.ToString();
                        if (tfield1.SysName == "EM_ID")
                        {
                            Guid eid = new Guid(Request.Params["EmployeeID"]);
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emptemp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(eid);
                            ListItem li1 = new ListItem();
                            li1.Value = eid.ToString();
                            li1.Text = emptemp.Name;
                            mydrop.Items.Add(li1);
                        }
                        tce.Controls.Add(mydrop);
                    }
                    else
                    {
                         // Among non-reference fields, only the MultiLineEdit and TextBox branches
                         // build an input; every other InputControlType ends in an exception.
                         if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.Calendar)
                        {
                            throw new Exception("To be suplied");
                        } 
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.CheckBox)
                        {
                            throw new Exception("To be suplied");
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.DropDownList)
                        {
                            throw new Exception("To be suplied");
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.FileUpload)
                        {
                            throw new Exception("To be suplied");
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.Textarea)
                        {

                            throw new Exception("To be suplied");

                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.Password)
                        {
                            throw new Exception("To be suplied");

                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.RadioButton)
                        {
                            throw new Exception("To be suplied");
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.RadioButtonList)
                        {
                            throw new Exception("To be suplied");
                            
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.MemoBox)
                        {
                            throw new Exception("To be suplied");
                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.MultiLineEdit)
                        {
                            // A four-line text area styled with the kdtext class.
                            TextBox box = new TextBox();
                            box.CssClass = "kdtext";
                            box.ID = tfield1.ID.ToString();
                            box.TextMode = TextBoxMode.MultiLine;
                            box.Rows = 4;
                            if (isrow)
                            {
                                // The stored value is turned into text with ToString. The row is
                                // fetched again for each field that needs pre-filling.
                                trow = table.GetRow(myvalue);
                                box.Text = (table.GetFieldValue(trow, tfield1).Value).ToString();
                            }
                            tce.Controls.Add(box);
                            // Fields that must not be null get a RequiredFieldValidator bound by
                            // the box's ID, which is why the box is given its ID before this
                            // point.
                            if (!tfield1.AllowNull)
                            {
                                RequiredFieldValidator reqVal = new RequiredFieldValidator();
                                reqVal.ControlToValidate = box.ID;
                                reqVal.Text = "不能为空！";
                                tce.Controls.Add(reqVal);
                            }
                            // MaxLength is set here, and the length limit is also checked on the
                            // client by the CustomValidator below.
                            box.MaxLength = tfield1.DataLength;
                            CustomValidator cusval = new CustomValidator();
                            cusval.ControlToValidate = box.ID;
                            cusval.ErrorMessage = "输入字符个数不能大于" + tfield1.DataLength.ToString() + "！";
                            // The client function name is the first 22 characters of
                            // "ClientValidate" plus the field GUID. That is the 14-character
                            // prefix plus the GUID's first 8 hex digits, so a GUID starting
                            // 1a2b3c4d gives ClientValidate1a2b3c4d. The script block built from
                            // that name and DataLength is registered under the full untruncated
                            // key, and registering the same key again adds nothing.
                            string cv = "ClientValidate" + box.ID.ToString();
                            cusval.ClientValidationFunction = cv.Substring(0, 22);
                            tce.Controls.Add(cusval);
                            Page.RegisterClientScriptBlock(cv, Utils.ScriptBlock(cv.Substring(0, 22), tfield1.DataLength));

                        }
                        else if (tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.TextBox)
                        {
                            TextBox box = new TextBox();
                            box.ID = tfield1.ID.ToString();
                            if (isrow)
                            {
                                trow = table.GetRow(myvalue);
                                box.Text = (table.GetFieldValue(trow, tfield1).Value).ToString();
                            }
                            box.MaxLength = tfield1.DataLength;
                            tce.Controls.Add(box);
                            // A field whose trimmed name is 身份证号 gets a
                            // RegularExpressionValidator. The validator must match the whole
                            // input, so only 15 digits, 18 digits, or 17 digits followed by x or X
                            // pass. For example, 16 digits fail. An empty box is not checked by
                            // this validator.
                            if (tfield1.Name.Trim() == "身份证号" && tfield1.InputControlType == Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.InputControlType.TextBox)//it's a ID ,Vervify it
                            {
                                RegularExpressionValidator rev = new RegularExpressionValidator();
                                rev.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?";
                                rev.ControlToValidate = box.ID;
                                rev.ErrorMessage = "不正确的身份证号码";
                                tce.Controls.Add(rev);
                            }
                            
                        }
                        else
                        {
                            throw new Exception("To be suplied");
                        } 
                    }
                }
                
                // The input cell is appended after the label cell in every case, including an
                // empty cell for image fields.
                tr.Cells.Add(tce);
                mytable.Rows.Add(tr);
                Controls.Add(mytable);
            }
        }


        /// <summary>
        /// Reads the posted value of one field from the control whose ID is the field's GUID string
        /// inside mytable. The control is chosen by the lowercased InputControlType name, and
        /// reference fields are always read as DropDownList. Strings come back for list and text
        /// inputs, booleans for check and radio boxes, and the posted file for file inputs. When a
        /// cast or read inside a try fails, it is rethrown as an Exception whose message is only
        /// the field name.
        /// </summary>
        private object GetFieldInputValue(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField field)
        {
            string tc;
            tc = field.InputControlType.ToString();
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfo;
            Control co = mytable.FindControl(field.ID.ToString());
            // The field is fetched again by ID, and that fresh copy decides the reference-field
            // branch.
            tfo = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField.GetTableField(field.ID);
            // The radio-button-list case is tested before the reference check, so it wins even for
            // reference fields.
            if (tc.ToLower() == "radiobuttonlist")
            {
                try
                {
                    return ((RadioButtonList)co).SelectedItem.Value;
                }
                catch
                {
                    string tft = field.Name;
                    throw new Exception(tft);
                }
            }

            // This matches CreateChildControls, which builds a DropDownList for every field with a
            // RefField.
            if (tfo.RefField != null)
            {
                return ((DropDownList)co).SelectedItem.Value;
            }
            else
            {
                if (tc.ToLower() == "checkboxlist")
                {
                    return ((CheckBoxList)co).SelectedItem.Value;
                }
                if (tc.ToLower() == "dropdownlist")
                {
                    return ((DropDownList)co).SelectedItem.Value;
                }
                else if (tc.ToLower() == "dropdownlist")
                {
                    try
                    {
                        return ((DropDownList)co).SelectedItem.Value;
                    }
                    catch
                    {
                        string tft = field.Name;
                        throw new Exception(tft);
                    }
                }
                else if (tc.ToLower() == "textbox")
                {
                    try
                    {
                        return ((TextBox)co).Text;
                    }
                    catch
                    {
                        string tft = field.Name;
                        throw new Exception(tft);
                    }
                }
                else if (tc.ToLower() == "password")
                {
                    return ((TextBox)co).Text;

                }
                else if (tc.ToLower() == "textarea")
                {
                    return ((TextBox)co).Text;

                }
                else if (tc.ToLower() == "multilineedit")
                {
                    return ((TextBox)co).Text;

                }
                else if (tc.ToLower() == "radiobutton")
                {
                    // Radio and check boxes return their Checked state as a boxed bool, not a
                    // string.
                    return ((RadioButton)co).Checked;
                }
                else if (tc.ToLower() == "checkbox")
                {
                    return ((CheckBox)co).Checked;

                }
                else if (tc.ToLower() == "file")
                {
                    return ((HtmlInputFile)co).PostedFile;

                }
                else
                {
                    throw new Exception("To be suplied");
                }
            }
        }

        /// <summary>
        /// 整个HRMS系统中只能用id=guid.ToString()来引用页面控件
        /// </summary>
        public void Save()
        {            
            // The same two request parameters used to build the form pick the table and employee.
            // They must match the ones in use when the controls were created, or the FindControl
            // lookups miss.
            Guid td = new Guid(Request.Params["TableID"]);
            Guid employeeId = new Guid(Request.Params["EmployeeID"]);
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(employeeId);

            // This local mytable is the business table and hides the layout-table field of the
            // same name. GetFieldInputValue still searches the layout field.
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table mytable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(td);

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValueCollection myrow = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValueCollection();

            // Every field is read in table order, the key field included, so myrow holds one
            // FieldValue per field.
            foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfield in mytable.Fields)
            {
                object objValue = GetFieldInputValue(tfield);
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue myvalue = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue(tfield, objValue);
                myrow.Add(myvalue);
            }
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue myvalue1;
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfield1;

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableRow trow;
            tfield1 = mytable.GetField("员工");
            myvalue1 = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.FieldValue(tfield1, employeeId);
            // An existing row for the employee is updated in place; otherwise a new row is created
            // from the collected values.
            if (mytable.HasRow(myvalue1))
            {
                trow = mytable.GetRow(myvalue1);
                mytable.UpdateRow(trow, myrow);
                // Response.Redirect with a single argument ends the response, so in practice
                // execution stops at this call and the later return is not reached.
                Page.Response.Redirect("EmployeeTableInfoInput.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"]);
                return;
            }
            else
            {
                mytable.CreateRow(myrow);
                Page.Response.Redirect("EmployeeTableInfoInput.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"]);
                return;
            }
        }



        /// <summary>
        /// Load the post data and return the result
        /// </summary>
        /// <param name="postDataKey">A key for the post data</param>
        /// <param name="values">The post data</param>
        /// <returns>True if it succeeds, otherwise false</returns>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            // Returning true on every postback makes the page call RaisePostDataChangedEvent each
            // time; that method does nothing.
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

    }

   

}
