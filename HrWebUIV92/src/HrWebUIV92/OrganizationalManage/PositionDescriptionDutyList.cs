/*
 * Lists the duties of one position description, with their weights and whether each is currently
 * used as a performance objective. The position id comes from the query string on every request
 * and is kept in ViewState; an optional AbleEdit flag is copied into a hidden input. When the grid
 * asks for data, the handler first rewrites the weight column header with the total from
 * TotalWeight, then supplies the duties. Each of these steps loads the position afresh.
 * FormatWeightDisplay, FormatDescDisplay and IsReference each turn one row value into display
 * text, and IsReference runs one database count per call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.K3.HR.Common;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionDescriptionDuty 的摘要说明。
    /// </summary>
    public class PositionDescriptionDutyList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemListDuty;
        protected System.Web.UI.WebControls.HyperLink hplSubject;
        protected System.Web.UI.WebControls.HyperLink hplReceiveTime;
        protected System.Web.UI.WebControls.HyperLink Hyperlink1;
        protected System.Web.UI.WebControls.HyperLink Hyperlink2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden AbleEdit;
        /// <summary>
        /// The getter unboxes the ViewState entry directly, so reading it before a value is stored
        /// throws; Page_Load stores it on every request before binding.
        /// </summary>
        protected System.Guid m_PositionID
        {
            get { return (System.Guid)ViewState["PositionID"]; }
            set { ViewState["PositionID"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(PositionDescriptionDutyList));
            IniDataGrid();
            if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != string.Empty)
            {
                m_PositionID = new Guid(this.Request.QueryString["PositionID"]);
            }
            else
            {
                //综合考虑,此异常只能在此处抛出。
                throw new System.ArgumentNullException(HRResource.GetResource("PositionID 参数不应该为空！", "009019030472"));
            }
            // The hidden input is left unchanged when the parameter is absent or empty.
            if (Request.QueryString["AbleEdit"] != null && Request.QueryString["AbleEdit"] != string.Empty)
            {
                AbleEdit.Value = Request.QueryString["AbleEdit"];
            }

            if (!IsPostBack)
            {
                dgItemListDuty.DataBind();
            }

        }
        /// <summary>
        /// 初始化数据网格
        /// </summary>
        private void IniDataGrid()
        {
            this.dgItemListDuty.Columns[1].HeaderText = HRResource.GetResource("职责编号", "009019030400");
            this.dgItemListDuty.Columns[2].HeaderText = HRResource.GetResource("职责说明", "009019030470");
            this.dgItemListDuty.Columns[4].HeaderText = HRResource.GetResource("是否被直接引用", "009019030471");
        }

        /// <summary>
        /// Sums the weights of all duties, skipping -1: weights 30, -1 and 45.5 give 75.5, followed
        /// by the localized percent sign.
        /// </summary>
        public string TotalWeight
        {
            get
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionDescDutyCollection duties = new Position(m_PositionID).Description.Duties;
                float totalWeight = 0;
                foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionDescDuty duty in duties)
                {
                    if (duty.Weight != -1)
                    {
                        totalWeight = totalWeight + duty.Weight;
                    }

                }
                return totalWeight.ToString() + HRResource.GetResource("％", "009019028234");
            }
        }

        protected System.Collections.ICollection InitDutyDatasource()
        {
            Position pos = new Position(m_PositionID);
            return pos.Description.Duties;
        }

        private void dgItemListDuty_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dgItemList = (KDGrid)sender;
            // The header is rebuilt on each bind so that the total matches the duties being shown.
            this.dgItemListDuty.Columns[3].HeaderText = HRResource.GetResource("职责权重(总和", "009019030473") + TotalWeight + ")";
            dgItemList.DataSource = InitDutyDatasource();
            dgItemList.DataKeyField = "ID";



        }

        public string FormatWeightDisplay(object weight)
        {
            // The unbox succeeds only for a boxed float; any other type throws
            // InvalidCastException.
            float tmpWeight = (float)weight;
            // Both -1 and 0 display as blank, while 20 displays as 20 followed by the percent
            // text.
            if (tmpWeight == -1 || tmpWeight == 0)
            {
                return "";
            }

            return tmpWeight.ToString() + HRResource.GetResource("％", "009019028234");
        }

        public string FormatDescDisplay(object description)
        {
            string desc = (string)description;
            if (desc != null && desc != "")
            {
                // Encoding happens before the replace so the inserted <BR> tags are not escaped:
                // "a<b\r\nc" becomes "a&lt;b<BR>c". A bare \n is left as it is.
                return HttpUtility.HtmlEncode(desc).Replace("\r\n", "<BR>");
            }
            return "";
        }

        public string IsReference(object id)
        {
            // Single quotes in the id text are doubled before it goes into the literal. Only
            // objectives with IsAppraisal 0 and a status of 1 or 2 are counted.
            string strSql = @"SELECT count(*)  FROM AP_Objective A left join AP_Periods B ON A.PeriodID=B.ID 
                        WHERE DutyID = '" + id.ToString().Replace("'", "''") + "' AND IsAppraisal = 0 AND (status=1 OR status=2)";
            object referenceCount = DbUtils.RunScalarCommand(strSql, new IDbDataParameter[0]);
            // Any count above zero selects the referenced text.
            if (DbUtils.GetInt32Value(referenceCount) > 0)
            {
                return HRResource.GetResource("直接引用为绩效考核目标", "009019030474");
            }
            else
            {
                return HRResource.GetResource("未被引用为绩效考核目标", "009019030475");
            }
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
            this.dgItemListDuty.GetDataSource += new System.EventHandler(this.dgItemListDuty_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
