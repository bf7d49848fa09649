/*
 * Lists the pay items for one item class in a spreadsheet-style grid with a checkbox column, and
 * saves the checked items back to that class. The class id comes from the hdClsId hidden field, or
 * from the kdPaTypeClsID cookie when the field is empty. BindSpreadData configures the columns and
 * pulls rows through GetDataSources. It runs on the first request, when the refresh link is
 * clicked and after each save.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
    public class SetPayItemType : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.TextBox txtClsName;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelectAll;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClsId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClsName;
        protected System.Web.UI.WebControls.LinkButton lbFlush;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdItemIds;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SetPayItemType));
            if (!this.Page.IsPostBack)
            {
                BindSpreadData();
            }
        }

        /// <summary>
        ///绑定Spread
        /// </summary>
        public void BindSpreadData()
        {
            string strCultureName = "";
            string strFieldName = "";

            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 40;
            KDSpread1.CtrlID = "KDSpread1";
            // The header list, FieldText, CellTypes and ColsWidth each hold seven pipe-separated
            // entries in the same order, so adding or removing a column means changing all four.
            KDSpread1.HeaderText = HRResource.GetResource("选择|项目名称|数据类型|数据长度|小数位数|项目属性|FItemID", "009019032725");
            // The culture name is lowercased before comparison: zh-CHT selects FItemName_cht, en
            // selects FItemName_en, and any other culture, such as zh-CN, falls back to FItemName.
            strCultureName = HRResource.GetCultureInfo().Name.ToLower();
            if (strCultureName == "zh-cht")
            {
                strFieldName = "FItemName_cht";
            }
            else if (strCultureName == "en")
            {
                strFieldName = "FItemName_en";
            }
            else
            {
                strFieldName = "FItemName";
            }
            KDSpread1.FieldText = "FIsChecked|" + strFieldName + "|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
            // Only the first column is given the CheckBox type; the entries after it name fields
            // without a type.
            KDSpread1.CellTypes = "FIsChecked=CheckBox|" + strFieldName + "|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
            // FItemID gets width 0, so its value stays in the grid without taking visible width.
            KDSpread1.ColsWidth = "5|15|8|8|8|8|0";
            KDSpread1.DataSource = GetDataSources();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetDataSources()
        {
            int clsID = 0;
            HttpCookie clsCookie = this.Page.Request.Cookies["kdPaTypeClsID"];
            // The cookie is read only when the hidden field is empty, so a class id posted in the
            // field takes precedence over the cookie.
            if (hdClsId.Value == "" && clsCookie != null && clsCookie.Value != "")
            {
                hdClsId.Value = clsCookie.Value;
            }
            // An empty value means class 0; a non-numeric value makes int.Parse throw.
            clsID = hdClsId.Value == "" ? 0 : int.Parse(hdClsId.Value);
            txtClsName.Text = hdClsName.Value;
            System.Data.DataTable dt = PAItem.GetPayItemData(clsID);
            // A null result is replaced by an empty table, so the spread always receives a
            // DataTable.
            if (dt == null)
            {
                dt = new System.Data.DataTable();
            }
            return dt;
        }

        private void lbFlush_Click(object sender, System.EventArgs e)
        {
            BindSpreadData();
        }

        /// <summary>
        /// 确定：勾选行的项目（hdItemIds，逗号分隔的 FItemID）存为该类别的项目，再列出。
        /// 页面原把勾选交给不在源码中的客户端脚本保存（推断：按 PAItem.SavePayItemAndCls 的参数取值）。
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Passes the class id (0 when empty), the hdItemIds string unchanged and the current
            // user name, then rebinds so the grid shows the saved state.
            PAItem.SavePayItemAndCls(hdClsId.Value == "" ? 0 : int.Parse(hdClsId.Value), hdItemIds.Value, Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
            BindSpreadData();
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and Click handlers are
            // attached before those events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbFlush.Click += new System.EventHandler(this.lbFlush_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        }


        #endregion
    }
}
