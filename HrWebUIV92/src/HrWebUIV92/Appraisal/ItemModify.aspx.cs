/*
 * Edits an existing statistics item in a dialog window: its code, name, remark and, for nvarchar,
 * its data length. Page_Load takes typeId and itemID from the query string. On the first load it
 * reads the item, keeps the original code, name and length in hidden fields, and keeps the field
 * ID and system field name in ViewState; it then fills and locks the data-type list. lknSave_Click
 * checks the edits against those stored originals and calls ItemObj.UpdateField. Messages reach
 * the browser as script written into ltscript, which Page_Load clears on each request.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using System.Data.SqlClient;
using Kingdee.Web.UI.Form;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 功能描述: 修改统计项目
    /// 创建时间:2007-04-18
    /// </summary>
    public class ItemModify : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtItemName;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.DropDownList txtDataType;
        protected System.Web.UI.WebControls.TextBox txtDataLength;
        protected System.Web.UI.WebControls.TextBox txtFWeiSu;
        protected System.Web.UI.HtmlControls.HtmlInputHidden oldCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden oldName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDataLength;
        protected System.Web.UI.WebControls.LinkButton lknSave;

        #region 成员变量
        private Guid _typeId;
        private Guid _itemId;
        /// <summary>
        /// Returns "false" until a value has been stored, and keeps its value across postbacks
        /// through ViewState.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                return ViewState["IsRefresh"]==null?"false":ViewState["IsRefresh"].ToString();
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }
        #endregion
        #region 初始化数据类型列表
        /// <summary>
        /// 初始化数据类型列表
        /// </summary>
        private void initList(string dataType)
        {
            // Each list value is a comma-separated string. ControlForm copies its first part into
            // the length box and its second into the decimal box, and the third part is compared
            // with the item's stored data type.
            txtDataType.DataSource = ItemObj.CreateDataType().DefaultView;

            txtDataType.DataTextField = "text";

            txtDataType.DataValueField = "value";

            txtDataType.DataBind();

            // Selects the first item whose third comma-separated part equals dataType. A value
            // with fewer than three parts makes the index throw IndexOutOfRangeException.
            for (int i = 0; i < txtDataType.Items.Count; i++)
            {
                string strValue = txtDataType.Items[i].Value.ToString().Trim();
                
                if (strValue.Split(',')[2].Trim() == dataType)
                {
                    txtDataType.Items[i].Selected = true;
                    break;
                }
            }
        }
        #endregion

        #region 根据不同类型控制界面
        /// <summary>
        /// 根据不同类型控制界面
        /// </summary>
        private void ControlForm(string controlStr)
        {
            string dataTypeValue = this.txtDataType.SelectedValue.ToString();

            string[] strs = dataTypeValue.Split(',');

            string strDataLength = strs[0];

            string strwei = strs[1];
            
            string strsql = strs[2].Trim();

            // A blank second part is treated as 0 decimal places.
            if (strwei == "")
            {
                strwei = "0";
            }

            // Only the "init" mode overwrites the length and decimal boxes from the list value.
            // Page_Load passes an empty string, so the values loaded from the item stay.
            if (controlStr == "init")
            {
                this.txtDataLength.Text = strDataLength;
                this.txtFWeiSu.Text = strwei;                
            }

            // All three controls are disabled in every mode, so the type, length and decimals are
            // shown but cannot be edited in this dialog.
            this.txtDataType.Enabled = false;
            this.txtDataLength.Enabled = false;
            this.txtFWeiSu.Enabled = false;
        }
        #endregion

        #region 页面加载
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ItemModify));
            // Cleared first so that script from a previous request is not written out again.
            ltscript.Text = "";
            // Both typeId and itemID are required. If either is missing, the dialog gets an alert
            // script that closes the window, and the ID fields are not set from the query string.
            if (Request.QueryString["typeId"] != null && Request.QueryString["itemID"] != null)
            {
                this._typeId = new Guid(Request.QueryString["typeId"]);
                this._itemId = new Guid(Request.QueryString["itemID"]);
            }
            else
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不能在根结点上创建统计项目！", "009036042193") + "');window.close();";
            }
            if (!IsPostBack)
            {
                //载入统计项目
                DataTable dt = ItemObj.GetItemById(this._itemId);
                string strDataType = "";
                // When no row is found, the text boxes and strDataType stay empty.
                if (dt.Rows.Count > 0)
                {
                    this.txtCode.Text = dt.Rows[0]["Sequence_"].ToString();
                    // oldCode, oldName and hdDataLength hold the stored values, so the save can
                    // tell unchanged entries from conflicts and can enforce the minimum length.
                    this.oldCode.Value = dt.Rows[0]["Sequence_"].ToString();
                    this.txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    this.txtItemName.Text = dt.Rows[0]["Name"].ToString();
                    this.oldName.Value = dt.Rows[0]["Name"].ToString();
                    this.txtDataLength.Text = dt.Rows[0]["DataLength"].ToString();
                    this.hdDataLength.Value = dt.Rows[0]["DataLength"].ToString();
                    this.txtFWeiSu.Text = dt.Rows[0]["FWeiSu"].ToString();
                    // The field ID and system field name are kept in ViewState because the save
                    // runs on a later postback and needs them.
                    ViewState["fieldId"] = dt.Rows[0]["ID"].ToString();
                    strDataType = dt.Rows[0]["DataType"].ToString();
                    ViewState["sysFieldName"] = dt.Rows[0]["sys_field_name_"].ToString();
                }
                //初始化数据类型列表
                initList(strDataType);
                //控制界面显示                
                ControlForm("");
            }
        }
        #endregion

        #region WebForm 设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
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
            //多语言
            this.btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009036039732");
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009036039579");
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            // Any exception in parsing, lookup or update ends in the catch block, which redirects
            // to the error page instead of closing the dialog.
            try
            {
                //编码
                string strCode = this.txtCode.Text.Trim();
                //名称
                string strItemName = this.txtItemName.Text.Trim();
                //取得表的ID
                TableField tableField = TableField.GetTableField(new Guid(ViewState["fieldId"].ToString()));
                //取得表的名称
                string strTable = tableField.Table.SysName;
                //判断该编码是否存在
                if (ItemObj.IsExistItem(strCode, strTable) && strCode != this.oldCode.Value)
                {
                    this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编码已经存在！","009036042194") + "');";
                    this.txtCode.Text = this.oldCode.Value;
                    return;
                }
                //判断该统计项目名称是否存在
                if (ItemObj.IsExistItemName(strItemName, strTable) && strItemName != this.oldName.Value)
                {
                    this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该统计项目名称已经存在，请重新修改项目名称！","009036042217") + "');";
                    this.txtItemName.Text = this.oldName.Value;
                    return;
                }
                //项目名称
                string strEditItemName = this.txtItemName.Text.Trim();
                //数据类型
                string strDataType = this.txtDataType.SelectedValue.ToString().Trim().Split(',')[2].Trim();
                //数据长度
                string strDataLength = this.txtDataLength.Text.ToString();
                // Blank length and blank decimals count as 0. Other non-numeric text makes
                // Convert.ToInt32 throw, which the catch block handles.
                if (strDataLength == "") { strDataLength = "0"; }
                int strLength = Convert.ToInt32(strDataLength);
                //小数位数
                string strFWei = this.txtFWeiSu.Text.ToString();
                if (strFWei == "") { strFWei = "0"; }
                int strEditFWei = Convert.ToInt32(strFWei);
                //排序码
                int strEditCode = int.Parse(this.txtCode.Text.Trim());
                //备注
                string strEditRemark = this.txtRemark.Text.ToString();
                //统计项目ID
                Guid strEditItemID = new Guid(ViewState["fieldId"].ToString());
                //取得系统字段名称
                string strSysFieldName = ViewState["sysFieldName"].ToString();
                #region 验证字段长度不可小于设计的字段长度
                // For nvarchar the length may not shrink below the stored one. With a stored
                // length of 50, entering 40 shows the alert and returns without updating, while 50
                // or 60 goes through. Other types skip this check.
                if (strDataType.ToLower() == "nvarchar" && strLength < int.Parse(hdDataLength.Value.Trim()))
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("输入的数据长度必须大于","009036042218") + hdDataLength.Value + "!');";
                    return;
                }
                #endregion
                //更新统计项目
                ItemObj.UpdateField(strEditItemName, strTable, strSysFieldName, strDataType, strLength, strEditFWei, strEditCode, strEditRemark, strEditItemID);
            }
            catch (Exception ex)
            {
                // The message and the exception text are each URL-encoded and joined with a tilde
                // into the ErrMsg query value.
                string ShowMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改统计项目失败！","009036042216"));
                string exMessage = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ShowMsg + "~" + exMessage;
                Response.Redirect(url);
                return;
            }          
            // Reached only after a successful update; validation failures return earlier and leave
            // the dialog open with an alert.
            Window_Close();
        }
        #endregion

         #region 关闭对话框
        /// <summary>
        /// 关闭对话框
        /// </summary>
        private void Window_Close()
        {
            ltscript.Text ="m_dictReturn=true;window.close();";
        }
        #endregion

    }
}
