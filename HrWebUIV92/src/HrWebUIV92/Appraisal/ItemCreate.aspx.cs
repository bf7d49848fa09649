/*
 * Dialog that adds a statistic item under an item type. It creates a new field definition in the
 * AP_ActualDetail table family and an ItemObj that links that field to the type. On the first
 * request the data type list is filled with values of the form length,decimals,type-name, and
 * ControlForm splits the selected value to prefill and enable the length and decimal boxes. Every
 * request reads typeId from the query string into _typeId and refuses types that have child types,
 * or a missing id. lknSave_Click validates the input, picks or creates the target table, runs
 * SaveItemData inside RunInTransaction and then either resets the form or closes the window.
 */
namespace HrWebUIV92.Appraisal
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.Query;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.Training;
    using Kingdee.ERP.HRMS.BusinessFacade.Security;
    using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;
    
    public class ItemCreate : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtItemName;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.DropDownList txtDataType;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.TextBox txtDataLength;
        protected System.Web.UI.WebControls.TextBox txtFWeiSu;

        protected System.Web.UI.WebControls.LinkButton lknSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Set from the query string in Page_Load, which runs before lknSave_Click, so SaveItemData
        /// always sees the current type.
        /// </summary>
        private Guid _typeId;

        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                    return this.ViewState["IsRefresh"].ToString();
                return "false";
            }
            set { this.ViewState["IsRefresh"] = value; }
        }

        /// <summary>
        /// 显示数据类型下拉表
        /// </summary>
        private void initList()
        { 
            // The list binds to the "text" and "value" columns of the table from
            // ItemObj.CreateDataType.
            txtDataType.DataSource = ItemObj.CreateDataType().DefaultView;
            txtDataType.DataTextField = "text";
            txtDataType.DataValueField = "value";
            txtDataType.DataBind();           
            // Called after DataBind so that the boxes match the first selected item.
            ControlForm();
        }
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ItemCreate));
           
            if (!IsPostBack)
            {
                initList();
            }
            // Cleared on every request so an earlier alert kept in view state is not repeated.
            ltscript.Text = "";
            if (Request.QueryString["typeId"] != null)
            {
                _typeId = new Guid(Request.QueryString["typeId"]);
                // A type with child types cannot hold items, so the dialog shows an alert, closes
                // and stops.
                if (ItemType.IsExistChildType(_typeId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该类型结点上存在子类型，不能新建统计项目！", "009036042192") + "');window.close();";
                    return;
                }
            }
            else
            {
                // No typeId means the root node was chosen.
                ltscript.Text = "alert('" + HRResource.GetResource("不能在根结点上创建统计项目！", "009036042193") + "');window.close();";
            }
        }

        private void ControlForm()
        {
            string selectedType = txtDataType.SelectedValue.ToString();
            if (selectedType != null)
            {
                // For a value such as "50,,nvarchar" the parts give length 50, decimals "" shown
                // as 0 and type nvarchar, so only the length box is enabled; for "18,2,decimal"
                // only the decimal box is enabled.
                string[] typeParts = selectedType.Split(',');
                string dataLength = typeParts[0];
                string decimalPlaces = typeParts[1];
                string typeName = typeParts[2].Trim();
                if (decimalPlaces == "") decimalPlaces = "0";
                txtDataLength.Text = dataLength;
                if (typeName == "nvarchar")
                {
                    txtDataLength.Enabled = true;
                }
                else
                {
                    txtDataLength.Enabled = false;
                }

                txtFWeiSu.Text = decimalPlaces;
                if (typeName == "decimal")
                {
                    txtFWeiSu.Enabled = true;
                }
                else
                {
                    txtFWeiSu.Enabled = false;
                }
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.txtDataType.SelectedIndexChanged += new System.EventHandler(this.DataTypeChanged);
            
            btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        /// <summary>
        /// Re-applies ControlForm to the newly selected type, so the boxes are enabled or locked
        /// again and prefilled with that type's defaults.
        /// </summary>
        private void DataTypeChanged(object sender, EventArgs e)
        {
            ControlForm(); 
        }
    
        private void lknSave_Click(object sender, EventArgs e)
        {
            bool success = false;
            
            string strCode = txtCode.Text.Trim();
            // Base table name used for the code and name checks and for finding the current table.
            string strTableName = "AP_ActualDetail";
            // Checks run in the order code, name, type, and each failure stops with an alert and
            // saves nothing.
            if (ItemObj.IsExistItem(strCode, strTableName))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该编码已经存在！", "009036042194") + "');";
                return;
            }
            if (ItemObj.IsExistItemName(txtItemName.Text.Trim(), strTableName))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该统计项目名称已经存在", "009036042196") + "');";
                return;
            }
            if (txtDataType.SelectedValue.ToString() == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("统计项目类型不能为空！", "009036042200") + "');";
                return;
            }
            try
            {
                // When the last table already holds 255 fields, a new table is created and the
                // field goes there instead.
                Guid tableID = ItemObj.getLastTableId(strTableName);
                int intMaxFieldNum = 255;
                if (ItemObj.IsFullField(tableID, intMaxFieldNum))
                {
                    string tablename = HRResource.GetResource("业务完成数据表", "009036042201");
                    Table objTable = Table.CreateTable(tablename, strTableName);
                    tableID = objTable.ID;
                }
                // SaveItemData runs inside RunInTransaction with the table id as its only
                // argument; any exception, including a non-numeric code or length, shows the
                // failure alert and keeps the dialog open.
                RunInTransactionWithParamsDelegate listthod = new RunInTransactionWithParamsDelegate(this.SaveItemData);
                new RunInTransaction().Run(listthod, tableID); ;

                success = true;
            }
            catch
            {
                success = false;
                ltscript.Text = "alert('" + HRResource.GetResource("新建统计项目失败！", "009036042195") + "');";
                return;
            }

            // With continue-add checked, code, remark and name are cleared while data type, length
            // and decimals stay, IsRefresh becomes "true" and the dialog stays open; otherwise it
            // closes.
            if (cbxContinueAdd.Checked == true)
            {
                if (success)
                {
                    txtCode.Text = "";
                    txtRemark.Text = "";
                    txtItemName.Text = "";
                    ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009036040633") + "');";
                    IsRefresh = "true";
                    return;
                }
            }
            Window_Close();
        }

        private void SaveItemData(params object[] list)
        {
            // list[0] is the table id passed in from lknSave_Click.
            Guid tableID = (System.Guid)list[0];
            
            string strItemName = txtItemName.Text.Trim();
            string strFieldName = ItemObj.getNewField();
            // The third part of the selected value is the SQL type name.
            string strDataType = txtDataType.SelectedValue.ToString().Split(',')[2].Trim();
            string strDataLength = txtDataLength.Text.ToString();
            // An empty length or an empty decimal count is taken as 0.
            if (strDataLength == "") strDataLength = "0";
            int intDataLength = System.Convert.ToInt32(strDataLength);

            string strDefault = "";
            bool bISNOTNULL = true;

            string strAmount = txtFWeiSu.Text.ToString();
            if (strAmount == "") strAmount = "0";
            int intAmount = System.Convert.ToInt32(strAmount);

            // The code must parse as an int.
            int intCode = int.Parse(txtCode.Text.Trim());
            string remark = txtRemark.Text.ToString();
            
            int fieldSumCount = 8000;
            string dataType = "nvarchar";
            if (ItemObj.IsFullNVarChar(tableID, fieldSumCount, dataType, intDataLength))
            {
                ltscript.Text = "alert('" + dataType + HRResource.GetResource("已经超过", "009036042202") + fieldSumCount + "');";
            }
            // The field id is created here so that the same id links the new field and the
            // ItemObj.
            Guid fieldID = System.Guid.NewGuid();
            TableField.CreateField(fieldID, tableID, strItemName, strFieldName, strDataType, intDataLength, strDefault, bISNOTNULL, intAmount, intCode, remark);

            // The item record ties the new field to _typeId.
            ItemObj objItem = new ItemObj();
            objItem.ID = System.Guid.NewGuid();
            objItem.FieldID = fieldID;
            objItem.ItemTypeID = _typeId;
            objItem.Save();
        }

        private void Window_Close()
        {
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
