/*
 * Lists pay items in a spread grid with a checkbox column, where the user chooses which items the
 * management view shows. On the first request the page configures the grid columns for the current
 * culture and binds GetDataSources. Pressing OK saves the chosen item IDs from a hidden field and
 * rebinds the refreshed list. GetDataSources adds the FIsChecked column and seeds it from each
 * row's FIsManagerVisable flag, which ties the stored setting to the checkbox state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 设置管理视图的【薪酬项目】
    /// </summary>
    public class SetManagePayItems : Kingdee.HR.Base.KDBasePage
    {
        protected KDSpread KDSpread1;
        protected Button btnOK;
        protected HtmlInputHidden hdItemIds;
        /// <summary>
        /// Set just before each GetDataSources call, on first load and after saving, because page
        /// fields do not keep their values between requests.
        /// </summary>
        protected string _useraccount;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(SetManagePayItems));
            if (!Page.IsPostBack)
            {
                _useraccount = WebUtils.GetCurrentUserName();
                KDSpread1.ShowSerialColumn = true;
                KDSpread1.AllowSort = true;
                KDSpread1.ShowColHeaders = true;
                KDSpread1.AllowRowMove = false;

                KDSpread1.ExtentX = 10;
                KDSpread1.ExtentY = 40;
                KDSpread1.CtrlID = "KDSpread1";
                // The header titles, FieldText, CellTypes and ColsWidth are pipe-separated lists
                // matched by position, so all four must keep seven entries in the same order; e.g.
                // the first entry of each is the "选择" title, FIsChecked, a CheckBox cell and width
                // 5.
                KDSpread1.HeaderText = HRResource.GetResource("选择|项目名称|数据类型|数据长度|小数位数|项目属性|FItemID", "009019032721");
                // Only the culture names "zh-cht" and "en" pick a translated item-name column;
                // every other culture uses FItemName.
                if (HRResource.GetCultureInfo().Name.ToLower() == "zh-cht")
                {
                    KDSpread1.FieldText = "FIsChecked|FItemName_cht|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName_cht|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
                else if (HRResource.GetCultureInfo().Name.ToLower() == "en")
                {
                    KDSpread1.FieldText = "FIsChecked|FItemName_en|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName_en|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
                else
                {
                    KDSpread1.FieldText = "FIsChecked|FItemName|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
               
                KDSpread1.ColsWidth = "5|15|8|8|8|8|5";
                KDSpread1.DataSource = GetDataSources();
            }

        }
        /// <summary>
        /// 获取薪酬项目数据源
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSources()
        {
            DataTable tab = PAItem.GetManageList( _useraccount);
            // A null result becomes an empty table, so the column below can still be added and the
            // grid binds with no rows; with no rows, the FIsManagerVisable lookup is never
            // reached.
            if (tab == null)
            {
                tab = new DataTable();
            }

            // The column is added on every call, so the table from GetManageList must not already
            // hold FIsChecked, or Add throws DuplicateNameException.
            DataColumn  column = new DataColumn ("FIsChecked");
            column.DataType =typeof(string);
            tab.Columns.Add(column);
            foreach (DataRow row in tab.Rows)
            {
                row.BeginEdit();
                // Only the exact text "1" checks the row; "0", any other value or a database null
                // gives an empty string, which the checkbox cell shows unchecked.
                if (row["FIsManagerVisable"].ToString() == "1")
                {
                    row["FIsChecked"] = "True";
                }
                else
                {
                    row["FIsChecked"] = "";
                }
                row.EndEdit();
            }
            return tab;
        }

        /// <summary>
        /// 确定：勾选行的项目（hdItemIds，逗号分隔的 FItemID）存为管理视图显示的项目，再列出。
        /// 页面原把勾选交给不在源码中的客户端脚本保存（推断）。
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            PAItem.SaveManagerItems(hdItemIds.Value);
            _useraccount = WebUtils.GetCurrentUserName();
            KDSpread1.DataSource = GetDataSources();
        }
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        }
        #endregion

    }
}
