/*
 * Builds the advanced filter panel for the appraisal interview tracking report and restores its
 * fields on the first GET. Page_Load fills the operator dropdowns and picks a permission from the
 * "advance" query value, storing it and its range code in ViewState. It then refills the fields
 * from one-shot Session values left by lbnSelectPeriods_Click, and from a saved FilterSchema whose
 * HighLevels string holds '~'-separated fields. lbnSelectPeriods_Click checks whether the chosen
 * periods share one configure-item scheme with interview confirmation switched on. If they do, it
 * stores the interview rows and the periods in Session and reloads the parent frame, so Page_Load
 * runs again and rebuilds the interview dropdown from them.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI.BaseSystem.Position.Assign;
using Kingdee.ERP.HRMS.WebUI.BaseSystem.Personnel.BasicInformation;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
using Kingdee.ERP.HRMS.WebUI.Recruitment.Channels;
using Kingdee.ERP.HRMS.WebUI.BaseSystem.Utils;
using Kingdee.ERP.Data;
using Kingdee.ERP.HRMS.WebUI.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.Appraisal
{
	public class AppraisalInterviewTrackReport_Advance : KDBasePage
    {
        protected TextBox txtUnitName;
        protected HtmlInputHidden hdunitid;
        protected TextBox txtPeriodName;
        protected TextBox txtPerformer;
        protected HtmlInputHidden hdPeriodId;
        protected HtmlInputHidden hdPerformerId;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chbIsSentDown;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlIsSentDown;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chbObjectiveCount;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlObjCount;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDUpDown kudObjCount;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chbSentObjCount;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlSentObjCount;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDUpDown kudSentObjCount;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlIsEnsured;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chbEnsureInterview;
        protected HtmlInputHidden hdIterviewXml;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlInterview;
        protected global::System.Web.UI.WebControls.LinkButton lbnSelectPeriods;
        protected HtmlInputHidden hdSchemeId;
        protected Literal ltScript;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(AppraisalInterviewTrackReport_Advance));
            if (!base.IsPostBack)
            {
                // The item values are the comparison operators themselves ("=" and "!="). Index 1
                // makes "!=" the default.
                this.kddlIsSentDown.Items.Add(HRResource.GetResource("是", "009036040780"), "=");
                this.kddlIsSentDown.Items.Add(HRResource.GetResource("否", "009036040781"), "!=");
                this.kddlIsSentDown.SelectedIndex = 1;

                // The values "0" to "5" are operator codes, while the text shows the symbol. The
                // saved schema restores these codes through Value, so the codes must stay in step
                // with kddlSentObjCount.
                this.kddlObjCount.Items.Add("=", "0");
                this.kddlObjCount.Items.Add(">", "1");
                this.kddlObjCount.Items.Add("<", "2");
                this.kddlObjCount.Items.Add(">=", "3");
                this.kddlObjCount.Items.Add("<=", "4");
                this.kddlObjCount.Items.Add("<>", "5");
                this.kddlObjCount.SelectedIndex = 0;

                this.kddlSentObjCount.Items.Add("=", "0");
                this.kddlSentObjCount.Items.Add(">", "1");
                this.kddlSentObjCount.Items.Add("<", "2");
                this.kddlSentObjCount.Items.Add(">=", "3");
                this.kddlSentObjCount.Items.Add("<=", "4");
                this.kddlSentObjCount.Items.Add("<>", "5");
                this.kddlSentObjCount.SelectedIndex = 0;

                // The value "1" means confirmed and "0" means unconfirmed; field 6 of HighLevels
                // restores these codes.
                this.kddlIsEnsured.Items.Add(HRResource.GetResource("已确认", "009036041105"), "1");
                this.kddlIsEnsured.Items.Add(HRResource.GetResource("未确认", "009036041106"), "0");
                this.kddlIsEnsured.SelectedIndex = 0;

                // The hidden field carries SchemaId into postbacks, where lbnSelectPeriods_Click
                // reads it.
                this.hdSchemeId.Value = Request["SchemaId"];

                // Only the "menuPersonal" entry uses the first permission and must also pass
                // LoginLib.CheckDog("jx"). A failure redirects to the error page and returns
                // before any permission check or field restore.
                if (Request["advance"] == "menuPersonal")
                {
                    PermissionString = new Guid("edfb04f6-03b4-4e33-9b5e-3e3f6eccfdbc");
                    try
                    { // 检查加密狗是不是合法的
                        LoginLib.CheckDog("jx");
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                }
                else
                {
                    PermissionString = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
                }

                // The permission is validated first; the range code is then computed from a
                // one-element array. Both values persist in ViewState through the properties
                // below.
                this.ValidatePermission(PermissionString);
                Guid[] permissions = new Guid[1];
                permissions[0] = PermissionString;
                RangesCode = WebUtils.GetPermissionCode(permissions);

                this.txtUnitName.Text = "";
                this.hdunitid.Value = "";
                bool periodsFromSession = false;
                // Session["Periods"] has the form "ids~names" as written by
                // lbnSelectPeriods_Click. It is cleared once read, so it applies to one load only.
                // While it is set, periodsFromSession stops the saved schema from overwriting the
                // period and the interview fields.
                if (this.Session["Periods"] != null)
                {
                    periodsFromSession = true;
                    string[] arrPeriod = this.Session["Periods"].ToString().Split('~');
                    this.hdPeriodId.Value = arrPeriod[0];
                    this.txtPeriodName.Text = arrPeriod[1];
                    this.Session["Periods"] = null;
                }

                // Each entry has the form "rowId;name". The entries are joined with '|' into
                // hdIterviewXml, which is the same format as HighLevels field 7. For example,
                // {"r1;Goal","r2;Plan"} gives items Goal/r1 and Plan/r2 and the hidden value
                // "r1;Goal|r2;Plan". An empty array changes nothing but is still cleared.
                if (this.Session["AppraisalInterviewTrackReport"] != null)
                {
                    string[] arrIterviews = (string[])this.Session["AppraisalInterviewTrackReport"];
                    if (arrIterviews.Length > 0)
                    {
                        this.chbEnsureInterview.Disabled = false;

                        string iterviewxml = "";
                        this.kddlInterview.Items.Clear();
                        foreach (string porviewinfo in arrIterviews)
                        {
                            if (iterviewxml != "")
                            {
                                iterviewxml += "|";
                            }
                            iterviewxml += porviewinfo;
                            string[] procolumns = porviewinfo.Split(';');
                            this.kddlInterview.Items.Add(procolumns[1], procolumns[0]);
                        }
                        this.kddlInterview.SelectedIndex = 0;
                        this.hdIterviewXml.Value = iterviewxml;
                    }
                    
                    this.Session["AppraisalInterviewTrackReport"] = null;
                }

                // HighLevels fields by index: 0 period, 1 unit and 2 performer as "name,id"; 3 the
                // sent-down operator; 4 and 5 as "opCode,number"; 6 as
                // "interviewRowId,ensuredCode"; 7 the '|' interview list. At least eight
                // '~'-separated fields must be present. The period here is "name,id", the reverse
                // of the session's "id~name".
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevels = schema.HighLevels;
                    string[] selects = highLevels.Split('~');
                    if (selects[0] != "" && !periodsFromSession)
                    {
                        string[] pv = selects[0].Split(',');
                        this.txtPeriodName.Text = pv[0];
                        this.hdPeriodId.Value = pv[1];
                    }
                    if (selects[1] != "")
                    {
                        string[] pv = selects[1].Split(',');
                        this.txtUnitName.Text = pv[0];
                        this.hdunitid.Value = pv[1];
                    }
                    if (selects[2] != "")
                    {
                        string[] pv = selects[2].Split(',');
                        this.txtPerformer.Text = pv[0];
                        this.hdPerformerId.Value = pv[1];
                    }
                    if (selects[3] != "")
                    {
                        this.chbIsSentDown.Checked = true;
                        this.kddlIsSentDown.Value = selects[3];
                    }
                    if (selects[4] != "")
                    {
                        string[] pv = selects[4].Split(',');
                        this.chbObjectiveCount.Checked = true;
                        this.kddlObjCount.Value = pv[0];
                        // float.Parse uses the current culture to read the saved count.
                        this.kudObjCount.Value = float.Parse(pv[1]);
                    }
                    if (selects[5] != "")
                    {
                        string[] pv = selects[5].Split(',');
                        this.chbSentObjCount.Checked = true;
                        this.kddlSentObjCount.Value = pv[0];
                        this.kudSentObjCount.Value = float.Parse(pv[1]);
                    }
                    // Field 7 is handled before field 6 because the dropdown items must exist
                    // before field 6 selects one of them by value.
                    if (selects[7] != "" && !periodsFromSession)
                    {
                        this.chbEnsureInterview.Disabled = false;
                        this.hdIterviewXml.Value = selects[7];
                        string[] arrIterviews = selects[7].Split('|');
                        this.kddlInterview.Items.Clear();
                        foreach (string porviewinfo in arrIterviews)
                        {
                            string[] procolumns = porviewinfo.Split(';');
                            this.kddlInterview.Items.Add(procolumns[1], procolumns[0]);
                        }
                    }
                    if (selects[6] != "" && !periodsFromSession)
                    {
                        string[] pv = selects[6].Split(',');
                        this.chbEnsureInterview.Checked = true;
                        this.kddlInterview.Value = pv[0];
                        this.kddlIsEnsured.Value = pv[1];
                    }

                }
            }
        }

        /// <summary>
        /// 权限范围代码
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string until Page_Load stores the range code, for example on a
            // request that redirected away early.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        protected Guid PermissionString
        {
            // The Guid is stored in ViewState and re-parsed from its string form on every read.
            // Guid.Empty means it has not been set yet.
            get
            {
                if (this.ViewState["PermissionString"] != null)
                {
                    return new Guid(this.ViewState["PermissionString"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                this.ViewState["PermissionString"] = value;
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnSelectPeriods.Click += new System.EventHandler(this.lbnSelectPeriods_Click);
        }
        #endregion

        private void lbnSelectPeriods_Click(object sender, EventArgs e)
        {
            // Session["selectedSchema"] mirrors the hidden schema id. Null stands for no schema
            // and is tested again near the end of this handler.
            string schemeId = this.hdSchemeId.Value;
            if (schemeId == "")
            {
                this.Session["selectedSchema"] = null;
            }
            else
            {
                this.Session["selectedSchema"] = schemeId;
            }

            string periodId = this.hdPeriodId.Value;
            string periodName = this.txtPeriodName.Text;
            // hdPeriodId holds ';'-separated ids. Each id is quoted with single quotes doubled, so
            // "a;b" becomes " WHERE Id IN ('a','b') ". An empty field becomes "IN ('')".
            string[] aPeriodIds = periodId.Split(';');

            
            StringBuilder sbWhere = new StringBuilder("");
            foreach (string aPeriodId in aPeriodIds)
            {
                if (sbWhere.Length == 0)
                {
                    sbWhere.Append(" WHERE Id IN ('");
                }
                else
                {
                    sbWhere.Append("','");
                }
                sbWhere.Append(aPeriodId.Replace("'", "''"));
            }
            sbWhere.Append("') ");

            string strsql = @"SELECT DISTINCT FConfigureItemSchemeID FROM AP_Periods {0}";
            DataTable dtPeriod = new DataTable();
            DbUtils.RunSelectCommand(string.Format(strsql, sbWhere.ToString()), Isolation.ReadUncommitted, out dtPeriod);

            object schemeIDObj = null;
            // DISTINCT gives one row only when all chosen periods use the same configure-item
            // scheme. Zero or several rows skip the interview path.
            if (dtPeriod.Rows.Count == 1)
            {
                schemeIDObj = dtPeriod.Rows[0]["FConfigureItemSchemeID"];
            }

            // A period that has no scheme returns DBNull and also skips to the fallback below.
            if (schemeIDObj != null && schemeIDObj != DBNull.Value)
            {
                Guid fConfigureItemSchemeID =(Guid)schemeIDObj;
                int parameterValue = APConfigurePeriodSummary.GetCountOfSummary(fConfigureItemSchemeID, 1);
                if (parameterValue == 1)
                {
                    APConfigureItemObjective item = new APConfigureItemObjective();
                    DataTable itemTable = item.GetItemInfoData(fConfigureItemSchemeID, 0);
                    // Exactly one displayed item must refer to the ViewConfirmBlock field of
                    // AppraiseFormConfig. Otherwise the fallback runs.
                    DataRow[] rows = itemTable.Select("FRefTableName = 'AppraiseFormConfig' AND FRefFieldName = 'ViewConfirmBlock' AND FIsDisplay = 1");
                    if (rows.Length == 1)
                    {
                        APConfigurePeriodSummary s = new APConfigurePeriodSummary();
                        DataTable summaryTable = s.GetSummaryInfoBySchemeID(fConfigureItemSchemeID, 1);
                        // The first summary row's FPeriodSummaryStruct is parsed as XML.
                        // Confirmation applies only when the first IsUseConfirm element's text is
                        // exactly "true".
                        string summaryStruct = summaryTable.Rows[0]["FPeriodSummaryStruct"].ToString();
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(summaryStruct);

                        if (doc.GetElementsByTagName("IsUseConfirm")[0].InnerText == "true")
                        {
                            // Each Row element gives "id;text of col id=1". These are joined with
                            // '~' and split back into the string[] that Page_Load reads. For
                            // example, rows r1/A and r2/B give {"r1;A","r2;B"}.
                            XmlNodeList rnlist = doc.GetElementsByTagName("Row");
                            string porviews = "";
                            int conut = rnlist.Count;
                            for (int i = 0; i < conut; i++)
                            {
                                if (i != 0)
                                {
                                    porviews += "~";
                                }
                                porviews = porviews + rnlist[i].Attributes["id"].InnerText + ";" + rnlist[i].SelectSingleNode("./col[@id='1']/value").InnerText;
                            }

                            this.Session["AppraisalInterviewTrackReport"] = porviews.Split('~');
                            this.Session["Periods"] = (periodId + "~" + periodName);
                            // Reloading the parent frame issues a fresh GET, so Page_Load runs its
                            // !IsPostBack branch and consumes both session values. The return
                            // skips the reset below.
                            this.ltScript.Text = "parent.self.location = parent.self.location;";
                            return;
                        }
                    }
                }
            }


            // This alert shows only when more than one period id was chosen; a single period with
            // no usable scheme gets no message.
            if (aPeriodIds.Length > 1)
            {
                this.ltScript.Text = "alert('" + HRResource.GetResource("所选考核周期使用了不同的目标评估表方案，或者是使用了固定评估表，将无法查询面谈确认情况数据！", "009036041125") + "');";
            }

            // With a schema selected, an empty array is stored so the next load only clears the
            // key and keeps other settings. Without a schema the key is removed.
            if (schemeId != null && schemeId != "")
            {
                this.Session["AppraisalInterviewTrackReport"] = new string[0];
            }
            else
            {
                this.Session["AppraisalInterviewTrackReport"] = null;
            }
            

            // The reload script is appended after any alert already written. Without a schema and
            // with the checkbox disabled, there is no reload and the period handoff is cleared.
            if (this.Session["selectedSchema"] != null || !this.chbEnsureInterview.Disabled)
            {
                this.Session["Periods"] = (periodId + "~" + periodName);
                this.ltScript.Text += "parent.self.location = parent.self.location;";
            }
            else
            {
                this.Session["Periods"] = null;
            }

            // The interview filter controls are reset to off and disabled for this response.
            this.kddlInterview.Enabled = false;
            this.kddlIsEnsured.Enabled = false;
            this.kddlInterview.Value = null;
            this.kddlIsEnsured.Value = null;
            this.chbEnsureInterview.Checked = false;
            this.chbEnsureInterview.Disabled = true;
        }
	}
}
