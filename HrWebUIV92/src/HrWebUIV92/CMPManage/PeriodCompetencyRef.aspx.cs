/*
 * Imports competency indicators as KPIs into a period's KPI group. Page_Load throws when periodId
 * or groupid is missing. On first load it labels the grid columns and builds KPICategoryParam from
 * the group's leaf KPI categories. lbCompetency fills the grid XML with one row per ID in
 * hdCompetencyIds, holding code, content and standard levels, with the type cell left empty to be
 * chosen on the client. lbSure reads the grid XML back, skips rows without a valid competency or
 * type ID and competencies already in the group, and inserts a PeriodKPI coded "<category
 * code>.<competency code>" for each of the rest. Errors pile up in _errorMsg, and when
 * hdActionType is "saveandclose", Window_Close shows them or closes the window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using Microsoft.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.CMPManage
{
    /// <summary>
    /// PeriodCompetencyRef 的摘要说明。
    /// </summary>
    public class PeriodCompetencyRef : KDBasePage
    {
        /// <summary>
        /// Set in Page_Load on every request, so the click handlers, which run after Load, can use
        /// it.
        /// </summary>
        protected Guid _periodId;
        /// <summary>
        /// Starts empty on each request and collects row errors during lbSure_Click for
        /// Window_Close.
        /// </summary>
        string _errorMsg = string.Empty;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbCompetency;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGridCompetency;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActionType;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Kept in ViewState because it is built only on first load; names and IDs form two lists
        /// joined by "|," and separated by "$,", so categories A (id1) and B (id2) give
        /// "A|,B$,id1|,id2".
        /// </summary>
        protected string KPICategoryParam
        {
            set
            {
                this.ViewState["KPICategoryParam"] = value;
            }
            get
            {
                if (this.ViewState["KPICategoryParam"] == null)
                {
                    return "";
                }
                return this.ViewState["KPICategoryParam"].ToString();
            }
        }

        protected System.Guid GroupId
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return new Guid(Request["groupid"]);
                }
                return Guid.Empty;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodCompetencyRef));

            ltscript.Text = "";
            // A missing period or group stops the request with ArgumentNullException.
            if (Request["periodId"] == null || Request["periodId"] == string.Empty)
            {
                throw (new ArgumentNullException("periodId"));
            }
            _periodId = new Guid(Request.QueryString["periodId"]);
            if (this.GroupId == Guid.Empty)
            {
                throw (new ArgumentNullException("GroupId"));
            }
            if (!IsPostBack)
            {
                // 素质库字段
                // caption          Name           Type    Editor         Width   memo  datatype       style 
                // 类型            PeriodKPIType  TEXT
                // 指标编号        KPIIdentify    TEXT
                // 素质指标         KPIContent     TEXT
                // 评价标准         EvaluateCriterion TEXT

                KDXGridCompetency.Headers[0].Columns[0].Caption = HRResource.GetResource("绩效指标类型", "009036042248");
                KDXGridCompetency.Headers[0].Columns[1].Caption = HRResource.GetResource("素质指标编号", "009036042994");
                KDXGridCompetency.Headers[0].Columns[2].Caption = HRResource.GetResource("素质指标", "009036042995");
                KDXGridCompetency.Headers[0].Columns[3].Caption = HRResource.GetResource("评价标准", "009036042996");


                this.Init_ImportParam();
            }
        }
        
        /// <summary>
        /// Only leaf categories of this page's group go into the import parameter.
        /// </summary>
        private void Init_ImportParam()
        {
            //绩效考核中指标导入的数据范围是本方案下的指标类型；
            ArrayList kpiCategoryList = PeriodKPICategory.LeafCagegoryListInGroup(this.GroupId);
            string displayParam = "";
            string valueParam = "";
            KPICategory category;
            foreach (PeriodKPICategory periodKpiCate in kpiCategoryList)
            {
                category = periodKpiCate.KPICategory;
                if (displayParam != "")
                {
                    displayParam += "|,";
                }
                displayParam += category.Name;

                if (valueParam != "")
                {
                    valueParam += "|,";
                }
                valueParam += periodKpiCate.ID;

            }
            this.KPICategoryParam = displayParam + "$," + valueParam;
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbCompetency.Click += new System.EventHandler(this.lbCompetency_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        private void lbCompetency_Click(object sender, System.EventArgs e)
        {
            // The row count is reset before the early return taken when no competency IDs were
            // posted.
            KDXGridCompetency.DataRows = 0;
            if (hdCompetencyIds.Value.Trim() == string.Empty || hdCompetencyIds.Value == null)
            {
                return;
            }
            string template = @"<DATA>
									<ROWGROUP>
										@@rows
   									</ROWGROUP>
									<FUNCGROUP>		
									</FUNCGROUP>
								</DATA>
										";

            // Each posted ID must be a Guid, or the constructor throws.
            string[] ids = hdCompetencyIds.Value.Split(',');
            StringBuilder kpiRows = new StringBuilder();
            for (int i = 0; i < ids.Length; i++)
            {
                Guid id = new Guid(ids[i]);
                //获取素质指标信息
                Competency competency = new Competency(id);
                //获取素质标准信息
                string EvaluateCriterion = "";
                // The competency's standards are joined with ";", each as level name plus
                // description in brackets, for example "A(d1);B(d2)".
                ArrayList list = CompetencyStandard.List(id);
                foreach (CompetencyStandard competencyStandard in list)
                {
                    if (EvaluateCriterion != "")
                    {
                        EvaluateCriterion += ";";
                    }
                    EvaluateCriterion += competencyStandard.LevelName + "(" + competencyStandard.LevelDescription + ")";
                }
                //增加行
                kpiRows.Append("<ROW>");
                // Cells are read back by position in lbSure_Click: cell 0's value is the KPI type
                // chosen on the client, and cell 1 carries the competency code as text and the
                // competency ID as tag.
                kpiRows.Append("<CELL text='' value='' tag=''></CELL>");
                kpiRows.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(competency.Code) + "' value='' tag='" + competency.ID + "'></CELL>");
                kpiRows.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(competency.Content) + "' value='' tag=''></CELL>");
                kpiRows.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(EvaluateCriterion) + "' value='' tag=''></CELL>");
                kpiRows.Append("</ROW>");


            }
            template = template.Replace("@@rows", kpiRows.ToString());
            KDXGridCompetency.DataXml = template;
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            //取当前期间所属方案
            Period p = Period.GetPeriod(_periodId);

            //从xml中读取素质信息
            XmlDocument xml = new XmlDocument();
            // With no resolver, loading the grid XML never fetches external resources such as
            // DTDs.
            xml.XmlResolver = null;
            xml.LoadXml(KDXGridCompetency.DataXml);
            XmlNodeList rows = xml.GetElementsByTagName("ROW");
            foreach (XmlElement row in rows)
            {
                // 0 类型  1素质
                XmlNodeList cells = row.ChildNodes;

                Guid id;
                Guid type;
                // A row whose type cell was never chosen has an empty value, so the Guid
                // constructor throws; the error is collected and that row is skipped.
                try
                {
                    id = new Guid(((XmlElement)cells[1]).GetAttribute("tag"));
                    // The type value is a PeriodKPICategory ID.
                    type = new Guid(((XmlElement)cells[0]).GetAttribute("value"));	//获取绩效指标类型ID
                }
                catch (FormatException ex)
                {
                    _errorMsg += ex.Message;
                    continue;
                }
                string code = ((XmlElement)cells[1]).GetAttribute("text");		//获取素质指标编号

                //根据 绩效指标类型id 获取 绩效指标分类
                PeriodKPICategory periodKPICategory = PeriodKPICategory.GetPeriodKPICategory(type);
                // Two lookups turn the period category into its KPI category, whose code becomes
                // the KPI code prefix.
                KPICategory kpiCategory = KPICategory.GetKPICategory(periodKPICategory.KPICategoryID);
                string identify = kpiCategory.Code;

                //验证是否已存在相同的素质指标
                if (!PeriodKPI.IsExistGuideline(this.GroupId, id))
                {
                    // Runs only for competencies not already in the group; duplicates are skipped
                    // without any message.
                    try
                    {
                        //根据素质编号来确定绩效指标编号. 拼接方式：<类型编号>.<素质编号> 

                        //构造PeriodKPI 实体
                        PeriodKPI kpi = new PeriodKPI();
                        // Each imported KPI gets a new ID and is flagged 1, pointing at the
                        // competency as its target.
                        kpi.ID = System.Guid.NewGuid();
                        kpi.TargetId = id;
                        kpi.Flag = 1;
                        kpi.PeriodKPICategoryId = type;
                        kpi.Code = identify + "." + code;

                        kpi.ParentID = Guid.Empty;
                        // Imported KPIs are top-level: no parent, level 1.
                        kpi.Level = 1;
                        //此处如果是按类型分组，类型下的素质指标权重不可修改；
                        if (p.Solution.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSendType)
                        {
                            // When the solution groups by KPI category and send type, the weight
                            // is forced to 0 and Insert gets 1; otherwise Insert gets 0.
                            kpi.Weight = 0;
                            kpi.Insert(1);
                        }
                        else
                        {
                            kpi.Insert(0);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Caught per row, so one failed insert does not stop the rows after it.
                        _errorMsg += ex.Message;
                    }
                }
            }
            // For any other action type no script is written (Page_Load cleared ltscript), so
            // collected errors are not shown.
            if (hdActionType.Value == "saveandclose")
            {
                Window_Close();
            }
        }

        private void Window_Close()
        {
            if (_errorMsg != string.Empty)
            {
                // Backslashes are escaped first so the backslashes added next are not doubled;
                // then quotes, CR, LF and "<" are escaped, so "a'b" becomes "a\'b" inside the
                // script string.
                string scriptMsg = _errorMsg.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c");
                ltscript.Text = "showErrorMsg('" + scriptMsg + "');";
                return;
            }
            // With no errors, the page returns true to its opener and closes.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
    }
}
