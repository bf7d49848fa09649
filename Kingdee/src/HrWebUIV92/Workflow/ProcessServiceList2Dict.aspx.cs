/*
 * Lets a user pick one variable of a workflow service as the business object and build a
 * data-dictionary table for that service under a name they choose. Page_Load reads ServiceId from
 * the query string into view state on every request. On the first request it also fills the
 * service name, a default table name and the variable grid. The grid gets its rows through its
 * GetDataSource event, which lists the variables of that same ServiceId. The confirm button checks
 * that a variable is chosen, that the name is not blank and that the variable's type is 系统用户, then
 * hands the service, variant and name to ServiceData2Table.Load. Every result goes back to the
 * browser as script in ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace HrWebUIV92.Workflow
{
    public class ProcessServiceList2Dict : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtServiceName;
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected KDErpButton imgBtnSure;
        protected KDGrid dgItemList;

        /// <summary>
        /// Kept in view state so a postback still carries the service id. Returns Guid.Empty when
        /// nothing has been stored yet.
        /// </summary>
        protected Guid ServiceId
        {
            get
            {
                if (ViewState["ServiceId"] != null)
                    return (Guid)ViewState["ServiceId"];
                return Guid.Empty;
            }
            set { ViewState["ServiceId"] = value; }
        }

        #region 列表

        private void InitialGrid()
        {
            // Headers are set by column index, so the markup's columns 1 to 3 must stay in this
            // order. Column 0 keeps whatever header the markup gives it.
            dgItemList.Columns[1].HeaderText = (HRResource.GetResource("业务数据名称", "009001024637"));
            dgItemList.Columns[2].HeaderText = (HRResource.GetResource("类型", "009001024397"));
            dgItemList.Columns[3].HeaderText = (HRResource.GetResource("业务对象", "009001024638"));
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ProcessServiceList2Dict), true);
            Service service;

            #region 检查
            // Runs on every request, postbacks included. A missing or empty id writes an
            // error-dialog script and leaves Page_Load early, before any of the first-load setup.
            if (Request.QueryString["ServiceId"] != null && Request.QueryString["ServiceId"].ToString() != string.Empty)
            {
                try
                {
                    // new Guid throws on text that is not a GUID. The catch sends the exception
                    // message as the second part of ErrMsg, joined to the localized user message
                    // with a tilde.
                    ServiceId = new Guid(Request.QueryString["ServiceId"]);
                }
                catch (Exception ex)
                {
                    string userMsg = Server.UrlEncode(HRResource.GetResource("不正确的业务类型ID！", "009001024641"));
                    string devMsg = Server.UrlEncode(ex.Message);
                    string href = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + userMsg + "~" + devMsg;
                    ltscript.Text = "MsgWindow(\"" + href + "\",'" + HRResource.GetResource("操作失败", "009001024648") + "');";
                    return;
                }
            }
            else
            {
                string userMsg = Server.UrlEncode(HRResource.GetResource("业务类型ID为空！", "009001024642"));
                string href = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + userMsg + "~" + userMsg;
                ltscript.Text = "MsgWindow(\"" + href + "\",'" + HRResource.GetResource("操作失败", "009001024648") + "');";
                return;
            }
            #endregion

            if (!IsPostBack)
            {
                #region 显示列表
                // A page size of 500 keeps up to 500 variables on a single grid page.
                dgItemList.PageSize = 500;
                InitialGrid();
                service = ServiceFactory.Instance.GetService(ServiceId);

                // The id is upper-cased because GetTableName's case labels are upper case. A fixed
                // localized name for a known service wins. Otherwise the service's table name is
                // used, and if the service has no table, the service name plus the localized
                // suffix 信息表.
                string strTableName = GetTableName(ServiceId.ToString().ToUpper());
                if (strTableName != null)
                {
                    txtTableName.Text = strTableName;
                }
                else
                {
                    Table table = service.Table;
                    if (table != null)
                        txtTableName.Text = table.Name;
                    else
                        txtTableName.Text = service.Name + HRResource.GetResource("信息表", "009001024643");
                }
                txtServiceName.Text = service.Name;
                this.dgItemList.RequireGenerateAttributes["ServiceName"] = "Name";
                dgItemList.ShowKDGridFooter = false;
                this.dgItemList.DataBind();
                #endregion
            }
        }


        /// <summary>
        /// Handles the grid's GetDataSource event, which InitializeComponent wires up. The grid is
        /// rebound to the service's variable list and keyed on the ID column.
        /// </summary>
        private void GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = dgItemList_GetDatasource();
            grid.DataKeyField = "ID";
        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and grid handlers are attached
        /// before the page raises those events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.GetDataSource);

            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009001024330");
            imgBtnSure.Text = HRResource.GetResource("确定", "009001024329");
        }

        private DataTable dgItemList_GetDatasource()
        {
            //获取当前服务的所有变量
            return ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(ServiceId);
        }

        /// <summary>
        /// Maps a variable's type code to a localized label: 13, 14 and 15 give employee, position
        /// and organization unit; 1, 2, 3 and 5 give integer, number, text and time; any other code
        /// gives 无. For example, 14 yields the 职位 resource. Only a null argument returns Error.
        /// DBNull converts to an empty string and so falls to the default label.
        /// </summary>
        public string GetVariantType(object obj)
        {
            string typeString = "";
            string temp = Convert.ToString(obj);
            string typeCode = temp;
            if (obj != null)
            {
                switch (typeCode)
                {
                    case "13":
                        typeString = HRResource.GetResource("员工", "009001024319");
                        break;
                    case "14":
                        typeString = HRResource.GetResource("职位", "009001024437");
                        break;
                    case "15":
                        typeString = HRResource.GetResource("组织单元", "009001024399");
                        break;
                    case "1":
                        typeString = HRResource.GetResource("整数", "009001024510");
                        break;
                    case "2":
                        typeString = HRResource.GetResource("数字", "009001024511");
                        break;
                    case "3":
                        typeString = HRResource.GetResource("文本", "009001024512");
                        break;
                    case "5":
                        typeString = HRResource.GetResource("时间", "009001024513");
                        break;
                    default:
                        typeString = HRResource.GetResource("无", "009001024649");
                        break;
                }
                return typeString;
            }
            else
            {
                return "Error";
            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The selected variant id is read from the raw posted field rdBizObject rather than
            // from a server control. Null or empty means no variable was chosen.
            string variantId = Request.Form["rdBizObject"];
            if (variantId == null || variantId == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请在业务数据中选择一个作为业务对象！业务对象必须是员工型数据！ ", "009001024644") + "')";
                return;
            }
            if (txtTableName.Text == null || txtTableName.Text.Trim() == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 数据字典表名不能为空！ ", "009001024645") + "')";
                return;
            }

            ProcessServiceVariant variant = (ProcessServiceVariant)ProcessServiceVariantFactory.Instance.GetVariant(new Guid(variantId));

            if (variant.DataType != Kingdee.ERP.HRMS.Base.Workflow.DataType.系统用户)//只有系统用户可以生成数据表
            {
                ltscript.Text = "alert(\"" + HRResource.GetResource(" 业务对象必须是员工型数据！ ", "009001024646") + "\")";
                return;
            }
            Service service = ServiceFactory.Instance.GetService(ServiceId);
            try
            {
                // On success the script sets pageValueReturn to success and closes the window. Any
                // exception from the load becomes an alert that asks for the report data to be
                // regenerated first; the same script then sets Enabled on imgBtnSure in the
                // browser.
                Kingdee.ERP.HRMS.Base.Workflow.ServiceData2Table.Load(service, variant, txtTableName.Text);
                ltscript.Text = "pageValueReturn='success'; window.close();";
            }
            catch (Exception)
            {
                ltscript.Text = "alert('"
                    + HRResource.GetResource("导入数据字典失败！", "009001024651")
                    + "\\n"
                    + HRResource.GetResource("可能是没有进行“报表数据升级”操作，" +
                    "请由系统管理员在〔系统设置〕－〔系统参数〕－〔系统参数升级〕－〔报表数据同步〕中点击〔全部重新生成报表信息〕，" +
                    "然后再进行“导入数据字典”操作。", "009001024650")
                    + "');document.all.imgBtnSure.Enabled = true;";
            }
        }

        /// <summary>
        /// Returns a built-in table name for seven fixed service ids, picked by culture. en gives
        /// the English name, zh-cht gives traditional Chinese, and any other culture gives
        /// simplified Chinese. For any other id it returns null, which Page_Load treats as having
        /// no built-in name. The argument must be upper case to match the case labels.
        /// </summary>
        private string GetTableName(string serviceId)
        {
            string strTableName = null;
            string cultureName = this.CultureName.ToLower();
            switch (serviceId)
            {

                case "0FD0D226-6C6C-47DF-83E0-CC138203C18B":// 员工转正
                    strTableName = (cultureName == "en" ? "Status of Permanent Employee Infotable" : (cultureName == "zh-cht" ? "轉正信息表" : "转正信息表"));
                    break;

                case "E868EBFA-3527-46DD-90E3-1B19B05F4BEA":// 员工销假
                    strTableName = (cultureName == "en" ? "List of Employee Canceling Holiday" : (cultureName == "zh-cht" ? "員工銷假表" : "员工销假表"));
                    break;

                case "859816B9-5CB7-4B6D-9D06-63E61AF0F06D":// 员工辞职
                    strTableName = (cultureName == "en" ? "Resignation Infotable" : (cultureName == "zh-cht" ? "辭職信息表" : "辞职信息表"));
                    break;

                case "01BE7EE3-81FA-4542-BB1C-82C2477F428C":// 员工离退休
                    strTableName = (cultureName == "en" ? "Retirements Infotable" : (cultureName == "zh-cht" ? "離退休信息表" : "离退休信息表"));
                    break;

                case "E0C8A753-D8E6-4224-AF80-9751D09A2120":// 员工辞退
                    strTableName = (cultureName == "en" ? "Dismissal Infotable" : (cultureName == "zh-cht" ? "辭退信息表" : "辞退信息表"));
                    break;

                case "F0BE0253-9325-49BD-810F-7D81A5FAFD55":// 员工请假
                    strTableName = (cultureName == "en" ? "Leave Infotable" : (cultureName == "zh-cht" ? "請假信息表" : "请假信息表"));
                    break;

                case "B313C077-9F2E-4229-A385-88F26E8A8383":// 内部异动
                    strTableName = (cultureName == "en" ? "Internal Variation Infotable" : (cultureName == "zh-cht" ? "內部異動資訊表" : "内部异动信息表"));
                    break;
            }
            return strTableName;
        }
    }
}
