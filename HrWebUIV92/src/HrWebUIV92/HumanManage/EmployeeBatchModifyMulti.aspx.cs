/*
 * Shows a batch-edit page with a radio list of employees and a drop-down of forms, both built from
 * collections kept in session. The current choice of each list is mirrored into the hidden inputs
 * UrlEmpID and UrlTableID. The lists are built on the first request and again after the filter
 * link is clicked. The change handlers of the two lists only update the hidden inputs. The filter
 * handler takes its condition text from session rather than from the posted hidden field and
 * stores it under BatchSql. When a multi-table selection is present in session, it also stores the
 * part before the first '$' under BatchAdvanceSql.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using WorkFlowPlugin;
using Kingdee.ERP.HRMS.Common;
using System.Security.Cryptography;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebTools;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseData;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 此页面实现员工表批量修改功能。
    /// </summary>
    public class EmployeeBatchModifyMulti : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Panel LeftPanel;
        protected System.Web.UI.WebControls.DropDownList ddl_Tables;
        protected System.Web.UI.WebControls.Table LeftTable;
        protected System.Web.UI.WebControls.RadioButtonList radioButtonList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSql;
        protected System.Web.UI.HtmlControls.HtmlInputHidden windowMode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden UrlTableID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden UrlEmpID;
        protected System.Web.UI.WebControls.LinkButton lbFilter ;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The banner text is set on every request, but the lists are filled only on the first
            // request and only when the table collection exists in session; postbacks do not
            // rebuild them here.
            base.PrepareResources(typeof(EmployeeBatchModifyMulti));
            this.MyBanner1.text = HRResource.GetResource("批修改", "009019031228");
            if (!IsPostBack )
            {
                if(this.TableCollection != null)
                {
                    this.CreateLeftPanel();
                    this.CreateDropdownList();
                }
            }
        }

        /// <summary>
        /// 创建LeftPanel的人员集合
        /// </summary>
        private void CreateLeftPanel()
        {
            // Clearing first stops a rebuild after filtering from duplicating items. Each row
            // becomes one item with text EName, value EM_ID and a tooltip of UName and PName
            // joined by '/', such as 'Sales/Clerk'.
            this.radioButtonList.Items.Clear();
            foreach (DataRow dr in this.EmployeeTable.Rows)
            {
                ListItem item=new ListItem(dr["EName"].ToString(), dr["EM_ID"].ToString());
                item.Attributes.Add("title", dr["UName"].ToString() + "/" + dr["PName"].ToString());
                this.radioButtonList.Items.Add(item);
            }
            // The first employee is preselected so that UrlEmpID holds an ID whenever any employee
            // exists. An empty list leaves UrlEmpID as an empty string.
            if (this.radioButtonList.Items.Count > 0)
            {
                radioButtonList.Items[0].Selected = true;
                  UrlEmpID.Value =  radioButtonList.SelectedItem.Value;
            }
            else
                UrlEmpID.Value = "";
        }

        /// <summary>
        /// 创建下拉选择人事表单集合
        /// </summary>
        private void CreateDropdownList()
        {
            this.ddl_Tables.Items.Clear();
            foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table tb in this.TableCollection)
            {
                Guid temp = tb.ID;
                // The form whose ID matches this fixed GUID, compared in upper case, is never
                // offered. Every other form is listed by name, with its ID as the item value.
                if (temp.ToString().ToUpper() != "ABDBF650-145C-40E6-A683-E62359185E0A")
                {
                    this.ddl_Tables.Items.Add(new ListItem(tb.Name, tb.ID.ToString()));
                }
            }
            // Preselects the first form the same way as the employee list, so UrlTableID is empty
            // only when no form is listed.
            if (this.ddl_Tables.Items.Count > 0)
            {
                this.ddl_Tables.Items[0].Selected = true;
                this.UrlTableID.Value = this.ddl_Tables.SelectedItem.Value;
            }
            else
                this.UrlTableID.Value = "";
        }

        private DataTable EmployeeTable
        {
            // Yields null when the session has no MultiDT entry, because a missing key returns
            // null and the cast passes it through.
            get { return (DataTable)Session["MultiDT"]; }
        }

        /// <summary>
        /// 选中的单表单多表的某个字段集合
        /// </summary>
        private TableFieldCollection TableFieldCollection
        {
            get { return (TableFieldCollection)Session["MultiFields"]; }
        }

        /// <summary>
        /// 选中的人事表单多表集合
        /// </summary>
        private TableCollection TableCollection
        {
            get { return (TableCollection)Session["MultiTables"]; }
        }



        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so the Load handler and the control
            // events are attached before those events can fire.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbFilter.Click +=new EventHandler(lbFilter_OnClick);
            this.Load += new System.EventHandler(this.Page_Load);
            this.radioButtonList.SelectedIndexChanged += new EventHandler(emid_OnChange);
            this.ddl_Tables.SelectedIndexChanged += new EventHandler(tableid_OnChange);
        }

        /// <summary>
        /// 触发传递人事表单id参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tableid_OnChange(object sender, System.EventArgs e)
        {
            // Copies the selected form ID into the hidden input, or an empty string when no item
            // is selected.
            if (this.ddl_Tables.SelectedItem != null)
            {
                this.UrlTableID.Value = this.ddl_Tables.SelectedItem.Value;
            }
            else
            {
                this.UrlTableID.Value = "";
            }
        }

        /// <summary>
        ///  触发传递人员id参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emid_OnChange(object sender, System.EventArgs e)
        {
            if (this.radioButtonList.SelectedItem != null)
            {
                this.UrlEmpID.Value = this.radioButtonList.SelectedItem.Value;
            }
            else
            {
                this.UrlEmpID.Value = "";
            }
        }

        /// <summary>
        /// 设置高级过滤后的SQL条件语句
        /// </summary>
        private void lbFilter_OnClick(object sender, EventArgs e)
        {
            // The posted hidden field only acts as a trigger. An empty value stops here; otherwise
            // its content is replaced by the session value below.
            if (this.hdSql.Value == null || this.hdSql.Value == string.Empty)
            {
                return;
            }
            //赋值（过滤页留在服务器上的条件，不用回发的隐藏字段）
            this.hdSql.Value = Convert.ToString(Session["ReportFilter:YGPCX"]);
            // Convert.ToString turns a missing ReportFilter:YGPCX entry into an empty string, so
            // BatchSql then holds an empty string rather than null.
            Session["BatchSql"] = this.hdSql.Value;

            if (this.Session["BatchSelectedMultiTable"] != null && this.Session["BatchSelectedMultiTable"].ToString() != string.Empty)
            {
                // Only the text before the first '$' becomes the advanced condition. For example,
                // 'cond$rest' yields 'cond', and text without any '$' is kept whole.
                string[] strSqlWithFilter = this.hdSql.Value.Split('$');
                if (strSqlWithFilter.Length > 0)
                {
                    Session["BatchAdvanceSql"] = strSqlWithFilter[0];
                }
                else
                {
                    Session["BatchAdvanceSql"] = null;
                }

            }
            else
            {
                // Without a multi-table selection in session, any earlier advanced condition is
                // cleared.
                Session["BatchAdvanceSql"] = null;
            }
            EmployeeBatchXmlDoc Xmldoc = new EmployeeBatchXmlDoc();
            Xmldoc.GetDataSourceByFilter(this.hdSql.Value);
            // Both lists are rebuilt from the session collections after the filter call, which
            // resets each selection to its first item.
            if (this.TableCollection != null)
            {
                this.CreateLeftPanel();
                this.CreateDropdownList();
            }
        }


    }
}
