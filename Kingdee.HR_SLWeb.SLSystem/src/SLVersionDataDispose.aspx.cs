/*
 * Handles posted XML requests for salary version maintenance. Page_Load loads the request body
 * into an XmlDocument, and Operate reads its OpeType element and routes it to one handler. That
 * handler's string is the whole response. Handlers read further elements such as IDS, Names, Data
 * and StatusVal, and call SalaryVersion, SalaryPointstandard or ObjectAssign. Most handlers write
 * an event log entry after their change. Batch copy passes each version id to its argument-less
 * transaction delegates through the VerGuid property, so the property must be set before every
 * copy call.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using System.Xml;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public partial class SLVersionDataDispose : KDBasePage
    {
        /// <summary>
        /// 当前用户
        /// </summary>
        private User CurrentUser = null;

        //绑定页面单体变量
        /// <summary>
        /// 方案ID
        /// </summary>
        private Guid _VerGuid = Guid.Empty;
        /// <summary>
        /// 方案ID
        /// </summary>
        /// <value></value>
        public Guid VerGuid
        {
            get
            {
                return _VerGuid;
            }
            set
            {
                _VerGuid = value;
            }
        }

        /// <summary>
        /// Reads the whole request body as XML and replies with the handler's plain text only.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLVersionDataDispose));
            string strResult = "";

            // CurrentUser is looked up by login name; UpdateSalaryVersionStatus reads its ID, so
            // this must run before Operate.
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(base.User.Identity.Name);

            //处理XML字符串
            XmlDocument xmlDom = new XmlDocument();
            // With no resolver, loading does not fetch external resources that the posted XML
            // refers to.
            xmlDom.XmlResolver = null;
            xmlDom.Load(Request.InputStream);
            strResult = Operate(xmlDom);
            // Clear drops any buffered page output, and End stops further page processing, so the
            // client receives only strResult.
            Response.Clear();
            Response.Write(strResult);
            Response.End();
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 操作XML
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private String Operate(XmlDocument xmlDom)
        {
            string result = "";
            string reqType = "";
            //获取操作类型
            try
            {
                // A missing OpeType element makes Item(0) return null and InnerText throw; the
                // catch below turns that into the message text. An unknown type matches no case
                // and returns "".
                reqType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;

                //判断操作类型
                switch (reqType)
                {

                    case "GetSalaryVersionInfo":
                        result = GetSalaryVersionInfo(xmlDom);
                        break;
                    case "SaveSalaryVersionInfo":
                        result = SaveSalaryVersionInfo(xmlDom);
                        break;
                    case "BatchDelSalaryVersion":
                        result = BatchDelSalaryVersion(xmlDom);
                        break;
                    case "UpdateSalaryVersionStatus":
                        result = UpdateSalaryVersionStatus(xmlDom);
                        break;
                    case "BatchCopyVersion":
                        result = BatchCopyVersion(xmlDom);
                        break;
                    case "AddSchemeObject":
                        result = SaveShemeObject(xmlDom);
                        break;
                    case "DelSchemeObject":
                        result = DelShemeObject(xmlDom);
                        break;

                }
            }
            catch (Exception ex)
            {
                // Any handler exception reaches the client as its message text in a normal
                // response.
                result = ex.Message;
            }
            //返回结果
            return result;
        }
        /// <summary>
        /// 获取薪酬版本信息
        /// </summary>
        private string GetSalaryVersionInfo(XmlDocument xmlDom)
        {
            string result = "";
            string ids = "";
            KDGridDataDispose ParkingDataDispose = new KDGridDataDispose();
            KDGridCellCollection rec = new KDGridCellCollection();
            // The instance comes from the SLBF factory and is cast to SalaryVersion.
            SalaryVersion SV = (SalaryVersion)(SLBF.Instance.GetTypeObject(typeof(SalaryVersion)));  //薪酬版本

            DataTable dt = null;
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;  //ID集合
                dt = SV.GetList(ids);
                ids = ids.Replace("\t", "");

                // The grid layout, headers, alignments, list items, types, texts and widths all
                // come from the SalaryVersion instance. SetSingleRec then loads the fetched table
                // into the cell collection before it is converted to text.
                rec.RWs = "FID=0\nrowNum=0\nFStateName=0\nFPublishDate=0";
                rec.Heads = SV.Heads;
                rec.Aligns = SV.KDGridAligns;
                rec.FListItem = SV.KDGridListItem;
                rec.FTypes = SV.KDGridFTypes;
                rec.Texts = SV.KDGridTexts;
                rec.KDGridSingleWidths = SV.KDGridSingleWidths;
                rec.SetSingleRec(dt);
                result = ParkingDataDispose.ParkingSingleEx(rec);
            }
            catch (Exception ex)
            {
                // The error text is the exception message, a comma, and then the localized text,
                // which itself starts with a comma.
                result = ex.Message + ","
                    + HRResource.GetResource(",取数失败！", "009024037734");
            }
            finally
            {
                dt = null;
                ParkingDataDispose = null;
                SV = null;
            }
            //返回结果
            return result;
        }

        /// <summary>
        /// 保存薪酬版本
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string SaveSalaryVersionInfo(XmlDocument xmlDom)
        {
            string result = "";
            string ids = "";
            string data = "";
            int iState = 0;
            bool isCheckOK = true;

            string sBeginDate;
            string sEndDate;
            string sPubDate;

            SalaryVersion SV = (SalaryVersion)(SLBF.Instance.GetTypeObject(typeof(SalaryVersion)));  //薪酬版本

            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;  //ID集合
                data = xmlDom.GetElementsByTagName("Data").Item(0).InnerText;  //数据集合


                // Each field is looked up by name in the Data text, with tab and newline passed as
                // the separators.
                sBeginDate = SV.GetFromArgStr("FStartDate", data, "", "\t", "\n").ToString().Trim(); ;
                sEndDate = SV.GetFromArgStr("FEndDate", data, "", "\t", "\n").ToString().Trim();
                sPubDate = SV.GetFromArgStr("FPublishDate", data, "", "\t", "\n").ToString().Trim(); ;

                ///验证该薪酬版本是否被审核,只可修改处于规划状态的版本信息
                try
                {
                    // IDS must hold one Guid here. A state above 0 blocks the save. If parsing or
                    // the lookup throws, the error is ignored and validation goes on as if the
                    // version could be edited.
                    iState = SV.getVerStateByGuid(new Guid(ids));
                    if (iState > 0)
                    {
                        isCheckOK = false;
                        result = HRResource.GetResource("保存失败，只可修改处于规划状态的版本信息", "009024037747");
                    }
                }
                catch
                { }

                ///业务逻辑验证
                if (isCheckOK)
                {
                    // Dates are compared only when both values are present. A start date later
                    // than the end date is rejected, and equal dates pass. Text that is not a date
                    // makes Convert.ToDateTime throw, which the outer catch returns.
                    if (sBeginDate != "" && sEndDate != "" && Convert.ToDateTime(sBeginDate) > Convert.ToDateTime(sEndDate))
                    {
                        isCheckOK = false;
                        result = HRResource.GetResource("保存失败，规划结束日期应大于等于规划开始日期", "009024037744");
                    }
                    // A publish date earlier than the end date is rejected. If both checks fail,
                    // this message replaces the earlier one.
                    if (sPubDate != "" && sEndDate != "" && Convert.ToDateTime(sPubDate) < Convert.ToDateTime(sEndDate))
                    {
                        isCheckOK = false;
                        result = HRResource.GetResource("保存失败，发布日期应大于等于规划结束日期", "009024037745");
                    }

                    if (isCheckOK)
                    {
                        // ids goes by reference, so SaveSingleRec may change it. The log message
                        // below rereads the original IDS element instead.
                        result = SV.SaveSingleRec(ref ids, data);

                        LogApp log = new LogApp(LogType.Edit);
                        log.UserAccount = HttpContext.Current.User.Identity.Name;
                        log.MessageType = EventLogEntryType.Information;
                        log.Source = HRResource.GetResource("薪酬版本控制", "009024037736");
                        log.Message = HRResource.GetResource("保存薪酬版本", "009024037740") + xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                        log.WriteEventLog();
                    }
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                SV = null;
            }
            return result;
        }

        #region 批量复制
        /// <summary>
        /// 批量复制
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchCopyVersion(XmlDocument xmlDom)
        {
            string result = "";
            string ids = "";
            string[] arrId;
            string names = string.Empty;
            string[] arrName;
            int vertype = 0;

            StringBuilder sb = new StringBuilder();

            SalaryVersion SV = (SalaryVersion)(SLBF.Instance.GetTypeObject(typeof(SalaryVersion)));// 薪酬版本
            try
            {
                ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;  //ID集合
                names = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;  //名称集合

                //分解出每个ID
                arrId = ids.Split('\t');
                //分解出每个ID对应的名称
                arrName = names.Split('\t');

                for (int i = 0; i < arrId.Length; i++)
                {
                    // Resetting to Empty makes an id that fails to parse get skipped instead of
                    // reusing the previous item's Guid.
                    VerGuid = Guid.Empty;
                    try
                    {
                        VerGuid = new Guid(arrId[i].Trim());
                    }
                    catch { }
                    if (VerGuid != Guid.Empty)
                    {
                        #region 复制
                        
                        vertype = SV.getVerTypeByGuid(VerGuid);
 
                        // Type 1 uses the point-standard copy and type 2 the grade copy; any other
                        // type starts no copy.
                        if (vertype == 1)
                        {
                            result = CopySPointVersion();
                        }
                        else if (vertype == 2)
                        {
                            result = CopyGradeVersion();
                        }
                        
                        #endregion

                        sb.Append("[");
                        sb.Append(arrName[i]);
                        sb.Append("]");
                        // "1" is the success code returned by the two copy helpers; anything else
                        // is reported as a failure.
                        if (result == "1")
                        {
                            sb.Append(HRResource.GetResource("复制版本成功！", "009024037742" ));
                        }
                        else
                        {
                            sb.Append(HRResource.GetResource("复制版本失败！", "009024037743" ));
                        }
                        sb.Append(Environment.NewLine.ToString());
                    }
                }

                // One log entry is written after the loop, listing all submitted ids, whether or
                // not each copy succeeded.
                LogApp log = new LogApp(LogType.Edit);
                log.UserAccount = HttpContext.Current.User.Identity.Name;
                log.MessageType = EventLogEntryType.Information;
                log.Source = HRResource.GetResource("薪酬版本控制", "009024037736");
                log.Message = HRResource.GetResource("复制薪酬版本", "009024037741") + xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
                log.WriteEventLog();
            }
            catch (Exception ex)
            {
                // Lines already built are kept, and the exception message is added after them.
                sb.Append(ex.Message);
                sb.Append(Environment.NewLine.ToString());
            }
            finally
            {
                SV = null;
            }
            return sb.ToString();
        }

        /// <summary>
        /// 复制职等职级工资标准
        /// </summary>
        /// <returns></returns>
        private string CopySPointVersion()
        {
            try
            {
                RunInTransaction run = new RunInTransaction();
                RunInTransactionDelegate TransactionDelegate = new RunInTransactionDelegate(doCopySPointVersion);
                run.Run(TransactionDelegate);
                return "1";
            }
            catch
            {
                return "-1";
            }
        }

        /// <summary>
        /// Reads VerGuid, which BatchCopyVersion sets just before calling CopySPointVersion.
        /// </summary>
        private void doCopySPointVersion()
        {
            SalaryPointstandard SPSV = new SalaryPointstandard();
            SPSV.FVersionID = VerGuid;//版本ID;

            SPSV.CopySPointVersion();
        }


        /// <summary>
        /// 复制职等职级工资标准
        /// </summary>
        /// <returns></returns>
        private string CopyGradeVersion()
        {
            try
            {
                RunInTransaction run = new RunInTransaction();
                RunInTransactionDelegate TransactionDelegate = new RunInTransactionDelegate(doCopyGradeVersion);
                run.Run(TransactionDelegate);
                return "1";
            }
            catch
            {
                return "-1";
            }
        }

        private void doCopyGradeVersion()
        {
            SalaryVersion SV = new SalaryVersion();
            SV.CopyGradeVersion(VerGuid);
        }
        #endregion

        /// <summary>
        /// 批量删除薪酬版本
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string BatchDelSalaryVersion(XmlDocument xmlDom)
        {
            // Sends BatchDelete one string: the IDS text and the Names text, each followed by
            // "\n". BatchDelete's return value is passed back to the client unchanged.
            string result = "";
            StringBuilder sb = new StringBuilder();

            SalaryVersion SV = (SalaryVersion)(SLBF.Instance.GetTypeObject(typeof(SalaryVersion)));  //薪酬版本

            try
            {
                sb.Append(xmlDom.GetElementsByTagName("IDS").Item(0).InnerText);  //ID集合
                sb.Append("\n");
                sb.Append(xmlDom.GetElementsByTagName("Names").Item(0).InnerText);  //名称集合
                sb.Append("\n");

                result = SV.BatchDelete(sb.ToString());

                LogApp log = new LogApp(LogType.Edit);
                log.UserAccount = HttpContext.Current.User.Identity.Name;
                log.MessageType = EventLogEntryType.Information;
                log.Source = HRResource.GetResource("薪酬版本控制", "009024037736");
                log.Message = HRResource.GetResource("删除薪酬版本", "009024037738") + xmlDom.GetElementsByTagName("Names").Item(0).InnerText;
                log.WriteEventLog();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                sb = null;
                SV = null;
            }
            //返回结果
            return result;
        }
        /// <summary>
        /// 修改薪酬版本状态
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private string UpdateSalaryVersionStatus(XmlDocument xmlDom)
        {
            // Sends UpdateStatus four newline-terminated lines in this order: ids, names, status
            // value and the current user's id.
            string result = "";
            //operatorID为登录操作当前用户ID
            Guid operatorID = this.CurrentUser.ID;
            StringBuilder sb = new StringBuilder();

            SalaryVersion SV = (SalaryVersion)(SLBF.Instance.GetTypeObject(typeof(SalaryVersion)));  //薪酬版本

            try
            {
                sb.Append(xmlDom.GetElementsByTagName("IDS").Item(0).InnerText);  //ID集合
                sb.Append("\n");
                sb.Append(xmlDom.GetElementsByTagName("Names").Item(0).InnerText);  //名称集合
                sb.Append("\n");
                sb.Append(xmlDom.GetElementsByTagName("StatusVal").Item(0).InnerText);  //状态
                sb.Append("\n");
                // Appending the boxed Guid writes its default ToString text.
                sb.Append((object)operatorID);  //操作用户ID
                sb.Append("\n");

                result = SV.UpdateStatus(sb.ToString());

                LogApp log = new LogApp(LogType.Edit);
                log.UserAccount = HttpContext.Current.User.Identity.Name;
                log.MessageType = EventLogEntryType.Information;
                log.Source = HRResource.GetResource("薪酬版本控制", "009024037736");
                log.Message = HRResource.GetResource("修改薪酬版本", "009024037737")
                    + xmlDom.GetElementsByTagName("Names").Item(0).InnerText
                    + HRResource.GetResource("状态", "009024037739") + xmlDom.GetElementsByTagName("StatusVal").Item(0).InnerText;
                log.WriteEventLog();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                sb = null;
                SV = null;
            }

            //返回结果
            return result;
        }
        /// <summary>
        /// 保存薪酬方案对象
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private String SaveShemeObject(XmlDocument xmlDom)
        {
            // IDS and Names are comma-separated lists that line up by position. BusinessType and
            // ObjectType must be integers and SchemeID a Guid. These parse outside any try, so bad
            // input reaches Operate's catch. Each object id is checked against the business type,
            // scheme, object type and object id. Existing ones are reported, and new ones are
            // saved with a fresh Guid. The reply is the messages, "~~", and then "1" if at least
            // one was saved, otherwise "0". For example, three ids with one existing give two
            // success lines, one failure line and "~~1".
            string result = "";
            string param1 = "";
            int param2, param3;
            Guid param4;
            string[] arrId;
            string[] arrName;
            bool IsExists = false;
            StringBuilder strMsg = new StringBuilder();
            ObjectAssign objAssign;
            Guid objId;               //薪酬方案ID
            string objName;             //名称
            string resultMsg = "0";

            // Despite its name, result holds the IDS text here.
            result = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;  //入参，全名集
            param1 = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;  //入参，名称
            param2 = Convert.ToInt32(xmlDom.GetElementsByTagName("BusinessType").Item(0).InnerText);    //入参，业务类型（方案类型）
            param3 = Convert.ToInt32(xmlDom.GetElementsByTagName("ObjectType").Item(0).InnerText);    //入参，对象类型类型
            param4 = new Guid(xmlDom.GetElementsByTagName("SchemeID").Item(0).InnerText.Trim());  //方案ID


            #region 保存
            //分解出每个ID
            arrId = result.Split(new char[] { ',' });
            //分解出每个ID对应的名称
            arrName = param1.Split(new char[] { ',' });

            // If an id fails to parse partway through, the assignments saved before it stay in
            // place and the exception goes up to Operate.
            for (int i = 0; i < arrId.Length; i++)
            {
                objId = new Guid(arrId[i].ToString());
                objName = arrName[i].ToString();
                IsExists = ObjectAssign.CheckObjectExists(param2, param4, param3, objId);
                if (IsExists)
                {
                    strMsg.Append("[" + objName + "]" + HRResource.GetResource("保存失败，记录已经存在！", "009024037748" ) + "\r\n");
                }
                else
                {
                    objAssign = new ObjectAssign();
                    objAssign.ID = System.Guid.NewGuid();
                    objAssign.BusinessType = param2;
                    objAssign.BusinessID = param4;
                    objAssign.ObjectType = param3;
                    objAssign.ObjectID = objId;
                    objAssign.Save();
                    strMsg.Append("[" + objName + "]" + HRResource.GetResource("保存成功！", "009024037191" ) + "\r\n");
                    resultMsg = "1";
                }
            }
            #endregion
            return strMsg.ToString() + "~~" + resultMsg;
        }
        /// <summary>
        /// 删除工资调整方案下对象
        /// </summary>
        /// <param name="xmlDom"></param>
        /// <returns></returns>
        private String DelShemeObject(XmlDocument xmlDom)
        {
            string result = "";
            string param1 = "";
            string[] arrId;
            string[] arrName;
            StringBuilder strMsg = new StringBuilder();
            ObjectAssign objAssign;
            Guid ID;               //ID
            string resultMsg = "0";

            result = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;  //入参，全名集
            param1 = xmlDom.GetElementsByTagName("Names").Item(0).InnerText;  //入参，名称
           
            #region 删除
            //分解出每个ID
            arrId = result.Split(new char[] { ',' });
            //分解出每个ID对应的名称
            arrName = param1.Split(new char[] { ',' });

            for (int i = 0; i < arrId.Length; i++)
            {
                ID = new Guid(arrId[i].ToString());
                objAssign = new ObjectAssign();
                objAssign.ID = ID;
                objAssign.Delete();
                resultMsg = "1";
            }                      
            #endregion
            return strMsg.ToString() + "~~" + resultMsg;
        }
    }
}
