/*
 * 业务目标自定义打印
 */
using System;
using System.Resources;
using System.Data;
using Microsoft.Win32;
using Workflow.Application;
using WinFace.Controls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.BusinessFacade.Setting;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DomainModel;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///	绩效打印
	/// </summary>
	public class ObjectiveReport : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// MyBanner1 carries the page title, which Page_Load sets on every request, postbacks
		/// included.
		/// </summary>
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// The print grid receives its data table, header text, field list and column widths from
		/// Page_Load on the first request only.
		/// </summary>
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        /// <summary>
        /// Set to "viewobj" only when the actionfrom query value is exactly that text; it then
        /// switches the data source, fills the name labels and selects the fixed header layout.
        /// </summary>
        protected string ActionFrom = "";
        /// <summary>
        /// Pipe-separated header text that begins with the localized sequence-number heading;
        /// Page_Load builds it several ways and passes it to HeaderText without its first three
        /// characters.
        /// </summary>
        protected string ObjViewHeadText = "";
        /// <summary>
        /// Stays "2" unless the viewobj path finds exactly one current period, where it becomes "1"
        /// for a form mode with custom item names or "0" otherwise.
        /// </summary>
        protected string FormMode = "2";//存储获取的目标表单方案中的目标单类型
        /// <summary>
        /// Kept as the text "true" or "false"; only the viewobj path with one current period
        /// switches it to "true", when the period's history record or scheme enables importance
        /// levels.
        /// </summary>
        protected string IsEssentiality = "false";//目标重要性等级字段在目标单中 是否显示
        /// <summary>
        /// Switched to "false" only when the single current period scores objectives instead of
        /// weighting them, which also changes the weight heading from 权重 to 目标分值.
        /// </summary>
        protected string IsWeight = "true";//权重字段在目标单中 是否显示
        /// <summary>
        /// 是否个人目标打印
        /// </summary>
        protected bool IsEmpExamType
        {
            // Held in ViewState so the value chosen on the first request travels with postbacks;
            // setExamType writes it before GetDataSource reads it.
            get { return (bool)ViewState["IsEmpExamType"]; }
            set { ViewState["IsEmpExamType"] = value; }
        }

        /// <summary>
        /// A missing or empty examtype falls back to OE, so the page defaults to personal
        /// objectives; any parsed value other than OE marks organization mode.
        /// </summary>
        private void setExamType()
        {
            ExamTypeEnum examType;
            if (Request["examtype"] != null && Request["examtype"].Length > 0)
            {
                examType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["examtype"], 1);
            }
            else
            {
                examType = ExamTypeEnum.OE;
            }
            if (examType == ExamTypeEnum.OE)
            {
                IsEmpExamType = true;
            }
            else
            {
                IsEmpExamType = false;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ObjectiveReport));
            // The examtype value chooses between the personal and organization titles; the viewobj
            // check below runs afterwards, so its title wins when both apply.
            if (Request["examtype"] != null && Request["examtype"].Length > 0)
            {
                ExamTypeEnum examType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["examtype"], 1);
                if (examType == ExamTypeEnum.OE)
                {
                    MyBanner1.text = HRResource.GetResource("个人业务目标查询", "009036042838");//"个人绩效目标查询";
                }
                else
                {
                    MyBanner1.text = HRResource.GetResource("组织业务目标查询", "009036042839");//"组织绩效目标查询";
                }
            }
            //员工绩效页面进入目标查询页面时，显示标题“绩效目标查询”
            if (Request["actionfrom"] != null && Request["actionfrom"].Length > 0
                && Request["actionfrom"] == "viewobj")
            {
                MyBanner1.text = HRResource.GetResource("绩效目标查询", "009036042837");//"绩效目标查询";
                ActionFrom = "viewobj";
            }

            if (!IsPostBack)
			{
				// The id returned here is handed to LogEnd once the grid has been set up.
				int aflogid = SystemManager.K3Log.LogStart( this );
                //根据考核级别是个人目标还是组织目标，加载不同的业务目标列
                setExamType();

                #region 生成数据集
                HRPrint MLedger = (HRPrint)this.myLedger;

                string expMsg;
                // GetDataSource fills expMsg only when the schema query throws, and then returns
                // null instead of a table.
                DataTable ds = GetDataSource(out expMsg);
                string s = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                // Response.End stops the request here, so a null table from a failed query never
                // reaches the row count check below.
                if (expMsg != "")
                {
                    s += ShowMessage.ShowMsgCloseWindow("notice",
                        HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036042833"),
                        expMsg);
                    Response.Write(s);
                    Response.End();
                }
                // An empty table also covers the viewobj path without an emid, which yields a
                // table with no columns and no rows.
                if (ds.Rows.Count < 1)
                {
                    s += ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询！", "009036042832"), "");
                    Response.Write(s);
                    Response.End();
                }
                //绩效页面进入目标查询页面
                if (ActionFrom == "viewobj")
                {
                    // In the viewobj path every row belongs to one performer, so the first row
                    // supplies the name and unit shown in the labels.
                    lblEmpName.Text = ds.Rows[0]["EName"].ToString();
                    lblUnitName.Text = ds.Rows[0]["UName"].ToString();
                }
                MLedger.DataSource = ds;

                #region 设置界面属性
                string fieldText = "";
                string mColumnName = "";
                string widthText = "";
                bool IsEnUSApp = false; //是否英文版
                // Only the culture name "en" switches to narrower widths for Latin headings; every
                // other culture uses the per-heading multipliers below.
                if (this.CultureName.ToLower() == "en")
                {
                    IsEnUSApp = true;
                }

                // Builds two parallel pipe-separated lists, one heading and one width per visible
                // column; PerformerID, ExamType and SolutionID are compared case-insensitively and
                // left out because they are carried only for SetSenderName.
                for (int i = 0; i < ds.Columns.Count; i++)
                {
                    mColumnName = ds.Columns[i].ColumnName;
                    if (mColumnName.ToLower() != "performerid" && mColumnName.ToLower() != "examtype" && mColumnName.ToLower() != "solutionid")
                    {
                        fieldText = fieldText + mColumnName;
                        fieldText = fieldText + "|";

                        //调整目标字段列宽
                        if (IsEnUSApp)
                        {
                            // Each heading character counts 10 units here, so an English heading
                            // "Code" of four characters becomes width 40.
                            widthText = widthText + (mColumnName.Length * 10).ToString();
                        }
                        else switch (mColumnName)
                        {
                            //目标内容较长 列宽为4个汉字宽度
                            case "目标内容"://关键绩效指标 目标内容
                            case "目標內容"://关键绩效指标 目标內容
                                // Content headings get 40 units per character, so the
                                // four-character 目标内容 becomes 160.
                                widthText = widthText + (mColumnName.Length * 40).ToString();
                                break;
                            //指标描述较长 列宽为6个汉字宽度
                            case "指标及说明":
                            case "指標及說明":
                                // Indicator headings get 60 units per character, so the
                                // five-character 指标及说明 becomes 300.
                                widthText = widthText + (mColumnName.Length * 60).ToString();
                                break;
                            //其他列宽为2个汉字宽度
                            default:
                                // All other headings get 20 units per character, so 姓名 becomes 40.
                                widthText = widthText + (mColumnName.Length * 20).ToString();
                                break;
                        }
                        widthText = widthText + "|";
                    }
                }
                // 需要隐藏的字段数目
                MLedger.HideColsCount = 1;
                // 显示序号
                MLedger.ShowOrder = true;
                MLedger.Tag = HRResource.GetResource("业务目标查询","009036042827");//"业务目标查询"; 
                // 设置对应栏位显示内容
                MLedger.HeaderText = fieldText;
                // Field and width lists drop the trailing separator while HeaderText keeps the
                // list as built; with headings 姓名 and 职位, FieldText becomes "姓名|职位" and
                // ItemWidthText "40|40".
                MLedger.FieldText = fieldText.Substring(0, fieldText.Length - 1);
                MLedger.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
                // 末位栏目没有加入"|",这里做一次调整
                ObjViewHeadText = HRResource.GetResource("序号|", "009036042842") + fieldText;
                //绩效页面进入目标查询页面
                if (ActionFrom == "viewobj")
                {
                    // The viewobj table starts with Id, FParentId and FLevel, so three leading
                    // columns are hidden instead of one, and the fixed list holds one width for
                    // each of that query's twenty visible columns.
                    MLedger.HideColsCount = 3;
                    //由于前3个字段隐藏，所以原先字段宽度列表中减去前3个，即减去250|250|250
                    MLedger.ItemWidthText = "250|250|250|120|140|140|80|80|180|200|95|80|100|80|80|80|80|80|80|80";
                    ObjViewHeadText = HRResource.GetResource("序号|Id|FParentId|FLevel|目标编号|组织单元|职位|姓名|目标类型|目标内容|指标及说明|开始日期|达成期限|备注|权重/目标分值|重要性等级|下达人|评价者|是否下达|是否考核|员工状态|", "009036042841");
                    // Substring(3) drops the first three characters, which in the default text are
                    // the "序号|" heading, so HeaderText starts at Id.
                    MLedger.HeaderText = ObjViewHeadText.Substring(3);

                    //查询目标单模式是否启用，如果启用，则把自定义的目标内容等列名转化为自定义名
                    DataTable dtObj = Objective.GetCurrentObjPeriods(new Guid(Request["emid"]));

                    if (dtObj.Rows.Count == 1)//（对于当前参与的方案暂时只考虑1个）
                    {
                        Period mPeriod = Period.GetPeriod(new Guid(dtObj.Rows[0]["PeriodID"].ToString()));
                        // An archived period takes its importance and weight settings from its
                        // history record, a live one from its scheme.
                        if (mPeriod.Status == PeriodStatus.Archived)
                        {
                            //取历史方案目标单重要性等级、权重是否启用
                            HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(new Guid(dtObj.Rows[0]["PeriodID"].ToString()));
                            if (historyPeriod.IsUseEssentiality)
                            {
                                IsEssentiality = "true";
                            }
                            //历史方案权重使用类型 1为目标分值（没启用权重） 
                            //因为控制了只有一个参加考核方案时才会进入查询，这里直接可判断取值
                            if (historyPeriod.ObjectiveWeightType == ObjectiveWeightEnum.ObjectiveScore)
                            {
                                IsWeight = "false";
                            }
                        }
                        else
                        {
                            Solution mSolution = mPeriod.Solution;
                            if (mSolution.IsUseEssentiality)
                            {
                                IsEssentiality = "true";
                            }
                            //权重使用类型 1为目标分值（没启用权重） 
                            //因为控制了只有一个参加考核方案时才会进入查询，这里直接可判断取值
                            if (mSolution.ObjectiveWeightType == ObjectiveWeightEnum.ObjectiveScore)
                            {
                                IsWeight = "false";
                            }
                        }
                        // Form mode "1" renames the content and comment columns with the names
                        // defined in the scheme's items; any other value keeps the built-in names.
                        if (dtObj.Rows[0]["FObjectiveFormMode"].ToString() == "1")
                        {
                            FormMode = "1";
                            //得到目标内容和目标描述显示为方案中自定义的名称
                            string strSchemeID = dtObj.Rows[0]["SchemeID"].ToString();
                            APConfigureItemObjective conItemObj = new APConfigureItemObjective();
                            DataTable dtItemObj = conItemObj.GetItemInfoData(new Guid(strSchemeID), 2);
                            string objectivecontentname = "";
                            string objectivecommentname = "";
                            // Items are matched by reference field name; a name that is not found
                            // leaves its placeholder filled with an empty string.
                            foreach (DataRow dr in dtItemObj.Rows)
                            {
                                if (dr["FRefFieldName"].ToString() == "ObjectiveContent")
                                {
                                    objectivecontentname = dr["FDefinedName"].ToString();
                                }
                                else if (dr["FRefFieldName"].ToString() == "ObjectiveComment")
                                {
                                    objectivecommentname = dr["FDefinedName"].ToString();
                                }
                            }
                            //目标单权重使用状态
                            if (IsWeight == "true")
                            {
                                ObjViewHeadText = string.Format(HRResource.GetResource("序号|Id|FParentId|FLevel|目标编号|组织单元|职位|姓名|目标类型|{0}|{1}|开始日期|达成期限|备注|权重|重要性等级|下达人|评价者|是否下达|是否考核|员工状态|",
                                    "009036042843"), objectivecontentname, objectivecommentname);
                            }
                            else
                            {
                                ObjViewHeadText = string.Format(HRResource.GetResource("序号|Id|FParentId|FLevel|目标编号|组织单元|职位|姓名|目标类型|{0}|{1}|开始日期|达成期限|备注|目标分值|重要性等级|下达人|评价者|是否下达|是否考核|员工状态|",
                                    "009036042846"), objectivecontentname, objectivecommentname);
                            }
                            MLedger.HeaderText = ObjViewHeadText.Substring(3);
                        }
                        else
                        {
                            FormMode = "0";
                            //目标单权重使用状态
                            if (IsWeight == "true")
                            {
                                ObjViewHeadText = HRResource.GetResource("序号|Id|FParentId|FLevel|目标编号|组织单元|职位|姓名|目标类型|目标内容|指标及说明|开始日期|达成期限|备注|权重|重要性等级|下达人|评价者|是否下达|是否考核|员工状态|",
                                    "009036042844");
                            }
                            else
                            {
                                ObjViewHeadText = HRResource.GetResource("序号|Id|FParentId|FLevel|目标编号|组织单元|职位|姓名|目标类型|目标内容|指标及说明|开始日期|达成期限|备注|目标分值|重要性等级|下达人|评价者|是否下达|是否考核|员工状态|",
                                    "009036042845");
                            }
                            MLedger.HeaderText = ObjViewHeadText.Substring(3);
                        }
                    }
                }
                #endregion
                // Log
				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd( aflogid,0);
                #endregion
			}
		}

        #region 取得数据集
        /// <summary>
        /// 用于绩效打印功能
        /// </summary>
        /// <returns></returns>
        DataTable GetDataListByEmid()
        {
            // Without an emid the method returns a table with no columns and no rows.
            if (Request["emid"] != null && Request["emid"].Length > 0)
            {
                // The two ? parameters are bound by position, performer id first and today's date
                // second, so only objectives of periods whose validity range contains today are
                // returned.
                String objSql = @"
								Select v_Report_Objective.Id,	
								v_Report_Objective.FParentId,
								v_Report_Objective.FLevel,
								v_Report_Objective.Code,
								v_Report_Objective.UName,
								v_Report_Objective.PName,
								v_Report_Objective.EName,
								v_Report_Objective.ObjectiveCategoryName,
								v_Report_Objective.Content,
								v_Report_Objective.Comment,
								v_Report_Objective.ValidFrom,
								v_Report_Objective.ValidTo,
								v_Report_Objective.FRemark,
								v_Report_Objective.WeightString,
								v_Report_Objective.EssentialityName,
								v_Report_Objective.DoSenderName,
								v_Report_Objective.FAppraiser,
								v_Report_Objective.IsSendDownString,
								v_Report_Objective.IsAppraisalString,
								v_Report_Objective.EmpStatus,
								PerformerID,ExamType,SolutionID 
								From v_Report_Objective 
								inner join ap_periods b on v_Report_Objective.periodid=b.id
								Where v_Report_Objective.PerformerID=? and (? between b.valid_from and b.valid_to) 
								Order By v_Report_Objective.PCode,v_Report_Objective.PerformerID,v_Report_Objective.PeriodID,v_Report_Objective.Code 
							";

                DataTable tbReportData ;
                DbUtils.RunSelectCommand(objSql, out tbReportData,
                    DbUtils.MakeGuidInParam("PerformerID", new Guid(Request["emid"])),
                    DbUtils.MakeDateTimeInParam("nowTime", DateTime.Now.Date));

                // 克隆一个新的表结构
                DataTable newdt = tbReportData.Clone();

                // 按上下级合并排序
                DataRow[] drTop = tbReportData.Select("FLevel = 1", "Code ASC");
                // Rebuilds the rows as a two-level outline: each level-1 objective in Code order,
                // followed by its direct children in Code order; rows whose parent is not a
                // level-1 row are never copied.
                foreach (DataRow dr in drTop)
                {
                    // Values are copied in the column order of the SELECT list, so this array has
                    // to follow any change to that list.
                    newdt.Rows.Add(new object[] 
                    {dr["Id"],
                    dr["FParentId"],
                    dr["FLevel"],
                    dr["Code"],
                    dr["UName"],
                    dr["PName"],
                    dr["EName"],
                    dr["ObjectiveCategoryName"],
                    dr["Content"],
                    dr["Comment"],
                    dr["ValidFrom"],
                    dr["ValidTo"],
                    dr["FRemark"],
                    dr["WeightString"],
                    dr["EssentialityName"],
                    dr["DoSenderName"],
                    dr["FAppraiser"],
                    dr["IsSendDownString"],
                    dr["IsAppraisalString"],
                    dr["EmpStatus"],
                    dr["PerformerID"], //绩效的员工id放在row末尾
                    dr["ExamType"],
                    dr["SolutionID"]
                    });

                    // 找到下级
                    DataRow[] drLow = tbReportData.Select(string.Format("FParentID = '{0}'", dr["Id"]), "Code ASC");
                    // Children are found by matching FParentID to the parent's Id; a level-1 row
                    // coded 01 with children coded 0102 and 0101 comes out in the order 01, 0101,
                    // 0102.
                    foreach (DataRow childRow in drLow)
                    {
                        newdt.Rows.Add(new object[] 
                        {childRow["Id"],
                        childRow["FParentId"],
                        childRow["FLevel"],
                        childRow["Code"],
                        childRow["UName"],
                        childRow["PName"],
                        childRow["EName"],
                        childRow["ObjectiveCategoryName"],
                        childRow["Content"],
                        childRow["Comment"],
                        childRow["ValidFrom"],
                        childRow["ValidTo"],
                        childRow["FRemark"],
                        childRow["WeightString"],
                        childRow["EssentialityName"],
                        childRow["DoSenderName"],
                        childRow["FAppraiser"],
                        childRow["IsSendDownString"],
                        childRow["IsAppraisalString"],
                        childRow["EmpStatus"],
                        childRow["PerformerID"], //绩效的员工id放在row末尾
                        childRow["ExamType"],
                        childRow["SolutionID"]
                        });
                    }
                }
                return newdt;
            }
            return new DataTable();
        }
        /// <summary>
        /// 取得原始数据
        /// </summary>
        /// <param name="expMsg"></param>
        /// <returns></returns>
        DataTable GetDataSource(out string expMsg)
        {
            // expMsg stays empty unless the schema query throws.
            expMsg = "";
            if (Request["actionfrom"] != null && Request["actionfrom"].Length > 0
                && Request["actionfrom"] == "viewobj")
            {
                // The viewobj path does not use the saved query scheme and reads the performer's
                // own objectives instead; its table is stored in the session under the same key as
                // the schema path uses.
                DataTable dataTable = GetDataListByEmid();

                Session["ObjectiveReportDt"] = dataTable;
                return dataTable;
            }
            else
            {
                // The saved query scheme is looked up by the Type query value; its XML supplies
                // the select list, filter, sort order and advanced options used below.
                SchemaSession se = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                System.Xml.XmlDocument Document = se.SchemaContent;
                #region 目标单前需要一些参数
                // Each returned permission range is used as a prefix of organization unit codes.
                string[] records = WebUtils.GetUserPermissionRanges(new Guid("3d183818-b506-4b70-b468-344b07e0a730"));

                string Filterappqurestion = "";
                // Ranges become an OR of prefix matches, so ranges 01 and 02 give roughly AND ( (
                // UCode Like '01%') OR ( UCode Like '02%') ); with no ranges the clause is AND
                // (1=2), so a user without any range gets no rows.
                for (int i = 0; i < records.Length; i++)
                {
                    if (i == 0)
                    {
                        Filterappqurestion = " AND (";
                    }
                    else
                    {
                        Filterappqurestion += " OR ";
                    }
                    Filterappqurestion = Filterappqurestion + " ( UCode Like '" + records[i].Replace("'", "''") + "%') ";
                }
                if (Filterappqurestion != "")
                {
                    Filterappqurestion += ")";
                }
                else
                {
                    Filterappqurestion = " AND (1=2)";
                }
                #endregion
                //考核级别是个人目标
                string select = SchemaConvert.GetSqlSelect(Document);
                if (IsEmpExamType)
                {
                    // The view's Id column is put first in a chosen select list; an empty list
                    // selects every column.
                    select = (select == "" ? "*" : " v_Report_Objective.Id, " + select);
                }
                else
                {
                    select = (select == "" ? "*" : " HR_V_Report_Objective_Unit.Id, " + select);
                }
                // An empty filter becomes 1 <> 2, which is always true, so the AND clauses
                // appended later still follow a valid WHERE.
                string where = SchemaConvert.GetSqlWhere(Document);
                where = (where == "" ? "1 <> 2" : where);
                // Without a saved sort order, rows are ordered by PCode for personal or UCode for
                // organization objectives, then by performer, period and objective code.
                string order = SchemaConvert.GetSqlOrder(Document);
                if (IsEmpExamType)
                {
                    order = (order == "" ? " Order By v_Report_Objective.PCode,v_Report_Objective.PerformerID,v_Report_Objective.PeriodID,v_Report_Objective.Code " : " Order By " + order);
                }
                else
                {
                    order = (order == "" ? " Order By HR_V_Report_Objective_Unit.UCode,HR_V_Report_Objective_Unit.PerformerID,HR_V_Report_Objective_Unit.PeriodID,HR_V_Report_Objective_Unit.Code " : " Order By " + order);
                }
                // get schma Advance
                string schmaAdvance = SchemaConvert.GetSqlAdvance(Document);
                // The advanced options form a tilde-separated string: the third part, when longer
                // than one character, is comma-separated and its second item is a semicolon list
                // of organization unit ids, and the fifth part holds period ids whose kind the
                // sixth part names.
                string[] ggl = schmaAdvance.Split('~');

                string It = "";
                if (ggl[2].Length > 1)
                {
                    string[] orgConditionParts = ggl[2].Split(',');
                    It = orgConditionParts[1];
                }
                string Ggi = "";
                string Ggo = "";
                string Guo = "";
                string Gguo1 = "";
                string Gguo2 = "";
                if (ggl.Length > 3)
                {
                    //添加日期查询判断条件
                    if (ggl[5] == "gatherperiod")
                    {
                        //汇总方案ggl[4]
                        Ggi = ggl[4];
                    }
                    else
                    {
                        //考核方案ggl[4]
                        Ggo = ggl[4];
                    }
                    //添加组织机构查询判断条件
                    if (It != "")
                    {
                        // Each unit id is looked up and its code used as a prefix; units coded 01
                        // and 0203 give " and ( UCode like '01%' or UCode like '0203%' ) " once
                        // the leading "or" is removed.
                        string[] it = It.Split(';');
                        string uidStr = "";
                        for (int i = 0; i < it.Length; i++)
                        {
                            OrganizationalUnit ounit = OrganizationalUnit.GetOrganizationalUnit(new System.Guid(it[i]));
                            string ounitCode = ounit.Code;
                            Guo = Guo + "or UCode like '" + ounitCode.Replace("'", "''") + "%' ";
                        }
                        if (Guo.StartsWith("or"))
                        {
                            Guo = Guo.Remove(0, 2);
                        }
                        if (Guo.Length > 3)
                        {
                            Guo = " and (" + Guo + ") ";

                        }
                    }
                    // An empty id string still yields '' from GetFilterIdSQL, only two characters,
                    // so the length checks below add an IN clause only when at least one real id
                    // is present.
                    string gatherstr = GetFilterIdSQL(Ggi);
                    string periodstr = GetFilterIdSQL(Ggo);
                    if (gatherstr.Length > 3)
                    {
                        Gguo1 = " and GatherPeriodID in (" + gatherstr + ") ";
                    }
                    if (periodstr.Length > 3)
                    {
                        Gguo2 = " and PeriodID in (" + periodstr + ") ";
                    }

                }
                bool IsHistoryPeriod = false;//是否历史方案
                string Ggi1 = "";
                string Ggi1a1 = "";
                if (Ggi1 != "")
                {
                    //实时考核期间做为过滤条件
                    string[] ywef = ggl[4].Split(';');
                    for (int i = 0; i < ywef.Length; i++)
                    {
                        if (Ggi1a1 == "")
                        {
                            Ggi1a1 = " AND PeriodID In ('" + ywef[i] + "'";
                            Period p = Period.GetPeriod(new Guid(ywef[i]));
                            if (p == null)
                            {
                                HistoryPeriod hp = HistoryPeriod.GetHistoryPeriod(new Guid(ywef[i]));
                                if (hp != null)
                                {
                                    IsHistoryPeriod = true;
                                }
                            }
                        }
                        else
                        {
                            Ggi1a1 = Ggi1a1 + ",'" + ywef[i] + "'";
                        }
                    }
                    if (Ggi1a1 != "")
                    {
                        Ggi1a1 = Ggi1a1 + ") ";
                    }
                }
                //求考核方案是历史方案 暂时不考虑是考核方案混用的情况
                string Guet = "";
                if (IsHistoryPeriod == false)
                {
                    // PerformerID, ExamType and SolutionID are appended so SetSenderName can work
                    // row by row and Page_Load can drop them from the printed columns.
                    string view = "";
                    if (IsEmpExamType)
                    {
                        view = "v_Report_Objective";
                    }
                    else
                    {
                        view = "HR_V_Report_Objective_Unit";
                    }
                    select = select + ",PerformerID,ExamType,SolutionID";
                    // Every appended clause starts with its own AND, which relies on the where
                    // text never being empty.
                    Guet = "Select " + select + " From " + view + " Where " + where + Guo + Gguo1 + Gguo2 + Filterappqurestion + order;
                }
                else
                {
                    Guet = "Select " + select + " From v_Report_APD_Objective Where " + where + " " + Gguo2 + Guo + Filterappqurestion + order;
                    Guet = Guet.Replace("v_Report_Objective", "v_Report_APD_Objective");
                }
                // A failing query is reported through expMsg with a null result instead of an
                // exception, leaving Page_Load to show the message and end the response.
                try
                {
                    DataTable dt = Objective.GetObjectiveDataTable(Guet);
                    // The sender column is filled before the table is stored in the session, so
                    // the stored copy already holds the sender names.
                    SetSenderName(ref dt);
                    Session["ObjectiveReportDt"] = dt;
                    return dt;
                }
                catch (Exception err)
                {
                    expMsg = err.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Turns a semicolon list into a quoted, comma-separated list for an IN clause, doubling
        /// any single quote; "a;b" becomes 'a','b' and an empty string becomes ''.
        /// </summary>
        private string GetFilterIdSQL(string ids)
        {
            string quotedIds = "";
            string IDS = ids.Trim();
            string[] gids = IDS.Split(';');
            for (int q = 0; q < gids.Length; q++)
            {
                quotedIds = quotedIds + ",'" + gids[q].Replace("'", "''") + "'";
            }
            if (quotedIds.StartsWith(","))
            {
                quotedIds = quotedIds.Remove(0, 1);
            }
            return quotedIds;
        }

        /// <summary>
        /// 设置目标备选下达人
        /// </summary>
        /// <param name="dt">数据的DataTable</param>
        void SetSenderName(ref DataTable dt)
        {
            // Runs only when the saved scheme selected the column whose name is the localized
            // 备选下达人 text; each row then costs one stored procedure call.
            if (dt.Rows.Count > 0)
            {
                string strPerformerId = "";
                string strSolutionId = "";
                int examType = 0;
                string strSender = "";
                string fieldName = HRResource.GetResource("备选下达人", "009036042840");//"备选下达人";
                if (dt.Columns.Contains(fieldName))
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        strPerformerId = drow["PerformerID"].ToString();
                        strSolutionId = drow["SolutionID"].ToString();
                        // 0 is the fallback value handed to GetInt32Value for this column.
                        examType = DbUtils.GetInt32Value(drow["ExamType"], 0);
                        strSender = GetSenderNameBySP(strPerformerId, strSolutionId, examType);
                        // Writes into the same table that GetDataSource stores in the session and
                        // returns.
                        drow[fieldName] = strSender;
                    }
                }
            }
        }

        /// <summary>
        /// 调用存储过程，获取目标备选下达人
        /// </summary>
        /// <param name="performerId"></param>
        /// <param name="solutionid"></param>
        /// <param name="examType"></param>
        /// <returns></returns>
        string GetSenderNameBySP(string performerId, string solutionid, int examType)
        {
            // Ids are sent as text of at most 40 characters; the result is the first column of the
            // first returned row, or an empty string when the procedure returns no rows.
            string strResult = "";
            string spName = "HR_P_AP_GetSenderName";
            DataTable returnDt;
            DbUtils.RunStoredProcedure(spName, out returnDt,
                DbUtils.MakeNVarCharInParam("performerId", performerId, 40),
                DbUtils.MakeNVarCharInParam("solutionid", solutionid, 40),
                DbUtils.MakeInt32InParam("examType", examType)
              );
            if (returnDt.Rows.Count > 0)
            {
                strResult = returnDt.Rows[0][0].ToString();
            }
            return strResult;
        }

		/// <summary>
		/// 获取目标下达人
		/// </summary>
		/// <param name="performerId"></param>
		/// <param name="examType"></param>
		/// <returns></returns>
		string GetSenderName(string performerId, int examType)
		{
			string senderNames = "";
			string returnString = "";
			Guid performerLinkID = new Guid(performerId);

			// 优先检查是否定义了备选下达人
			senderNames = Solution.GetSenderNames(performerLinkID);
			if (senderNames != "")
			{
				returnString = senderNames;
			}
			else
			{
				try
				{
					// 目标发送人
					if (examType == (int)ExamTypeEnum.OE)
					{
						Employee performer = new Employee(performerLinkID);
						returnString = performer.OrganizationalUnit.HigherUp.Principal.Name;
					}
					else
					{
						OrganizationalUnit ounit = OrganizationalUnit.GetOrganizationalUnit(performerLinkID);
						OrganizationalUnit higherUp = ounit.HigherUp;
						
						if (higherUp.Principal.Name.Trim() == "")
						{
							returnString = HRResource.GetResource("(无默认目标下达人)", "009036042834");
						}
						else
						{
							returnString = higherUp.Principal.Name + HRResource.GetResource("(默认)","009036040170");
						}
					}
				}
				catch
				{//姓名为空
					returnString = HRResource.GetResource("(无默认目标下达人)", "009036042834");
				}
			}
			return returnString;

		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// page raises its Load event.
		/// </summary>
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

        /// <summary>
        /// Filled only in the viewobj path, from the first data row's EName and UName.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblEmpName;
        protected System.Web.UI.WebControls.Label lblUnitName;
}
}
