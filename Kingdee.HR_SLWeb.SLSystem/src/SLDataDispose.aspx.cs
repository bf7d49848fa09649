/*
 * Serves as an XML request endpoint for salary administration. Page_Load reads an XML document
 * from the request body, Operate picks a handler by the OpeType element, and that handler's string
 * becomes the whole response. Each handler reads named elements such as IDS, Names, Data or Value,
 * whose text holds tab-, comma-, pipe- or newline-separated lists. Writes go through
 * RunInTransaction with a parameter array whose order must match the target method, and successful
 * writes are usually followed by a security event-log entry. Results come back as localized
 * message text, per-item lines or delimited record strings, and the sRet field collects output
 * from the workers that run inside a transaction.
 */
#region Using
using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Collections;
using System.Xml;
using Kingdee.HR_SLBF;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

#endregion

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 薪酬处理
    /// </summary>
    public class SLDataDispose : KDBasePage
    {
        // 直接输出脚本
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Per-request output buffer shared by doEmpAtbDel, doSLGradeAudit and doSLSalaryAudit and
        /// returned by EmpAtbDela, SLGradeAudita and SLSalaryAudita. The workers append
        /// "name:result" lines to it or replace it with an exception message. It starts empty for
        /// each page instance, so lines from different requests never mix.
        /// </summary>
        string sRet = "";

        #region Private Property
        /// <summary>
        /// Resolved in Page_Load from the authenticated login name before any handler runs. The
        /// audit workers read its ID as the acting user, so it must be set before Operate is
        /// called.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;
        #endregion

        #region Events Handlers


        /// <summary>
        /// Entry point for every request. The body is an XML document rather than a form post, and
        /// the page sends no markup of its own because the response is replaced with the handler
        /// result.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The log ID returned here is handed to LogEnd below, pairing the start and end calls
            // for this request.
            int iLogID = SystemManager.K3Log.LogStart(this);

            //当前用户
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);

            PrepareResources(typeof(SLDataDispose));

            string strRet = "";
            XmlDocument xdoc = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities referenced
            // by the posted XML.
            xdoc.XmlResolver = null;
            // Reads the raw request body. A body that is not well-formed XML throws here, and this
            // method has no try block around it.
            xdoc.Load(Request.InputStream);
            // Operate catches every handler exception and returns its message instead, so strRet
            // always holds a string to send back.
            strRet = Operate(xdoc);

            // The log is ended before the response is written because Response.End stops further
            // execution of the request.
            SystemManager.K3Log.LogEnd(iLogID, 0);

            // Clearing the buffer discards anything the page may already have emitted, so the
            // client receives only the handler text.
            Response.Clear();
            Response.Write(strRet);
            Response.End();
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load through InitializeComponent before the base init, so the Load handler
        /// is in place when the page lifecycle raises the event.
        /// </summary>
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
        }
        #endregion

        #region Get Data From DB Methods
        /// <summary>
        /// 序列化处理函数，主函数
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string Operate(XmlDocument xmlDom)
        {
            // An unrecognized OpeType returns an empty string, because the default branch leaves
            // strReturn unchanged.
            string strReturn = "";
            string strOpeType = "";
            try
            {
                // Only the first OpeType element is used. If it is missing, Item(0) is null and
                // the resulting exception message becomes the reply.
                strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
                // Each case maps a client operation name to one handler that receives the whole
                // document and reads its own parameters from it.
                switch (strOpeType)
                {
                    case "GetSingleSalaryPointInfo": //获取指定薪点方案信息，以对象形式返回操作结果
                        strReturn = GetSingleSalaryPointInfo(xmlDom);
                        break;
                    case "SaveSingleSalaryPointInfo": // 保存薪点方案，返回操作结果
                        strReturn = SaveSingleSalaryPointInfo(xmlDom);
                        break;
                    case "BatchDelSalaryPointItem": //批量删除薪点方案
                        strReturn = BatchDelSalaryPointItem(xmlDom);
                        break;
                    case "GetSingleSalaryPointDataInfo": //获取指定薪点项目数据，以对象形式返回操作结果
                        strReturn = GetSingleSalaryPointDataInfo(xmlDom);
                        break;
                    case "SaveSingleSalaryPointDataInfo": // 保存薪点项目数据，返回操作结果
                        strReturn = SaveSingleSalaryPointDataInfo(xmlDom);
                        break;
                    case "SaveMultiSalaryPointDataInfo": // 保存薪点项目数据，返回操作结果
                        strReturn = SaveMultiSalaryPointDataInfo(xmlDom);
                        break;
                    case "BatchDelSalaryPointItemData": //批量删除薪点项目数据
                        strReturn = BatchDelSalaryPointItemData(xmlDom);
                        break;
                    case "AddSalaryItem":
                        strReturn = AddSalaryItem(xmlDom);
                        break;
                    case "DelSalaryItem":
                        // DelSalaryItem goes to SLDelSalaryItem, which removes items from a salary
                        // bill. The similarly named BatchDelSalaryPointItem deletes salary point
                        // schemes.
                        strReturn = SLDelSalaryItem(xmlDom);
                        break;

                    case "BatchSetSalaryItemStatus": //批量设置薪酬项目状态
                        strReturn = BatchSetSalaryItemStatus(xmlDom);
                        break;

                    case "BatchSaveSalaryItemDate": //批量修改实发日期
                        strReturn = BatchSaveSalaryItemDate(xmlDom);
                        break;

                    case "BatchDelSLCalcFormulate": //批量删除薪酬规则
                        strReturn = BatchDelSLCalcFormulate(xmlDom);
                        break;
                    case "SLPulishGradeVerTree": //已发布的薪酬标准表目录树
                        strReturn = GetSLPulishGradeVerTree(xmlDom);
                        break;
                    case "SLGradeVerTree": //薪酬标准表目录树
                        strReturn = GetSLGradeVerTree(xmlDom);
                        break;
                    case "SLSPointVerTree": //薪点方案目录树
                        // SLSPointVerTree returns published salary point versions. The ByEmpRight
                        // case below narrows that list by the current employee.
                        strReturn = GetPublishSLSPointVer(xmlDom);
                        break;
                    case "SLSPointVerTreeByEmpRight": //薪点方案目录树(按职员权限)
                        strReturn = GetPublishSLSPointVerByEmpRight(xmlDom);
                        break;
                    case "SLRuleVerTree": //薪酬规则列表
                        strReturn = GetFormulaList(xmlDom);
                        break;
                    case "EmpAtb": //职员属性列表选择
                        strReturn = GetEmpAtbList(xmlDom);
                        break;
                    case "EmpAtbSave"://职员属性保存，包括增加和修改
                        strReturn = EmpAtbSave(xmlDom);
                        break;
                    case "EmpAtbDel"://职员属性删除
                        // EmpAtbDel goes to EmpAtbDela, the transactional wrapper, and not to the
                        // worker doEmpAtbDel.
                        strReturn = EmpAtbDela(xmlDom);
                        break;
                    case "SLGradeEdit"://编辑薪酬标准表
                        strReturn = SLGradeEdit(xmlDom);
                        break;
                    case "SLSalaryEdit"://计算薪酬数据
                        strReturn = SLSalaryEdit(xmlDom);
                        break;
                    case "SPItemDataTree": //薪酬项目数据树
                        strReturn = GetSPItemDataTree(xmlDom);
                        break;
                    case "SLGradeAudit": //审核/反审核
                        // Both audit cases go through wrappers that run their worker inside
                        // RunInTransaction and return the sRet lines the worker builds.
                        strReturn = SLGradeAudita(xmlDom);
                        break;
                    case "SLSalaryAudit": //审核/反审核
                        strReturn = SLSalaryAudita(xmlDom);
                        break;
                    case "SLSalaryToPASetting": //保存薪酬数据到人事事务参数设置
                        strReturn = SLSalaryToPASetting(xmlDom);
                        break;
                    case "SLSalaryDataToPA": //根据薪酬标准表和薪酬项目数据的选取，获取人事事务所需要的数据
                        strReturn = SLSalaryDataToPA(xmlDom);
                        break;
                    case "SLSalaryDataToApply":
                        strReturn = SLSalaryDataToApply(xmlDom);
                        break;
                    case "SLSalaryHisToPA":
                        strReturn = SLSalaryHisToPA(xmlDom);
                        break;
                    case "getVersionStatus":
                        strReturn = getVersionStatus(xmlDom);
                        break;
                    case "VExit":
                        strReturn = CheckDataExist(xmlDom);
                        break;
                    case "SLEmpPropertyTree": //职员属性树
                        strReturn = SLEmpPropertyTree(xmlDom);
                        break;

                    case "ReferenceSalaryPointItem": //引入属性列表
                        strReturn = ReferenceSalaryPointItem(xmlDom);
                        break;
                    case "GetSalaryPointItemDataF7": //薪点数据列表F7
                        strReturn = GetSalaryPointItemDataF7(xmlDom);
                        break;
                    case "SalaryValueReCalc": //薪酬重算
                        strReturn = SalaryValueReCalc(xmlDom);
                        break;
                    case "DeleteSalaryHistory": //删除指定的计算对象的记录
                        strReturn = DeleteSalaryHistory(xmlDom);
                        break;
                    case "ChangeSalaryHistoryStatus": //改变指定的计算对象的记录状态
                        strReturn = ChangeSalaryHistoryStatus(xmlDom);
                        break;
                    case "PaClsTree":   //人事事务工资类别树
                        strReturn = PaClsTree(xmlDom);
                        break;
                    case "OrgUnitTree":     //职员部门树
                        strReturn = OrgUnitTree(xmlDom);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any handler exception ends here, and its message is sent back verbatim as the
                // response, so the client must treat unexpected text as an error.
                strReturn = ex.Message;
            }
            return strReturn;
        }

        /// <summary>
        /// 获取单个薪点方案
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSingleSalaryPointInfo(XmlDocument xmlDom)
        {
            // Returns one salary point scheme as a single grid record serialized by
            // KDGridDataDispose. The "-1" is only an initial value and is replaced on every path.
            string strRet = "-1";

            string strWhere = "";
            KDGridDataDispose gdd = new KDGridDataDispose();
            KDGridCellCollection gcc = new KDGridCellCollection();

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItem));
            DataTable dt;
            try
            {
                strWhere = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                // The client sends the literal NULL followed by a tab when no ID is selected. That
                // sentinel becomes an IS NULL filter instead of an ID comparison.
                if (strWhere == "NULL\t")
                {
                    strWhere = " FID is null ";
                }
                else
                {
                    // Doubling single quotes keeps the ID inside the SQL string literal, e.g. ab'c
                    // becomes FID = 'ab''c'. Any other value, including one with a trailing tab,
                    // is compared exactly as sent.
                    strWhere = "FID = '" + strWhere.Replace("'", "''") + "'";
                }
                dt = entity.GetList(strWhere);

                // Heads and Widths are parallel pipe lists. RWs holds FIELD=flag lines, with 0
                // given for FID, FCREATEDATE, FDEFGRADESQLNAME, FSPOINTFIELDNAME, FTYPE and
                // FTYPE1.
                gcc.Heads = HRResource.GetResource("ID|代码|名称|繁体名称|英文名称|类型|创建时间|表名|字段名|备注", "009024037259");
                gcc.Widths = "0|80|100|100|100|0|0|0|0|100|0";
                gcc.RWs = "FID=0\nFCREATEDATE=0\nFDEFGRADESQLNAME=0\nFSPOINTFIELDNAME=0\nFTYPE=0\nFTYPE1=0\n";
                gcc.SetSingleRec(dt);

                strRet = gdd.ParkingSingleEx(gcc);
            }
            catch (Exception ex)
            {
                // On failure the reply is the exception message, a comma, and the localized
                // fetch-failed text.
                strRet = ex.Message + "," + HRResource.GetResource("取数失败", "009024037262");
            }
            finally
            {
                dt = null;
                gdd = null;
                entity = null;
            }

            return strRet;
        }

        /// <summary>
        /// 保存薪点方案
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SaveSingleSalaryPointInfo(XmlDocument xmlDom)
        {
            // Creates or updates one salary point scheme. On success the reply is the localized
            // save-succeeded text, "|", and the scheme GUID; otherwise it is a localized failure
            // text. The intermediate codes are "1" for success, "-1" for not saved and "-2" for a
            // duplicate code or name.
            string strRet = "-1";
            string ids = "";
            string strData = "";
            string strwhere;
            bool ExistData = false;
            Guid iguid = Guid.Empty;
            string sriguid = "";

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItem));
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                strData = xmlDom.GetElementsByTagName("Data").Item(0).InnerText;
                // Normalizes Windows line endings so that each field line ends with a single \n
                // before the lines are parsed.
                strData = strData.Replace("\r\n", "\n");
                // Prepends an FID line to the posted field-tab-value lines for the duplicate
                // check. For example, ids "NULL\t" and data "FCODE\tA01" give
                // "FID\tNULL\t\nFCODE\tA01".
                strwhere = "FID" + "\t" + ids + "\n" + strData;

                SalaryPointItem objSalaryPointItem = new SalaryPointItem();
                // CheckSLItemExists returns "1" when the save may go ahead. Any other value skips
                // the save and is reported as a duplicate code or name.
                strRet = objSalaryPointItem.CheckSLItemExists(strwhere);
                if (strRet == "1")
                {
                    // Array positions follow the argument order SaveSalaryPointItem reads: 0 ID, 1
                    // code, 2 to 4 the three names, 5 the constant "1", 6 remark, 7 grade SQL
                    // name, 8 salary point field name, 9 a newly generated GUID.
                    object[] lstParams = new object[10];
                    lstParams[1] = objSalaryPointItem.GetFromArgStr("FCODE", strData);
                    lstParams[2] = objSalaryPointItem.GetFromArgStr("FNAME", strData);
                    lstParams[3] = objSalaryPointItem.GetFromArgStr("FNAME_Cht", strData);
                    lstParams[4] = objSalaryPointItem.GetFromArgStr("FNAME_En", strData);
                    lstParams[5] = "1";
                    lstParams[6] = objSalaryPointItem.GetFromArgStr("FREMARK", strData);

                    lstParams[7] = objSalaryPointItem.GetFromArgStr("FDEFGRADESQLNAME", strData);
                    lstParams[8] = objSalaryPointItem.GetFromArgStr("FSPOINTFIELDNAME", strData);
                    // A fresh GUID is generated on every save, even when an existing scheme is
                    // updated. It is returned to the client only for a new scheme.
                    iguid = Guid.NewGuid();
                    lstParams[9] = iguid;

                    // Stripping the tab and upper-casing makes "null\t", "NULL" and an empty value
                    // all count as a new scheme.
                    ids = ids.Replace("\t", "").ToUpper();
                    if (ids == "" || ids == "NULL")
                    {
                        // A new scheme is sent with Guid.Empty in slot 0, and the reply carries
                        // the GUID generated for slot 9.
                        lstParams[0] = Guid.Empty;
                        lstParams[5] = "1";
                        sriguid = iguid.ToString();
                    }
                    else
                    {
                        // An existing ID must parse as a GUID. Otherwise the exception message
                        // falls through to the default text of the final switch.
                        lstParams[0] = new Guid(ids);
                        sriguid = ids;
                    }

                    //是否已经保存调用方法
                    if (ExistData)
                    {
                        strRet = "-9";
                    }
                    else
                    {
                        // Runs SaveSalaryPointItem through RunInTransaction with lstParams as its
                        // arguments. strRet becomes "1" only if Run returns without throwing.
                        RunInTransaction rt = new RunInTransaction();
                        RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryPointItem.SaveSalaryPointItem);
                        rt.Run(d, lstParams);
                        strRet = "1";

                        //写入日志
                        Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                        // The audit entry records the login name from the HTTP context with a
                        // fixed source and message. The same pattern follows the writes throughout
                        // this page.
                        lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                        lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                        lt.Source = "Salary Point";
                        lt.Message = "Save Salary Point";
                        lt.WriteEventLog();
                    }
                }
                else
                {
                    strRet = "-2";//重名
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            // Anything other than "1", "-1" or "-2", including an exception message from the try
            // block, maps to the default text asking the user to synchronize report data first.
            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241") + "|" + sriguid;
                    break;
                case "-1":
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
                case "-2":
                    strRet = HRResource.GetResource("保存失败，代码或名称重复", "009024037270");
                    break;
                default:  //-9
                    strRet = HRResource.GetResource("保存失败，请先同步报表数据！", "009024037295");
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchDelSalaryPointItem(XmlDocument xmlDom)
        {
            // Deletes several salary point schemes one by one and returns one localized line per
            // scheme, each prefixed with its bracketed name. Each deletion is a separate Run call.
            // If a later item throws, the catch replaces all accumulated lines with just the
            // exception message.
            string strRet = "-1";
            string strMsg = string.Empty;
            string ids = "";
            string names = "";
            string name = "";
            string[] arrIds, arrNames;
            int itemType = 0;
            System.Guid itemId = Guid.Empty;
            SalaryPointItem salaryPointItem = new SalaryPointItem();
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                names = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;

                //赋多值
                arrIds = ids.Split('\t');
                arrNames = names.Split('\t');
                for (int i = 0; i < arrIds.Length - 1; i++)
                {
                    // Each ID must be GUID text. A malformed one throws and ends the whole batch
                    // through the catch below.
                    itemId = new System.Guid(arrIds[i]);
                    name = arrNames[i].ToString();

                    //开始删除
                    itemType = salaryPointItem.GetItemType(itemId);
                    if (itemType != 0)
                    {
                        object[] lstParams = new object[1];
                        lstParams[0] = itemId;
                        SalaryPointItem objSalaryPointItem = new SalaryPointItem();
                        // CheckDataBeforeDelSalaryItem returns "1" when no dependent data blocks
                        // the deletion. Any other code stays in strRet and is mapped to its
                        // message below, and no deletion happens.
                        strRet = objSalaryPointItem.CheckDataBeforeDelSalaryItem(itemId);
                        if (strRet == "1")
                        {
                            RunInTransaction rt = new RunInTransaction();
                            RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryPointItem.DeleteSPItem);
                            rt.Run(d, lstParams);
                            strRet = "1";

                            //写入日志
                            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                            lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                            lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                            lt.Source = "Salary Point";
                            lt.Message = "Delete Salary Point";
                            lt.WriteEventLog();
                        }
                    }
                    else
                    {
                        strRet = "-4";//程序内置,不能删除
                    }
                    // Per-item result: "-1", "-2" and "-3" name the kind of dependent data found,
                    // "-4" marks a built-in scheme, and any other code is reported as existing
                    // salary item data.
                    switch (strRet)
                    {
                        case "1"://删除成功
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除成功", "009024037263") + "\n";
                            break;
                        case "-1"://删除失败，薪酬标准表存在相关数据,不能删除
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除失败，薪酬标准表存在相关数据,不能删除", "009024037271") + "\n";
                            break;
                        case "-2"://删除失败，存在薪点定级数据,不能删除
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除失败，存在薪点定级数据,不能删除", "009024037272") + "\n";
                            break;
                        case "-3"://删除失败，存在薪点项目数据,不能删除
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除失败，存在薪点项目数据,不能删除", "009024037273") + "\n";
                            break;
                        case "-4": //内置薪点方案，不能删除
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除失败，内置薪点项目,不能删除", "009024037287") + "\n";
                            break;
                        default://存在相关薪酬项目数据
                            strMsg = strMsg + "[" + name + "]" + HRResource.GetResource("删除失败，存在对应薪酬项目数据,不能删除", "009024037288") + "\n";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                strMsg = ex.Message;
            }
            finally
            {
                salaryPointItem = null;
            }
            return strMsg;
        }

        /// <summary>
        /// 获取单个薪点项目
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSingleSalaryPointDataInfo(XmlDocument xmlDom)
        {
            // Follows the same flow as GetSingleSalaryPointInfo, but for one salary point item
            // data record and with its own column descriptors.
            string strRet = "-1";
            string strWhere = "";
            KDGridDataDispose gdd = new KDGridDataDispose();
            KDGridCellCollection gcc = new KDGridCellCollection();

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItemData));
            DataTable dt;
            try
            {
                strWhere = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                if (strWhere == "NULL\t")
                {
                    strWhere = " FID is null ";
                }
                else
                {
                    strWhere = "FID = '" + strWhere.Replace("'", "''") + "'";
                }
                dt = entity.GetList(strWhere);

                gcc.Heads = HRResource.GetResource("FID|FSPItemID|代码|名称|繁体名称|英文名称|备注|已使用", "009024037265");
                gcc.Widths = "0|0|100|100|150|150|100|80|";
                // FisUsedName is the only field given flag 1 here; FID and FSPItemID get 0.
                gcc.RWs = "FID=0\nFSPItemID=0\nFisUsedName=1";
                gcc.SetSingleRec(dt);

                strRet = gdd.ParkingSingleEx(gcc);
            }
            catch (Exception ex)
            {
                strRet = ex.Message + "," + HRResource.GetResource("取数失败", "009024037262");
            }
            finally
            {
                dt = null;
                gdd = null;
                entity = null;
            }

            return strRet;
        }

        /// <summary>
        /// 保存单个薪点项目
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SaveSingleSalaryPointDataInfo(XmlDocument xmlDom)
        {
            // Saves one salary point item data record built from IDS, ItemID, RefID and the Data
            // lines. The codes are "1" saved, "-1" failed and "-2" duplicate code or name;
            // anything else, including an exception message, is reported as an attribute that was
            // already imported.
            string strRet = "-1";
            string ids = "";
            string itemid = "";
            string strData = "";
            string refID = "";

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItemData));

            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                itemid = xmlDom.GetElementsByTagName("ItemID").Item(0).InnerText;
                refID = xmlDom.GetElementsByTagName("RefID").Item(0).InnerText;
                // Builds the record as field-tab-value lines with FID, FSPItemID and RefID first,
                // followed by the posted Data. For example, IDS "x", ItemID "y" and RefID "z" give
                // "FID\tx\nFSPItemID\ty\nRefID\tz\n" before the data.
                strData = "FID" + "\t" + ids + "\n" + "FSPItemID" + "\t" + itemid + "\n" + "RefID" + "\t" + refID + "\n" + xmlDom.GetElementsByTagName("Data").Item(0).InnerText;

                SalaryPointItemData objSalaryPointItemData = new SalaryPointItemData();
                // Unlike the scheme save, the code from CheckSLItemDataExists is kept as returned,
                // so "-2" and "-3" reach the final switch unchanged.
                strRet = objSalaryPointItemData.CheckSLItemDataExists(strData);
                if (strRet == "1")
                {
                    object[] lstParams = new object[1];
                    lstParams[0] = strData;

                    RunInTransaction rt = new RunInTransaction();
                    RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryPointItemData.SaveSLItemData);
                    rt.Run(d, lstParams);
                    strRet = "1";

                    //写入日志
                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                    lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                    lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                    lt.Source = "Salary Point Data";
                    lt.Message = "Save Salary Point Data";
                    lt.WriteEventLog();
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241");
                    break;
                case "-1":
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
                case "-2":
                    strRet = HRResource.GetResource("保存失败！代码或名称有重复", "009024037286");
                    break;
                default:  //-3
                    strRet = HRResource.GetResource("引入失败，该属性已存在，不能重复引入。", "009024037292");
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// 保存单个薪点项目
        /// </summary>
        /// <param name="data"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string SaveSingleSalaryPointDataInfo(string data, string name)
        {
            // Overload used by SaveMultiSalaryPointDataInfo. It takes an already assembled record
            // and returns one "[name]message\n" line, so the caller can concatenate the results
            // for several references.
            string strRet = "-1";

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItemData));

            try
            {
                SalaryPointItemData objSalaryPointItemData = new SalaryPointItemData();
                strRet = objSalaryPointItemData.CheckSLItemDataExists(data);
                if (strRet == "1")
                {
                    object[] lstParams = new object[1];
                    lstParams[0] = data;

                    RunInTransaction rt = new RunInTransaction();
                    RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryPointItemData.SaveSLItemData);
                    rt.Run(d, lstParams);
                    strRet = "1";

                    //写入日志
                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                    lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                    lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                    lt.Source = "Salary Point Data";
                    lt.Message = "Save Salary Point Data";
                    lt.WriteEventLog();
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            switch (strRet)
            {
                case "1":
                    strRet = "[" + name + "]" + HRResource.GetResource("保存成功", "009024037241") + "\n";
                    break;
                case "-1":
                    strRet = "[" + name + "]" + HRResource.GetResource("保存失败", "009024037242") + "\n";
                    break;
                case "-2":
                    strRet = "[" + name + "]" + HRResource.GetResource("保存失败！代码或名称有重复", "009024037286") + "\n";
                    break;
                default:  //-3
                    strRet = "[" + name + "]" + HRResource.GetResource("引入失败，该属性已存在，不能重复引入。", "009024037292") + "\n";
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// 保存多个薪点项目
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SaveMultiSalaryPointDataInfo(XmlDocument xmlDom)
        {
            // Imports several references into one salary point item. RefID and RefName are
            // parallel pipe lists, and each pair becomes one record saved through the string
            // overload, whose lines are concatenated into the reply.
            string ids = "";
            string itemid = "";
            string strData = "";
            string refID = "";
            string refName = "";

            // This local StringBuilder hides the sRet field inside this method.
            StringBuilder sRet = new StringBuilder();
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                itemid = xmlDom.GetElementsByTagName("ItemID").Item(0).InnerText;
                refID = xmlDom.GetElementsByTagName("RefID").Item(0).InnerText;
                refName = xmlDom.GetElementsByTagName("RefName").Item(0).InnerText;


                string[] lstRef = refID.Split('|');
                string[] lstRefName = refName.Split('|');

                for (int i = 0; i < lstRef.Length; i++)
                {
                    // Each record gets an empty FCode and uses the reference name for all three
                    // name fields. For example, RefName "Age" sets FName, FName_cht and FName_en
                    // all to Age.
                    strData = "FCode" + "\t" + "\n" + "FName" + "\t" + lstRefName[i] + "\n" + "FName_cht" + "\t" + lstRefName[i] + "\n" + "FName_en" + "\t" + lstRefName[i];
                    // FID, FSPItemID and RefID lines go in front, matching the layout built by the
                    // single-record XML overload.
                    strData = "FID" + "\t" + ids + "\n" + "FSPItemID" + "\t" + itemid + "\n" + "RefID" + "\t" + lstRef[i] + "\n" + strData;

                    // Each reference is checked and saved separately, so a duplicate in one
                    // reference does not stop the rest.
                    sRet.Append(SaveSingleSalaryPointDataInfo(strData, lstRefName[i]));
                }
            }
            catch (Exception ex)
            {
                // A failure outside the per-item save, such as RefName having fewer entries than
                // RefID, appends the exception message after the lines already produced.
                sRet.Append(ex.Message + "\n");
            }

            return sRet.ToString();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchDelSalaryPointItemData(XmlDocument xmlDom)
        {
            // Deletes several salary point item data records in one Run call. The reply is only
            // the localized delete-succeeded or delete-failed text, with no per-item detail.
            string strRet = "-1";
            Guid guid;
            StringBuilder sRet = new StringBuilder();

            ISLBFObject entity = SLBF.Instance.GetTypeObject(typeof(SalaryPointItemData));
            try
            {
                // DeleteSLItemData receives one string: the raw IDS text, a newline, the raw Names
                // text and a newline. Splitting the lists is left to it.
                sRet.Append(xmlDom.GetElementsByTagName("IDS").Item(0).InnerText);
                sRet.Append("\n");
                sRet.Append(xmlDom.GetElementsByTagName("Names").Item(0).InnerText);
                sRet.Append("\n");

                object[] lstParams = new object[1];
                lstParams[0] = sRet.ToString();

                SalaryPointItemData objSalaryPointItemData = new SalaryPointItemData();
                RunInTransaction rt = new RunInTransaction();
                RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryPointItemData.DeleteSLItemData);
                rt.Run(d, lstParams);
                strRet = "1";

                //写入日志
                Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                lt.Source = "Salary Point Data";
                lt.Message = "Delete Salary Point Data";
                lt.WriteEventLog();
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            finally
            {
                sRet = null;
            }
            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("删除成功", "009024037263");
                    break;
                // Any exception, whatever its message, becomes the generic delete-failed text.
                default:  //-1
                    strRet = HRResource.GetResource("删除失败", "009024037264");
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// 加入薪点项目到薪酬项目单据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string AddSalaryItem(XmlDocument xmlDom)
        {
            // Adds salary point items to the salary bill category given by CatID. ItemID and
            // ItemName are parallel comma lists with no trailing comma, so every element is
            // processed, and each item gets its own result line.
            string strRet = "-1";
            string strResult = string.Empty;

            bool exist = false;
            string catid = "";
            string ids = "";
            string names = "";

            try
            {
                catid = xmlDom.GetElementsByTagName("CatID").Item(0).InnerText;
                ids = xmlDom.GetElementsByTagName("ItemID").Item(0).InnerText;
                names = xmlDom.GetElementsByTagName("ItemName").Item(0).InnerText;

                //赋多值
                string[] arrIds = ids.Split(',');
                string[] arrNames = names.Split(',');
                for (int i = 0; i < arrIds.Length; i++)
                {
                    strRet = "0";
                    object[] lstParams = new object[3];
                    // CatID is parsed again for every item. A non-GUID value fails on the first
                    // item, and the catch then returns only the exception message.
                    lstParams[0] = new System.Guid(catid.ToString());
                    // Item IDs here are integers, unlike the GUID IDs of the other handlers.
                    // Surrounding spaces are trimmed before conversion.
                    lstParams[1] = System.Convert.ToInt32(arrIds[i].ToString().Trim());
                    //判断该项目是否已经被启用
                    SalaryItem objSalaryItem = new SalaryItem();
                    // Items for which isSalaryItemExistsByItemID is true are not added and get the
                    // already-added message.
                    exist = objSalaryItem.isSalaryItemExistsByItemID(System.Convert.ToInt32(lstParams[1].ToString()));

                    if (exist)
                    {
                        strRet = "-1";//该项目已被加入，不能重复加入
                    }
                    else
                    {
                        RunInTransaction rt = new RunInTransaction();
                        RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryItem.AddSalaryItem);
                        rt.Run(d, lstParams);
                        strRet = "1";

                        //写入日志
                        Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                        lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                        lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                        lt.Source = "Salary Item";
                        lt.Message = "Add Salary Item";
                        lt.WriteEventLog();
                    }
                    // Only "1" counts as success. "-1" and any other value produce the
                    // already-added text.
                    switch (strRet)
                    {
                        case "1":
                            strResult = strResult + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("加入成功", "009024037239") + "\n";
                            break;
                        default:
                            strResult = strResult + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("该项目已被加入，不能重复加入", "009024037269") + "\n";
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            return strResult;
        }
        /// <summary>
        /// 从薪酬单据中移除薪酬项目
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLDelSalaryItem(XmlDocument xmlDom)
        {
            // Removes salary items from a bill. IDS and Status are comma lists with a trailing
            // comma, while ItemName is newline-separated; the three lists must stay index-aligned.
            string strRet = "0";
            string strResult = string.Empty;

            string ids = "";
            string sStatus = "";
            string[] arrIds;
            string[] arrStatus;

            string names = "";
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                sStatus = xmlDom.GetElementsByTagName("Status").Item(0).InnerText;
                names = xmlDom.GetElementsByTagName("ItemName").Item(0).InnerText;

                //赋多值
                arrIds = ids.Split(',');
                arrStatus = sStatus.Split(',');

                string[] arrNames = names.Split('\n');

                SalaryItem objSalaryItem = new SalaryItem();
                // Length - 1 skips the empty element after the trailing comma. For example,
                // "g1,g2," processes g1 and g2.
                for (int i = 0; i < arrIds.Length - 1; i++)
                {
                    strRet = "0";
                    // Status "1" is treated as active, and active items are refused without
                    // calling the delete.
                    if (arrStatus[i] == "1")
                    {
                        strRet = "-1";
                    }
                    else
                    {
                        object[] lstParams = new object[1];
                        lstParams[0] = new System.Guid(arrIds[i].ToString());
                        RunInTransaction rt = new RunInTransaction();
                        // This is SalaryItem.DeleteSPItem, a different method from
                        // SalaryPointItem.DeleteSPItem used for schemes. It receives only the item
                        // GUID.
                        RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryItem.DeleteSPItem);
                        rt.Run(d, lstParams);
                        strRet = "1";

                        //写入日志
                        Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                        lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                        lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                        lt.Source = "Salary Item";
                        lt.Message = "Delete Salary Item ";
                        lt.WriteEventLog();
                    }
                    switch (strRet)
                    {
                        case "1"://移除成功
                            strResult = strResult + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("移除成功", "009024037243") + "\n";
                            break;
                        default://状态是有效  不能移除该项目
                            strResult = strResult + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("状态是有效，不能移除该项目", "009024037283") + "\n";
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                // Unlike most handlers here, the exception message is appended, so the lines for
                // items already removed are kept.
                strResult += ex.Message;
            }

            return strResult;
        }

        /// <summary>
        /// 批量设置状态
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchSetSalaryItemStatus(XmlDocument xmlDom)
        {
            // Sets each listed salary item to the status given in VStatus and returns one line per
            // item. The codes are "0" for success, "-1" or "-2" when the item is already in the
            // target state, and "-3" to "-6" when dependent data or a failed update blocks the
            // change. A code with no case adds no line.
            string strRet = "0";
            string ids = "";
            string sStatus = "";
            string svstatus = "";
            string[] arrIds;
            string[] arrStatus;
            string names = "";
            string[] arrNames;
            string strListMsg = string.Empty;
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                sStatus = xmlDom.GetElementsByTagName("Status").Item(0).InnerText;
                svstatus = xmlDom.GetElementsByTagName("VStatus").Item(0).InnerText;
                names = xmlDom.GetElementsByTagName("ItemName").Item(0).InnerText;

                //赋多值
                arrIds = ids.Split(',');            //项目ID
                arrStatus = sStatus.Split(',');     //原状态
                arrNames = names.Split('\n');       //项目名

                // IDS and Status end with a trailing comma, hence Length - 1. ItemName is split on
                // newlines and must have at least as many entries.
                for (int i = 0; i < arrIds.Length - 1; i++)
                {
                    strRet = "0";
                    // An item already in the requested state is not touched. Target "1" is the
                    // valid state; any other target is reported as already invalid.
                    if (svstatus == arrStatus[i])
                    {
                        if (svstatus == "1")//状态是有效
                        {
                            strRet = "-1";
                        }
                        else//状态是无效
                        {
                            strRet = "-2";
                        }
                    }
                    else
                    {
                        //检查逻辑完后是否进行数据操作
                        SalaryItem objSalaryItem = new SalaryItem();
                        // Dependency checks run only when switching to invalid ("0"). Switching to
                        // valid leaves strRet at "0" and goes straight to the update.
                        if (svstatus == "0")
                        {
                            strRet = objSalaryItem.CheckDataBeforeSetSalaryItemInvalid(arrIds[i].ToString());
                        }
                        // CheckDataBeforeSetSalaryItemInvalid must return a numeric string: "0"
                        // lets the update run, and any other number is reported through the
                        // switch. A non-numeric value throws here and ends the batch through the
                        // outer catch.
                        if (Convert.ToInt32(strRet) == 0)
                        {
                            try
                            {
                                // SetSalaryItemValidStatus takes the item GUID and the target
                                // status as an int.
                                object[] lstParams = new object[2];
                                lstParams[0] = new System.Guid(arrIds[i].ToString());
                                lstParams[1] = System.Convert.ToInt32(svstatus.Trim());
                                RunInTransaction rt = new RunInTransaction();
                                RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryItem.SetSalaryItemValidStatus);
                                rt.Run(d, lstParams);
                            }
                            catch
                            {
                                // The inner catch keeps one failed update from ending the loop.
                                // The item is marked "-6" and the batch continues with the next
                                // ID.
                                strRet = "-6";//状态设置失败，请先同步报表数据！
                                strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败，请先同步报表数据！", "009024037296") + "\n";
                            }
                            //写入日志
                            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                            lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                            lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                            lt.Source = "Salary Item";
                            lt.Message = "Modify Salary Item Status";
                            lt.WriteEventLog();
                        }
                    }
                    switch (strRet)
                    {
                        case "0":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("状态设置成功", "009024037245") + "\n";
                            break;
                        case "-1":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！状态已经是有效", "009024037267") + "\n";
                            break;
                        case "-2":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！状态已经是无效", "009024037268") + "\n";
                            break;
                        case "-3":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！存在相关薪点定级数据,无法更改状态！", "009024037281") + "\n";
                            break;
                        case "-4":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！存在相关薪点定级数据,无法更改状态！", "009024037281") + "\n";
                            break;
                        case "-5":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！存在相关薪酬标准表数据,无法更改状态！", "009024037280") + "\n";
                            break;
                        case "-6":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("设置失败！存在相关薪酬标准表数据,无法更改状态！", "009024037280") + "\n";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer exception message is appended after the lines already produced.
                strListMsg = strListMsg + ex.Message;
            }
            return strListMsg;
        }

        /// <summary>
        /// 批量修改薪酬项目数据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchSaveSalaryItemDate(XmlDocument xmlDom)
        {
            // Saves the pay-date unit and visibility of several salary items. IDS, Names,
            // FPutDateUnit and FVisible are parallel comma lists ending with a comma, and each
            // item is saved in its own Run call.
            string strRet = "-1";
            string strListMsg = string.Empty;
            bool isconvertInt = true;

            string ids = "";
            string names = "";
            string putdateunit = "";
            string fvisivle = "";
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                names = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;
                putdateunit = xmlDom.GetElementsByTagName("FPutDateUnit").Item(0).InnerText;
                fvisivle = xmlDom.GetElementsByTagName("FVisible").Item(0).InnerText;

                //赋多值
                string[] arrIds = ids.Split(',');
                string[] arrNames = names.Split(',');
                string[] arrPUD = putdateunit.Split(',');
                string[] arrVisivle = fvisivle.Split(',');

                // Length - 1 skips the empty element after the trailing comma.
                for (int i = 0; i < arrIds.Length - 1; i++)
                {
                    strRet = "0";
                    try
                    {
                        // This conversion only tests whether a time unit was chosen. A blank or
                        // non-numeric unit sets "-2" and skips the save for that item only.
                        System.Convert.ToInt32(arrPUD[i].ToString().Trim());
                        isconvertInt = true;
                    }
                    catch
                    {
                        isconvertInt = false;
                        strRet = "-2";//没有选择时间单位
                    }
                    if (isconvertInt)
                    {
                        object[] lstParams = new object[3];

                        // Argument order for SalaryItem.Save is item GUID, time unit, visible
                        // flag. FVisible must be numeric; a bad value throws to the outer catch
                        // and ends the batch.
                        lstParams[0] = new System.Guid(arrIds[i].ToString());
                        lstParams[1] = System.Convert.ToInt32(arrPUD[i].ToString().Trim());
                        lstParams[2] = System.Convert.ToInt32(arrVisivle[i].ToString().Trim());

                        SalaryItem objSalaryItem = new SalaryItem();
                        RunInTransaction rt = new RunInTransaction();
                        RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objSalaryItem.Save);
                        rt.Run(d, lstParams);
                        strRet = "1";

                        //写入日志
                        Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                        lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                        lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                        lt.Source = "Salary Item";
                        lt.Message = "Edit Salary Item";
                        lt.WriteEventLog();
                    }
                    switch (strRet)
                    {
                        case "1":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("保存成功", "009024037241") + "\n";
                            break;
                        case "-1":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("保存失败", "009024037242") + "\n";
                            break;
                        case "-2":
                            strListMsg = strListMsg + "[" + arrNames[i].ToString() + "]" + HRResource.GetResource("保存失败,没有选择时间单位", "009024037289") + "\n";
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                strListMsg = strListMsg + ex.Message;
            }
            return strListMsg;
        }

        /// <summary>
        /// 保存职员属性
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string EmpAtbSave(XmlDocument xmlDom)
        {
            // Saves several employee attribute definitions. Seven comma lists (IDS, visibility,
            // index, SQL field, data type, length, precision) each end with one trailing separator
            // and must be index-aligned, and each row runs in its own Run call.
            string strRet = "-1";
            string ids = "";
            string strFisVisibled = "";
            string strFIndex = "";
            string strSqlTF = "";
            string strFDataType = "";
            string strFLength = "";
            string strFPrecision = "";
            bool isCheck = true;
            string sCheckValue;

            try
            {
                //接收多值
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                strFisVisibled = xmlDom.GetElementsByTagName("strFisVisibled").Item(0).InnerText;
                strFIndex = xmlDom.GetElementsByTagName("strFIndex").Item(0).InnerText;
                strSqlTF = xmlDom.GetElementsByTagName("strSqlTF").Item(0).InnerText;
                strFDataType = xmlDom.GetElementsByTagName("strFDataType").Item(0).InnerText;
                strFLength = xmlDom.GetElementsByTagName("strFLength").Item(0).InnerText;
                strFPrecision = xmlDom.GetElementsByTagName("strFPrecision").Item(0).InnerText;

                // Drops the trailing separator from each list, e.g. "a,b," becomes "a,b". An empty
                // list makes Substring throw, and the catch below turns that into the
                // add-column-failed text.
                ids = ids.Substring(0, ids.Length - 1);
                strFisVisibled = strFisVisibled.Substring(0, strFisVisibled.Length - 1);
                strFIndex = strFIndex.Substring(0, strFIndex.Length - 1);
                strSqlTF = strSqlTF.Substring(0, strSqlTF.Length - 1);
                strFDataType = strFDataType.Substring(0, strFDataType.Length - 1);
                strFLength = strFLength.Substring(0, strFLength.Length - 1);
                strFPrecision = strFPrecision.Substring(0, strFPrecision.Length - 1);

                //赋多值
                string[] arrIds = ids.Split(',');
                string[] arrstrFisVisibled = strFisVisibled.Split(',');
                string[] arrstrFIndex = strFIndex.Split(',');
                string[] arrstrSqlTF = strSqlTF.Split(',');
                string[] arrstrFDataType = strFDataType.Split(',');
                string[] arrstrFLength = strFLength.Split(',');
                string[] arrstrFPrecision = strFPrecision.Split(',');

                // The loop uses <= Length - 1, i.e. every element, because the trailing separator
                // was already removed above.
                for (int i = 0; i <= arrIds.Length - 1; i++)
                {
                    EntityProp objEntityProp = new EntityProp();
                    // Argument order for EmpAtbSave is GUID, visible flag, index, SQL field text,
                    // lower-cased data type, length, precision.
                    object[] lstParams = new object[7];

                    lstParams[0] = new System.Guid(arrIds[i].ToString());
                    lstParams[1] = System.Convert.ToInt32(arrstrFisVisibled[i].ToString().Trim());
                    lstParams[2] = System.Convert.ToInt32(arrstrFIndex[i].ToString().Trim());

                    lstParams[3] = arrstrSqlTF[i].ToString().Trim();
                    sCheckValue = arrstrFDataType[i].ToString().Trim().ToLower();
                    lstParams[4] = sCheckValue;
                    lstParams[5] = System.Convert.ToInt32(arrstrFLength[i].ToString().Trim());
                    // An empty precision becomes 0 instead of failing the integer conversion.
                    if (arrstrFPrecision[i] != null && arrstrFPrecision[i].ToString() != "")
                    {
                        lstParams[6] = System.Convert.ToInt32(arrstrFPrecision[i].ToString().Trim());
                    }
                    else
                    {
                        lstParams[6] = 0;
                    }
                    // A type that CheckDataType rejects skips the save for that row and sets
                    // strRet to a localized message instead of a code.
                    isCheck = CheckDataType(sCheckValue);
                    if (isCheck)
                    {
                        RunInTransaction rt = new RunInTransaction();
                        RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(objEntityProp.EmpAtbSave);
                        rt.Run(d, lstParams);
                        strRet = "1";
                    }
                    else
                    {
                        strRet = HRResource.GetResource("保存失败！薪酬属性不支持该数据类型", "009024037290");
                    }

                    //写入日志
                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                    lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                    lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                    lt.Source = "Employees Attribute";
                    lt.Message = "Employees Attribute Save";
                    lt.WriteEventLog();
                }
            }
            catch (Exception ex)
            {
                // Null-reference and invalid-cast failures are detected by searching the exception
                // text and mapped to "-3". Other failures keep their message.
                if (ex.ToString().IndexOf("NullReferenceException") >= 0 || ex.ToString().IndexOf("InvalidCastException") >= 0)
                {
                    strRet = "-3";
                }
                else
                {
                    strRet = ex.Message;
                }
            }

            // strRet is overwritten for each row, so this switch reports only the last row's
            // outcome. Any value other than "1", "-1" or "-2" shows the add-column-failed text.
            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241");
                    break;
                case "-1":
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
                case "-2":
                    break;
                default://增加列失败
                    strRet = HRResource.GetResource("增加列失败", "009024037277");
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// 检查数据库的类型是否支持
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private bool CheckDataType(string dataType)
        {
            // Returns false for the six database types listed below and true for everything else,
            // including unknown names. The input is lower-cased first, so "NText" is rejected and
            // "nvarchar" is accepted.
            bool rv = true;
            dataType = dataType.ToLower();
            string sdataType = "ntext,text,image,binary,varbinary,timestamp";
            string[] arr = null;
            arr = sdataType.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == dataType)
                {
                    rv = false;
                    break;
                }
            }
            return rv;
        }

        /// <summary>
        /// 删除职员属性
        /// </summary>
        /// <param name="listInput"></param>
        private void doEmpAtbDel(params object[] listInput)
        {
            // Worker that EmpAtbDela runs through RunInTransaction. It receives the request
            // document as its single argument, deletes each listed employee attribute, and appends
            // "name:result" lines to the sRet field.
            string strRet = "";
            string ids = "";
            string strFisVisibled = "";
            string strFIndex = "";
            string strSqlTF = "";
            string strFDataType = "";
            string strFLength = "";
            string strName = "";

            System.Xml.XmlDocument xmlDom = (XmlDocument)listInput[0];
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                strFisVisibled = xmlDom.GetElementsByTagName("strFisVisibled").Item(0).InnerText;
                strFIndex = xmlDom.GetElementsByTagName("strFIndex").Item(0).InnerText;
                strSqlTF = xmlDom.GetElementsByTagName("strSqlTF").Item(0).InnerText;
                strFDataType = xmlDom.GetElementsByTagName("strFDataType").Item(0).InnerText;
                strFLength = xmlDom.GetElementsByTagName("strFLength").Item(0).InnerText;
                strName = xmlDom.GetElementsByTagName("strName").Item(0).InnerText;

                //去掉最后一个语分符号
                ids = ids.Substring(0, ids.Length - 1);
                strFisVisibled = strFisVisibled.Substring(0, strFisVisibled.Length - 1);
                strFIndex = strFIndex.Substring(0, strFIndex.Length - 1);
                strSqlTF = strSqlTF.Substring(0, strSqlTF.Length - 1);
                strFDataType = strFDataType.Substring(0, strFDataType.Length - 1);
                strFLength = strFLength.Substring(0, strFLength.Length - 1);
                strName = strName.Substring(0, strName.Length - 1);

                //赋多值
                string[] arrIds = ids.Split(',');
                string[] arrstrFisVisibled = strFisVisibled.Split(',');
                string[] arrstrFIndex = strFIndex.Split(',');
                string[] arrstrSqlTF = strSqlTF.Split(',');
                string[] arrstrFDataType = strFDataType.Split(',');
                string[] arrstrFLength = strFLength.Split(',');
                string[] arrstrName = strName.Split(',');

                // Every element is processed because the trailing separators were already removed
                // above.
                for (int i = 0; i <= arrIds.Length - 1; i++)
                {
                    // Argument order for EmpAtbDel is GUID, visible flag, index, SQL field, data
                    // type as sent (not lower-cased as in EmpAtbSave), length, name.
                    object[] lstParams = new object[7];
                    lstParams[0] = new System.Guid(arrIds[i].ToString());
                    lstParams[1] = System.Convert.ToInt32(arrstrFisVisibled[i].ToString().Trim());
                    lstParams[2] = System.Convert.ToInt32(arrstrFIndex[i].ToString().Trim());
                    lstParams[3] = arrstrSqlTF[i].ToString().Trim();
                    lstParams[4] = arrstrFDataType[i].ToString().Trim();
                    lstParams[5] = System.Convert.ToInt32(arrstrFLength[i].ToString().Trim());
                    lstParams[6] = arrstrName[i].ToString().Trim();

                    EntityProp objEntityProp = new EntityProp();
                    // EmpAtbDel is called directly rather than through its own Run, so all rows
                    // execute inside the single Run call made by EmpAtbDela. Its returned text is
                    // echoed for each attribute.
                    strRet = objEntityProp.EmpAtbDel(lstParams);
                    sRet = sRet + arrstrName[i] + ":" + strRet + "\n";
                }
            }
            catch (Exception ex)
            {
                // On failure sRet is replaced by the exception message, and the exception is
                // rethrown so the Run call in EmpAtbDela sees the failure.
                this.sRet = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// 删除职员属性
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string EmpAtbDela(XmlDocument xmlDom)
        {
            // Runs doEmpAtbDel through RunInTransaction with the document as its only argument,
            // logs the delete, and returns whatever the worker left in sRet. There is no try block
            // here, so an exception that escapes Run is reported by Operate.
            RunInTransaction Rt = new RunInTransaction();
            RunInTransactionWithParamsDelegate myDelegateInTr = new RunInTransactionWithParamsDelegate(doEmpAtbDel);
            object[] lstParams = new object[1];
            lstParams[0] = xmlDom;
            Rt.Run(myDelegateInTr, lstParams);

            //写入日志
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
            lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
            lt.Source = "Employees Attribute";
            lt.Message = "Employees Attribute Delete";
            lt.WriteEventLog();

            return sRet;
        }

        /// <summary>
        /// 薪酬等级更改数据模型
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLGradeEdit(XmlDocument xmlDom)
        {
            // Saves edited salary grade values. Value holds one
            // "FID\tItemValue\tTableName\tFieldName" line per edit, with a trailing newline, and
            // ItemValue must be a GUID here. The lines are first collected into a DataTable, then
            // each row is saved in its own Run call.
            string strRet = "-1";
            string strData = string.Empty;
            string FID = string.Empty;
            string FField = string.Empty;
            string FTable = string.Empty;

            string[] lstData;
            DataTable DT = new DataTable();
            strData = xmlDom.GetElementsByTagName("Value").Item(0).InnerText;

            // Parsing happens outside the try block, so a line with fewer than four fields throws
            // to Operate's catch before anything is saved.
            lstData = strData.Split('\n');
            // An empty Value splits into one empty element, so no columns or rows are created.
            // strRet then stays "-1" and the reply is the save-failed text.
            if (lstData.Length - 1 > 0)
            {
                DT.Columns.Add("FID");
                DT.Columns.Add("ItemValue");
                DT.Columns.Add("TableName");
                DT.Columns.Add("FieldName");
                // Length - 1 drops the element after the final newline. For example,
                // "a\tb\tT\tF\n" gives one row.
                for (int i = 0; i < lstData.Length - 1; i++)
                {
                    string empLine = lstData[i];
                    string[] lstEmpData = empLine.Split(new char[] { '\t' });

                    DataRow newRow = DT.NewRow();

                    string strFID = lstEmpData[0].ToString().Trim();
                    string FItemValue = lstEmpData[1].ToString().Trim();
                    string FTableName = lstEmpData[2].ToString().Trim();
                    string FFieldName = lstEmpData[3].ToString().Trim();

                    newRow["FID"] = lstEmpData[0].ToString().Trim();
                    newRow["ItemValue"] = lstEmpData[1].ToString().Trim();
                    newRow["TableName"] = lstEmpData[2].ToString().Trim();
                    newRow["FieldName"] = lstEmpData[3].ToString().Trim();

                    DT.Rows.Add(newRow);
                }
            }
            try
            {
                for (int i = 0; i < DT.Rows.Count; i++)
                {
                    SLGradeModify SLGradeModify = new SLGradeModify();
                    object[] lstPara = new object[4];
                    // Argument order for SLSalaryGradeEditSave is record GUID, table name, field
                    // name, value GUID.
                    lstPara[0] = new Guid(DT.Rows[i]["FID"].ToString());
                    lstPara[1] = DT.Rows[i]["TableName"].ToString().Trim();
                    lstPara[2] = DT.Rows[i]["FieldName"].ToString().Trim();
                    lstPara[3] = new Guid(DT.Rows[i]["ItemValue"].ToString());
                    RunInTransaction Rt = new RunInTransaction();
                    RunInTransactionWithParamsDelegate myDelegateInTr = new RunInTransactionWithParamsDelegate(SLGradeModify.SLSalaryGradeEditSave);
                    Rt.Run(myDelegateInTr, lstPara);
                    strRet = "1";

                    //写入日志
                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                    lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                    lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                    lt.Source = "Grade Edit";
                    lt.Message = "Grade Edit";
                    lt.WriteEventLog();
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }

            // A failure on a later row turns the whole reply into save-failed, even though the
            // earlier rows each went through their own Run call.
            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241");
                    break;
                default://-1
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// 薪酬审核
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLGradeAudita(XmlDocument xmlDom)
        {
            // Runs doSLGradeAudit inside RunInTransaction, writes an audit log entry, and returns
            // the per-grade lines the worker left in sRet.
            RunInTransaction Rt = new RunInTransaction();
            RunInTransactionWithParamsDelegate myDelegateInTr;

            myDelegateInTr = new RunInTransactionWithParamsDelegate(doSLGradeAudit);

            object[] lstParams = new object[1];
            lstParams[0] = xmlDom;

            Rt.Run(myDelegateInTr, lstParams);

            //写入日志
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
            lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
            lt.Source = "Salary Grade Audit";
            lt.Message = "Salary Grade Audit";
            lt.WriteEventLog();
            return sRet;
        }

        /// <summary>
        /// Audits or un-audits each grade listed in Value using the Status flag and the current
        /// user's ID, appending "name: result" lines to sRet. Value and Names are newline-separated
        /// with a trailing newline, and Names needs an entry for every ID.
        /// </summary>
        public void doSLGradeAudit(params object[] listInput)
        {
            string strRet;
            System.Xml.XmlDocument xmlDom = (XmlDocument)listInput[0];

            string Value = "";
            string strNames = "";
            string ls = "0";
            string[] arrFid;
            string[] arrNames;
            // CurrentUser.ID is read before the loop. CurrentUser is set in Page_Load, so this
            // worker relies on a user having been resolved there.
            Guid FCurUser = CurrentUser.ID;

            try
            {
                Value = xmlDom.GetElementsByTagName("Value").Item(0).InnerText;
                ls = xmlDom.GetElementsByTagName("Status").Item(0).InnerText;
                strNames = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;

                arrFid = Value.Split('\n');
                arrNames = strNames.Split('\n');
                // Length - 1 skips the element after the final newline. For example, "g1\ng2\n"
                // audits two grades.
                for (int i = 0; i < arrFid.Length - 1; i++)
                {
                    SLGradeModify objSLGradeModify = new SLGradeModify();
                    object[] lstParams = new object[3];
                    lstParams[0] = new System.Guid(arrFid[i].ToString());
                    // The same status is applied to every listed grade, and it must be an integer
                    // string.
                    lstParams[1] = System.Convert.ToInt32(ls.Trim());
                    lstParams[2] = new System.Guid(FCurUser.ToString());

                    strRet = objSLGradeModify.SLGradeAudit(lstParams);
                    sRet = sRet + arrNames[i] + ": " + strRet + "\n";
                }
            }
            catch (Exception ex)
            {
                // Replaces any lines collected so far with the exception message, then rethrows so
                // the surrounding Run call sees the failure.
                sRet = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// 薪酬等级更改数据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLSalaryEdit(XmlDocument xmlDom)
        {
            // Uses the same layout and flow as SLGradeEdit, but ItemValue is a decimal amount and
            // each row goes to SLSalaryModify.SLSalaryGradeEditSave.
            string strRet = "-1";
            string strData = string.Empty;
            string FID = string.Empty;
            string FField = string.Empty;
            string FTable = string.Empty;
            decimal empNum = new decimal();

            string[] lstData;
            DataTable DT = new DataTable();
            strData = xmlDom.GetElementsByTagName("Value").Item(0).InnerText;

            lstData = strData.Split('\n');
            if (lstData.Length - 1 > 0)
            {
                DT.Columns.Add("FID");
                DT.Columns.Add("ItemValue");
                DT.Columns.Add("TableName");
                DT.Columns.Add("FieldName");
                for (int i = 0; i < lstData.Length - 1; i++)
                {
                    string empLine = lstData[i];
                    string[] lstEmpData = empLine.Split(new char[] { '\t' });

                    DataRow newRow = DT.NewRow();

                    string strFID = lstEmpData[0].ToString().Trim();
                    empNum = new decimal();
                    // A blank amount is stored as 0. Other text goes through Convert.ToDecimal
                    // with the server's current culture, so the decimal separator must match it.
                    if (lstEmpData[1].ToString().Trim() != null && lstEmpData[1].ToString().Trim() != string.Empty)
                    {
                        empNum = Convert.ToDecimal(lstEmpData[1].ToString().Trim());
                    }
                    string FTableName = lstEmpData[2].ToString().Trim();
                    string FFieldName = lstEmpData[3].ToString().Trim();

                    newRow["FID"] = lstEmpData[0].ToString().Trim();
                    // The DataTable columns were added without a type, so they are string columns.
                    // The decimal is kept as text and converted again when the row is saved.
                    newRow["ItemValue"] = empNum;
                    newRow["TableName"] = lstEmpData[2].ToString().Trim();
                    newRow["FieldName"] = lstEmpData[3].ToString().Trim();

                    DT.Rows.Add(newRow);
                }
            }
            try
            {
                for (int i = 0; i < DT.Rows.Count; i++)
                {
                    SLSalaryModify SLSalaryModify = new SLSalaryModify();
                    object[] lstPara = new object[4];
                    lstPara[0] = new Guid(DT.Rows[i]["FID"].ToString());
                    lstPara[1] = DT.Rows[i]["TableName"].ToString().Trim();
                    lstPara[2] = DT.Rows[i]["FieldName"].ToString().Trim();
                    lstPara[3] = Convert.ToDecimal(DT.Rows[i]["ItemValue"].ToString());
                    RunInTransaction Rt = new RunInTransaction();
                    RunInTransactionWithParamsDelegate myDelegateInTr = new RunInTransactionWithParamsDelegate(SLSalaryModify.SLSalaryGradeEditSave);
                    Rt.Run(myDelegateInTr, lstPara);
                    strRet = "1";

                    //写入日志
                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                    lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                    lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                    lt.Source = "Grade Edit";
                    lt.Message = "Grade Edit";
                    lt.WriteEventLog();
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }

            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241");
                    break;
                default://-1
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// 薪酬数据审核
        /// </summary>
        /// <param name="listInput"></param>
        public void doSLSalaryAudit(params object[] listInput)
        {
            // Counterpart of doSLGradeAudit for salary data. It parses Value, Status and Names the
            // same way, calls SLSalaryModify.SLSalaryAudit, and appends "name:result" to sRet with
            // no space after the colon.
            string strRet;
            System.Xml.XmlDocument xmlDom = (XmlDocument)listInput[0];

            string Value = "";
            string strNames = "";
            string ls = "0";
            string[] arrFid;
            string[] arrNames;
            Guid FCurUser = CurrentUser.ID;

            try
            {
                Value = xmlDom.GetElementsByTagName("Value").Item(0).InnerText;
                ls = xmlDom.GetElementsByTagName("Status").Item(0).InnerText;
                strNames = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;

                arrFid = Value.Split('\n');
                arrNames = strNames.Split('\n');
                for (int i = 0; i < arrFid.Length - 1; i++)
                {
                    SLSalaryModify SLSalaryModify = new SLSalaryModify();
                    object[] lstParams = new object[3];
                    lstParams[0] = new System.Guid(arrFid[i].ToString());
                    lstParams[1] = System.Convert.ToInt32(ls.Trim());
                    lstParams[2] = new System.Guid(FCurUser.ToString());

                    strRet = SLSalaryModify.SLSalaryAudit(lstParams);
                    sRet = sRet + arrNames[i] + ":" + strRet + "\n";
                }
            }
            catch (Exception ex)
            {
                sRet = ex.Message;
                throw;
            }

        }
        /// <summary>
        /// Transactional wrapper for doSLSalaryAudit. It returns the sRet lines after writing the
        /// audit log entry.
        /// </summary>
        private string SLSalaryAudita(XmlDocument xmlDom)
        {
            RunInTransaction Rt = new RunInTransaction();
            RunInTransactionWithParamsDelegate myDelegateInTr;

            myDelegateInTr = new RunInTransactionWithParamsDelegate(doSLSalaryAudit);

            object[] lstParams = new object[1];
            lstParams[0] = xmlDom;

            Rt.Run(myDelegateInTr, lstParams);

            //写入日志
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
            lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
            lt.Source = "Salary  Audit";
            lt.Message = "Salary  Audit";
            lt.WriteEventLog();
            return sRet;
        }

        /// <summary>
        /// 保存薪酬数据到人事事务参数设置
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLSalaryToPASetting(XmlDocument xmlDom)
        {
            // Saves personnel-transaction settings from the changed rows of a spreadsheet
            // document. KDSpread converts the posted XML to a DataTable, and SavePASetting
            // receives that table as its only argument in one Run call.
            string strRet = "0";

            SLDataToPA SLDataToPA = new SLDataToPA();
            // The conversion happens before the try, so a malformed document fails through Operate
            // rather than producing the save-failed text.
            DataTable dt = KDSpread.GetDataTableByChangedXmlDoc(xmlDom);
            try
            {
                object[] lstParams = new object[1];
                lstParams[0] = dt;
                RunInTransaction rt = new RunInTransaction();
                RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(SLDataToPA.SavePASetting);
                rt.Run(d, lstParams);
                strRet = "1";
                //写入日志
                Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp lt = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Security);
                lt.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                lt.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
                lt.Source = "Salary Data To PA ";
                lt.Message = "Salary Data To PA Setting";
                lt.WriteEventLog();
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }

            switch (strRet)
            {
                case "1":
                    strRet = HRResource.GetResource("保存成功", "009024037241");
                    break;
                default://-1
                    strRet = HRResource.GetResource("保存失败", "009024037242");
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// 根据薪酬标准表和薪酬项目数据的选取，获取人事事务所需要的数据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLSalaryDataToPA(XmlDocument xmlDom)
        {
            // Builds records for personnel transactions from a grade version and a comma list of
            // item IDs. Each record is "FID=..|FItemName=..|FValue=..|FEmpName=..", records are
            // joined with "~~" and trailing tildes are removed. Any failure returns an empty
            // string.
            string strRet = "";

            Guid gradever = Guid.Empty;
            string FItemIDs = string.Empty;
            KDGridDataDispose gdd = new KDGridDataDispose();
            KDGridCellCollection gcc = new KDGridCellCollection();

            SLDataToPA SLDataToPA = new SLDataToPA();
            DataTable dtWDa = null;
            DataTable dtWD = null;

            try
            {
                gradever = new Guid(xmlDom.GetElementsByTagName("GradeVer").Item(0).InnerText.Trim());
                FItemIDs = xmlDom.GetElementsByTagName("FItemIDs").Item(0).InnerText.Trim();

                // Removes trailing commas, e.g. "3,5,," becomes "3,5".
                while (FItemIDs.Trim().EndsWith(","))
                {
                    FItemIDs = FItemIDs.Trim().Substring(0, FItemIDs.Trim().Length - 1);
                }
                // With an empty grade version or item list, no tables are loaded and the reply is
                // an empty string.
                if (gradever != Guid.Empty && FItemIDs != string.Empty)
                {
                    dtWDa = SLDataToPA.getSalaryDataToPA(gradever, FItemIDs);
                    dtWD = SLDataToPA.getSLItem();
                }
                if (dtWDa.Rows.Count > 0 && dtWDa.Columns.Count > 1 && dtWD.Rows.Count > 0)
                {
                    for (int i = 0; i < dtWDa.Rows.Count; i++)
                    {
                        // Columns 0 and 1 are skipped. Each later column is matched by name
                        // against the FEmpField values of the salary item list.
                        for (int j = 2; j < dtWDa.Columns.Count; j++)
                        {
                            for (int k = 0; k < dtWD.Rows.Count; k++)
                            {
                                // The first matching item supplies FItemName. A null value in that
                                // cell adds nothing for that column.
                                if (dtWD.Rows[k]["FEmpField"].ToString().Trim() == dtWDa.Columns[j].ColumnName)
                                {
                                    if (dtWDa.Rows[i][j] == DBNull.Value)
                                    {
                                        break;
                                    }
                                    // For example, a row with FItemID 12 whose matched column
                                    // belongs to item 7 and holds 3000 gives
                                    // "FID=12|FItemName=7|FValue=3000|FEmpName=" followed by the
                                    // row's FName and "~~".
                                    strRet = strRet + "FID=" + dtWDa.Rows[i]["FItemID"].ToString() + "|FItemName=" + dtWD.Rows[k]["FItemID"].ToString() + "|FValue=" + dtWDa.Rows[i][j].ToString() + "|FEmpName=" + dtWDa.Rows[i]["FName"].ToString() + "~~";
                                    break;
                                }
                            }
                        }
                    }
                }
                // Strips trailing tildes one at a time, leaving records separated by "~~" with
                // none after the last. Trim also removes surrounding whitespace.
                while (strRet.Trim().EndsWith("~"))
                {
                    strRet = strRet.Trim().Substring(0, strRet.Trim().Length - 1);
                }
            }
            catch
            {
                strRet = "";
            }
            finally
            {
                dtWDa = null;
                SLDataToPA = null;
            }
            return strRet;
        }

        /// <summary>
        /// 根据薪酬标准和薪酬项目的选取，获取人事事务所需要的薪酬历史数据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLSalaryHisToPA(XmlDocument xmlDom)
        {
            // Variant fed from salary history. The SalaryItem element is sent as FItemName for
            // every record, and column 1 of the history table supplies the value. There is no try
            // block here, so failures reach Operate's catch.
            string strRet = "";

            string gradever = string.Empty;
            string FItemIDs = string.Empty;
            Hashtable hash = new Hashtable();
            string itemid, itemvalue, itemname;
            StringBuilder sbResult = new StringBuilder();

            SLDataToPA SLDataToPA = new SLDataToPA();
            DataTable dt = null;

            gradever = xmlDom.GetElementsByTagName("SalaryItem").Item(0).InnerText.Trim();
            FItemIDs = xmlDom.GetElementsByTagName("FItemIDs").Item(0).InnerText.Trim();

            while (FItemIDs.Trim().EndsWith(","))
            {
                FItemIDs = FItemIDs.Trim().Substring(0, FItemIDs.Trim().Length - 1);
            }

            // The history query receives the raw SalaryItem text and the trimmed item list. A
            // result with no rows or only one column gives an empty reply.
            dt = Kingdee.HR_SLBF.SalaryHistory.GetSalaryHisToPA(gradever, FItemIDs);

            if (dt.Rows.Count > 0 && dt.Columns.Count > 1)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    itemid = dt.Rows[i]["FItemID"].ToString();
                    itemvalue = dt.Rows[i][1].ToString();
                    itemname = dt.Rows[i]["FName"].ToString();

                    // Keeps only the first non-empty value for each FItemID. For example, rows
                    // (12, 3000) and (12, 3200) give one record with 3000.
                    if (!hash.ContainsKey(itemid) && itemvalue != "")
                    {
                        sbResult.Append("FID=" + itemid + "|FItemName=" + gradever + "|FValue=" + itemvalue + "|FEmpName=" + itemname + "~~");
                        hash.Add(itemid, itemvalue);
                    }
                }
                strRet = sbResult.ToString();
            }

            while (strRet.Trim().EndsWith("~"))
            {
                strRet = strRet.Trim().Substring(0, strRet.Trim().Length - 1);
            }
            return strRet;
        }

        /// <summary>
        /// 获取指定职员的薪酬计算数据
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLSalaryDataToApply(XmlDocument xmlDom)
        {
            // Returns calculated salary data for the listed employees. Rows are joined by "~" and
            // columns by "|", then a newline and the comma list of field names used are appended
            // so the client can map each column. For example, fields EM_ID,F1 and two employees
            // give "101|5000~102|6000\nEM_ID,F1".
            StringBuilder sb = new StringBuilder();
            Guid GradeVer = Guid.Empty;
            Guid BillID = Guid.Empty;
            string emIDs = string.Empty;
            DataTable dtSchema = null;
            StringBuilder sbFields = new StringBuilder();
            DataTable dt = null;

            // GradeVer and BillID must both be GUID text. An empty element makes the Guid
            // constructor throw to Operate.
            GradeVer = new Guid(xmlDom.GetElementsByTagName("GradeVer").Item(0).InnerText.Trim());
            BillID = new Guid(xmlDom.GetElementsByTagName("BillID").Item(0).InnerText.Trim());
            emIDs = xmlDom.GetElementsByTagName("emIDs").Item(0).InnerText.Trim();

            // If GradeVer is empty or emIDs is blank, nothing is queried and the reply is just a
            // newline with an empty field list.
            if (GradeVer != Guid.Empty && emIDs != string.Empty)
            {
                WfSLBillInfo o = new WfSLBillInfo(BillID);
                dtSchema = o.GetSalaryItemSchema();  //获取薪点项目名称列表
                // EM_ID is always the first field, followed by each FEmpField from the bill's
                // salary item schema in row order.
                sbFields.Append("EM_ID");
                for (int i = 0; i < dtSchema.Rows.Count; i++)
                {
                    sbFields.Append("," + dtSchema.Rows[i]["FEmpField"]);
                }
                // getCalcSalaryData receives the comma field list, the grade version and the raw
                // emIDs text.
                dt = SalaryHistory.getCalcSalaryData(sbFields.ToString(), GradeVer, emIDs);
            }

            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Count > 1)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        sb.Append("~");
                    }
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j != 0)
                        {
                            sb.Append("|");
                        }
                        // A null cell appends DBNull, which StringBuilder writes as an empty
                        // string.
                        sb.Append(dt.Rows[i][j]);
                    }
                }
            }
            sb.Append("\n" + sbFields);
            return sb.ToString();
        }

        /// <summary>
        /// 批量删除薪酬规则
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchDelSLCalcFormulate(XmlDocument xmlDom)
        {
            // Passes "IDs=" plus the IDS text, "\nNames=" plus the Names text, and a final newline
            // to SLFormula.BatchDelete, and returns its text unchanged. There is no transaction
            // wrapper or log entry here.
            string strRet = "";
            StringBuilder sbParams = new StringBuilder();

            SLFormula sl = new SLFormula();
            try
            {
                sbParams.Append("IDs=");
                sbParams.Append(xmlDom.GetElementsByTagName("IDS").Item(0).InnerText);
                sbParams.Append("\nNames=");
                sbParams.Append(xmlDom.GetElementsByTagName("Names").Item(0).InnerText);
                sbParams.Append("\n");

                strRet = sl.BatchDelete(sbParams.ToString());
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            finally
            {
                sbParams = null;
                sl = null;
            }
            return strRet;
        }

        /// <summary>
        /// 获取职员属性
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SLEmpPropertyTree(XmlDocument xmlDom)
        {
            // Returns the employee property list for a picker as LedgerDataDispose output. The
            // data is loaded before the try, so load errors reach Operate; only formatting errors
            // are caught, leaving an empty reply and an error-dialog script in ltscript.
            string strTree = "";
            // Both OpeType and Args must exist, and only Args is passed on. A missing element
            // throws here.
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtF7 = new DataTable();

            EntityProp objEntityProp = new EntityProp();
            dtF7 = objEntityProp.GetEmpPropertyF7(strArgs);
            try
            {
                // ColHead, ColWidth and ColAlign are pipe lists with one entry per column. Here
                // the two name columns get width 150 and the others 0.
                ldd.ColHead = HRResource.GetResource("FID|表名|字段名|sys_table_name|sys_field_name|FDataType|FLength|", "009024037291");
                ldd.ColWidth = "0|150|150|0|0|0|0|";
                ldd.ColAlign = "2|2|2|2|2|2|2|";
                strTree = ldd.Parking(dtF7);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                // The hint and error text are URL-encoded before being placed in the dialog URL.
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtF7 = null;
                ldd = null;
            }
            return strTree;
        }

        /// <summary>
        /// 薪酬标准表目录树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSLGradeVerTree(XmlDocument xmlDom)
        {
            // Lists all salary grade versions using the seven-column head shared with the
            // published and salary-point version lists.
            string strTree = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtSLTree = new DataTable();

            SalaryVersion objSalaryVersion = new SalaryVersion();
            dtSLTree = objSalaryVersion.GetSLGradeVer();
            try
            {
                ldd.ColHead = HRResource.GetResource("FID|代码|名称|创建日期|规划开始日期|规划结束日期|发布日期|", "009024037274");
                ldd.ColWidth = "0|80|80|80|80|80|80";
                ldd.ColAlign = "2|2|2|2|2|2|2";
                strTree = ldd.Parking(dtSLTree);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtSLTree = null;
                ldd = null;
            }
            return strTree;
        }

        /// <summary>
        /// 已发布的薪酬标准表目录树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSLPulishGradeVerTree(XmlDocument xmlDom)
        {
            // Same as GetSLGradeVerTree, except the rows come from GetSLPulishGradeVer, which
            // returns the published versions.
            string strTree = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtSLTree = new DataTable();

            SalaryVersion objSalaryVersion = new SalaryVersion();
            dtSLTree = objSalaryVersion.GetSLPulishGradeVer();
            try
            {
                ldd.ColHead = HRResource.GetResource("FID|代码|名称|创建日期|规划开始日期|规划结束日期|发布日期|", "009024037274");
                ldd.ColWidth = "0|80|80|80|80|80|80";
                ldd.ColAlign = "2|2|2|2|2|2|2";
                strTree = ldd.Parking(dtSLTree);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtSLTree = null;
                ldd = null;
            }
            return strTree;
        }

        /// <summary>
        /// 职员属性列表选择
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetEmpAtbList(XmlDocument xmlDom)
        {
            // Attribute picker driven by Args. Its head adds SqlTF, Atb, FDataType, FLength and
            // FPrecision as zero-width columns.
            string strTreer = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtF7 = new DataTable();

            EntityProp objEntityProp = new EntityProp();
            dtF7 = objEntityProp.GetEmpAtbF7(strArgs);
            try
            {
                ldd.ColHead = HRResource.GetResource("FID|表名|字段名|SqlTF|Atb|FDataType|FLength|FPrecision|", "009024037276");
                ldd.ColWidth = "0|150|150|0|0|0|0|0|";
                ldd.ColAlign = "2|2|2|2|2|2|2|2|";
                strTreer = ldd.Parking(dtF7);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtF7 = null;
                ldd = null;
            }
            return strTreer;
        }

        /// <summary>
        /// 已发布薪点方案目录树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetPublishSLSPointVer(XmlDocument xmlDom)
        {
            // Lists the published salary point versions, formatted like the grade version lists.
            string strTreer = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dt = new DataTable();
            SalaryVersion salaryVersion = new SalaryVersion();
            dt = salaryVersion.GetPublishSLSPointVer();
            try
            {
                ldd.ColHead = HRResource.GetResource("FID|代码|名称|创建日期|规划开始日期|规划结束日期|发布日期|", "009024037274");
                ldd.ColWidth = "0|80|80|80|80|80|80";
                ldd.ColAlign = "2|2|2|2|2|2|2";
                strTreer = ldd.Parking(dt);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dt = null;
                ldd = null;
            }
            return strTreer;
        }

        /// <summary>
        /// 薪点方案目录树(按职员权限)
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetPublishSLSPointVerByEmpRight(XmlDocument xmlDom)
        {
            string strTreer = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dt = new DataTable();
            SalaryVersion salaryVersion = new SalaryVersion();
            // base.EmployeeID must be GUID text; it is passed to GetPublishSLSPointVerByEmpRight
            // to narrow the version list.
            dt = salaryVersion.GetPublishSLSPointVerByEmpRight(new Guid(base.EmployeeID));
            try
            {
                ldd.ColHead = HRResource.GetResource("FID|代码|名称|创建日期|规划开始日期|规划结束日期|发布日期|", "009024037274");
                ldd.ColWidth = "0|80|80|80|80|80|80";
                ldd.ColAlign = "2|2|2|2|2|2|2";
                strTreer = ldd.Parking(dt);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dt = null;
                ldd = null;
            }
            return strTreer;
        }

        /// <summary>
        /// 薪酬规则列表
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetFormulaList(XmlDocument xmlDom)
        {
            // Two-column list of salary rules: an ID column of width 0 and a name column of width
            // 600.
            string strTree = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtFormula = new DataTable();

            SLFormula objSLFormula = new SLFormula();
            dtFormula = objSLFormula.GetListTblF7();
            try
            {
                ldd.ColHead = HRResource.GetResource("标识|名    称|", "009024037275");
                ldd.ColWidth = "0|600|";
                ldd.ColAlign = "2|1";
                strTree = ldd.Parking(dtFormula);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtFormula = null;
                ldd = null;
            }
            return strTree;
        }

        /// <summary>
        /// 薪酬项目数据树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSPItemDataTree(XmlDocument xmlDom)
        {
            // Args is passed as the grade table name to select the item data shown in the list.
            string strTree = "";
            string strOpeType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;
            string strArgs = xmlDom.GetElementsByTagName("Args").Item(0).InnerText;
            LedgerDataDispose ldd = new LedgerDataDispose();
            DataTable dtItemData = new DataTable();

            SalaryPointItemData objSalaryPointItemData = new SalaryPointItemData();
            dtItemData = objSalaryPointItemData.GetSPItemDataByGradeTableName(strArgs);
            try
            {
                ldd.ColHead = HRResource.GetResource("标 识|代 码|名 称|备 注|", "009024037282");
                ldd.ColWidth = "0|100|100|100";
                ldd.ColAlign = "2|1";
                strTree = ldd.Parking(dtItemData);
            }
            catch (Exception ex)
            {
                string sHint = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                string sErr = Server.UrlEncode(ex.Message);
                string strURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sHint + "~" + sErr;
                ltscript.Text = "MsgWindow(\"" + strURL + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {
                dtItemData = null;
                ldd = null;
            }
            return strTree;
        }

        /// <summary>
        /// 引入薪点项目列表F7
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string ReferenceSalaryPointItem(XmlDocument xmlDom)
        {
            // Imports employee attributes as salary point items. IDS and strName are parallel pipe
            // lists with no trailing separator, and each ID is checked and saved on its own. The
            // reply is the per-item lines followed by "|ok" if at least one import succeeded,
            // otherwise "|fail".
            StringBuilder strReturn = new StringBuilder();
            Guid gradver;
            string strIDs = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
            string strNames = xmlDom.GetElementsByTagName("strName").Item(0).InnerText;
            string[] arriDS, arrStrNames;
            bool isCreateOk = false;
            //获取要引入的薪点
            arriDS = strIDs.Split('|');
            arrStrNames = strNames.Split('|');
            isCreateOk = false;
            // A non-GUID entry throws outside the per-item try. That stops the loop and sends the
            // exception message through Operate, without the ok or fail suffix.
            for (int i = 0; i < arriDS.Length; i++)
            {
                gradver = new Guid(arriDS[i]);
                SalaryPointItem objSalaryPointItem = new SalaryPointItem();
                // An item that is already imported is reported without saving.
                if (!objSalaryPointItem.CheckDataExist(gradver))
                {
                    try
                    {
                        // SaveSPItem is called directly rather than through RunInTransaction.
                        objSalaryPointItem.SaveSPItem(gradver);
                        strReturn.Append(string.Format(HRResource.GetResource("职员属性:[{0}]，引入成功", "009024037303"), arrStrNames[i]) + "\n");
                        isCreateOk = true;
                    }
                    catch (Exception ex)
                    {
                        // A message mentioning the IX_HRMS_Fields index is reported as a duplicate
                        // name. A null-reference failure and any other failure are both reported
                        // as needing report data synchronization, and the latter also gets its raw
                        // message.
                        if (ex.Message.IndexOf("IX_HRMS_Fields") > 0)
                        {
                            strReturn.Append(string.Format(HRResource.GetResource("职员属性:[{0}]重名，不能重复引入", "009024037302"), arrStrNames[i]) + "\n");
                        }
                        else if (ex.ToString().IndexOf("NullReferenceException") >= 0)
                        {
                            strReturn.Append(HRResource.GetResource("保存失败，请先同步报表数据！", "009024037295") + "\n");
                        }
                        else
                        {
                            strReturn.Append(HRResource.GetResource("保存失败，请确认是否已经进行报表数据同步操作！", "009024053799") + "\n");
                            strReturn.Append(ex.Message + "\n");
                        }
                    }
                }
                else
                {
                    strReturn.Append(string.Format(HRResource.GetResource("职员属性:[{0}]已存在，不能重复引入", "009024037300"), arrStrNames[i]) + "\n");
                }
            }
            // The suffix lets the client read the outcome from the end of the text. For example,
            // one success and one duplicate still end with "|ok".
            if (isCreateOk)
                strReturn.Append("|ok");
            else
                strReturn.Append("|fail");

            return strReturn.ToString();
        }

        /// <summary>
        /// 薪点数据列表F7
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string GetSalaryPointItemDataF7(XmlDocument xmlDom)
        {
            // Returns the string from GetSalaryPointItemDataF7 as is. IDS must be GUID text.
            Guid gradver = new Guid(xmlDom.GetElementsByTagName("IDS").Item(0).InnerText);
            SalaryPointItem objSalaryPointItemData = new SalaryPointItem();
            return objSalaryPointItemData.GetSalaryPointItemDataF7(gradver);
        }

        /// <summary>
        /// 人事事务工资类别树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string PaClsTree(XmlDocument xmlDom)
        {
            // Salary class list for personnel transactions, taken from the static
            // SLDataToPA.GetPaCls. Formatting errors are swallowed and give an empty reply, while
            // load errors reach Operate.
            string strTree = "";
            LedgerDataDispose objLedgerDataDispose = new LedgerDataDispose();
            DataTable dt = new DataTable();
            dt = SLDataToPA.GetPaCls();

            try
            {
                objLedgerDataDispose.ColHead = HRResource.GetResource("标 识|工资类别|", "009024037297");
                objLedgerDataDispose.ColWidth = "0|300|";
                objLedgerDataDispose.ColAlign = "2|1";
                strTree = objLedgerDataDispose.Parking(dt);
            }
            catch { }
            finally
            {
                dt = null;
                objLedgerDataDispose = null;
            }
            return strTree;
        }

        /// <summary>
        /// 职员部门树
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string OrgUnitTree(XmlDocument xmlDom)
        {
            // Organization unit list built the same way as PaClsTree. The Code column has width 0
            // and the unit name column 300.
            string strTree = "";
            LedgerDataDispose objLedgerDataDispose = new LedgerDataDispose();
            DataTable dt = new DataTable();
            dt = SLDataToPA.GetOrgUnit();

            try
            {
                objLedgerDataDispose.ColHead = HRResource.GetResource("标 识|Code|人力资源组织机构|", "009024037298");
                objLedgerDataDispose.ColWidth = "0|0|300|";
                objLedgerDataDispose.ColAlign = "2|1|1";
                strTree = objLedgerDataDispose.Parking(dt);
            }
            catch { }
            finally
            {
                dt = null;
                objLedgerDataDispose = null;
            }
            return strTree;
        }

        /// <summary>
        /// 获取方案的状态
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>

        private string getVersionStatus(XmlDocument xmlDom)
        {
            string strTree = string.Empty;
            string iVerStatus = "0";//1是已经发布

            // IDS must be GUID text. The status number from getVerStateByGuid is returned in its
            // string form.
            strTree = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
            SalaryVersion objSalaryVersion = new SalaryVersion();
            iVerStatus = objSalaryVersion.getVerStateByGuid(new Guid(strTree)).ToString();

            return iVerStatus;
        }

        /// <summary>
        /// 判断方案下面是否存在定级信息
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string CheckDataExist(XmlDocument xmlDom)
        {
            string strTree = string.Empty;
            string iVerStatus = "0";

            // Returns the string form of CheckDataExistBF for the version GUID in IDS.
            strTree = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
            SalaryVersion objSalaryVersion = new SalaryVersion();
            iVerStatus = objSalaryVersion.CheckDataExistBF(new Guid(strTree)).ToString();

            return iVerStatus;
        }

        /// <summary>
        /// 薪酬重算
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SalaryValueReCalc(XmlDocument xmlDom)
        {
            // Recalculates salary values for the listed employees in one call. emID, emName and
            // status are parallel comma lists, and duplicate or non-integer IDs are skipped. The
            // reply is the per-employee lines, "~~", and the value returned by
            // SalaryHistory.SalaryValueReCalc, or "0" when no ID was eligible.
            string cEmpID = "";
            string cEmpName = "";
            string cEmpStatus = "";
            string[] arrEmpId, arrEmpName, arrEmpStatus;
            string hasVal = "0";
            StringBuilder sbResult = new StringBuilder();
            Hashtable htEmpNew = new Hashtable();
            StringBuilder sbWhere = new StringBuilder();

            cEmpID = xmlDom.GetElementsByTagName("emID").Item(0).InnerText;
            cEmpName = xmlDom.GetElementsByTagName("emName").Item(0).InnerText;
            cEmpStatus = xmlDom.GetElementsByTagName("status").Item(0).InnerText;
            arrEmpId = cEmpID.Split(',');
            arrEmpName = cEmpName.Split(',');
            arrEmpStatus = cEmpStatus.Split(',');

            for (int i = 0; i < arrEmpId.Length; i++)
            {
                string emid = arrEmpId[i].ToString();
                string emname = arrEmpName[i].ToString();
                // Every status entry must be an integer even though only the ID decides
                // eligibility. A non-numeric value throws to Operate.
                int status = Convert.ToInt32(arrEmpStatus[i].ToString());
                int empKey;
                #region 判断该职员状态是否变为not exists状态
                // The Hashtable keeps one entry per ID text, and TryParse admits only integer IDs,
                // so the condition holds only numeric literals. For example, "5,7,5,x" yields "
                // Prop.Em_ID =5 or  Prop.Em_ID =7".
                if (!htEmpNew.ContainsKey(emid) && int.TryParse(emid.Trim(), out empKey))
                {
                    htEmpNew.Add(emid, emid);
                    if (sbWhere.Length > 0)
                        sbWhere.Append(" or ");
                    sbWhere.Append(" Prop.Em_ID =" + empKey + "");//要重算的职员ID
                    // The success line is added when the ID is accepted, before the recalculation
                    // runs.
                    sbResult.Append("[" + emname + "]\t" + HRResource.GetResource("重算成功！", "009024037293") + "\r\n");
                }
            }
            #endregion
            if (sbWhere.Length > 0)
            {
                // All accepted employees go in one OR-joined condition, so the recalculation
                // happens in a single call.
                hasVal = SalaryHistory.SalaryValueReCalc(sbWhere.ToString());
            }
            else
            {
                // With no eligible ID, the failure text is followed by a tab and hasVal stays "0".
                sbResult.Append(HRResource.GetResource("重算失败！没有符合重算条件的记录！", "009024037294") + "\t");
            }

            return sbResult.ToString() + "~~" + hasVal;
        }

        /// <summary>
        /// 删除历史记录
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string DeleteSalaryHistory(XmlDocument xmlDom)
        {
            // Returns "true" after DeleteSLHisByIDs runs, "false" for an empty IDS, or the
            // exception message. The IDS text is passed through unparsed.
            string strRet = "true";
            try
            {
                string FID = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                SalaryHistory objSalaryHis = new SalaryHistory();
                if (FID.Length > 0)
                {
                    objSalaryHis.DeleteSLHisByIDs(FID);
                }
                else
                {
                    strRet = "false";
                }
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            return strRet;
        }

        /// <summary>
        /// 更改历史记录的状态
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string ChangeSalaryHistoryStatus(XmlDocument xmlDom)
        {
            // Returns "true" or the exception message. A missing IDS or status element is reported
            // through that message.
            string strRet = "true";
            try
            {
                string FID = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                string cStatus = xmlDom.GetElementsByTagName("status").Item(0).InnerText;
                // The status text is converted to Int16 and cast to OperateStatus. A C# enum cast
                // accepts any number, so values outside the defined members are passed on as they
                // are.
                OperateStatus status = (OperateStatus)Convert.ToInt16(cStatus);
                SalaryHistory objSalaryHis = new SalaryHistory();
                objSalaryHis.ChangeStatus(FID, status);
            }
            catch (Exception ex)
            {
                strRet = ex.Message;
            }
            return strRet;
        }
        #endregion
    }
}
