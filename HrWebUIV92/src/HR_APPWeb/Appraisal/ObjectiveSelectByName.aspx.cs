/*
 * Shows the objectives of the requested periods in a spreadsheet control with a checkbox column,
 * and pre-ticks those listed in posted XML. RefreshKDSpread runs on the first request only, sets
 * up the columns and takes its data from GetDataSource. GetDataSource loads the objectives for the
 * periodIds query value. When the form field hdParam holds XML, it marks each row that matches a
 * selectedObjective item, using parent rows flagged by "-" to supply the parent content for the
 * rows after them.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using System.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common.Util;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web;
using Kingdee.HR.Base;
using Kingdee.Framework.Login.HrBF.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.Appraisal
{
    public class ObjectiveSelectByName : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ObjectiveSelectByName));
            if (!this.Page.IsPostBack)
            {
                RefreshKDSpread();
            }
        }

        private void RefreshKDSpread()
        {
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标类型|分解|目标内容|选择","009036042920");
            // The four header captions, field names, cell types and widths are pipe-separated and
            // must stay in the same order; only IsChecked is given the CheckBox type.
            KDSpread1.FieldText = "CategoryName|IsParent|Content|IsChecked";
            KDSpread1.CellTypes = "CategoryName|IsParent|Content|IsChecked=CheckBox";
            KDSpread1.ColsWidth = "15|5|30|10";
            DataTable dt = GetDataSource();
            KDSpread1.DataSource = dt;
        }

        private DataTable GetDataSource()
        {
            string xmlResult = Request.Form["hdParam"];
            string periodId = "";
            if (Request["periodIds"] != null)
            {
                // Semicolon-separated IDs become comma-separated, e.g. "a;b" becomes "a,b";
                // without the parameter an empty string is passed.
                periodId = Request["periodIds"].Replace(";", ",");
            }

            DataTable dtObjective = Objective.GetObjectiveByPeriodIds(periodId);

            if (xmlResult == null || xmlResult.Length == 0)
            {
                return dtObjective;
            }
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xmlResult);
            XmlNodeList rowNodes = xDoc.SelectNodes("/Root/Condition[@Type='selectedObjective']/Item");
            if (rowNodes.Count == 0)
            {
                return dtObjective;
            }

            int objectiveRowCount = dtObjective.Rows.Count;
            for (int i = 0; i < rowNodes.Count; i++)
            {
                // Each Item is read by position: first child category, second parent content,
                // third content, last child check flag.
                string resultCategoryName = rowNodes[i].FirstChild.InnerText;
                string resultParentName = rowNodes[i].FirstChild.NextSibling.InnerText;
                string resultContent = rowNodes[i].FirstChild.NextSibling.NextSibling.InnerText;
                string resultCheck = rowNodes[i].LastChild.InnerText;
                // parentContent restarts empty for every item, so a row before any parent row is
                // matched against an empty parent.
                string parentContent = "";
                for (int j = 0; j < objectiveRowCount; j++)
                {
                    // Double quotes in the data are turned into single quotes before comparing, so
                    // posted text must carry them in that form.
                    string categoryName = dtObjective.Rows[j]["CategoryName"].ToString().Replace("\"", "'");
                    string content = dtObjective.Rows[j]["Content"].ToString().Replace("\"", "'");
                    if (dtObjective.Rows[j]["IsParent"].ToString() == "-")
                    {
                        parentContent = content;
                        // A parent row matches only an item with no parent name, equal category
                        // and content, and check flag "1"; any other parent row just updates
                        // parentContent and is skipped.
                        if (resultParentName.Length == 0 && resultCategoryName == categoryName && resultContent == content && resultCheck == "1")
                        {
                            dtObjective.Rows[j]["IsChecked"] = "1";
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // A child row matches on category, current parent content and content, with no
                    // check-flag test; e.g. after parent row "Sales", item (A, Sales, Q1, 0) ticks
                    // child row (A, Q1). Only the first matching row per item is ticked.
                    if (resultCategoryName == categoryName && resultParentName == parentContent && resultContent == content)
                    {
                        dtObjective.Rows[j]["IsChecked"] = "1";
                        break;
                    }
                }
            }
            return dtObjective;
        }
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
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036040611");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036040612");
        }
        #endregion
    }
}
