/*
 * Builds an editable spreadsheet of actual-completion details for the records in `selectedids`
 * under one business type. The exam type decides the fixed leading columns: organization unit
 * columns or employee columns. Every field defined for the business type then adds one more
 * column. Four pipe-delimited strings describe the columns in parallel: header, data field, cell
 * type and width. Decimal and money columns also have their indexes and precisions saved in
 * ViewState. The same field collection is passed to the data query, so the returned data lines up
 * with the columns.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.WeBFrameWork.Utility;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.HR.Base.Control;
using Kingdee.ERP.HRMS.HRWebControls.Controls.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 项目实际完成编辑.
    /// </summary>
    public class ActualDetailEdit : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected framebase MyBanner1;


        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ActualDetailEdit));
            // The script literal is cleared on every request, so a script from an earlier response
            // is not emitted again.
            ltscript.Text = "";
            //测试带入的参数是否为空,为空则抛出异常
            if (Request["selectedids"] == null || Request["selectedids"] == string.Empty)
            {
                throw new ArgumentNullException("selectedids");
            }
            // Exam type and business type are copied into ViewState on every request, including
            // postbacks, because `GetFields` and the data query read them from there.
            this.ViewState["ExamType"] = Request.QueryString["ExamType"].ToString();
            this.ViewState["BusiTypeId"] = Request.QueryString["busiTypeId"].ToString();
            MyBanner1.text = BusiType.getNameByIds(Request.QueryString["busiTypeId"].ToString());
            if (!IsPostBack)
            {
                KDSpread1.ExtentX = 1;
                KDSpread1.ExtentY = 30;
                KDSpread1.Width = "100%";
                KDSpread1.Height = "100%";
                KDSpread1.ShowSerialColumn = true;
                KDSpread1.AllowSort = true;
                KDSpread1.ShowColHeaders = true;
                KDSpread1.AllowRowMove = true;
                this.KDSpread1.CtrlID = "KDSpread1";

                string Col_Display = ""; //列显示
                string Col_Value = "";//列值
                string Col_Type = "";//列类型
                string Col_Width = "";//列宽
                // For exam type `1` the fixed columns describe organization units; any other value
                // gives position and employee columns. The first three columns (ID, EM_ID,
                // ActualPeriodID) have width 0.
                if (this.ViewState["ExamType"].ToString() == "1")
                {
                    Col_Display = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("组织单元名称", "009036040842") + "|" + HRResource.GetResource("组织单元全称", "009036040860") + "|" + HRResource.GetResource("业务类别名称", "009036040861") + "|" + HRResource.GetResource("业务统计期间", "009036040858");
                    Col_Value = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("组织单元名称", "009036040842") + "|" + HRResource.GetResource("组织单元全称", "009036040860") + "|BusiTypeName|" + HRResource.GetResource("期间名称", "009036040857");
                    Col_Type = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("组织单元名称", "009036040842") + "=String|" + HRResource.GetResource("组织单元全称", "009036040860") + "=String|BusiTypeName=string|" + HRResource.GetResource("期间名称", "009036040857") + "=String";
                    Col_Width = "0|0|0|20|20|20|20";
                }
                else
                {
                    Col_Display = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("职位", "009036039567") + "|" + HRResource.GetResource("员工姓名", "009036040154") + "|" + HRResource.GetResource("业务类别名称", "009036040861") + "|" + HRResource.GetResource("业务统计期间", "009036040858");
                    Col_Value = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("职位", "009036039567") + "|Name|BusiTypeName|" + HRResource.GetResource("期间名称", "009036040857");
                    Col_Type = "ID|EM_ID|ActualPeriodID|" + HRResource.GetResource("职位", "009036039567") + "=String|Name=String|BusiTypeName=string|" + HRResource.GetResource("期间名称", "009036040857") + "=String";
                    Col_Width = "0|0|0|20|20|20|20";
                }

                TableFieldCollection tables = GetFields();

                string ComboBoxDataSource_Str = "";
                string Col_type = "";

                string decimalCol = "";
                string decimalWeiShu = "";

                string Col_Name = "";
                string Col_Text = "";

                // Each field adds one entry to all four column strings, keeping them aligned
                // column by column. The column key is `SysName$TableSysName`. For example, field
                // `Score` in table `T1` becomes `Score$T1`, and if that field is decimal its type
                // entry is `Score$T1=Currency`.
                for (int i = 0; i < tables.Count; i++)
                {
                    Col_Name = tables[i].SysName;

                    Col_Text = Col_Name + "$" + tables[i].Table.SysName;
                    Col_Display = Col_Display + "|" + tables[i].Name;
                    Col_Value = Col_Value + "|" + Col_Text;
                    Col_type = tables[i].DataType.ToString().ToLower();

                    // Boolean (`bit`) fields become Yes/No combo boxes. Their data sources are
                    // joined by `^`, each as `columnKey=<combo xml>`.
                    if (Col_type == "bit")
                    {
                        if (ComboBoxDataSource_Str != "")
                        {
                            ComboBoxDataSource_Str += "^";
                        }
                        ComboBoxDataSource_Str += Col_Text + "=" + Init_DropDownList();
                        Col_Type = Col_Type + "|" + Col_Text + "=ComboBox";
                    }
                    else if (Col_type == "decimal")
                    {
                        Col_Type = Col_Type + "|" + Col_Text + "=Currency";
                        // Records the index within the field collection together with the field's
                        // precision. For example, a decimal field at 0 and a money field at 2 with
                        // precisions 2 and 4 give `decimalColNum="0,2"` and `precision="2,4"`.
                        decimalCol = decimalCol + i + ",";
                        decimalWeiShu = decimalWeiShu + tables[i].WeiShu + ",";
                    }
                    else if (Col_type == "int")
                    {
                        Col_Type = Col_Type + "|" + Col_Text + "=Int";
                    }
                    else if (Col_type == "money")
                    {
                        Col_Type = Col_Type + "|" + Col_Text + "=Currency";
                        decimalCol = decimalCol + i + ",";
                        decimalWeiShu = decimalWeiShu + tables[i].WeiShu + ",";
                    }
                    else
                    {
                        // Any other data type is passed through as its own name for the cell type.
                        Col_Type = Col_Type + "|" + Col_Text + "=" + tables[i].DataType;
                    }
                    Col_Width = Col_Width + "|20";
                }

                //保存栏位的精度数据
                this.ViewState["decimalColNum"] = "";
                this.ViewState["precision"] = "";
                if (decimalCol != "")
                {
                    decimalCol = decimalCol.Substring(0, decimalCol.Length - 1);
                    this.ViewState["decimalColNum"] = decimalCol;
                }
                if (decimalWeiShu != "")
                {
                    decimalWeiShu = decimalWeiShu.Substring(0, decimalWeiShu.Length - 1);
                    this.ViewState["precision"] = decimalWeiShu;
                }

                KDSpread1.HeaderText = Col_Display;
                KDSpread1.FieldText = Col_Value;
                KDSpread1.CellTypes = Col_Type;
                KDSpread1.ColsWidth = Col_Width;


                string selectedids = Request["selectedids"];


                // The combo data source is assigned only when at least one boolean field exists.
                if (ComboBoxDataSource_Str != "")
                {
                    KDSpread1.ComboBoxDataSource_Str = ComboBoxDataSource_Str;
                }

                // The same `tables` collection that built the columns is passed in, so the
                // returned columns match the spread definition.
                KDSpread1.DataSource = ActualDetail.GetDetailListForSysName(selectedids, this.ViewState["BusiTypeId"].ToString(), Convert.ToInt32(this.ViewState["ExamType"].ToString()), tables);
            }


        }

        /// <summary>
        /// Returns combo XML with two items: localized Yes with value `True`, and localized No with
        /// value `False`. These match the values of boolean cells.
        /// </summary>
        private string Init_DropDownList()
        {
            string comboXml;
            comboXml = "<SPComboBox><Items>" + "<Name>" + HRResource.GetResource("是", "009036039565") + "</Name>" + "<Value>True</Value>" + "</Items>"
            + "<Items>" + "<Name>" + HRResource.GetResource("否", "009036039564") + "</Name>" + "<Value>False</Value>" + "</Items></SPComboBox>";

            return comboXml;
        }

        /// <summary>
        /// Returns an empty collection when no business type id is stored or the id is the empty
        /// Guid. A malformed id string makes `new Guid` throw a FormatException.
        /// </summary>
        private TableFieldCollection GetFields()
        {
            TableFieldCollection table = new TableFieldCollection();
            Guid myModuleAuditing = Guid.Empty;

            if (this.ViewState["BusiTypeId"] != null)
            {
                myModuleAuditing = new Guid(this.ViewState["BusiTypeId"].ToString());
            }
            if (myModuleAuditing != Guid.Empty)
            {
                table = ItemObj.GetAllField(myModuleAuditing, 0);
            }
            return table;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion
        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
