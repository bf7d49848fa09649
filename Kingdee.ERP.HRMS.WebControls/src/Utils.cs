/*
 * Writes a table field to HTML through an HtmlTextWriter, either as a hidden input, an editable
 * input or read-only text, and builds a client-side VBScript length check. RenderTableFieldInput
 * picks the widget. A field with a reference field becomes a select filled from the referenced
 * table's rows. Otherwise, a field with input options and a DropDownList control type becomes a
 * select of those options, and any other field becomes a text box. RenderTableFieldValue makes the
 * same choice for display, mapping option or reference values to their text. Every writer helper
 * relies on HtmlTextWriter attaching attributes added before RenderBeginTag to that tag.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebControls
{
    public class Utils
    {
        public Utils()
        {
        }

        /// <summary>
        /// Writes one hidden input that carries value.ToString() under clientname; field is not
        /// read, and value must be non-null because ToString is called on it.
        /// </summary>
        public static  void RenderTableFieldHidden(TableField field, Object value, String clientname, System.Web.UI.HtmlTextWriter writer)
        {
                      
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "kdtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Name, clientname);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            
        }

        public static void RenderTableFieldInput(TableField field, Object value, String clientname, System.Web.UI.HtmlTextWriter writer)
        {
            InputControlType controlType = field.InputControlType;
            // A non-null reference field takes priority over the field's own input options and
            // control type.
            TableField relField = field.RefField;
            if (relField == null)
            {
                TableFieldInputOptionCollection options = field.InputOptions;
                if (options.Count > 0)
                {
                    switch (controlType)
                    {
                        case InputControlType.DropDownList:
                            RenderTableFieldDropDownListInput(field, value, clientname, writer);
                            break;
                        default:
                            RenderTableFieldTextBoxInput(field, value, clientname, writer);
                            break;
                    }
                }
                else
                {
                    // With no options, even a DropDownList control type falls back to a text box,
                    // since there is nothing to list.
                    RenderTableFieldTextBoxInput(field, value, clientname, writer);
                }
            }
            else
            {
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table myTable = relField.Table;
                // Columns are read by position: column 0 becomes each option's value and column 1
                // its shown text.
                DataTable datatable = myTable.GetDataWithoutFilter(relField,field.RefDisplayField);
                String recid, text;

                writer.AddAttribute(HtmlTextWriterAttribute.Name, clientname);
                writer.RenderBeginTag(HtmlTextWriterTag.Select);
                for (int i = 0; i < datatable.Rows.Count; i++)
                {
                    recid = datatable.Rows[i][0].ToString();
                    // The value attribute is queued before RenderBeginTag so that it lands on this
                    // option, and the queue empties once the tag is begun.
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, recid);
                    // Plain string equality on ToString results, so a record id "5" matches an int
                    // value 5 but not "05".
                    if (recid == value.ToString())
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.Write(HttpUtility.HtmlEncode(datatable.Rows[i][1].ToString()));
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }

        private static void RenderTableFieldTextBoxInput(TableField field, Object value, String clientname, System.Web.UI.HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "kdtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "input");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Name, clientname);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private static void RenderTableFieldDropDownListInput(TableField field, Object value, String clientname, System.Web.UI.HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, clientname);
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            TableFieldInputOptionCollection options = field.InputOptions;
            for (int i = 0; i < options.Count; i++)
            {
                TableFieldInputOption option = options[i];
                String opvalue = option.Value;
                // Selected is queued before Value here, the reverse of the reference loop; the
                // order does not matter, since both attach to the next option tag.
                if (opvalue == value.ToString())
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, opvalue);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode(option.Text));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        public static void RenderTableFieldValue(TableField field, Object value, System.Web.UI.HtmlTextWriter writer)
        {

            TableField relField = field.RefField;
            if (relField == null)
            {
                TableFieldInputOptionCollection options = field.InputOptions;
                Object showValue;
                if (options.Count > 0)
                {
                    // With options, the shown value is the option text looked up from the raw
                    // value rather than the raw value itself.
                    showValue = field.GetInputOptionTextByValue(value.ToString());
                }
                else
                {
                    showValue = value;
                }
                // Dates are written as a four-digit year and two-digit month and day, each
                // followed by its Chinese unit character, without HTML encoding.
                if (showValue is DateTime)
                {
                    DateTime dt = (DateTime)showValue;
                    writer.Write(dt.ToString("yyyy年MM月dd日"));
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(showValue.ToString()));
                }
            }
            else
            {
                // Reference fields show the display value looked up from the raw value, then apply
                // the same date or encoded-text output.
                Object showValue = field.GetRefDispalyValue(value);
                if (showValue is DateTime)
                {
                    DateTime dt = (DateTime)showValue;
                    writer.Write(dt.ToString("yyyy年MM月dd日"));
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(showValue.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns a VBScript Sub named funcName that sets arguments.IsValid to true when
        /// Len(arguments.Value) &lt;= length; for example, ("CheckName", 20) yields Sub CheckName
        /// with the test Len(arguments.Value) &lt;= 20.
        /// </summary>
        public static String ScriptBlock(String funcName, Int32 length)
        {
            String script = @"
						<script language=""vbscript"">
						Sub $$ClientValidate(source, arguments)  
							If Len(arguments.Value) <= $$Length Then
								arguments.IsValid = true
								Exit Sub
							Else
								arguments.IsValid = false
							End If
						End Sub
						</script>
					";
            // The placeholders are swapped by plain text substitution, so funcName is inserted
            // exactly as given.
            script = script.Replace("$$ClientValidate", funcName);
            script = script.Replace("$$Length", length.ToString());

            return script;
        }
    }

}
