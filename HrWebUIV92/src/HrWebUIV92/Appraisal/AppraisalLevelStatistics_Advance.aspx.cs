/*
 * Sets up the advanced options page for appraisal level statistics. On the first request it labels
 * the multi-solution check box, stores a permission range code in ViewState and lays out a
 * three-column grid of job-level groupings. It then fills that grid and the check box from a saved
 * filter schema when a SchemaId is passed. Init_Spread must run before RestoreFilterSchema,
 * because the table bound there uses the same field names that Init_Spread declares.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.HRM;
using Kingdee.ERP.HRMS.BusinessLogic.HRM;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Utility;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalLevelStatistics_Advance : KDBasePage
    {
        protected System.Web.UI.WebControls.CheckBox chkUseMultiSolution;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        #region 属性

        /// <summary>
        /// Kept in ViewState so postbacks reuse the code worked out on the first request; it reads
        /// as an empty string until it is set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalLevelStatistics_Advance));
            if (!IsPostBack)
            {
                chkUseMultiSolution.Text = HRResource.GetResource("启用多方案合计", "009036041127");
                VerifyPermission();
                Init_Spread();
                RestoreFilterSchema();
            }
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Spread()
        {
            this.KDSpread1.ExtentX = 0;
            this.KDSpread1.ExtentY = 0;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.RowHeight = 20;
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;
            this.KDSpread1.CtrlID = "KDSpread1";

            this.KDSpread1.HeaderText =
                HRResource.GetResource("职级归类名称", "009036041131")+ "|" +
                HRResource.GetResource("归类内容", "009036041132")+ "|" +
                HRResource.GetResource("显示顺序", "009036041133");

            this.KDSpread1.FieldText = "FName|FJobLevels|FSequence";
            // The grouping content column is static text and the sequence column takes integers;
            // the name column uses the default cell type.
            this.KDSpread1.CellTypes = "FName|FJobLevels=StaticText|FSequence=Int";
            this.KDSpread1.ColsWidth = "12|20|8";
        }

        /// <summary>
        /// 验证权限
        /// </summary>
        private void VerifyPermission()
        {
            Guid[] PermissionIDs = new Guid[1];
            PermissionIDs[0] = new System.Guid("3d183818-b506-4b70-b468-344b07e0a730");
            RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(PermissionIDs);
        }

        /// <summary>
        /// 恢复过滤框架项
        /// </summary>
        private void RestoreFilterSchema()
        {
            // The column names match FieldText so the grid binds them. With no schema, the empty
            // table is bound and the grid starts blank.
            DataTable dt = new DataTable();
            DataColumnCollection columns = dt.Columns;
            columns.AddRange(new DataColumn[] {
                new DataColumn("FName", typeof(string)),
                new DataColumn("FJobLevels", typeof(string)),
                new DataColumn("FSequence", typeof(int)),
            });

            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema schema = new FilterSchema(new System.Guid(Request["SchemaId"]));
                SchemaContentParser contentParser = new SchemaContentParser(schema.Content, false);
                // StatMode is split on '~'. The first part switches the check box on only when it
                // is exactly "true"; the second part, when not empty, is an XML fragment of Item
                // elements. For "true~" plus Items holding GroupName G, JobLevels "L1,L2" and
                // Sequence 2, the box is checked and one row G, "L1,L2", 2 is added.
                string[] statModeArr = contentParser.StatMode.InnerXml.Split('~');
                chkUseMultiSolution.Checked = statModeArr[0] == "true" ? true : false;
                if (statModeArr[1] != "")
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    // With no resolver, external DTDs and entities referenced by the fragment are
                    // not fetched while it is parsed.
                    xmlDoc.LoadXml(statModeArr[1]);
                    // Item elements are found at any depth, whatever the fragment's root element
                    // is called.
                    XmlNodeList items = xmlDoc.GetElementsByTagName("Item");
                    for (int i = 0; i < items.Count; i++)
                    {
                        DataRow row = dt.NewRow();
                        row["FName"] = items[i].SelectSingleNode("./GroupName").InnerText;
                        row["FJobLevels"] = items[i].SelectSingleNode("./JobLevels").InnerText;
                        // An empty Sequence is stored as DBNull, so the cell shows blank instead
                        // of zero.
                        if (items[i].SelectSingleNode("./Sequence").InnerText == "")
                        {
                            row["FSequence"] = DBNull.Value;
                        }
                        else
                        {
                            row["FSequence"] = int.Parse(items[i].SelectSingleNode("./Sequence").InnerText);
                        }
                        dt.Rows.Add(row);
                    }
                }
            }
            KDSpread1.DataSource = dt;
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
        }

        #endregion
    }
}
