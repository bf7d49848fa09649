/*
 * Edits a competency matching rule scheme: a name, a remark and a grid whose rows pair a required
 * level and an actual level with a degree of match. The "SchemeID" query value is read on every
 * request. When it is present, the first load fills the fields and grid from the stored scheme and
 * saving updates that scheme; otherwise saving creates a new one with a fresh GUID. The grid's
 * three combo columns get their options from the CompetencyLevel and CompetencyMatch lists, and
 * the grid's XML is stored as the scheme's Rules. Outcomes reach the browser as script in
 * ltscript, which each request clears.
 */
using System;
using System.Data;
using Kingdee.ERP.Operate;
using System.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;

namespace SylaTro.CMPManage
{
    public class RuleSchemeEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected TextBox txtSchemeName;
        protected TextBox txtRemark;
        protected KDXGrid KDXGrid1;
        protected CheckBox cbxContinueAdd;
        protected Literal ltscript;
        protected Label lblStatus;
        /// <summary>
        /// Holds Request["SchemeID"] and is set at the start of every request; null means a new
        /// scheme.
        /// </summary>
        protected string Id;	

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            ltscript.Text = "";
            this.PrepareResources(typeof(RuleSchemeEdit));
            this.cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009039044254");
            this.Id = Request["SchemeID"];
            if (!IsPostBack)
            {
                this.Bind_XGrid();
                if (this.Id != null)
                {
                    MatchingRuleScheme scheme = new MatchingRuleScheme(new System.Guid(this.Id));
                    if (scheme != null)
                    {
                        this.txtSchemeName.Text = scheme.Name;
                        this.txtRemark.Text = scheme.Remark;
                        this.cbxContinueAdd.Visible = false;
                        // Continuous adding is hidden when editing, because a save there updates
                        // the one existing scheme.
                        this.FillXGrid(scheme.ID.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 绑定草稿纸
        /// </summary>
        private void Bind_XGrid()
        {
            //职位要求级别,职员实际级别
            System.Collections.ArrayList alLevel = CompetencyLevel.List();
            // Options are encoded as the names joined by "|,", then "$,", then the ids in the same
            // order joined by "|,". For levels A (id 1) and B (id 2) the result is "A|,B$,1|,2";
            // an empty list gives "$,".
            string reqLevelName = "";
            string reqLevelValue = "";
            foreach (CompetencyLevel level in alLevel)
            {
                if (reqLevelName != "")
                {
                    reqLevelName += "|,";
                }
                reqLevelName += level.Name;
                if (reqLevelValue != "")
                {
                    reqLevelValue += "|,";
                }
                reqLevelValue += level.ID;
            }
            // The required-level and actual-level columns draw on the same level list, so this
            // string equals the first column's option string.
            string realLevelName = reqLevelName + "$," + reqLevelValue;

            //符合程度
            System.Collections.ArrayList alMatch = CompetencyMatch.List();
            string matchName = "";
            string matchValue = "";
            foreach (CompetencyMatch match in alMatch)
            {
                if (matchName != "")
                {
                    matchName += "|,";
                }
                matchName += match.Name;
                if (matchValue != "")
                {
                    matchValue += "|,";
                }
                matchValue += match.ID;
            }
            // Uses the same encoding as the level options, built from the match degrees.
            string matchLevelName = matchName + "$," + matchValue;

            //加入列
            this.KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位要求级别", "009039048193"), ColumnType.combo, reqLevelName + "$," + reqLevelValue, "", "width:33%", "width:33%"));
            this.KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员实际级别", "009039048194"), ColumnType.combo, realLevelName, "", "width:33%", "width:33%"));
            this.KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(Kingdee.ERP.HRMS.Common.HRResource.GetResource("符合程度", "009039048195"), ColumnType.combo, matchLevelName, "", "width:34%", "width:34%"));
        }

        /// <summary>
        /// 值填充
        /// </summary>
        /// <param name="schemeId"></param>
        private void FillXGrid(string schemeId)
        { 
            System.Data.DataTable dt = MatchingRules.GetListByScheme(schemeId);
            if (dt != null)
            {
                // Writes one ROW per rule with three CELLs, in the column order set by Bind_XGrid.
                // Names are escaped through XmlUtils.ConvertXmlTag and ids are written as they
                // are; a null table leaves the grid's XML unchanged.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("<DATA><ROWGROUP>");
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(row["ReqLevelName"].ToString()) + "' value='" + row["ReqLevelID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["RealLevelName"].ToString()) + "' value='" + row["RealLevelID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["MatchName"].ToString()) + "' value='" + row["MatchID"].ToString() + "' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.KDXGrid1.DataXml = sb.ToString();
            }
        } 
        
        /// <summary>
        /// 保存
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            try
            {
                MatchingRuleScheme scheme;
                if (this.Id != null)
                {
                    scheme = new MatchingRuleScheme(new System.Guid(this.Id));
                }
                else
                {
                    scheme = new MatchingRuleScheme();
                    scheme.ID = System.Guid.NewGuid();
                }
                scheme.Name = this.txtSchemeName.Text;
                scheme.Remark = this.txtRemark.Text;
                // CreateDate is set to today's date, without time, on every save, edits included.
                scheme.CreateDate = System.DateTime.Now.Date;
                // Rules takes the grid XML as it was posted back.
                scheme.Rules = this.KDXGrid1.DataXml;
                scheme.Save();

                // Continue-add keeps the window open, shows a green status and clears only the
                // name, so the remark and grid rows carry into the next entry. Id is still null,
                // so the next save creates another scheme.
                if (this.cbxContinueAdd.Checked)
                {
                    this.lblStatus.ForeColor = System.Drawing.Color.Green;
                    this.lblStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009039045418");
                    this.txtSchemeName.Text = "";
                    this.ltscript.Text = "pageReturnValue=true;";
                }
                else
                {
                    this.ltscript.Text = "pageReturnValue=true;window.close();";
                }
            }
            catch (System.Exception ex)
            {
                // Escapes backslashes first, then quotes, CR and LF, so the message fits inside
                // the single-quoted JavaScript string; escaping backslashes later would double the
                // ones just added. Example: it's becomes it\'s.
                string message = (ex.Message ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                this.ltscript.Text = "alert('" + message + "')";
                this.lblStatus.ForeColor = System.Drawing.Color.Red;
                this.lblStatus.Text = ex.Message;
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers and button captions are set before base.OnInit.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
        }
        #endregion
    }
}
