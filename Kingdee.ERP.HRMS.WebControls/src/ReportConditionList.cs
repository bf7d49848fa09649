/*
 * Builds a five-row query-condition editor for reports. Each row offers, in order, opening
 * parentheses, a field picker, an operator chosen to suit the field's data type, a value input, an
 * and/or connector and closing parentheses. The field pickers list the fields of three fixed
 * tables and post back on change. Their handler then rebuilds the operator and value cells of all
 * five rows from each row's current field. The whole grid is rebuilt in CreateChildControls on
 * every request, and the handlers find cells by position, so the cell order in Addrow must not
 * change.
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
    using System.Web.SessionState;
    using System.Security.Principal;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

    
	/// <summary>
	/// Summary description for ReportConditionList.
	/// </summary>
    [ToolboxData("<{0}:ReportConditionList runat=server></{0}:ReportConditionList>")]
    [DefaultProperty("Text")]
    public class ReportConditionList : System.Web.UI.UserControl,IPostBackDataHandler,IPostBackEventHandler,INamingContainer
	{
        /// <summary>
        /// Backing store for TableIDs. It is a plain field, not view state, so it lasts only for
        /// the current request.
        /// </summary>
        private string Tid;
        /// <summary>
        /// Layout table of five rows with six cells each. The handlers read cell 1 as the field
        /// list and replace cells 2 and 3.
        /// </summary>
        private System.Web.UI.WebControls.Table m_table;
        public string TableIDs
        {
            set
            {
                Tid = value;
            }
            get
            {
                return Tid;
            }
        }
        public ReportConditionList()
        {
            Init+=new EventHandler(ReportConditionList_Init);
        }
        private void ReportConditionList_Init(object sender, EventArgs e)
        {
            Load+=new EventHandler(ReportConditionList_Load);
        }

        private void ReportConditionList_Load(object sender, EventArgs e)
        {
            Page.RegisterRequiresPostBack(this);
        }
       
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            return true;
        }

      
        public void RaisePostBackEvent(string eventArgument)
        {                        
        }


        public virtual void RaisePostDataChangedEvent()
        {
            
        }

        /// <summary>
        /// Binds the check box list to the tables listed under "Human.Employee" and lays it out in
        /// five columns. Setting SelectedIndex clears any earlier selection, so the loop leaves
        /// exactly one item selected: the one whose text is 员工基本信息, or the last item if none
        /// matches.
        /// </summary>
        private void inti_checkboxlist(CheckBoxList cbl)
        {
            TableCollection tlc = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table.GetTableList("Human.Employee");
            cbl.DataSource = tlc;
            cbl.DataTextField = "Name";
            cbl.DataValueField = "ID";
            cbl.DataBind();
            cbl.RepeatColumns = 5;
            for (int i = 0; i < cbl.Items.Count; i++)
            {
                cbl.SelectedIndex = i;
                if (cbl.SelectedItem.Text == "员工基本信息")
                    break;
            }
        }

        /// <summary>
        /// For each of the five rows, it reads the selected field GUID from cell 1 and replaces
        /// cells 2 and 3 with a new operator list and value input for that field. This needs
        /// m_table to already hold five rows.
        /// </summary>
        private void ckl_onselectchanged(Object sender,EventArgs e)
        {
            for (int i = 0; i < 5; i++)
            {
                System.Web.UI.WebControls.TableRow tr = m_table.Rows[i];
                DropDownList dl = (DropDownList)tr.Cells[1].Controls[0];
                
               
                TableCell temp = tr.Cells[2];
                TableCell temp1 = tr.Cells[3];

                temp.Controls.Clear();
                Guid fid = new Guid(dl.SelectedItem.Value);
                temp.Controls.Add(tc2(fid));
                
                temp1.Controls.Clear();
                temp1.Controls.Add(tc3(fid));                
            }
        }


        /// <summary>
        /// Cell order is 0 opening parens, 1 field, 2 operator, 3 value, 4 connector and 5 closing
        /// parens. The initial operator and value follow the first field, which is what a freshly
        /// bound list selects. A second list is built here only to read that first value, and an
        /// empty field list makes SelectedItem null.
        /// </summary>
        private void Addrow(System.Web.UI.WebControls.Table tb)
        {                 
            System.Web.UI.WebControls.TableRow tr = new System.Web.UI.WebControls.TableRow();
            TableCell temp = new TableCell();
            temp.Controls.Add(tc0());

            TableCell temp1 = new System.Web.UI.WebControls.TableCell();
            temp1.Controls.Add(tc1());

            TableCell temp2 = new TableCell();
            Guid fid=new Guid(tc1().SelectedItem.Value);
            temp2.Controls.Add(tc2(fid));

            TableCell temp3 = new TableCell();
            temp3.Controls.Add(tc3(fid));

            TableCell temp4 = new TableCell();
            temp4.Controls.Add(tc4());

            TableCell temp5 = new TableCell();
            temp5.Controls.Add(tc5());

            tr.Cells.Add(temp); 
            tr.Cells.Add(temp1);
            tr.Cells.Add(temp2);
            tr.Cells.Add(temp3);
            
            tr.Cells.Add(temp4);            
            tr.Cells.Add(temp5);

            tb.Rows.Add(tr);
        }

        /// <summary>
        /// The grid is rebuilt from scratch on every request, always with exactly five rows, which
        /// the change handlers assume.
        /// </summary>
        protected override void CreateChildControls()
        {
            m_table = new System.Web.UI.WebControls.Table();
            m_table.Controls.Clear();
            for (int i = 0; i < 5; i++)
            {
                Addrow(m_table);                
            }
            Controls.Add(m_table);

            
        }

        /// <summary>
        /// Offers zero to four opening parentheses, each value equal to its text, with the empty
        /// choice selected by default.
        /// </summary>
        private DropDownList tc0()
        {            
            DropDownList dl= new DropDownList();
            dl.Items.Add(new ListItem("",""));
            dl.Items.Add(new ListItem("(","("));
            dl.Items.Add(new ListItem("((","(("));
            dl.Items.Add(new ListItem("(((","((("));
            dl.Items.Add(new ListItem("((((","(((("));
            dl.SelectedIndex = 0;
            return dl;
        }

        /// <summary>
        /// Gathers the fields of the three tables whose GUIDs are listed below, in list order, into
        /// one picker. Each item's value is the field GUID string, which tc2 and tc3 parse back.
        /// AutoPostBack sends every change straight to the server, where tc1_selectchange runs.
        /// </summary>
        private DropDownList tc1()
        {
            TableFieldCollection tfc=new TableFieldCollection();
            
            string tid="f391bb6e-ad63-42a1-ba7a-4bfee9a2f07f,1317cf83-6500-437c-a547-85204dcdaad6,941cc4b7-1b5d-47e0-bcdc-915936a4cc0f";    
            string[] arrTid=tid.Split(',');
            for(int j=0;j<arrTid.Length;j++)
            {
                Guid tableId = new Guid(arrTid[j]);
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table mytable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableId);
                foreach (TableField myfield in mytable.Fields)                                    
                   tfc.Add(myfield);                        
            }
            DropDownList dl = new DropDownList();
            dl.DataSource = tfc;
            dl.DataTextField = "Name";
            dl.DataValueField = "ID";
            dl.DataBind();
            dl.SelectedIndexChanged += new EventHandler(tc1_selectchange);
            dl.AutoPostBack = true;            
            return dl;
        }

        /// <summary>
        /// Runs when any row's field picker changes, and refreshes all five rows. A row's selection
        /// is re-applied by stepping SelectedIndex until the value matches. When nothing is stored
        /// in view state under the list's UniqueID, the ?? falls back to the list itself, so the
        /// loop just lands back on its current item. If no value matches, the last item stays
        /// selected.
        /// </summary>
        private void tc1_selectchange(object sender, EventArgs e)
        {
            for (int i = 0; i < 5; i++)
            {
                System.Web.UI.WebControls.TableRow tr = m_table.Rows[i];
                //初始化一表操作符
                DropDownList dl = (DropDownList)tr.Cells[1].Controls[0];
                DropDownList newdl = (DropDownList)this.ViewState[dl.UniqueID] ?? dl;
                string newdl_selected = newdl.SelectedItem.Value;
                for (int j = 0; j < dl.Items.Count; j++)
                {
                    dl.SelectedIndex = j;
                    if (dl.SelectedItem.Value == newdl_selected)
                        break;
                }

                TableCell temp = tr.Cells[2];
                TableCell temp1 = tr.Cells[3];

                temp.Controls.Clear();
                Guid fid = new Guid(dl.SelectedItem.Value);
                temp.Controls.Add(tc2(fid));

                temp1.Controls.Clear();
                temp1.Controls.Add(tc3(fid));                
            }
        }

        /// <summary>
        /// The operator values are SQL comparison text. DateTime, SmallDateTime, Int and TinyInt
        /// fields get the six ordering comparisons, and Bit fields get only equal and not equal.
        /// Every other type, including numeric types other than Int and TinyInt, gets equal, not
        /// equal, like and not like.
        /// </summary>
        private DropDownList tc2(Guid fid)
        {
            DropDownList dl= new DropDownList();
            TableField tf = TableField.GetTableField(fid);
            if (tf.DataType.Equals(System.Data.SqlDbType.DateTime) ||
                tf.DataType.Equals(System.Data.SqlDbType.SmallDateTime)||
                tf.DataType.Equals(System.Data.SqlDbType.Int)||
                tf.DataType.Equals(System.Data.SqlDbType.TinyInt))
            {
                dl.Items.Add(new ListItem("等于", "="));
                dl.Items.Add(new ListItem("不等于", "<>"));
                dl.Items.Add(new ListItem("大于", ">"));
                dl.Items.Add(new ListItem("小于", "<"));
                dl.Items.Add(new ListItem("大于等于", ">="));
                dl.Items.Add(new ListItem("小于等于", "<="));
            }  
            else if(tf.DataType.Equals(System.Data.SqlDbType.Bit))
            {
                dl.Items.Add(new ListItem("等于", "="));
                dl.Items.Add(new ListItem("不等于", "<>"));  
            }
            else             
            {
                dl.Items.Add(new ListItem("等于", "="));
                dl.Items.Add(new ListItem("不等于", "<>"));
                dl.Items.Add(new ListItem("包含", "like"));
                dl.Items.Add(new ListItem("不包含", "not like"));
            }
            dl.Width = Unit.Pixel(70);
            return dl;
        }

        /// <summary>
        /// A field without a RefDisplayField gets a free-text box. A reference field gets a list
        /// bound to the referenced table's Data, with RefDisplayField's column as text and
        /// RefField's column as value. Both inputs are 168 pixels wide, so the column stays
        /// aligned.
        /// </summary>
        private Control tc3(Guid fieldid)
        {
            TableField field=TableField.GetTableField(fieldid);
            if (field.RefDisplayField == null)
            {
                TextBox txtb= new TextBox();
                txtb.Width = Unit.Pixel(168);
                return txtb;
            }
            DropDownList dl = new DropDownList();
            dl.DataTextField = field.RefDisplayField.SysName;
            dl.DataValueField = field.RefField.SysName;
            dl.DataSource = field.RefDisplayField.Table.Data;
            dl.DataBind();
            dl.Width = Unit.Pixel(168);
            return dl;
        }

        /// <summary>
        /// The connector to the next condition is empty, or, or and, with the empty choice selected
        /// by default.
        /// </summary>
        private DropDownList tc4()
        {
            DropDownList dl = new DropDownList();
            dl.Items.Add(new ListItem("", ""));
            dl.Items.Add(new ListItem("或","or"));
            dl.Items.Add(new ListItem("且","and"));
            dl.SelectedIndex = 0;
            return dl;
        }

        /// <summary>
        /// Mirrors tc0, offering zero to four closing parentheses with the empty choice as default.
        /// </summary>
        private DropDownList tc5()
        {
            DropDownList dl = new DropDownList();
            dl.Items.Add(new ListItem("",""));
            dl.Items.Add(new ListItem(")",")"));
            dl.Items.Add(new ListItem("))","))"));
            dl.Items.Add(new ListItem(")))",")))"));
            dl.Items.Add(new ListItem("))))","))))"));
            dl.SelectedIndex = 0;
            return dl;
        }

    }

}
