/*
 * Shows the business completion detail report for the employees passed in empId, in an HRPrint
 * control. Page_Load keeps examtype in view state and binds the report only on the first load.
 * Bind_HRPrint takes the table from GetDataSource and builds pipe-separated header, field and
 * column-width strings from its columns. When the table has no columns, it falls back to a fixed
 * layout chosen by examtype.
 */
using Kingdee.HR.Base;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace SylaTro.Appraisal
{
    public class PeriodActualDetail : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

        #region  POST属性 OSTATE
        /// <summary>
        /// Null until a non-empty examtype arrives on the first load; Bind_HRPrint and
        /// GetDataSource read Request["examtype"] directly rather than this property.
        /// </summary>
        protected string ExamType
        {
            set { ViewState["ExamType"] = value; }
            get { return (string)ViewState["ExamType"]; }
        }
        #endregion
        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PeriodActualDetail));
            #region 这儿写不用分期的表格
            MyBanner1.text = HRResource.GetResource("业务完成数据明细报表", "009036040873");

            if (!IsPostBack)
            {
                if (Request["examtype"] != null && Request["examtype"] != "")
                {
                    ExamType = Request["examtype"].ToString();
                }
                Bind_HRPrint();
            }
            #endregion
        }

        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void Bind_HRPrint()
        {
            System.Data.DataTable tbl1 = GetDataSource();
            myLedger.DataSource = tbl1;
            string b = "";
            string a = "";
            // b collects the column names and a the matching widths, each followed by "|", so both
            // strings end with a separator.
            for (int i = 0; i < tbl1.Columns.Count; i++)
            {
                int len = 0;
                b += tbl1.Columns[i].ColumnName;
                b += "|";
                if (tbl1.Columns[i].ColumnName.Trim() == "ID")
                {
                    // The ID column gets width 0, which keeps it out of sight.
                    a += "0|";
                }
                else if (tbl1.Columns[i].ColumnName.Trim() == HRResource.GetResource("部门", "009036040129"))
                {
                    a += "150|";
                }
                else if (tbl1.Columns[i].ColumnName.Trim() == HRResource.GetResource("职位", "009036039567"))
                {
                    a += "100|";
                }
                else
                {
                    // Other widths grow with header length: 8 per character in the "en" culture
                    // and 20 otherwise, capped at 140. "Amount" in en gives 48, while an
                    // 8-character header in another culture gives 160, cut to 140.
                    if (HRResource.GetCultureInfo().Name == "en")
                    {
                        len = tbl1.Columns[i].ColumnName.Length * 8;
                    }
                    else
                    {
                        len = tbl1.Columns[i].ColumnName.Length * 20;
                    }

                    if (len > 140)
                    {
                        len = 140;
                    }

                    a += len.ToString() + "|";
                }
            }
            // An empty b means the table has no columns, as when GetDataSource failed. Examtype
            // "1" gets organisation-unit headers, and any other value gets department, position
            // and name; both layouts use the same widths.
            if (b == "")
            {
                if (Request["examtype"] == "1")
                {
                    b = "ID|EM_ID|" + HRResource.GetResource("组织单元名称", "009036040842") + "|" + HRResource.GetResource("组织单元全名称", "009036040834") + "|" + HRResource.GetResource("组织单元负责人", "009036040835") + "|" + HRResource.GetResource("业务统计期间名称", "009036042955") + "|" + HRResource.GetResource("期间开始日期", "009036042958") + "|" + HRResource.GetResource("期间截止日期", "009036042959") + "|";
                    a = "0|0|100|150|100|100|100|100|";
                }
                else
                {
                    b = "ID|EM_ID|" + HRResource.GetResource("部门", "009036040129") + "|" + HRResource.GetResource("职位", "009036039567") + "|" + HRResource.GetResource("姓名", "009036040054") + "|" + HRResource.GetResource("业务统计期间名称", "009036042955") + "|" + HRResource.GetResource("期间开始日期", "009036042958") + "|" + HRResource.GetResource("期间截止日期", "009036042959") + "|";
                    a = "0|0|100|150|100|100|100|100|";
                }
            }
            myLedger.HideColsCount = 1;
            myLedger.ShowOrder = true;
            myLedger.FixedCols = 6;
            myLedger.Tag = HRResource.GetResource("业务完成数据明细报表", "009036040873");
            myLedger.HeaderText = b;
            // The field and width lists drop the trailing "|", while HeaderText keeps it. The
            // Substring calls never see an empty string, because b and a are filled either from
            // the columns or by the fallback.
            myLedger.FieldText = b.Substring(0, b.Length - 1);
            myLedger.ItemWidthText = a.Substring(0, a.Length - 1);
        }

        /// <summary>
        /// 按执行者获取业务完成数据明细
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable GetDataSource()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                string empIds = Request["empId"].ToString();
                // empId is wrapped in single quotes with embedded quotes doubled, so o'k becomes
                // 'o''k'.
                empIds = "'" + empIds.Replace("'", "''") + "'";

                // Any exception, such as a missing empId or an examtype that is not a number, is
                // swallowed and the empty table is returned, which leads to the fallback layout.
                dt = (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ActualDetail.GetDetailByPerformerId(empIds, System.Convert.ToInt32(Request["examtype"])));
            }
            catch
            {
            }
            return dt;
        }

    }
}
