/*
 * Prepares the KDSpread grid for adding or modifying employee contracts in a batch. On the first
 * load it turns the permissionID request value into a comma-joined list of the user's range codes.
 * It then asks the ContractBatchEdit instance for the SchemaName value for header, field,
 * cell-type, width, combo and data settings, chosen by the EditType query value. The grid settings
 * and several field lists are copied into protected string fields. Postbacks skip all of this.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 合同批量编辑
    /// </summary>
    public class ContractOfEmployeesEdit : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.LinkButton lbSelectEmp;
        protected HtmlInputHidden hdEmpIDs;

        /// <summary>
        /// These protected strings are assigned only during the first load by
        /// GetPermissionRangesCode and Init_Spread; on a postback nothing assigns them, so they
        /// remain null.
        /// </summary>
        protected string editType;//编辑类型
        protected string readonlyField;//只读字段
        protected string hiddenField;//隐藏字段
        protected string fieldText;
        protected string rangesCode;//范围
        protected string headerText;//表头标题
        protected string f7Column;
        protected string schemaName;
        protected string empInfo;
        protected string dateField;
        protected string numberField;
        protected string textboxField;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            // Language Switch
            base.PrepareResources(typeof(ContractOfEmployeesEdit));

            // The returned log ID is not kept, and no LogEnd call follows.
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

            if (!IsPostBack)
            {
                GetPermissionRangesCode();
                Init_Spread();
            }
        }

        /// <summary>
        /// 获取权限控制范围
        /// </summary>
        private void GetPermissionRangesCode()
        {
            string permissionID = Request["permissionID"];

            // A missing or empty permissionID yields an empty range code; any other value must be
            // a GUID, or new Guid throws.
            if (permissionID == null || permissionID == string.Empty)
            {
                rangesCode = string.Empty;
                return;
            }
            //得规则号
            string[] RangesCodes = WebUtils.GetUserPermissionRanges(new Guid(permissionID));
            if (RangesCodes.Length > 0)
            {
                string tempRangesCode = string.Empty;
                // Joins the codes with commas, so ["A","B"] becomes "A,B".
                foreach (string item in RangesCodes)
                {
                    if (tempRangesCode != string.Empty)
                        tempRangesCode += ",";

                    tempRangesCode += item;
                }

                rangesCode = tempRangesCode;
            }
            else
                rangesCode = string.Empty;
        }

        /// <summary>
        /// 初始化Spread表格信息
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ExtentX = 0;
            KDSpread1.ExtentY = 50;

            KDSpread1.Width = "100%";
            KDSpread1.Height = "96%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            // A missing SchemaName query value passes null to GetInstance.
            schemaName = this.Request.QueryString["SchemaName"];


            //根据类型初始化相关页面信息

            ContractBatchEdit bll = ContractBatchEdit.GetInstance(schemaName);

            // EditType must be present, because ToLower on a missing value throws; only "modify",
            // in any case, selects Modify, and every other value selects Add.
            editType = Request.QueryString["EditType"].ToLower();
            switch (editType)
            {
                case "modify":

                    bll.EditType = ContractBatchEdit.ContractEditType.Modify;
                    // In modify mode the posted hdParam field holds the contract ID, and it is
                    // assigned before any settings are read from bll.
                    bll.ContractID = Request.Form["hdParam"];

                    break;
                default:
                    bll.EditType = ContractBatchEdit.ContractEditType.Add;
                    
                    break;
            }
            //从业务层加载信息
            KDSpread1.HeaderText = bll.HeaderText;
            KDSpread1.FieldText = bll.FieldText;
            KDSpread1.CellTypes = bll.CellTypes;
            KDSpread1.ColsWidth = bll.ColsWidth;
            KDSpread1.ComboBoxDataSource_Str = bll.ComboBoxDataSource_Str;
            readonlyField = bll.ReadonlyField;
            hiddenField = bll.HiddenField;
            // The grid data source is read after EditType and ContractID have been set.
            KDSpread1.DataSource = bll.GetDataSource();



            // In add mode hdParam holds an item ID list; when it is present, empInfo comes from
            // the string overload of GetDataSource with every "\r\n" removed, while lone "\n"
            // characters remain.
            if (bll.EditType == ContractBatchEdit.ContractEditType.Add)
            {
                string itemidlist = Request.Form["hdParam"];
                if (itemidlist != null && itemidlist != "")
                {
                    empInfo = bll.GetDataSource(itemidlist);
                    empInfo = empInfo.Replace("\r\n", "");
                }
            }

            //裁剪用的值

            headerText = KDSpread1.HeaderText;
            // fieldText is copied from the grid after the grid received it from bll, so the two
            // always match.
            fieldText = KDSpread1.FieldText;
            f7Column = bll.F7Column;

            dateField = bll.DateField;
            numberField = bll.NumberField;
            textboxField = bll.TextboxField;
        }

        /// <summary>
        /// InitializeComponent wires Page_Load before base.OnInit runs.
        /// </summary>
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
        }
    }
}
