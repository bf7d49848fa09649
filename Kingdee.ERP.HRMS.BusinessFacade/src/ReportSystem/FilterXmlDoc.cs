/*
 * Turns a report or filter type code into the XmlDocument that a query and statistics condition
 * frame is built from. GetXmlDoc checks the code, switches on it, and hands it (or a fixed report
 * name, title and page URLs) to a builder class from the matching HR module, returning whatever
 * that builder produces. Codes that match no case go to disposeType, which only recognises a
 * "DPAExcel" prefix before a '|' and otherwise yields null. The exam type and scheme id fixed at
 * construction are read only by GetActualRptXmlDoc and GetAppraisalInterviewXmlDoc, and the latter
 * also reads the current HTTP session. userAccount is forwarded only to the per-user builders and
 * is ignored for every other code.
 */
using System;
using System.Xml;
using System.Web;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade.TrainningSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 查询、统计条件框架中所需XML文件
    /// </summary>
    public class FilterXmlDoc
    {
        /// <summary>
        /// Exam type, read by GetActualRptXmlDoc (passed on to ActualDetailXmlDoc) and by
        /// GetAppraisalInterviewXmlDoc, where only the value 0 lets a session or saved-scheme
        /// selection through; it stays 0 when the parameterless constructor is used.
        /// </summary>
        private int __examType;
        /// <summary>
        /// Filter scheme id, Guid.Empty unless the three-argument constructor supplies it;
        /// GetAppraisalInterviewXmlDoc loads a FilterSchema only when it is not Guid.Empty, and
        /// GetActualRptXmlDoc passes it on unchanged.
        /// </summary>
        private Guid __schemeId;

        /// <summary>
        /// Leaves exam type 0 and scheme id Guid.Empty, so GetAppraisalInterviewXmlDoc falls back
        /// to the session value or an empty selection.
        /// </summary>
        public FilterXmlDoc()
        { }

        /// <summary>
        /// Sets only the exam type; the scheme id stays Guid.Empty, so this instance never loads a
        /// saved FilterSchema.
        /// </summary>
        public FilterXmlDoc(int examType)
        {
            __examType = examType;
        }

        /// <summary>
        /// Both fields are set once here and never changed afterwards, so one instance always
        /// builds documents for the same exam type and scheme.
        /// </summary>
        public FilterXmlDoc(int examType, Guid schemeId)
        {
            __examType = examType;
            __schemeId = schemeId;
        }

        /// <summary>
        /// 加载顶层条件控制区XML
        /// </summary>
        /// <param name="type">功能类型</param>
        /// <returns>指定功能类型的XML文件</returns>
        public XmlDocument GetXmlDoc(string type, string userAccount)
        {
            // Both null and the empty string raise ArgumentNullException without a parameter name;
            // a blank code such as " " passes this check, matches no case, reaches disposeType and
            // comes back as null.
            if (type == null || type == "")
            {
                throw new System.ArgumentNullException();
            }
            XmlDocument xmlDoc = null;
            // C# matches case labels by value regardless of where they are written, so the cases
            // placed after default below are still reached for their exact codes; default runs
            // only when no label anywhere in the switch matches.
            switch (type)
            {
                case "YGPCX"://员工批量查询.

                    // Branches that call a builder with no arguments, like this one, leave the
                    // whole document to that builder; the incoming code is not passed on.
                    xmlDoc = GetEmployeeBatchXmlDoc();
                    break;
                case "YGKQ"://员工考勤报表
                    xmlDoc = GetAttendanceXmlDoc();
                    break;
                case "KQTJBB":
                    xmlDoc = GetAttendanceXmlDoc2();
                    break;
                case "JQGL":
                    xmlDoc = GetVocationTypeQuotaXML();
                    break;
                case "TrainningNoteReport"://员工培训报表
                    xmlDoc = GetEmpTrainXmlDoc(type);
                    break;
                case "HTGL"://合同管理
                    // The contract codes are passed as literals equal to the matched code, so
                    // ContractControlReport tells these four views, and EmpContractReport further
                    // down, apart by that string.
                    xmlDoc = GetContractOfEmployeesManageXML("HTGL");
                    break;
                case "MYHT"://合同续订
                    xmlDoc = GetContractOfEmployeesManageXML("MYHT");
                    break;
                case "YYXHT"://员工需要续合同员工高级查询报表
                    xmlDoc = GetContractOfEmployeesManageXML("YYXHT");
                    break;
                case "YHTWYW"://员工续合同完毕员工高级查询报表
                    xmlDoc = GetContractOfEmployeesManageXML("YHTWYW");
                    break;
                case "PreviseAdvSearch":
                    // The previse builder is given "CustomEmpDetailInfo", not "PreviseAdvSearch",
                    // so it is asked for the same report name as the next case but through
                    // PreviseXMLDoc instead of ReportXmlDoc.
                    xmlDoc = GetEmployeePreviseXmlDoc("CustomEmpDetailInfo");
                    break;
                case "CustomEmpDetailInfo":
                    xmlDoc = GetEmployeeAllXmlDoc("CustomEmpDetailInfo");
                    break;
                case "CustomUnitEmployeeStat":
                    xmlDoc = GetUnitEmployeeStatXmlDoc("CustomUnitEmployeeStat");
                    break;
                case "TRMReport":
                    // TRMReport, RecruitReport and the common and applicant codes all use
                    // TRMPhaseXmlDoc, but through three different methods: GetXmlDoc,
                    // GetRecruitReportXmlDoc2 and GetRecruitXmlDoc.
                    xmlDoc = GetTRMXmlDoc(type);
                    break;
                case "CommonReport":
                    xmlDoc = GetRecruitXmlDoc(type);
                    break;
                case "RecruitReport":
                    xmlDoc = GetRecruitReportXmlDoc(type);
                    break;
                case "ApplicantInfoSelect":
                    xmlDoc = GetRecruitXmlDoc(type);
                    break;
                case "ApplicantInterviewSelect":
                    xmlDoc = GetRecruitXmlDoc(type);
                    break;
                case "ApplicantMothballSelect":
                    xmlDoc = GetRecruitXmlDoc(type);
                    break;
                case "ApplicantHireSelect":
                    xmlDoc = GetRecruitXmlDoc(type);
                    break;
                case "HRPlanRpt":
                    // Reports built through GetRptXmlDoc pass a report code, a display title and
                    // the advanced condition page; where a statistic-mode page exists the
                    // four-argument form adds it, e.g. CurrUnitEmpAmountRpt gets
                    // EmpAmountStat_Select as the advanced page and EmpAmountStat_Advance as the
                    // statistic page.
                    xmlDoc = GetRptXmlDoc("HRPlanRpt", "年度人力资源规划表", "../Report/YearlyHRPlan_Select.aspx");
                    break;
                case "UnitMonthlyEmpAmountRpt":
                    xmlDoc = GetRptXmlDoc("UnitMonthlyEmpAmountRpt", "组织每月实有人数统计表", "../Report/UnitMonthlyEmpAmount_Select.aspx");
                    break;
                case "CurrUnitEmpAmountRpt":
                    xmlDoc = GetRptXmlDoc("CurrUnitEmpAmountRpt", "组织现有人数统计表", "../Report/EmpAmountStat_Select.aspx", "../Report/EmpAmountStat_Advance.aspx");
                    break;
                case "EmpStatusChangeInfo":
                    xmlDoc = GetRptXmlDoc("EmpStatusChangeInfo", "职员动态一览表", "../Report/EmpStatusChangeInfo_Select.aspx", "../Report/EmpStatusChangeInfo_StatSet.aspx");
                    break;
                case "EmpRedeployInfo":
                    xmlDoc = GetRptXmlDoc("EmpRedeployInfo", "职员异动情况分析表", "../Report/EmpRedeployInfo_Select.aspx");
                    break;
                case "EmpCountByWeight":
                    xmlDoc = GetRptXmlDoc("EmpCountByWeight", "加权人数统计表", "../Report/EmpRedeployInfo_Select.aspx");
                    break;
                case "EmpNewInfoRpt":
                    xmlDoc = GetRptXmlDoc("EmpNewInfoRpt", "新入职职员基本情况统计表", "../Report/HRNewEmployeeInfoReport_Select.aspx", "../Report/HRNewEmployeeInfoReport_StatSet.aspx");
                    break;
                case "EmpDimissionInfoRpt":
                    xmlDoc = GetRptXmlDoc("EmpDimissionInfoRpt", "离职职员基本情况统计表", "../Report/HRDimissionEmployeeInfoReport_Select.aspx", "../Report/HRDimissionEmployeeInfoReport_StatSet.aspx");
                    break;
                case "UnitActualReport":
                    // UnitActualReport and PersonalActualReport are the only codes whose result
                    // depends on the constructor's exam type and scheme id.
                    xmlDoc = GetActualRptXmlDoc("UnitActualReport");
                    break;
                case "PersonalActualReport":
                    xmlDoc = GetActualRptXmlDoc("PersonalActualReport");
                    break;
                case "ReqPositionImport":
                    xmlDoc = GetRptXmlDoc("ReqPositionImport", "用工需求导入", "../RCManage/ReqPositionImport_Advance.aspx");
                    break;
                //社会保险统计条件
                case "INSEntryFilter": //社保登记统计条件界面
                case "INSAccountFilter":
                case "INSWasteFilter":
                case "INSEntityEmpFilter":
                case "INSWBRPT":
                case "INSAccountMouthRecRPT":
                case "INSAccountDetailRPT":
                case "INSTypeMonthRecRPT":
                case "INSItemMonthRecRPT":
                case "INSAccountItemMonthRecRPT":
                case "INSItemList":
                case "INSReasonList":
                    // Every social insurance code listed above falls through to this one call and
                    // is forwarded unchanged, so INSFilterXml chooses the layout from the code
                    // string.
                    xmlDoc = GetINSXmlDoc(type);
                    break;
                //发工资本人查询
                case "PersonalPayQuery":
                    // Pay, fund and attendance collect queries send userAccount to the builder
                    // along with the report name.
                    xmlDoc = GetPersonalPay(type, userAccount);
                    break;
                case "PersonalFundQuery":
                    xmlDoc = GetPersonalFund(type, userAccount);
                    break;
                case "ATSCollectQuery":
                    xmlDoc = GetAttendanceCollect("ATSCollectQuery", userAccount);
                    break;
                //绩效工资统计条件
                //************** 薪资点数统计
                case "SalaryPointGradeFilter":
                    // Each salary code below goes to SLFilterXml with its own code; they are
                    // written as separate cases but behave exactly like stacked labels.
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                //************** 薪资标准的编辑条件
                case "SLDefGradeEdit":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLDefSalaryEdit":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLRptSPStandard":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLRptDefGradeDetail":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLRptDefValueDetail":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLRptDefValueStatistic":
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLPointSTDetail"://薪资-薪点明细
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                case "SLSalaryDataToPA"://薪资-由薪资导入绩效数据
                    xmlDoc = GetSLXmlDoc(type);
                    break;
                //绩效工资计算
                case "DPACalc":
                case "DPADetail":
                case "DPAEditAndAudit"://绩效工资录入与审核
                    // DPA codes reach GetDPAXmlDoc here by exact match; codes of the form
                    // "DPAExcel|..." reach the same method through disposeType with the whole
                    // string.
                    xmlDoc = GetDPAXmlDoc(type);
                    break;
                //职员信息处理
                case "PAIEmployeeChangeConfirm":
                case "PAIDeptChangeConfirm":
                case "PAIPositionChangeConfirm":
                case "PAIUsingJX":
                case "PAIUsingKQ":
                case "PAIUsingTotal":
                case "PAIUsingSB":
                case "PAIUsingNZ":
                case "PAIEmployeePropRpt":
                case "PAIUnitGradeRpt":
                case "PAISalaryClassStatRpt":
                    // The PAI codes share one builder, which also receives userAccount, so the
                    // same code can yield different documents for different users.
                    xmlDoc = GetPAIXmlDoc(type, userAccount);
                    break;
                case "GroupHRStat":
                    xmlDoc = GetGroupHRStat(type);
                    break;
                case "CompetencyResultView":
                    xmlDoc = GetCompetencyResultViewDoc(type);
                    break;
                //素质符合度查询报表（推断：树中没有其定义；高级页面 CompetencyMatchReportAdvance 按 SchemaId 读回方案）
                case "CompetencyMatchReport":
                    xmlDoc = GetRptXmlDoc("CompetencyMatchReport", "素质符合度查询报表", "../CMPManage/CompetencyMatchReportAdvance.aspx");
                    break;
                //素质指标明细、统计报表与职位素质要求分配结果（推断：树中没有其定义；高级页面按 SchemaId 读回方案）
                case "CompetencyDetailReport":
                    xmlDoc = GetRptXmlDoc("CompetencyDetailReport", "素质指标明细报表", "../CMPManage/CompetencyDetailReportAdvance.aspx");
                    break;
                case "CompetencyStatisticReport":
                    xmlDoc = GetRptXmlDoc("CompetencyStatisticReport", "素质指标统计报表", "../CMPManage/CompetencyStatisticReportAdvance.aspx");
                    break;
                case "PositionCompetencyView":
                    xmlDoc = GetRptXmlDoc("PositionCompetencyView", "职位素质要求分配结果", "../CMPManage/PositionCompetencyFilter.aspx");
                    break;
                //360度评估统计分析报表（推断：树中没有其定义；高级页面 EmpSurveyStatisticReport_Advance 按 SchemaId 读回方案）
                case "EmpSurveyStatisticReport":
                    xmlDoc = GetRptXmlDoc("EmpSurveyStatisticReport", "360度评估统计分析报表", "../Appraisal/EmpSurveyStatisticReport_Advance.aspx");
                    break;
                //业务目标查询、业务目标考核结果查询、员工工作职责完成度报表（推断：树中没有其定义；四个列表按高级页面
                //ObjectiveReportHighLevel 按 SchemaId 读回的同一格式读高级条件），职位工作职责完成度报表，个人绩效目标评分查询表
                //（推断：_Select 按 SchemaId 读回列表所读的高级条件，_Advance 读回统计方式）
                case "ObjectiveReport":
                    // The four objective and duty reports share ObjectiveReportHighLevel as their
                    // advanced page and differ only in report code and title.
                    xmlDoc = GetRptXmlDoc("ObjectiveReport", "个人业务目标查询", "../Appraisal/ObjectiveReportHighLevel.aspx");
                    break;
                case "ObjectiveUnitReport":
                    xmlDoc = GetRptXmlDoc("ObjectiveUnitReport", "组织业务目标查询", "../Appraisal/ObjectiveReportHighLevel.aspx");
                    break;
                case "ObjectiveDetailReport":
                    xmlDoc = GetRptXmlDoc("ObjectiveDetailReport", "业务目标考核结果查询", "../Appraisal/ObjectiveReportHighLevel.aspx");
                    break;
                case "EmployeeDutyDetailReport":
                    xmlDoc = GetRptXmlDoc("EmployeeDutyDetailReport", "员工工作职责完成度报表", "../Appraisal/ObjectiveReportHighLevel.aspx");
                    break;
                case "PositionFinishDetailReport":
                    xmlDoc = GetRptXmlDoc("PositionFinishDetailReport", "职位工作职责完成度报表", "../Appraisal/PositionFinishDetailReport_Advance.aspx");
                    break;
                case "AppraisalScorePersonalReport":
                    // This entry has separate _Select and _Advance pages, so it goes through the
                    // four-argument overload.
                    xmlDoc = GetRptXmlDoc("AppraisalScorePersonalReport", "个人绩效目标评分查询表", "../Appraisal/AppraisalScorePersonalReport_Select.aspx", "../Appraisal/AppraisalScorePersonalReport_Advance.aspx");
                    break;
                /**************************************
                 * 组织任职人数分类统计  组织任职人数分类统计
                 * ***********************************/
                case "PositionSettingForUnitInfo":
                    // Both position-setting reports supply an _Advance page as the advanced
                    // condition page and a _Stat page as the statistic page.
                    xmlDoc = GetRptXmlDoc("PositionSettingForUnitInfo",
                                         "组织任职人数分类统计表",
                                         "../Report/PositionSettingForUnit_Advance.aspx",
                                         "../Report/PositionSettingForUnit_Stat.aspx");
                    break;
                case "PositionSettingForPositionInfo":
                    xmlDoc = GetRptXmlDoc("PositionSettingForPositionInfo",
                                          "职位任职人数分类统计表",
                                          "../Report/PositionSettingForPosition_Advance.aspx",
                                          "../Report/PositionSettingForPosition_Stat.aspx");
                    break;
                /**************************************
                * 合同明细表 
                * ***********************************/
                case "EmpContractReport":
                    xmlDoc = GetContractOfEmployeesManageXML("EmpContractReport");
                    break;
                case "InUnactivatedServiceEmployeeReport":
                case "RetireEmployeeReport":
                case "DimissionEmployeeReport":
                    // OutOfPositionFactory picks the implementation from the code, and the same
                    // code is passed again to GetXmlDoc on the returned object.
                    xmlDoc = GetOutOfPositionXmlDoc(type);
                    break;
                case "PersinalCalcAttendQuery":
                    // This case builds its own PersonalCalcAttendFilterXmlDoc and passes a literal
                    // equal to the matched label, together with userAccount.
                    PersonalCalcAttendFilterXmlDoc personalCalcAttendFilterXmlDoc = new PersonalCalcAttendFilterXmlDoc();
                    xmlDoc = personalCalcAttendFilterXmlDoc.GetXmlDoc("PersinalCalcAttendQuery", userAccount);
                    break;
                default:
                    // Reached only for codes with no exact label anywhere in the switch; a null
                    // from disposeType is returned to the caller as is.
                    xmlDoc = disposeType(type);
                    break;
                //后备人才
                case "ReserveHumanBaseInfo":
                    // The reserve talent builder gets the title plus the Advance and Stat pages
                    // for its condition frame.
                    xmlDoc = GetReserveHumanXmlDoc("ReserveHumanBaseInfo",
                                                   "后备人才信息表",
                                                   "../Report/ReserveHumanBaseAdvance.aspx",
                                                   "../Report/ReserveHumanBaseStat.aspx");
                    break;

                //职员薪资查看
                case "EmployeeSalaryView":
                    // Unlike the other report builders taking a title and two pages, the salary
                    // view also receives userAccount as a fifth argument.
                    xmlDoc = GetEmployeeSalaryViewXmlDoc("EmployeeSalaryView",
                                                   "职员薪资查看信息表",
                                                   "../Report/EmployeeSalaryViewCondition.aspx",
                                                   "../Report/EmployeeSalaryViewAdvance.aspx",
                                                   userAccount);
                    break;

                //职员基本信息查看
                case "EmployeeInfo":
                    xmlDoc = GetEmployeeInfoXmlDoc();
                    break;

                #region 职员基本信息统计表
                case "EmpBaseInfoRpt":
                    xmlDoc = GetHRBaseInfoReportXmlDoc("EmpBaseInfoRpt");
                    break;
                #endregion

                //薪资历史统计报表
                case "SLHistoryRpt":
                    xmlDoc = GetSLHistoryRptXmlDoc(type);
                    break;

                //月度面谈追踪统计
                case "AppraisalInterviewTrackReport":
                    xmlDoc = GetAppraisalInterviewXmlDoc();
                    break;
                //绩效等级分布统计
                case "AppraisalLevelStatistics":
                    xmlDoc = GetAppraisalLevelStatisticsXmlDoc();
                    break;
                //绩效考核结果、录入个人/组织考核结果、考核进度跟踪报表（推断：树中没有其定义；高级页面为各列表“过滤”所开的页面，按 SchemaId 读回方案）
                case "AppraisalReport":
                    // These advanced page URLs carry an advance query parameter;
                    // ProcessControlReport and EmpCustomSurveyReport open the same page and are
                    // told apart only by advance=menuPersonal versus advance=menuCustomSurvey.
                    xmlDoc = GetRptXmlDoc("AppraisalReport", "绩效考核结果报表", "../Appraisal/AppraisalReport_Advance.aspx?advance=menuPersonal");
                    break;
                case "AppraisalResultReport":
                    xmlDoc = GetRptXmlDoc("AppraisalResultReport", "录入个人考核结果", "../Appraisal/AppraisalResultReport_Advance.aspx?advance=menu");
                    break;
                case "AppraisalResultOrgUnitReport":
                    xmlDoc = GetRptXmlDoc("AppraisalResultOrgUnitReport", "录入组织考核结果", "../Appraisal/AppraisalResultOrgUnitReport_Advance.aspx?advance=menuOrgUnit");
                    break;
                case "ProcessControlReport":
                    xmlDoc = GetRptXmlDoc("ProcessControlReport", "绩效考核进度跟踪表", "../Appraisal/ProcessControlReport_Advance.aspx?advance=menuPersonal");
                    break;
                case "EmpCustomSurveyReport":
                    xmlDoc = GetRptXmlDoc("EmpCustomSurveyReport", "360度自选评估进度跟踪表", "../Appraisal/ProcessControlReport_Advance.aspx?advance=menuCustomSurvey");
                    break;
                case "PaTypeScheme":
                    xmlDoc = GetPaTypeSchemeXmlDoc();
                    break;
            }
            // Null only when disposeType found nothing; every matched case assigns a builder's
            // result.
            return xmlDoc;
        }

        /// <summary>
        /// String.Split always returns at least one element, so SpecialTypes[0] exists even without
        /// a '|': "DPAExcel|X" gives "DPAExcel" and matches, "DPAExcel" alone also matches, and any
        /// other first segment leaves Xmldoc null.
        /// </summary>
        private XmlDocument disposeType(string specialType)
        {
            // 符号specialType.Split('|')[0]是一级区分标志
            string[] SpecialTypes = specialType.Split('|');
            XmlDocument Xmldoc = null;
            switch (SpecialTypes[0])
            {
                //绩效工资录入与审核
                case "DPAExcel":
                    // The full string, not just the first segment, goes on, so DPAFilterXml also
                    // receives whatever follows the '|'.
                    Xmldoc = GetDPAXmlDoc(specialType);
                    break;
            }
            return Xmldoc;
        }

        private XmlDocument GetPaTypeSchemeXmlDoc()
        {
            // The appraisal type scheme document comes entirely from PaTypeSchemeXml; neither the
            // fields nor userAccount are used.
            PaTypeSchemeXml paTypeSchemeXml = new PaTypeSchemeXml();
            return paTypeSchemeXml.GetSchemeOfPaType();
        }


        /// <summary>
        /// 员工批量查询XML文档
        /// </summary>
        /// <returns>XML文档</returns>
        private XmlDocument GetEmployeeBatchXmlDoc()
        {
            // Each helper below creates a fresh builder for the call and returns its document
            // directly; nothing is cached on this object, so repeated calls build the document
            // again.
            EmployeeBatchXmlDoc xmlDoc = new EmployeeBatchXmlDoc();
            return xmlDoc.GetEmployeeBatchXmlDoc();
        }
        /// <summary>
        /// 获取员工考勤报表XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetAttendanceXmlDoc()
        {
            // YGKQ and KQTJBB share AttendanceControlReport and differ only by calling GetReport
            // versus GetReport2.
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceControlReport ctrlRpt = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceControlReport();
            return ctrlRpt.GetReport();
        }
        /// <summary>
        /// 获取员工考勤报表2XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetAttendanceXmlDoc2()
        {
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceControlReport ctrlRpt = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceControlReport();
            return ctrlRpt.GetReport2();
        }
        private XmlDocument GetVocationTypeQuotaXML()
        {
            // Used for JQGL; no code or user is passed, so the builder decides the whole document.
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationControlReport vocationReport = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationControlReport();
            return vocationReport.GetVocationTypeQuotaReport();
        }

        /// <summary>
        /// 员工合同管理报表XML文件
        /// </summary>
        /// <returns>返回的XML文件</returns>
        private XmlDocument GetContractOfEmployeesManageXML(string type)
        {
            // type selects the contract view inside ContractControlReport; every caller passes the
            // code it matched on.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport ctrlRpt = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport();
            return ctrlRpt.GetXmlDoc(type);
        }
        /// <summary>
        /// 获取员工报表XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetEmployeeAllXmlDoc(string reportName)
        {
            // ReportXmlDoc backs this method, GetEmpTrainXmlDoc, GetUnitEmployeeStatXmlDoc and
            // both GetRptXmlDoc overloads, each through a different method of it.
            ReportXmlDoc xmlDoc = new ReportXmlDoc();
            return xmlDoc.GetXmlDoc(reportName);
        }
        /// <summary>
        /// 取得开始使用单据XML明细
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetEmployeePreviseXmlDoc(string reportName)
        {
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.PreviseXMLDoc xmlDoc = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.PreviseXMLDoc();
            return xmlDoc.GetEmployeePreviseXmlDoc(reportName);
        }
        /// <summary>
        /// 职员培训报表XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetEmpTrainXmlDoc(string reportName)
        {
            ReportXmlDoc xmlDoc = new ReportXmlDoc();
            return xmlDoc.GetEmpTrainXmlDoc(reportName);
        }
        /// <summary>
        /// 变态时每个组织每月人数
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetUnitEmployeeStatXmlDoc(string reportName)
        {
            ReportXmlDoc xmlDoc = new ReportXmlDoc();
            return xmlDoc.GetUnitEmployeeStatXmlDoc(reportName);
        }

        /// <summary>
        /// 招聘进度看板XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetTRMXmlDoc(string reportName)
        {
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc xmlDoc = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc();
            return xmlDoc.GetXmlDoc(reportName);
        }

        /// <summary>
        /// Serves CommonReport and the four Applicant*Select codes, passing the incoming code so
        /// the builder can tell them apart.
        /// </summary>
        private XmlDocument GetRecruitXmlDoc(string reportName)
        {
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc xmlDoc = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc();
            return xmlDoc.GetRecruitXmlDoc(reportName);
        }


        /// <summary>
        /// 查询、统计条件框架中所需XML文档
        /// </summary>
        /// <param name="rptName">报表代号</param>
        /// <param name="rptDesc">报表描述</param>
        /// <param name="highLevelUrl">高级查询页面URL</param>
        /// <returns>XML文档</returns>
        private XmlDocument GetRptXmlDoc(string rptName, string rptDesc, string highLevelUrl)
        {
            // Three-argument form: only the advanced condition page, no statistic-mode page.
            ReportXmlDoc xmlDoc = new ReportXmlDoc();
            return xmlDoc.GetRptXmlDoc(rptName, rptDesc, highLevelUrl);
        }

        /// <summary>
        /// 查询、统计条件框架中所需XML文档
        /// </summary>
        /// <param name="rptName">报表代号</param>
        /// <param name="rptDesc">报表描述</param>
        /// <param name="highLevelUrl">高级查询页面URL</param>
        /// <param name="statisticModeUrl">统计模式页面URL</param>
        /// <returns>XML文档</returns>
        private XmlDocument GetRptXmlDoc(string rptName, string rptDesc, string highLevelUrl, string statisticModeUrl)
        {
            // Four-argument form adds the statistic-mode page as the last argument.
            ReportXmlDoc xmlDoc = new ReportXmlDoc();
            return xmlDoc.GetRptXmlDoc(rptName, rptDesc, highLevelUrl, statisticModeUrl);
        }


        /// <summary>
        /// 员工动态一览表XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetActualRptXmlDoc(string reportName)
        {
            // The only place where __examType and __schemeId reach a builder directly; reportName
            // distinguishes the unit and personal variants.
            ActualDetailXmlDoc actualRpt = new ActualDetailXmlDoc(__examType, __schemeId);
            return actualRpt.GetXmlDoc(reportName);
        }

        /// <summary>
        /// 社会保险XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetINSXmlDoc(string type)
        {
            // INSFilterXml is given the social insurance code as matched and chooses the layout
            // from it.
            Kingdee.ERP.HRMS.BusinessFacade.INSSystem.INSFilterXml insc = new Kingdee.ERP.HRMS.BusinessFacade.INSSystem.INSFilterXml();
            return insc.GetXmlDoc(type);
        }

        /// <summary>
        /// 薪资XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetSLXmlDoc(string type)
        {
            // GetSLHistoryRptXmlDoc creates the same SLFilterXml type, so SLHistoryRpt and the SL
            // codes share one builder.
            Kingdee.ERP.HRMS.BusinessFacade.SLSystem.SLFilterXml slx = new Kingdee.ERP.HRMS.BusinessFacade.SLSystem.SLFilterXml();
            return slx.GetXmlDoc(type);
        }

        /// <summary>
        /// 薪资绩效XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetDPAXmlDoc(string type)
        {
            // type is either an exact DPA code from GetXmlDoc or a full "DPAExcel|..." string from
            // disposeType.
            Kingdee.ERP.HRMS.BusinessFacade.DPASystem.DPAFilterXml dpax = new Kingdee.ERP.HRMS.BusinessFacade.DPASystem.DPAFilterXml();
            return dpax.GetXmlDoc(type);
        }
        /// <summary>
        /// 职员信息处理XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetPAIXmlDoc(string type, string userAccount)
        {
            // userAccount is forwarded together with the code, unlike most other module builders.
            Kingdee.ERP.HRMS.BusinessFacade.PAISystem.PAIFilterXml paifilterxml = new Kingdee.ERP.HRMS.BusinessFacade.PAISystem.PAIFilterXml();
            return paifilterxml.GetXmlDoc(type, userAccount);
        }
        /// <summary>
        /// 员工招聘报表XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetRecruitReportXmlDoc(string reportName)
        {
            // Calls GetRecruitReportXmlDoc2 rather than GetRecruitXmlDoc on the same
            // TRMPhaseXmlDoc type.
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc xmlDoc = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMPhaseXmlDoc();
            return xmlDoc.GetRecruitReportXmlDoc2(reportName);
        }
        /// <summary>
        /// 员工统计指标XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetGroupHRStat(string reportName)
        {
            // TargetXmlDoc receives the code GroupHRStat unchanged.
            Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget.TargetXmlDoc xmlDoc = new Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget.TargetXmlDoc();
            return xmlDoc.GetXmlDoc(reportName);
        }

        private XmlDocument GetCompetencyResultViewDoc(string reportName)
        {
            return new XmlDocument();
        }

        private XmlDocument GetOutOfPositionXmlDoc(string reportName)
        {
            // The factory chooses the BaseOutOfPosition object from reportName; from this switch
            // it receives only InUnactivatedServiceEmployeeReport, RetireEmployeeReport or
            // DimissionEmployeeReport.
            Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition.BaseOutOfPosition xmlDoc = Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition.OutOfPositionFactory.CreateOutOfPosition(reportName);

            return xmlDoc.GetXmlDoc(reportName);
        }


        /// <summary>
        /// 合同统计XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetContractRptXmlDoc(string reportName, string reportDesc, string highLevelUrl, string statisticModeUrl)
        {
            EmpContractReportXmlDoc xmldoc = new EmpContractReportXmlDoc();

            return xmldoc.GetContractRptXmlDoc(reportName, reportDesc, highLevelUrl, statisticModeUrl);
        }
        /// <summary>
        /// 后备人才职员录入XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetReserveHumanXmlDoc(string reportName, string reportDesc, string highLevelUrl, string statisticModeUrl)
        {
            // The title and both page URLs are passed through unchanged from the
            // ReserveHumanBaseInfo case.
            ReserveHumanXmlDoc xmldoc = new ReserveHumanXmlDoc();

            return xmldoc.GetReserveHumanXmlDoc(reportName, reportDesc, highLevelUrl, statisticModeUrl);
        }

        /// <summary>
        /// 职员薪资查看XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetEmployeeSalaryViewXmlDoc(string reportName, string reportDesc, string highLevelUrl, string statisticModeUrl, string userAccount)
        {
            // userAccount is forwarded after the two page URLs.
            EmployeeSalaryViewXmlDoc xmldoc = new EmployeeSalaryViewXmlDoc();

            return xmldoc.GetEmployeeSalaryViewXmlDoc(reportName, reportDesc, highLevelUrl, statisticModeUrl, userAccount);
        }

        /// <summary>
        /// 职员基本信息查看XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetEmployeeInfoXmlDoc()
        {
            // No arguments are passed; the builder supplies everything.
            EmployeeInfoXmlDoc xmldoc = new EmployeeInfoXmlDoc();
            return xmldoc.GetEmployeeInfoXmlDoc();
        }

        /// <summary>
        /// 获取职员基本信息统计表
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetHRBaseInfoReportXmlDoc(string type)
        {
            // type is always "EmpBaseInfoRpt" from the switch.
            HRBaseInfoReportXmlDoc xmlDoc = new HRBaseInfoReportXmlDoc();
            return xmlDoc.GetHRBaseInfoReportXmlDoc(type);
        }

        /// <summary>
        /// 薪资历史统计XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetSLHistoryRptXmlDoc(string type)
        {
            // Same SLFilterXml builder as GetSLXmlDoc, given the code unchanged.
            Kingdee.ERP.HRMS.BusinessFacade.SLSystem.SLFilterXml slx = new Kingdee.ERP.HRMS.BusinessFacade.SLSystem.SLFilterXml();
            return slx.GetXmlDoc(type);
        }

        /// <summary>
        /// 考核面谈催办的XML文件 月度面谈追踪统计
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetAppraisalInterviewXmlDoc()
        {
            // The selection handed to AppraisalInterviewXmlDoc is chosen in this order: a nonzero
            // exam type gives an empty array; otherwise a session entry
            // "AppraisalInterviewTrackReport" wins; otherwise, with a scheme id, the eighth '~'
            // segment of the saved HighLevels split on '|'; otherwise an empty array.
            string[] waitDisposalFollow;
            //考核计划
            if (__examType == 0)
            {
                // Needs HttpContext.Current and its Session whenever exam type is 0; outside a
                // request with session state this line throws NullReferenceException.
                if (HttpContext.Current.Session["AppraisalInterviewTrackReport"] == null)
                {
                    if (__schemeId != Guid.Empty)
                    {
                        FilterSchema oldSchema = new FilterSchema(__schemeId);
                        // HighLevels must have at least eight '~'-separated segments or [7] throws
                        // IndexOutOfRangeException; for "a~b~c~d~e~f~g~x|y" the segment is "x|y"
                        // and the array becomes {"x","y"}.
                        string info = oldSchema.HighLevels.Split('~')[7];
                        // An empty segment becomes an empty array, because "".Split('|') would
                        // give one empty string instead of no items.
                        if (info == "")
                        {
                            waitDisposalFollow = new string[0];
                        }
                        else
                        {
                            waitDisposalFollow = info.Split('|');
                        }
                    }
                    else
                    {
                        waitDisposalFollow = new string[0];
                    }
                }
                else
                {
                    // The as cast yields null rather than throwing if the session holds something
                    // other than a string[].
                    waitDisposalFollow = HttpContext.Current.Session["AppraisalInterviewTrackReport"] as string[];
                }
            }
            else
            {
                waitDisposalFollow = new string[0];
            }
            AppraisalInterviewXmlDoc appraisalInterviewXmlDoc = new AppraisalInterviewXmlDoc(waitDisposalFollow);
            return appraisalInterviewXmlDoc.GetXmlDoc();
        }

        /// <summary>
        /// 绩效等级分布统计的XML文件
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetAppraisalLevelStatisticsXmlDoc()
        {
            // No fields or arguments are used; the builder decides the whole document.
            AppraisalLevelStatisticsXmlDoc appraisalLevelStatisticsXmlDoc = new AppraisalLevelStatisticsXmlDoc();
            return appraisalLevelStatisticsXmlDoc.GetAppraisalLevelStatisticsXmlDoc();
        }
        //发工资本人查询
        private XmlDocument GetPersonalPay(string reportName, string userAccount)
        {
            // userAccount is forwarded along with the code PersonalPayQuery.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PersonalPayXmlDoc personalPayDoc = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PersonalPayXmlDoc();
            return personalPayDoc.GetXmlDoc(reportName, userAccount);
        }
        private XmlDocument GetPersonalFund(string reportName, string userAccount)
        {
            // userAccount is forwarded along with the code PersonalFundQuery.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PersonalFundXmlDoc personalFundDoc = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PersonalFundXmlDoc();
            return personalFundDoc.GetXmlDoc(reportName, userAccount);
        }
        //考勤汇总查询
        private XmlDocument GetAttendanceCollect(string reportName, string userAccount)
        {
            // reportName is always "ATSCollectQuery" from the switch, and userAccount is forwarded
            // with it.
            AttendanceCollectXmlDoc acDoc=new AttendanceCollectXmlDoc();
            return acDoc.GetXmlDoc(reportName,userAccount);
        }
    }
}
