/*
 * Builds the advanced filter form for recruitment statistics. It fills the time-type and
 * recruitment-phase lists, then either restores a saved filter or sets default values. A saved
 * filter arrives as the SchemaId query parameter: its FilterSchema's HighLevels string holds 35
 * pipe-separated fields, which InitialControl copies into the controls by position. Without a
 * schema, the form gets a one-month date range ending today. The phase list has to be filled
 * before a saved filter is restored, because restoring selects a phase by its value.
 */
using System;
using System.Collections;
// using Kingdee.ERP.Framework;  (no type of it is used; the namespace is not in the tree, and declared it would hide the class Framework from pages in Kingdee.ERP.*)
using Kingdee.ERP.HRMS.WebUI.Binder;
using Kingdee.ERP.HRMS.BusinessFacade.CoreFramework;
using Kingdee.ERP.HRMS.BusinessFacade.CommonFacade;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ConstGetter;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class RecruitAdvanceFilter : KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
        protected System.Web.UI.WebControls.TextBox txtActivity;
        protected System.Web.UI.WebControls.TextBox txtPlan;
        protected System.Web.UI.WebControls.TextBox txtPos;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.TextBox txtJobType;
        protected System.Web.UI.WebControls.TextBox txtJob;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate2;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkPlan;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkActivity;
        /// <summary>
        /// The hidden id fields (hdPosId, hdUnitId, hdJobId, hdJobTypeId, hdPlanId, hdActivityId)
        /// pair with the visible name text boxes, and each pair is saved as neighbouring fields of
        /// the filter string.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPosId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPosUnitOption;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkUnit;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkJob;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkJobType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        /// <summary>
        /// The twelve status check boxes map, in order, to fields 16 through 27 of a saved filter
        /// string.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus0;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus1;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus2;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus3;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus4;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus5;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus6;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus7;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus8;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus9;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus10;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkStatus11;
        protected System.Web.UI.WebControls.DropDownList ddlTimeType;
        protected System.Web.UI.WebControls.DropDownList ddlPhaseType;
        /// <summary>
        /// Set on every request, postback or not, from WebUtils.GetPermissionCode for one fixed
        /// GUID.
        /// </summary>
        protected string RangesCode;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(RecruitAdvanceFilter), true);

            // The values "0", "1" and "2" are what field 0 of a saved filter must match, because a
            // DropDownList throws when SelectedValue is set to a value it does not contain.
            ddlTimeType.Items.Add(new System.Web.UI.WebControls.ListItem(HRResource.GetResource("应聘时间", "009039047250"), "0"));
            ddlTimeType.Items.Add(new System.Web.UI.WebControls.ListItem(HRResource.GetResource("入职时间", "009039047251"), "1"));
            ddlTimeType.Items.Add(new System.Web.UI.WebControls.ListItem(HRResource.GetResource("需求产生时间", "009039047252"), "2"));
            ddlTimeType.SelectedIndex = 0;

            this.RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("ef919f24-ba62-4c8b-a0d6-1bc4c6c26216") });
            if (!IsPostBack)
            {
                InitDDLPhaseType();

                ddlPhaseType.SelectedIndex = 0;
                // An absent or empty SchemaId means no saved filter. Any other value must be a
                // GUID string, or the Guid constructor throws.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    InitialControl(filterSchema.HighLevels);
                }
                else
                {
                    DateTime today = DateTime.Today;
                    string dateString = today.ToShortDateString();

                    // The default range runs from one month before today to today, both in the
                    // server culture's short date format. AddMonths clamps the day, so on the 31st
                    // the start date becomes the last day of a shorter previous month.
                    hdDate1.Value = DateTime.Today.AddMonths(-1).ToShortDateString();
                    hdDate2.Value = dateString;
                    hdPosUnitOption.Value = "-1";
                }
            }
        }

        /// <summary>
        /// Restores the controls from a saved filter string, matching fields purely by position: 0
        /// time type, 1–2 dates, 3 position/unit option, 4–5 position, 6–8 unit, 9–11 job, 12–14
        /// job type, 15 hdType, 16–27 status flags, 28 phase, 29–31 plan, 32–34 activity. A check
        /// box is checked only when its field is exactly "1".
        /// </summary>
        private void InitialControl(string values)
        {
            //A|B|C
            if (values == "")
                return;
            string[] tmpArray;
            //获取上次留下的过滤条件
            string tmpString = values;
            char[] separator = new char[] { '|' };
            tmpArray = tmpString.Split(separator);

            // A string with any other field count, for example 34, is ignored entirely and the
            // controls keep their current values. Adding a field therefore means changing this
            // count and every index after the new one.
            if (tmpArray.Length == 35)
            {
                ddlTimeType.SelectedValue = tmpArray[0]; //时间类型
                hdDate1.Value = tmpArray[1];        //开始时间
                hdDate2.Value = tmpArray[2];        //结束时间
                hdPosUnitOption.Value = tmpArray[3];
                txtPos.Text = tmpArray[4];          //岗位
                hdPosId.Value = tmpArray[5];
                chkUnit.Checked = tmpArray[6] == "1";//是否按招聘单位
                txtUnit.Text = tmpArray[7];
                hdUnitId.Value = tmpArray[8];
                chkJob.Checked = tmpArray[9] == "1";      //是否按职种
                txtJob.Text = tmpArray[10];
                hdJobId.Value = tmpArray[11];
                chkJobType.Checked = tmpArray[12] == "1";//是否按岗位类型
                txtJobType.Text = tmpArray[13];
                hdJobTypeId.Value = tmpArray[14];
                hdType.Value = tmpArray[15];        //按时间统计还是按状态统计
                chkStatus0.Checked = tmpArray[16] == "1";  //简历筛选
                chkStatus1.Checked = tmpArray[17] == "1";  //安排面试
                chkStatus2.Checked = tmpArray[18] == "1";  //通过面试
                chkStatus3.Checked = tmpArray[19] == "1";  //三方协议
                chkStatus4.Checked = tmpArray[20] == "1";  //发出offer
                chkStatus5.Checked = tmpArray[21] == "1";  //offer确认
                chkStatus6.Checked = tmpArray[22] == "1";  //提交材料
                chkStatus7.Checked = tmpArray[23] == "1";  //用工合同签订
                chkStatus8.Checked = tmpArray[24] == "1";  //应聘入职
                chkStatus9.Checked = tmpArray[25] == "1";  //待聘
                chkStatus10.Checked = tmpArray[26] == "1"; //已入职
                chkStatus11.Checked = tmpArray[27] == "1"; //婉拒

                // Field 28 is either "" for the all-phases entry or a phase id string, and it must
                // match an item added by InitDDLPhaseType.
                ddlPhaseType.SelectedValue = tmpArray[28];
                chkPlan.Checked = tmpArray[29] == "1";
                txtPlan.Text = tmpArray[30];
                hdPlanId.Value = tmpArray[31];
                chkActivity.Checked = tmpArray[32] == "1";
                txtActivity.Text = tmpArray[33];
                hdActivityId.Value = tmpArray[34];
            }
        }

        /// <summary>
        /// 初始化招聘阶段类型
        /// </summary>
        private void InitDDLPhaseType()
        {
            // The first item, "all phases", has the empty string as its value. Every phase from
            // PhaseType.GetPhaseTypeList follows it, valued with its Id as a string.
            ArrayList phases = PhaseType.GetPhaseTypeList();
            System.Web.UI.WebControls.ListItem allItem = new System.Web.UI.WebControls.ListItem(HRResource.GetResource("所有阶段", "009039047239"), "");
            ddlPhaseType.Items.Add(allItem);
            foreach (PhaseType phase in phases)
            {
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(phase.Name, phase.Id.ToString());
                ddlPhaseType.Items.Add(item);
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the page's
        /// Load event can fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
