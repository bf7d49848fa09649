/*
 * Serves calls from client-side script for salary standards, salary points, grade calculation,
 * salary calculation and salary bills. Page_Load reads the "source" request value, runs one
 * handler and writes that handler's string as the entire response. Handlers load the posted body
 * as XML and split its text on '~', ',', '|', tab or newline into GUIDs and values. They pass
 * these to SalaryPointstandard, DefSLItemGrade, DefSLPaItemValue and related business objects.
 * Several write operations run a worker inside RunInTransaction, and the simple wrappers turn
 * completion or any exception into "true" or "false". Two pieces of state are shared: calcEmp,
 * filled by the employee-count check and reused by grade calculation, and Ret, written by the
 * salary calculation worker and then reworked by its caller.
 */
using System;
using System.Collections;
using Kingdee.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR_SLBF;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Employ;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.HR_SLWeb.SLSystem {
    public partial class GetDataForClient : Kingdee.HR.Base.KDBasePage {

        /// <summary>
        /// Employee list for grade calculation, held in ViewState under "calcEmp"; reads return
        /// null when nothing is stored. CheckGradeCalcEmployeeCount stores its query result here,
        /// and DefGradeCalculate reuses it when present instead of querying again.
        /// </summary>
        private DataTable calcEmp {
            get {
                if (ViewState["calcEmp"] != null) {
                    return (DataTable)ViewState["calcEmp"];
                }
                return null;
            }
            set {
                ViewState["calcEmp"] = value;
            }
        }

        /// <summary>
        /// Result text of the schema-based salary calculation. doSLClculateSalaryBySchema assigns
        /// it from inside the transaction, and SLClculateSalaryBySchema then replaces it with a
        /// status message or rewrites tokens in it before returning it.
        /// </summary>
        protected string Ret = string.Empty;

        /// <summary>
        /// Dispatches on the "source" request value. An unmatched value, or
        /// "clculateSalaryByGradeID", leaves RetStr empty, so the client receives an empty body.
        /// The K3 log entry is opened before the handler and closed after it. A handler that does
        /// not catch its own errors skips LogEnd and the response write when it throws.
        /// </summary>
        private void Page_Load( object sender, EventArgs e) {
            this.PrepareResources( typeof(GetDataForClient));
            int LogIndex = SystemManager.K3Log.LogStart(this);
            string RetStr = "";
            switch (Request["source"]) {
                case "addSlItem":
                    RetStr = SaveSalaryItem();
                    break;
                case "deleteSlItem":
                    RetStr = DeleteSalaryItem();
                    break;
                case "addSLPoint":
                    RetStr = SaveSalaryPoint();
                    break;
                case "isSalaryItemExist":
                    RetStr = IsSalaryItemExist();
                    break;
                case "deleteSPItemID":
                    RetStr = DeleteSalaryPoint();
                    break;
                case "updateSPItem":
                    RetStr = UpdateSalaryPoint();
                    break;
                case "modifyStandardData":
                    RetStr = UpdataSLStandardData();
                    break;
                case "copySPointVersion":
                    RetStr = CopySPointVersion();
                    break;
                case "isexistStandardData":
                    RetStr = IsExistStandardData();
                    break;
                case "clculateSalary":
                    RetStr = SLClculateSalaryBySchema();
                    break;
                case "clculateSalaryByGradeID":
                    break;
                case "clculateGrade":
                    RetStr = DefGradeCalculate();
                    break;
                case "calculGradeCheck":
                    RetStr = DefGradeCalculateCheck();
                    break;
                case "CheckGradeCalcEmployeeCount":
                    RetStr = CheckGradeCalcEmployeeCount();
                    break;
                case "isSPointExist":
                    RetStr = IsSPointExist();
                    break;
                case "AddEmpsSLHistoryRecord":
                    RetStr = AddEmpsSLHistoryRecord();
                    break;
                case "SaveSalaryItemInfo":
                    RetStr = UpdateSalaryItem();
                    break;
                case "SaveSalaryProperty":
                    RetStr = SaveSalaryProperty();
                    break;
            }
            SystemManager.K3Log.LogEnd(LogIndex);
            // Clearing the buffer first makes the handler's string the whole response, with no
            // page markup; Response.End then stops further page processing.
            Response.Clear();
            Response.Write(RetStr);
            Response.End();
        }
        /// <summary>
        /// 保存薪酬标准项目
        /// </summary>
        private string SaveSalaryItem() {
            // Returns "true" only when the transactional run of DoSaveSalaryItem completes. Any
            // exception, including a malformed GUID in the posted body, is swallowed and reported
            // as "false".
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.DoSaveSalaryItem;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 薪酬标准项目关联
        /// </summary>
        private void DoSaveSalaryItem() {
            // Expects a body whose root text is "versionGuid~itemGuid|itemGuid|...". One
            // SalaryPointstandard instance from SLBF is reused: the version is set once and the
            // item ID is reassigned before each SaveSalaryItem call, so "V~A|B" saves A and then B
            // under V. A body without '~' makes tmp[1] throw, which the caller reports as "false".
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the XmlDocument does not fetch external DTDs or entities
            // referenced by the posted XML; every handler below sets it the same way before Load.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string SLItemIDs = xmlDoc.DocumentElement.InnerText;
            string[] tmp=SLItemIDs.Split('~');
            Guid FversionID=new Guid(tmp[0].Trim());
            string[] arrSLItemID = tmp[1].Trim().Split('|');
            // GetTypeObject returns an ISLBFObject that is cast to SalaryPointstandard at each
            // use; the cast throws if the factory returns another type.
            ISLBFObject FObject = SLBF.Instance.GetTypeObject(typeof(SalaryPointstandard));
            ((SalaryPointstandard)FObject).FVersionID = FversionID;
            for (int i = 0; i < arrSLItemID.Length; i++) {
                Guid FSLItemID = new Guid(arrSLItemID[i].Trim());
                ((SalaryPointstandard)FObject).FSLItemID = FSLItemID;
                ((SalaryPointstandard)FObject).SaveSalaryItem();
            }
        }
        /// <summary>
        /// 检查薪酬项目是否存在
        /// </summary>
        public string IsSalaryItemExist() {
            // Body is "versionGuid~itemGuid", and the answer is "true" or "false" from
            // IsSlItemExist. There is no try/catch, so a bad GUID or a missing '~' raises out of
            // Page_Load instead of returning "false".
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            string[] tmp = FFlag.Split('~');
            Guid FVersionID = new Guid(tmp[0].Trim());
            Guid FSLItemID = new Guid(tmp[1].Trim());
            ISLBFObject FObject = SLBF.Instance.GetTypeObject(typeof(SalaryPointstandard));
            ((SalaryPointstandard)FObject).FVersionID = FVersionID;
            ((SalaryPointstandard)FObject).FSLItemID = FSLItemID;
            if (((SalaryPointstandard)FObject).IsSlItemExist())
                return "true";
            else
                return "false";
        }
        /// <summary>
        /// 检查薪点项目是否已存在
        /// </summary>
        public string IsSPointExist() {
            // Uses the same "guid~guid" layout, here the standard item ID and then the salary
            // point item ID, on a newly constructed SalaryPointstandard. Parse errors are not
            // caught.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            string[] tmp = FFlag.Split('~');
            Guid FStandardSItemID = new Guid(tmp[0].Trim());
            Guid FSPItemID = new Guid(tmp[1].Trim());
            SalaryPointstandard sps = new SalaryPointstandard();
            sps.FStandardSItemID = FStandardSItemID;
            sps.FSPItemID = FSPItemID;
            if (sps.IsSPointExist())
                return "true";
            else
                return "false";

        }
        /// <summary>
        /// 删除薪酬标准项目
        /// </summary>
        private string DeleteSalaryItem() {
            // Same true/false transactional wrapper as SaveSalaryItem, around doDeleteSalaryItem.
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.doDeleteSalaryItem;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 删除薪酬标准项目
        /// </summary>
        private void doDeleteSalaryItem() {
            // The whole root text must be a single GUID; it becomes FID before DeleteSalaryItem is
            // called.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            Guid FID = new Guid(FFlag);
            SalaryPointstandard SPS = new SalaryPointstandard();
            SPS.FID = FID;
            SPS.DeleteSalaryItem();
        }
        /// <summary>
        /// 薪酬标准薪点添加
        /// </summary>
        public string SaveSalaryPoint() {
            // Transactional wrapper around doSaveSalaryPoint; any exception becomes "false".
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.doSaveSalaryPoint;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 薪酬标准薪点添加
        /// </summary>
        public void doSaveSalaryPoint() {
            // Body is "standardItemGuid~pointItems". Only the second part is trimmed, and it is
            // passed to SaveSalaryPoint as the raw string in FSPItemStr, without any splitting
            // here.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            string[] arr = FFlag.Split('~');
            Guid FStandardSItemID = new Guid(arr[0]);
            string SPItemStr = arr[1].Trim();
            SalaryPointstandard SPS = new SalaryPointstandard();
            SPS.FStandardSItemID = FStandardSItemID;
            SPS.FSPItemStr = SPItemStr;
            SPS.SaveSalaryPoint();
        }
        /// <summary>
        /// 删除薪酬标准薪点项目
        /// </summary>
        private string DeleteSalaryPoint() {
            // Transactional wrapper around doDeleteSalaryPoint; any exception becomes "false".
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.doDeleteSalaryPoint;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 删除薪酬标准薪点项目
        /// </summary>
        private void doDeleteSalaryPoint() {
            // Body is "standardItemIDs~pointItemGuid". The first part is passed to
            // DeleteSalaryPoint as a raw string without parsing, while the second part must be one
            // GUID.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            string[] arr = FFlag.Split('~');
            string FStandardSItemIDs = arr[0].Trim();
            Guid FSPItemID = new Guid(arr[1].Trim());
            SalaryPointstandard SPS = new SalaryPointstandard();
            SPS.DeleteSalaryPoint(FStandardSItemIDs, FSPItemID);

        }

        /// <summary>
        /// 更新薪酬标准薪点项目
        /// </summary>
        private string UpdateSalaryPoint() {
            // Body is "id1,id2,...~value1,value2,...", and the i-th value belongs to the i-th ID.
            // Validation runs before any transaction: each non-empty value must parse as an int
            // and both lists must have equal length. If either check fails, "false" is returned
            // and nothing is written.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FFlag = xmlDoc.DocumentElement.InnerText;
            string[] tmp = FFlag.Split('~');
            string FStandardSItemIDs = tmp[0].ToString();
            string FValues = tmp[1].ToString();
            string[] tmpFStandardSItemIDs = FStandardSItemIDs.Split(',');
            string[] tmpFValues = FValues.Split(',');
            // Example: "G1,G2~5,x" fails on "x", while "G1,G2~5," passes, because the empty second
            // value is skipped here and again in doUpdateSalaryPoint.
            for (int i = 0; i < tmpFValues.Length; i++) {
                try {
                    if (tmpFValues[i].ToString() != string.Empty) {
                        int.Parse(tmpFValues[i].ToString());
                    }
                }
                catch {
                    return "false";
                }
            }
            if (tmpFStandardSItemIDs.Length != tmpFValues.Length)
                return "false";
            // The two arrays travel to the worker boxed in one object array, the form
            // RunInTransactionWithParamsDelegate takes.
            object[] list = new object[2];
            list[0] = tmpFStandardSItemIDs;
            list[1] = tmpFValues;
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionWithParamsDelegate handle = this.doUpdateSalaryPoint;
                ins.Run(handle, list);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 更新薪酬标准薪点项目
        /// </summary>
        private void doUpdateSalaryPoint(params object[] paraList) {
            // paraList[0] holds the IDs and paraList[1] the values, in the order UpdateSalaryPoint
            // packed them. An empty value leaves that point untouched; each non-empty one calls
            // UpdateSalaryPoint with the trimmed string.
            string[] FStandardSItemIDs = (string[])paraList[0];
            string[] FValues = (string[])paraList[1];
            SalaryPointstandard SPS = new SalaryPointstandard();
            for (int i = 0; i < FStandardSItemIDs.Length; i++) {
                Guid FStandardSItemID = new Guid(FStandardSItemIDs[i].Trim());
                string FValue = FValues[i].Trim();
                if (FValue.Trim() != string.Empty) {
                    SPS.UpdateSalaryPoint(FStandardSItemID, FValue);
                }
            }
        }
        /// <summary>
        /// 更新薪酬标准
        /// </summary>
        private string UpdataSLStandardData() {
            // Transactional wrapper around doUpdataSLStandardData; any exception becomes "false".
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.doUpdataSLStandardData;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 更新薪酬标准
        /// </summary>
        private void doUpdataSLStandardData() {
            // The body is a spreadsheet change document. KDSpread.GetDataTableByChangedXmlDoc
            // turns it into a DataTable, which UpdataSLStandardData receives whole.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            DataTable data = KDSpread.GetDataTableByChangedXmlDoc(xmlDoc);
            SalaryPointstandard sps = new SalaryPointstandard();
            sps.UpdataSLStandardData(data);
        }
        /// <summary>
        /// 薪酬薪点复制
        /// </summary>
        public string CopySPointVersion() {
            // Transactional wrapper around doCopySPointVersion; any exception becomes "false".
            try {
                RunInTransaction ins = new RunInTransaction();
                RunInTransactionDelegate handle = this.doCopySPointVersion;
                ins.Run(handle);
                return "true";
            }
            catch {
                return "false";
            }
        }
        /// <summary>
        /// 薪酬薪点复制
        /// </summary>
        private void doCopySPointVersion() {
            // The root text must be one GUID; it is set as FVersionID before CopySPointVersion is
            // called.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FVersionID = xmlDoc.DocumentElement.InnerText;
            SalaryPointstandard SPS = new SalaryPointstandard();
            SPS.FVersionID = new Guid(FVersionID);
            SPS.CopySPointVersion();
        }
        /// <summary>
        /// 是否存在薪酬标准
        /// </summary>
        public string IsExistStandardData() {
            // The root text is one GUID, set as FStandardSItemID. The bool from
            // IsExistDataInSPStandard is returned as "true" or "false", and errors are not caught.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            string FID = xmlDoc.DocumentElement.InnerText;
            SalaryPointstandard SPS = new SalaryPointstandard();
            SPS.FStandardSItemID = new Guid(FID);
            bool Flag = SPS.IsExistDataInSPStandard();
            if (!Flag)
                return "false";
            else
                return "true";
        }
        /// <summary>
        /// 薪酬定级计算参数检查
        /// </summary>
        public string DefGradeCalculateCheck() {
            // Returns the literal "true" when every check passes, and otherwise a localized
            // message for the first failing check, so the client has to compare against "true".
            // The root text is a filter schema ID. The schema's HighLevels string is split on '~',
            // and zero-based fields 10, 11, 12 and 1 give the grade version, the salary standard
            // version, the calculation rule ID and a flag. HighLevels needs at least 13 fields, or
            // the indexing throws.
            string check;
            check = "true";
            string IDS;
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.XmlResolver = null;
            resultDoc.Load(Request.InputStream);
            string schemaID;
            schemaID = resultDoc.DocumentElement.InnerText;
            FilterSchema fs = new FilterSchema(new Guid(schemaID));
            string highLevels = fs.HighLevels;
            string projects = fs.Projects;
            string conditions = fs.Conditions;
            #region 加工计算参数
            string[] orderByAtt = highLevels.Split('~');
            string defGradeVer;
            string propScheme;
            string defGradeCalcRule;
            string decimalString;
            defGradeVer = orderByAtt[10];
            propScheme = orderByAtt[11];
            defGradeCalcRule = orderByAtt[12];
            decimalString = (orderByAtt[1]).Trim();
            #endregion
            #region 检查定级方案
            // Checks run in order and stop at the first failure. The grade version must be given,
            // found and in FState "0". The standard version must be given, found and in FState
            // "2". The rule must be given and exist as a formula.
            if ((defGradeVer == null) || (defGradeVer == string.Empty)) {
                check = HRResource.GetResource("没有填写薪酬定级表版本号！", "009024037170");
                return check;
            }
            DataTable verInfo = new DataTable();
            DefSLItemGrade dsig = new DefSLItemGrade();
            // Both versions are looked up with the same GetVerList call, and only the first
            // returned row's trimmed FState is compared.
            verInfo = dsig.GetVerList(defGradeVer);
            if (verInfo.Rows.Count == 0) {
                check = HRResource.GetResource("定级版本不存在！", "009024037171");
                return check;
            }
            if (verInfo.Rows.Count > 0) {
                if (verInfo.Rows[0]["FState"].ToString().Trim() != "0") {
                    check = HRResource.GetResource("该定级定薪版本不是规划状态！", "009024037172");
                    return check;
                }
            }
            if ((propScheme == null) || (propScheme == string.Empty)) {
                check = HRResource.GetResource("没有填写薪酬标准表版本号！", "009024037173");
                return check;
            }
            DataTable spStandardVerInfo = new DataTable();
            spStandardVerInfo = dsig.GetVerList(propScheme);
            if (spStandardVerInfo.Rows.Count == 0) {
                check = HRResource.GetResource("薪酬标准表版本不存在！", "009024037174");
                return check;
            }
            if (spStandardVerInfo.Rows.Count > 0) {
                if (spStandardVerInfo.Rows[0]["FState"].ToString().Trim() != "2") {
                    check = HRResource.GetResource("薪酬标准表版本不是发布状态！", "009024037186");
                    return check;
                }
            }
            if ((defGradeCalcRule == null) || (defGradeCalcRule == string.Empty)) {
                check = HRResource.GetResource("没有填写薪酬定级计算规则！", "009024037175");
                return check;
            }
            SLFormula slf = new SLFormula();
            // defGradeCalcRule must be a GUID string; a non-GUID value throws instead of producing
            // a message.
            bool Flag = slf.IsFormulaExists(new Guid(defGradeCalcRule));
            if (!Flag) {
                check = HRResource.GetResource("薪酬定级计算规则不存在！", "009024037176");
                return check;
            }
            #endregion
            if (Convert.ToUInt32(decimalString) == 1) {
                string[] precDim = projects.Split('~');
                System.Collections.ArrayList selectedPrecDims = new System.Collections.ArrayList();
                for (int i = 0; i < precDim.Length; i++) {
                    IDS = (precDim[i]).Trim();
                    string[] orderByAtt1 = IDS.Split(',');
                    string Selected = orderByAtt1[3].ToString().Trim();
                    if (Selected.ToUpper() == "TRUE") {
                        selectedPrecDims.Add(Selected);
                    }
                }
            }
            #region 检查属性是否存在
            // Projects is '~'-separated, and each entry is
            // "propID,mainFormID,displayName,selected". Only entries whose fourth field is "true",
            // in any letter case, are checked with IsDefPropExist, and the display names of the
            // missing ones are collected. An entry with fewer than four comma fields throws.
            string[] salaryProps = projects.Split('~');
            System.Collections.ArrayList unExistedProps = new System.Collections.ArrayList();
            DefSLItemGrade defSLItemGrade = new DefSLItemGrade();
            for (int i = 0; i < salaryProps.Length; i++) {
                IDS = (salaryProps[i]).Trim();
                string[] SalaryProp = IDS.Split(',');
                string propID = SalaryProp[0].ToString().Trim();
                string propMainFormID = SalaryProp[1].ToString().Trim();
                string propLogName = SalaryProp[2].ToString().Trim();
                string Selected = SalaryProp[3].ToString().Trim();
                if (Selected.ToUpper() == "TRUE") {
                    bool value;
                    value = defSLItemGrade.IsDefPropExist(propID, propMainFormID);
                    if (!value) {
                        unExistedProps.Add(propLogName);
                    }
                }
            }
            // The message is built as prefix, then names, then suffix. Each name gets a trailing
            // "，" and the last character is then cut, so missing properties A and B give prefix +
            // "A，B" + suffix.
            if (unExistedProps.Count > 0) {
                check = HRResource.GetResource("下列薪酬属性：", "009024037178");
                for (int i = 0; i < unExistedProps.Count; i++) {
                    check += (unExistedProps[i].ToString() + "，");
                }
                check = check.Substring(0, check.Length - 1);
                check += HRResource.GetResource("不存在!请重新设定定级方案！", "009024037179");
                return check;
            }
            #endregion
            return check;
        }
        /// <summary>
        /// 校验参与计算数量是否超过1000人
        /// </summary>
        private string CheckGradeCalcEmployeeCount() {
            // The body holds IDS (a filter schema ID) and Ranges elements, and the first of each
            // is read. The grade version is field 10 of the schema's '~'-split HighLevels. An
            // empty string means the count is within the limit. Above 1000, the localized warning
            // is returned with {%} replaced by the count, so 1250 employees gives "...(1250)...".
            // In both cases the fetched table is stored in calcEmp.
            DataTable dt = null;
            string result = "";
            int empCount;
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.XmlResolver = null;
            resultDoc.Load(Request.InputStream);
            string schemaID = resultDoc.GetElementsByTagName("IDS").Item(0).InnerText;
            string empRanges = resultDoc.GetElementsByTagName("Ranges").Item(0).InnerText;
            Guid ID = new Guid(schemaID);
            FilterSchema fs = new FilterSchema(ID);
            string highLevels = fs.HighLevels;
            string[] orderByAtt = highLevels.Split('~');
            string defGradeVer = orderByAtt[10];
            Guid grade = new Guid(defGradeVer);
            DefSLItemGrade dsig = new DefSLItemGrade();
            dt = dsig.GetEmsListBySchemaID(new Guid(schemaID), grade, empRanges);
            empCount = dt.Rows.Count;
            // Exactly 1000 employees still returns an empty string, because the comparison is
            // strictly greater.
            if (empCount > 1000) {
                result = HRResource.GetResource("定级计算人数已经超过1000人({%})，建议重新设置过滤方案！否则计算时间可能超过15分钟或计算失败！确定计算吗？", "009024037196");
                result = result.Replace("{%}", empCount.ToString());
            }
            calcEmp = dt;
            return result;
        }

        /// <summary>
        /// 薪酬定级计算
        /// </summary>
        public string DefGradeCalculate() {
            // Reads the same IDS and Ranges elements as the count check. Field 10 of HighLevels is
            // the grade version GUID and field 13 is the version number shown in messages, so
            // HighLevels needs at least 14 fields. When calcEmp holds nothing, the employee list
            // is queried here with the same arguments the count check uses.
            string result = "";
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.XmlResolver = null;
            resultDoc.Load(Request.InputStream);
            string schemaID = resultDoc.GetElementsByTagName("IDS").Item(0).InnerText;
            string empRanges = resultDoc.GetElementsByTagName("Ranges").Item(0).InnerText;
            Guid ID = new Guid(schemaID);
            FilterSchema fs = new FilterSchema(ID);
            string highLevels = fs.HighLevels;
            string[] orderByAtt = highLevels.Split('~');
            string defGradeVer = orderByAtt[10];
            string gradeVersionNumber = orderByAtt[13];
            Guid grade = new Guid(defGradeVer);
            DefSLItemGrade dsig = new DefSLItemGrade();
            if (calcEmp == null) {
                calcEmp = dsig.GetEmsListBySchemaID(new Guid(schemaID), grade, empRanges);
            }
            try {
                // The calculation result may carry a marker. If "EmNotExist:" or "OpError:"
                // occurs, the first 11 or 8 characters (the marker lengths) are removed and the
                // rest is returned. That path skips both the audited-employee lines and the event
                // log.
                result = dsig.DefGradeCalculate(ID, calcEmp);
                if (result.IndexOf("EmNotExist:") != -1) {
                    return result.Substring(11);
                }
                else if (result.IndexOf("OpError:") != -1) {
                    return result.Substring(8);
                }
                else {
                    // For a plain result, one line is appended per employee returned by
                    // GetAllAuditEmsBySchemaID, naming the grade version number and the row's Name
                    // column. For example, two returned rows add two newline-terminated lines
                    // after the calculation text.
                    DataTable GradeCalcEms = dsig.GetAllAuditEmsBySchemaID(ID, grade, empRanges, 1);
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow dr in GradeCalcEms.Rows)
                    {
                        sb.Append(HRResource.GetResource("定级版本",
                             "009024037183"));
                        sb.Append("[" + gradeVersionNumber.Trim() + "]，");
                        sb.Append(HRResource.GetResource("职员",
                            "009024037184"));
                        sb.Append("[" + dr["Name"]+"]");
                        sb.Append(HRResource.GetResource("已经审核，不能参与计算！", "009024037185"));
                        sb.Append("\n");
                    }
                    result += sb.ToString();
                }
                // An application event log entry records the calculation together with the user
                // and the current time. Any exception in the try block, including one from
                // logging, replaces the result with the exception's message.
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Page.User.Identity.Name);
                LogApp log = new LogApp(LogType.Application);
                log.UserAccount = HttpContext.Current.User.Identity.Name;
                log.MessageType = EventLogEntryType.Information;
                log.Source = HRResource.GetResource("定级计算", "009024037182");
                log.Message = HRResource.GetResource("定级计算", "009024037182")+ "." + user + "." +
                    DateTime.Now + ".";
                log.WriteEventLog();
            }
            catch (Exception exc) {
                result = exc.Message;
            }
            return result;
        }
        //定薪计算
        private string SLClculateSalaryBySchema() {
            // The IDS element holds tab-separated filter schema IDs, and an empty value, "NULL" or
            // "null" yields status -1. Otherwise the loop runs to Length - 1, so the piece after
            // the last tab is not processed. For example, "S1\tS2\t" splits into three pieces and
            // calculates S1 and S2. A single ID with no tab runs no iteration and leaves the
            // status at 0.
            string schemeID = "";
            int IsCalSalary = 0;
            Guid scheme = Guid.Empty;
            Guid GradeVerID = Guid.Empty;
            Guid SPStandardVerID = Guid.Empty;
            string FContent = string.Empty;
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.XmlResolver = null;
            resultDoc.Load(Request.InputStream);
            schemeID = resultDoc.GetElementsByTagName("IDS").Item(0).InnerText;
            if ((schemeID == "") || (schemeID == "NULL") || (schemeID == "null")) {
                IsCalSalary = -1;
            }
            else {
                string[] SchemeID = schemeID.Split('\t');
                DefSLPaItemValue DefVal = new DefSLPaItemValue();
                // For each schema, the grade and standard versions come from its HighLevels, and
                // ExistsData returns a status code. A negative code stops the loop so that its
                // message is reported. Otherwise the calculation runs in its own transaction, the
                // status becomes 2 and an event log entry is written. Exceptions from the
                // transaction are not caught here.
                for (int i = 0; i < SchemeID.Length - 1; i++) {
                    scheme = new Guid(SchemeID[i].ToString());
                    GetGradeSPStandardVerBySchemaID(scheme, ref GradeVerID, ref SPStandardVerID);
                    IsCalSalary = DefVal.ExistsData(GradeVerID, SPStandardVerID);
                    if (IsCalSalary < 0) {
                        break;
                    }
                    object[] list = new object[3];
                    list[0] = GradeVerID;
                    list[1] = SPStandardVerID;
                    list[2] = scheme;
                    RunInTransaction ins = new RunInTransaction();
                    RunInTransactionWithParamsDelegate handle = this.doSLClculateSalaryBySchema;
                    ins.Run(handle, list);
                    IsCalSalary = 2;

                    LogApp log = new LogApp(LogType.Application);
                    log.UserAccount = HttpContext.Current.User.Identity.Name;
                    log.MessageType = EventLogEntryType.Information;
                    log.Source = "Salary Caculate";
                    log.Message = "Salary Layout Salary Caculate";
                    log.WriteEventLog();
                }
            }
            // Maps the status to a localized message in Ret. Status 2 keeps the text the last
            // calculation stored in Ret and swaps the tokens "10003" and "10012" for localized
            // texts. Status 0 matches no case, so Ret is returned as it stands.
            switch (IsCalSalary) {
                case 1:
                    Ret = HRResource.GetResource("定薪计算成功！", "009024037166");
                    break;
                case -1:
                    Ret = HRResource.GetResource("没有获取方案数据！", "009024037167");
                    break;
                case -2:
                    Ret = HRResource.GetResource("不存在该版本的薪酬标准数据！", "009024037168");
                    break;
                case -3:
                    Ret = HRResource.GetResource("不存在该版本的薪酬定级属性数据！", "009024037169");
                    break;
                case -4:
                    Ret = HRResource.GetResource("未获取薪酬定级表版本", "009024037180");
                    break;
                case -5:
                    Ret = HRResource.GetResource("未获取薪酬薪点标准表版本", "009024037181");
                    break;
                case -6:
                    Ret = HRResource.GetResource("该薪酬标准不是发布状态", "009024037187");
                    break;
                case -7:
                    Ret = HRResource.GetResource("该定级定薪版本不是规划状态！", "009024037188");
                    break;
                case 2:
                    Ret = Ret.Replace("10003", HRResource.GetResource("定薪计算成功！", "009024037166"));
                    Ret = Ret.Replace("10012", HRResource.GetResource("计算失败！没有符合条件的记录", "009024037190"));
                    break;
            }
            return Ret;
        }
        /// <summary>
        /// 定薪计算
        /// </summary>
        public void doSLClculateSalaryBySchema(params object[] listInput) {
            // Receives [grade version, standard version, schema ID] from SLClculateSalaryBySchema.
            // It stores DefValueCalcByScheme's text in the Ret field, which the caller reads after
            // the transaction returns.
            DefSLPaItemValue DefVal = new DefSLPaItemValue();
            Ret = DefVal.DefValueCalcByScheme(listInput);

        }
        /// <summary>
        /// 定薪计算
        /// </summary>
        private string SLClculateSalaryByGrade(Guid GradeVerID) {
            // The status starts at 1. An empty grade version gives -4, and a grade with no salary
            // standard version found gives -5. Otherwise DefValueCalcByGradeVerID runs in a
            // transaction with [grade version, standard version], and the success message is
            // returned. The local Ret hides the Ret field, so the field is left untouched.
            int IsCalSalary = 1;
            string Ret = "";
            Guid GradeVersionID = GradeVerID;
            Guid SPStandardVerID = Guid.Empty;
            if (GradeVersionID == Guid.Empty) {
                IsCalSalary = -4;
            }
            else {
                DefSLPaItemValue DefVal = new DefSLPaItemValue();
                SPStandardVerID = DefVal.getSPStandardVerIDByGradeVerID(GradeVersionID);
                if (SPStandardVerID == Guid.Empty) {
                    IsCalSalary = -5;
                }
                else {
                    object[] list = new object[2];
                    list[0] = GradeVersionID;
                    list[1] = SPStandardVerID;
                    RunInTransaction ins = new RunInTransaction();
                    RunInTransactionWithParamsDelegate handle = DefVal.DefValueCalcByGradeVerID;
                    ins.Run(handle, list);
                    IsCalSalary = 1;

                    LogApp log = new LogApp(LogType.Application);
                    log.UserAccount = HttpContext.Current.User.Identity.Name;
                    log.MessageType = EventLogEntryType.Information;
                    log.Source = "Salary Caculate";
                    log.Message = "Salary Layout Salary Caculate";
                    log.WriteEventLog();
                }
            }
            switch (IsCalSalary) {
                case 1:
                    Ret = HRResource.GetResource("定薪计算成功！", "009024037166");
                    break;
                case -1:
                    Ret = HRResource.GetResource("没有获取方案数据！", "009024037167");
                    break;
                case -2:
                    Ret = HRResource.GetResource("不存在该版本的薪酬标准数据！", "009024037168");
                    break;
                case -3:
                    Ret = HRResource.GetResource("不存在该版本的薪酬定级属性数据！", "009024037169");
                    break;
                case -4:
                    Ret = HRResource.GetResource("未获取薪酬定级表版本", "009024037180");
                    break;
                case -5:
                    Ret = HRResource.GetResource("未获取薪酬薪点标准表版本", "009024037181");
                    break;
                case -6:
                    Ret = HRResource.GetResource("该薪酬标准不是发布状态", "009024037187");
                    break;
                case -7:
                    Ret = HRResource.GetResource("该定级定薪版本不是规划状态！", "009024037188");
                    break;
            }
            return Ret;
        }
        // 获取薪酬定级表/薪酬薪点标准表版本标识
        private void GetGradeSPStandardVerBySchemaID(Guid SchemaID,ref Guid GradeVerID,ref Guid SPStandardVerID) {
            // Splits the schema's HighLevels on '~' and returns fields 10 and 11 through the ref
            // parameters as the grade and standard version IDs. Both must be GUID strings, or the
            // constructor throws.
            FilterSchema fs = new FilterSchema(SchemaID);
            string highLevels = fs.HighLevels;
            string[] orderByAtt = highLevels.Split('~');
            GradeVerID = new Guid(orderByAtt[10]);
            SPStandardVerID = new Guid(orderByAtt[11]);
        }
        //批量添加员工薪酬记录
        public string AddEmpsSLHistoryRecord() {
            // The root text is newline-separated: 0 bill ID (empty creates one), 1 version ID, 2
            // subject (empty uses a default), 3 working type, 4 comma-separated employee IDs, 5
            // service type, 6 flow state, 7 comma-separated employee names. The reply is the
            // per-employee lines, "~~", then "1" if anyone was added or "0", "~~", and the bill
            // ID, for example "[A]\t...\n~~1~~<guid>".
            StringBuilder addInfo = new StringBuilder();
            string anyAdded = "0";
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.XmlResolver = null;
            resultDoc.Load(Request.InputStream);
            string IDS = resultDoc.DocumentElement.InnerText;
            string[] idss = IDS.Split('\n');
            string StrID = idss[0];
            Guid BillID;
            if (StrID == "") {
                BillID = Guid.NewGuid();
            }
            else {
                BillID = new Guid(StrID);
            }
            string FSubject = idss[2];
            if (FSubject == "") {
                FSubject = HRResource.GetResource("无主题", "009024037195");
            }
            Guid versionID = new Guid(idss[1].ToString());
            string EmpIDS = idss[4];
            string EmpNames = idss[7];
            string[] Ids = EmpIDS.Split(',');
            string[] EmpName = EmpNames.Split(',');
            int serviceType = Convert.ToInt32(idss[5]);
            int working = Convert.ToInt32(idss[3]);
            int flowState = Convert.ToInt32(idss[6]);
            Guid Ids1;
            Guid sID = WebUtils.CurrentUser.ID;
            ArrayList sqlTableNames = new ArrayList();
            ArrayList sqlFieldNames = new ArrayList();
            // The scheme's property rows supply parallel lists of SQL table and field names, which
            // are passed to UpdateEmpSalaryProp for each added employee.
            DataTable dt = SalaryPointstandard.GetSchemeProperty(versionID);
            for (int i = 0; i < dt.Rows.Count; i++) {
                sqlTableNames.Add(dt.Rows[i]["FSqlTableName"].ToString());
                sqlFieldNames.Add(dt.Rows[i]["FSqlFieldName"].ToString());
            }
            // With flow state 1, the bill is rebuilt: existing bill info for the ID is deleted,
            // and a new header is saved with state 1, the current user and the current time,
            // followed by its schema info. Any other flow state loads the existing bill and only
            // updates its subject.
            if (flowState == 1) {
                WfSLBillInfo.DelBillInfo(BillID);
                WfSLBillInfo wfsb = new WfSLBillInfo();
                wfsb.ID = BillID;
                wfsb.Subject = FSubject;
                wfsb.VersionID = versionID;
                wfsb.ServiceType = serviceType;
                wfsb.Working = working;
                wfsb.State = 1;
                wfsb.UserID = sID;
                wfsb.CreateDate = DateTime.Now;
                wfsb.Save();
                WfSLBillInfo.AddBillSchemaInfo(BillID, versionID, serviceType);
            }
            else {
                WfSLBillInfo wfsb = new WfSLBillInfo(BillID);
                wfsb.Subject = FSubject;
                wfsb.Save();
            }
            // Employees already on the bill are looked up by key in Guid.ToString() form, and a
            // match produces a failure line with no write. The names array is indexed in step with
            // the IDs, so it needs at least as many entries.
            Hashtable haBillEmployee = new Hashtable();
            haBillEmployee = DefSLItemGrade.GetBillEmployeeInfo(BillID);
            int DataSource = GetSalaryDataSource(serviceType, working);
            for (int i = 0; i < Ids.Length; i++) {
                Ids1 = new Guid(Ids[i].ToString());
                if (haBillEmployee.ContainsKey(Ids1.ToString())) {
                    addInfo.Append("[" + EmpName[i].ToString() + "]\t" + HRResource.GetResource("添加失败，该职员已经存在！", "009024037193") + "\n");
                }
                else {
                    // Each new employee gets, in this order, a fresh history ID, a salary history
                    // row carrying the data source and the current user, its property values and
                    // its before-change items.
                    Guid empHistoryID = Guid.NewGuid();
                    DefSLItemGrade dsig = new DefSLItemGrade();
                    dsig.InertSalaryHistory(empHistoryID, BillID, Ids1, versionID, DataSource, sID);
                    dsig.UpdateEmpSalaryProp(BillID, Ids1, sqlTableNames, sqlFieldNames);
                    DefSLItemGrade.UpdateEmpSalaryBeforeItem(empHistoryID, Ids1, versionID, serviceType);
                    addInfo.Append("[" + EmpName[i].ToString() + "]\t" + HRResource.GetResource("添加成功！", "009024037194") + "\n");
                    anyAdded = "1";
                }
            }
            return addInfo.ToString() + "~~" + anyAdded + "~~" + BillID;
        }
        /// <summary>
        /// 获取数据来源
        /// </summary>
        private int GetSalaryDataSource(int serviceType, int workType) {
            // Maps (service type, work type) to a code: (1,1) gives 1, (1,2) gives 2, (2,1) gives
            // 3 and (2,2) gives 4. Any other pair keeps the default of 1, and serviceType 2 with
            // workType 1 yields 3.
            int DataSource = 1;
            if ((serviceType == 1) && (workType == 1)) {
                DataSource = 1;
            }
            if ((serviceType == 1) && (workType == 2)) {
                DataSource = 2;
            }
            if ((serviceType == 2) && (workType == 1)) {
                DataSource = 3;
            }
            if ((serviceType == 2) && (workType == 2)) {
                DataSource = 4;
            }
            return DataSource;
        }

        /// <summary>
        /// 保存发放类型
        /// </summary>
        private string SaveSalaryProperty() {
            // SchemeID comes from the request parameters, not from the body. When it is absent or
            // empty, the body is not read and the reply is just "~~0". Each changed spreadsheet
            // row is saved by its own call, and its result is reported on its own line.
            DataTable dt;
            Guid SchemeID = Guid.Empty;
            string IDs;
            Guid ID;
            Guid FPropertyID;
            int Fselected=0;
            int FSequence = 0;
            string FTableName;
            string FFieldName;
            StringBuilder ItemInfo = new StringBuilder();
            string IsSave;
            string anySaved = "0";
            if (Request["SchemeID"] != null && Request["SchemeID"] != "") {
                SchemeID = new Guid(Request["SchemeID"].ToString());
            }
            if (SchemeID != Guid.Empty) {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(Request.InputStream);
                dt = KDSpread.GetDataTableByChangedXmlDoc(xmlDoc);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A blank FID marks a new row and gets a fresh GUID, and a blank FSequence is
                    // saved as 0. FPropertyID and Fselected must be present and parse, or the
                    // request throws.
                    IDs = dt.Rows[i]["FID"].ToString();
                    if (IDs == "")
                    {
                        ID = Guid.NewGuid();
                    }
                    else
                    {
                        ID = new Guid(IDs);
                    }
                    FPropertyID = new Guid(dt.Rows[i]["FPropertyID"].ToString());
                    Fselected = Convert.ToInt32(dt.Rows[i]["Fselected"].ToString());
                    if (dt.Rows[i]["FSequence"].ToString() != "")
                    {
                        FSequence = Convert.ToInt32(dt.Rows[i]["FSequence"].ToString());
                    }
                    else
                    {
                        FSequence = 0;
                    }
                    FTableName = dt.Rows[i]["FTableName"].ToString().Trim();
                    FFieldName = dt.Rows[i]["FFieldName"].ToString().Trim();
                    IsSave=SalaryPointstandard.SaveSalaryProperty(ID, FPropertyID,SchemeID,FSequence,Fselected);
                    // SaveSalaryProperty signals success with "1", and any other value is reported
                    // as a failure for that table and field. anySaved becomes "1" once any row
                    // succeeds.
                    if (IsSave == "1")
                    {
                        ItemInfo.Append("[" + FTableName + "  " + FFieldName + "]  " + HRResource.GetResource("保存成功！", "009024037191") + "\r\n");
                        anySaved = "1";
                    }
                    else {
                        ItemInfo.Append("[" + FTableName + "  " + FFieldName + "]  " +HRResource.GetResource("保存失败！", "009024037192") + "\r\n");
                    }
                }
            }
            return ItemInfo.ToString() + "~~" + anySaved;
        }


        /// <summary>
        /// 修改薪酬项目
        /// </summary>
        private string UpdateSalaryItem()
        {
            // Follows the same row-by-row pattern as SaveSalaryProperty over the spreadsheet
            // change table. Here FID must already be a GUID, FIsAdjust and FIsWage must be
            // integers, and a blank FSequence becomes 0. The reply is "[item]  message\r\n" per
            // row, then "~~" and "1" if any row returned "1", else "0".
            DataTable dt;
            Guid ID = Guid.Empty;
            int FSequence = 0;
            int FIsAdjust;
            int FIsWage;
            string FItemName;
            StringBuilder ItemInfo = new StringBuilder();
            string IsSave;
            string anySaved = "0";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Request.InputStream);
            dt = KDSpread.GetDataTableByChangedXmlDoc(xmlDoc);
            for (int i = 0; i < dt.Rows.Count; i++) {
                ID = new Guid(dt.Rows[i]["FID"].ToString());
                FItemName = dt.Rows[i]["FItemName"].ToString();
                FIsAdjust = Convert.ToInt32(dt.Rows[i]["FIsAdjust"].ToString());
                FIsWage = Convert.ToInt32(dt.Rows[i]["FIsWage"].ToString());
                if (dt.Rows[i]["FSequence"].ToString() != "") {
                    FSequence = Convert.ToInt32(dt.Rows[i]["FSequence"].ToString());
                }
                else {
                    FSequence = 0;
                }
                IsSave = SalaryPointstandard.UpdateSalaryItem(ID, FIsAdjust, FIsWage, FSequence);
                if (IsSave == "1") {
                    ItemInfo.Append("[" + FItemName + "]  " + HRResource.GetResource("保存成功！", "009024037191") + "\r\n");
                    anySaved = "1";
                }
                else {
                    ItemInfo.Append("[" + FItemName  + "]  " + HRResource.GetResource("保存失败！", "009024037192") + "\r\n");
                }
            }
            return ItemInfo.ToString() + "~~" + anySaved;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before the base initialization, and that
        /// attachment is the only route by which requests reach the dispatcher.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
