/*
 * Lists applicants in the interview stage and moves selected interview records between statuses.
 * Page_Load fills the status drop-down, adding entries 4 and 6 only when the service's
 * IsUseWorkflow is 1 or 2. It then binds the HRPrint grid myLedger to the table from
 * GetDatasource. GetDatasource loads a report schema chosen by the Type query value and rewrites
 * its SQL to add key columns, a status filter, unit-permission filters and the schema's advanced
 * filters. The link buttons change the status of the comma-separated interview ids in hdSelectIds,
 * and each action then rebinds the grid through InitLeger. A MenuType query value switches the
 * page to a fixed status 8 view.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.RCManage {
    /// <summary>
    /// 指定面试人查询页面
    /// </summary>
    public class InterViewMember_List : Kingdee.HR.Base.KDBasePage {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        private void Page_Load(object sender, System.EventArgs e) {
            PrepareResources(typeof(InterViewMember_List));
            MyBanner1.text = HRResource.GetResource("面试管理", "009039047012");
            // MenuType is read on every request, including postbacks, because GetDatasource
            // chooses its status filter from it.
            MenuType = Request["MenuType"];
            if (!IsPostBack) {
                htype.Value = MenuType;
                Condition = Request["Condition"];
                culture = CultureName.ToLower();

                Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA"));
                // hdUseWorkFlow records the workflow setting as "1" or "0" for the page; here it
                // decides whether the two workflow-only list entries are added.
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2) {
                    hdUseWorkFlow.Value = "1";
                } else {
                    hdUseWorkFlow.Value = "0";
                }

                // Item values are the status codes that GetDatasource filters on. Because entries
                // 4 and 6 depend on the workflow setting, the same index can stand for different
                // statuses.
                drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("候选面试人员", "009039046613"), "2"));
                if (hdUseWorkFlow.Value == "1") {
                    drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("待面试人员", "009039046718"), "4"));
                    drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("正在面试人员", "009039046719"), "6"));
                }
                drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("不参加面试人员", "009039047014"), "5"));
                drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("面试未通过人员", "009039047015"), "7"));
                drdApplicantType.SelectedIndex = 0;
                if (Request["SelectedType"] != null) {
                    // SelectedType is an index into this list, not a status code, and a
                    // non-numeric value makes int.Parse throw.
                    drdApplicantType.SelectedIndex = int.Parse(Request["SelectedType"]);
                }
                if (MenuType != null) {
                    lblControl.Visible = false;
                    MyBanner1.text = HRResource.GetResource("后备简历库", "009039047017");
                }
                DataTable dtLedger = GetDatasource();
                myLedger.DataSource = dtLedger;

                string column = "";
                string columnWidth = "";
                // Builds the grid's pipe-separated column list and a width for each column. Names
                // of up to 11 characters get 16 per character and longer names get 8. For example,
                // "ApplicantID" (11 characters) gives 176 and "Applicantname" (13) gives 104.
                for (int i = 0; i < dtLedger.Columns.Count; i++) {
                    column += dtLedger.Columns[i].ColumnName;
                    column += "|";
                    if (dtLedger.Columns[i].ColumnName.Length <= 11) {
                        columnWidth += (dtLedger.Columns[i].ColumnName.Length * 16).ToString();
                    } else {
                        columnWidth += (dtLedger.Columns[i].ColumnName.Length * 8).ToString();
                    }
                    columnWidth += "|";
                }
                // The value 5 matches the five key columns that GetDatasource inserts at the front
                // of the select list.
                myLedger.HideColsCount = 5;
                myLedger.FixedCols = 8;
                myLedger.ShowOrder = true;
                if (MenuType != null) {
                    myLedger.Tag = HRResource.GetResource("后备简历库", "009039047017");
                } else {
                    myLedger.Tag = HRResource.GetResource("面试管理", "009039047012");
                }
                // HeaderText keeps the trailing pipe, while FieldText and ItemWidthText drop it.
                // Substring needs at least one column, because zero columns would pass a length of
                // -1 and throw.
                myLedger.HeaderText = column;
                myLedger.FieldText = column.Substring(0, column.Length - 1);
                myLedger.ItemWidthText = columnWidth.Substring(0, columnWidth.Length - 1);
            }
        }

        /// <summary>
        /// Builds and runs the grid query by editing the schema SQL as text. The steps are: rename
        /// the view, insert the key columns, build the filter string, place it before ORDER or at
        /// the end, and, for one schema type, wrap the view in a derived table.
        /// </summary>
        protected DataTable GetDatasource() {
            //获取当前岗位权限
            Guid functionID = new Guid("a6cb5b0a-6d08-47ea-88fb-a2c9724ce32d");

            // These permission ranges become UnitCode prefix filters below.
            string[] codes = WebUtils.GetUserPermissionRanges(functionID);

            var sess = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);

            System.Xml.XmlDocument schemaContent = sess.SchemaContent;
            var parser = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser(schemaContent, true);
            string original = parser.Sql;
            // Every occurrence of V_RECReport_Type is renamed to V_RECReport_Type0, the name that
            // all added columns and filters refer to.
            original = original.Replace("V_RECReport_Type", "V_RECReport_Type0");
            string original1 = parser.Advance.InnerText;
            // String.IndexOf here is case-sensitive, so only upper-case WHERE and ORDER are
            // detected, at their first occurrence.
            bool wherePosition = (original.IndexOf("WHERE") != -1);
            bool orderPosition = (original.IndexOf("ORDER") != -1);
            string newCol = "  V_RECReport_Type0.ApplicantID,V_RECReport_Type0.InterviewID,V_RECReport_Type0.Positionid,V_RECReport_Type0.IdentityTypeCode,V_RECReport_Type0.Applicantname,  ";
            // The key columns go 7 characters after the first "SELECT", that is, just after
            // "SELECT" and one following character.
            string newSql = original.Insert(original.IndexOf("SELECT") + 7, newCol);
            string newQualification = "";

            int status;
            // Without MenuType the status comes from the drop-down value. With MenuType it is
            // always 8, and only rows with FIsDelete 0 are kept.
            if (MenuType == null) {
                status = Convert.ToInt32(drdApplicantType.SelectedValue);
            } else {
                status = 8;
            }
            newQualification = " and V_RECReport_Type0.Status = '" + status.ToString() + "' ";
            if (status == 8)
            {
                newQualification += " and V_RECReport_Type0.FIsDelete=0";
            }
            // Each permission code adds an OR'd UnitCode prefix match inside one parenthesized
            // group. For example, codes {"01","02"} give and (UnitCode like '01%' or UnitCode like
            // '02%'). An empty array adds no unit condition at all.
            for (int i = 0; i < codes.Length; i++) {
                if (i == 0) {
                    newQualification += " and (V_RECReport_Type0.UnitCode like '" + codes[i] + "%'  ";
                } else {
                    newQualification += " or V_RECReport_Type0.UnitCode like '" + codes[i] + "%'  ";
                }

            }
            if (codes.Length > 0) {
                newQualification += ") " ;
            }
            // Advance is a '~'-separated string. Field 0 "1" with a non-empty field 2 adds a comma
            // list of unit-code prefixes. Field 3 "0" searches field 4 within PositionName or
            // AllInfor, and field 3 "1" with a non-empty field 6 matches a comma list of position
            // ids. Indexing past the last field throws, and user values have single quotes doubled
            // before they enter the SQL literals.
            if (original1 != "") {
                string[] advance = original1.Split('~');
                if (advance[0] == "1" && advance[2] != "") {
                    string[] unit = advance[2].Split(',');
                    for (int i = 0; i < unit.Length; i++) {
                        if (i == 0) {

                            newQualification += " and (V_RECReport_Type0.UnitCode like '" + unit[i].Replace("'", "''") + "%'  ";
                        } else {
                            newQualification += " or V_RECReport_Type0.UnitCode like '" + unit[i].Replace("'", "''") + "%'  ";
                        }

                    }
                    if (unit.Length > 0) {
                        newQualification += ") ";
                    }
                }
                if (advance[3] == "0") {
                    newQualification = newQualification + " and (V_RECReport_Type0.PositionName like '%" + advance[4].Replace("'", "''") + "%' or V_RECReport_Type0.AllInfor like '%" + advance[4].Replace("'", "''") + "%') ";
                } else if (advance[3] == "1" && advance[6] != "") {
                    var position = advance[6].Split(',');
                    for (int i = 0; i < position.Length; i++) {
                        if (i == 0) {

                            newQualification += " and (V_RECReport_Type0.positionid='" + position[i].Replace("'", "''") + "' ";
                        } else {
                            newQualification += " or V_RECReport_Type0.positionid ='" + position[i].Replace("'", "''") + "' ";
                        }

                    }
                    if (position.Length > 0) {
                        newQualification += ") ";
                    }
                }
            }
            // If the schema SQL has no WHERE, the filters are prefixed with WHERE 1<>2, a
            // condition that is always true and lets every filter start with and.
            if (!wherePosition && newQualification.Length > 0) {
                newQualification = " WHERE 1<>2 " + newQualification;
            }
            // Without ORDER the filters are appended at the end, followed by a default sort on
            // UniqueNumber, UnitCode and PositionCode. With ORDER they are inserted just before
            // it, so the schema's own sort is kept.
            if (!orderPosition) {
                newSql = newSql.Insert(newSql.Length, newQualification);
                var newOrderBy = " ORDER by V_RECReport_Type0.UniqueNumber desc,V_RECReport_Type0.UnitCode,V_RECReport_Type0.PositionCode";
                newSql = newSql.Insert(newSql.Length, newOrderBy);
            } else {
                newSql = newSql.Insert(newSql.IndexOf("ORDER"), newQualification);
            }
            // For the ApplicantMothballSelect schema, if the text after the first FROM starts with
            // the view name, a derived table over the base tables is inserted in front of it. The
            // view name then becomes that table's alias, and rows with interview status 12 are
            // left out.
            if (Request["Type"] == "ApplicantMothballSelect") {
                int index = newSql.ToUpper().IndexOf("FROM");
                string sql1 = newSql.Substring(0, index + 4);
                string sql2 = newSql.Substring(index + 4);
                if (sql2.Trim().ToUpper().IndexOf("V_RECREPORT_TYPE0") == 0) {
                    string sql3 = @"(SELECT A.ApplicantID,A.FConnectDate, B.ID AS InterviewID, P.Description AS AppStatus, B.Status,   
                                                      A.ApplicantName, A.CreateDate, A.IdentityTypeCode,A.IDCardID,A.PassportID,   
                                                      I.Description AS MainDiploma, D.ID AS ActivityID, E.ID AS PlanID, DATEDIFF(year,   
                                                      A.Birthday, GETDATE()) AS Ages, F.Name AS PositionName, F.ID AS PositionID,   
                                                      F.Code AS PositionCode, H.FullName AS UnitFullName, H.ID AS UnitID,   
                                                      H.Code AS UnitCode, J.ID AS JobID, J.Name AS JobName, K.ID AS JobCategoryID,   
                                                      B.ApplicantDate AS ApplyDate, M.InPositionDate, B.ToPositionDate, B.StartDate,   
                                                      B.CloseDate, A.TradeSimilarity, A.PositionSimilarity, B.PenScore AS Score,   
                                                      B.InterviewScore,B.ViewTime,B.ViewPlace,A.AllInfor,B.FIsDelete,A.UniqueNumber
                                                FROM REC_BaseInfo A INNER JOIN  
                                                      REC_InterView B ON A.ApplicantID = B.ApplicantID INNER JOIN  
                                                      ORG_Position F ON B.PositionID = F.ID LEFT OUTER JOIN  
                                                      REC_RecruitActivity D ON D.ID = B.ActivityID LEFT OUTER JOIN  
                                                      REC_RecruitPlan E ON E.ID = D.RecruitPlanID INNER JOIN  
                                                      ORG_Unit H ON F.UnitID = H.ID AND H.StatusID = 1 LEFT OUTER JOIN  
                                                      REC_Code_Diploma I ON A.MainDiplomaID = I.Code LEFT OUTER JOIN  
                                                      ORG_Job J ON F.JobID = J.ID LEFT OUTER JOIN  
                                                      ORG_JobCategory K ON J.JobCategoryID = K.ID LEFT OUTER JOIN  
                                                      HM_EM_WorkInfo M ON A.ApplicantID = M.EM_ID LEFT OUTER JOIN  
                                                      REC_RecruitChannel N ON N.ID = A.ChannelID INNER JOIN  
                                                      REC_Code_InterviewStatus P ON B.Status = P.Code  
                                                WHERE (B.Status <> 12)) as ";
                    sql2 = sql3 + sql2;
                }
                newSql = sql1 + " " + sql2;
            }
            DataTable dt;
            // Runs the assembled SQL at ReadCommitted isolation and returns the filled table.
            DbUtils.RunSelectCommand(newSql, Isolation.ReadCommitted, out dt);
            return dt;
        }


        protected override void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbPass.Click += new System.EventHandler(this.lbPass_Click);
            this.lbBackUp.Click += new System.EventHandler(this.lbBackUp_Click);
            this.lbSelectPerson.Click += new System.EventHandler(this.lbSelectPerson_Click);
            this.lbconvert2begin.Click += new System.EventHandler(this.lbconvert2begin_Click);
            this.drdApplicantType.SelectedIndexChanged += new System.EventHandler(this.drdApplicantType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }


        protected System.Web.UI.WebControls.Label lblControl;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbBackUp;
        protected System.Web.UI.WebControls.LinkButton lbPass;
        protected System.Web.UI.WebControls.LinkButton lbSelectPerson;
        protected System.Web.UI.WebControls.LinkButton lbconvert2begin;
        protected string Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

        /// <summary>
        /// Sets each selected interview's Status to 0 and saves them one at a time, with no
        /// transaction. A failure stops at that id while earlier saves remain, and an empty
        /// selection throws in new Guid. The grid is rebuilt in every case.
        /// </summary>
        private void lbconvert2begin_Click(object sender, EventArgs e) {
            string[] selectids = this.hdSelectIds.Value.Split(new char[] { ',' });
            try {
                foreach (string selectid in selectids) {
                    InterView interview = new InterView(new Guid(selectid));
                    interview.Status = 0;
                    interview.Save();
                }
            } catch (Exception ex) {
                string ss = ex.Message;
            }
            InitLeger();

        }
        protected System.Web.UI.WebControls.DropDownList drdApplicantType;
        private void lbQuery_Click(object sender, System.EventArgs e) {
            InitLeger();
        }
        /// <summary>
        /// Status 8 is the value that GetDatasource lists when MenuType is present.
        /// </summary>
        private void lbBackUp_Click(object sender, EventArgs e) {
            UpdateStatus(8);
            InitLeger();
        }
        /// <summary>
        /// Rebinds the grid after a postback using the same header and width rules as Page_Load.
        /// Unlike Page_Load, it sets no FixedCols and always uses the interview-management tag.
        /// </summary>
        private void InitLeger() {
            DataTable dtLedger = GetDatasource();
            myLedger.DataSource = dtLedger;
            string column = "";
            string columnWidth = "";
            for (int i = 0; i < dtLedger.Columns.Count; i++) {
                column += dtLedger.Columns[i].ColumnName;
                column += "|";
                if (dtLedger.Columns[i].ColumnName.Length <= 11) {
                    columnWidth += (dtLedger.Columns[i].ColumnName.Length * 16).ToString();
                } else {
                    columnWidth += (dtLedger.Columns[i].ColumnName.Length * 8).ToString();
                }
                columnWidth += "|";
            }
            myLedger.HideColsCount = 5;
            myLedger.ShowOrder = true;
            myLedger.Tag = HRResource.GetResource("面试管理", "009039047012");
            myLedger.HeaderText = column;
            myLedger.FieldText = column.Substring(0, column.Length - 1);
            myLedger.ItemWidthText = columnWidth.Substring(0, columnWidth.Length - 1);
        }

        /// <summary>
        /// Calls InterView.UpdateStatus for each selected id. When statuses are given, only the
        /// first one is passed as the third argument. An empty selection does nothing, and a
        /// failure shows a warning with the stack trace while ids already processed stay updated.
        /// </summary>
        private void UpdateStatus(int status, params int[] statuses) {
            if (this.hdSelectIds.Value == "") {
                return;
            }
            string[] selectids = this.hdSelectIds.Value.Split(new char[] { ',' });
            try {
                foreach (string selectid in selectids) {
                    if (statuses != null && statuses.Length > 0) {
                        InterView.UpdateStatus(selectid, status, statuses[0]);
                    } else {
                        InterView.UpdateStatus(selectid, status);
                    }
                }
            } catch (Exception ex) {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Gives the selected interviews status 9.
        /// </summary>
        private void lbPass_Click(object sender, EventArgs e) {
            UpdateStatus(9);
            InitLeger();
        }

        /// <summary>
        /// Passes new status 2 with 8 as the extra argument to InterView.UpdateStatus.
        /// </summary>
        private void lbSelectPerson_Click(object sender, EventArgs e) {
            UpdateStatus(2, 8);
            InitLeger();
        }



        private void drdApplicantType_SelectedIndexChanged(object sender, EventArgs e) {
            InitLeger();
        }
        protected string GetInterViewTime(InterView view) {
            return "";
        }

        /// <summary>
        /// Set from the query string on every load; null selects the drop-down-driven view.
        /// </summary>
        protected string MenuType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden htype;
        protected string culture;
    }
}
