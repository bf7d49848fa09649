/*
 * Stores and maintains workflow process definitions in t_wf_DefProcess, along with the rows that
 * hang off a process in other tables: service links, managers, over-receivers, rights, variables
 * and form items. The class is a COM+ serviced component that requires a transaction, and most
 * methods carry AutoComplete. Two data-access styles are mixed. KDDataAccess takes a
 * KDConnectionInfo and named @ parameters, while DbUtils takes positional ? marks and no
 * connection argument. Copying a process is spread over several public methods: CopyWFDef clones
 * the row and its XML and returns the new ID, CopyWFVariant, BindWFFormItem and
 * ModifyFirstNodeInfo adjust the new copy, and the CopyWF* methods at the end duplicate side-table
 * rows. BindWFFormItem does nothing unless the new process already has variables, so CopyWFVariant
 * has to run before it.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// ProcessUpdate 的摘要说明。
    /// </summary>
    /// 
    [Transaction(TransactionOption.Required)]
    public class ProcessUpdate : System.EnterpriseServices.ServicedComponent
    {
        /// <summary>
        /// ServicedComponent classes must expose a public parameterless constructor so COM+ can
        /// create them, and nothing else is set up here.
        /// </summary>
        public ProcessUpdate()
        {
        }

        #region "创建 || 更新流程定义及相关"

        /// <summary>
        /// With AutoComplete, COM+ votes to commit this method's work when it returns normally and
        /// aborts the transaction when an exception escapes. Add inserts one definition row whose
        /// values are read from the list by key. ListDictionary returns null for a missing key, so
        /// an absent entry reaches the database as a null value. The result is the bool from
        /// ExecuteSQL.
        /// </summary>
        [AutoComplete]
        public bool Add(KDConnectionInfo ConnInfo, ListDictionary list)
        {
            string strSQL = "insert into t_wf_DefProcess " +
                " (" +
                "FProcessID,FCode,FName,FDescription,FProcessXml,"+
                "FCreateDate,FAuthorID,FPublishStatus," +
                "FVersion," +
                "FValidFrom,FValidTo,FServiceID) " +
                " values(" +
                " @ProcessID,@Code,@Name,@Description,@ProcessXml,@CreateDate,@AuthorID,@PublishStatus, " +
                " @Version,@ValidFrom,@ValidTo,@ServiceID)";

            // There are twelve parameters, one for each @ placeholder in the INSERT. The ID-style
            // fields are sized 36, which fits a GUID in its hyphenated text form.
            KDParameter[] parameters = new KDParameter[12];
            parameters[0] = new KDParameter("@ProcessID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[0].Value = list["ProcessID"];
            parameters[1] = new KDParameter("@Code", KDDataType.String, 80, ConnInfo.DataBaseType);
            parameters[1].Value = list["Code"];
            parameters[2] = new KDParameter("@Name", KDDataType.UString, 80, ConnInfo.DataBaseType);
            parameters[2].Value = list["Name"];
            parameters[3] = new KDParameter("@Description", KDDataType.String, 500, ConnInfo.DataBaseType);
            parameters[3].Value = list["Description"];
            parameters[4] = new KDParameter("@ProcessXml", KDDataType.Text, 0, ConnInfo.DataBaseType);
            parameters[4].Value = list["ProcessXml"];
            parameters[5] = new KDParameter("@CreateDate", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[5].Value = list["CreateDate"];
            parameters[6] = new KDParameter("@AuthorID", KDDataType.String, 36, ConnInfo.DataBaseType);
            // AuthorID here and Version below are the only fields whose null is turned into an
            // empty string. Every other key is passed through unchanged.
            parameters[6].Value = list["AuthorID"] == null ? "" : list["AuthorID"];
            parameters[7] = new KDParameter("@PublishStatus", KDDataType.Int, 4, ConnInfo.DataBaseType);
            parameters[7].Value = list["PublishStatus"];
            parameters[8] = new KDParameter("@Version", KDDataType.String, 80, ConnInfo.DataBaseType);
            parameters[8].Value = list["Version"] == null ? "" : list["Version"];
            parameters[9] = new KDParameter("@ValidFrom", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[9].Value = list["ValidFrom"];
            parameters[10] = new KDParameter("@ValidTo", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[10].Value = list["ValidTo"];
            parameters[11] = new KDParameter("@ServiceID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[11].Value = list["ServiceID"];

            return (KDDataAccess.ExecuteSQL(ConnInfo, strSQL, parameters));
        }

        /// <summary>
        /// Rewrites the editable columns of an existing definition. FCreateDate, FAuthorID,
        /// FPublishStatus and FServiceID are left as they were. The row is chosen by the ProcessID
        /// entry of the list.
        /// </summary>
        [AutoComplete]
        public bool Update(KDConnectionInfo ConnInfo, ListDictionary list)
        {
            string strSQL = "update t_wf_DefProcess " +
                " set " +
                " FCode=@Code, " +
                " FName=@Name,  " +
                " FDescription=@Description, " +
                " FProcessXml=@ProcessXml, " +
                " FVersion=@Version, " +
                " FValidFrom=@ValidFrom, " +
                " FValidTo=@ValidTo " +
                " where FProcessID=@FProcessID";//不用更新服务ID，因为服务ID是创建流程定义的时候就定义好的，不能发生变化

            KDParameter[] parameters = new KDParameter[9];
            parameters[0] = new KDParameter("@ProcessID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[0].Value = list["ProcessID"];
            parameters[1] = new KDParameter("@Code", KDDataType.String, 80, ConnInfo.DataBaseType);
            parameters[1].Value = list["Code"];
            parameters[2] = new KDParameter("@Name", KDDataType.UString, 80, ConnInfo.DataBaseType);
            parameters[2].Value = list["Name"];
            parameters[3] = new KDParameter("@Description", KDDataType.String, 500, ConnInfo.DataBaseType);
            parameters[3].Value = list["Description"];
            // The XML parameter is declared with a very large size so a full process document
            // fits. Add declares the same field with size 0.
            parameters[4] = new KDParameter("@ProcessXml", KDDataType.Text, 1000000000, ConnInfo.DataBaseType);
            parameters[4].Value = list["ProcessXml"];
            parameters[5] = new KDParameter("@Version", KDDataType.String, 80, ConnInfo.DataBaseType);
            parameters[5].Value = list["Version"] == null ? "" : list["Version"];
            parameters[6] = new KDParameter("@ValidFrom", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[6].Value = list["ValidFrom"];
            parameters[7] = new KDParameter("@ValidTo", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[7].Value = list["ValidTo"];
            // This is the parameter the WHERE clause binds. A null ProcessID becomes an empty
            // string, so only a row whose FProcessID is empty could be updated.
            parameters[8] = new KDParameter("@FProcessID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[8].Value = list["ProcessID"] == null ? "" : list["ProcessID"];

            return (KDDataAccess.ExecuteSQL(ConnInfo, strSQL, parameters));
        }

        /// <summary>
        /// 更新关联属性表单
        /// </summary>
        /// <param name="ConnInfo"></param>
        /// <param name="processId"></param>
        /// <param name="formId"></param>
        /// <returns></returns>
        [AutoComplete]
        public bool Update(KDConnectionInfo ConnInfo, string processId, string formId)
        {
            // Links a definition to a form by writing FormId. The formId text is stored as given,
            // with no check that it parses.
            string strSQL = "update t_wf_DefProcess set FormId=@FormId where FProcessID=@FProcessID";//不用更新服务ID，因为服务ID是创建流程定义的时候就定义好的，不能发生变化

            KDParameter[] parameters = new KDParameter[2];
            parameters[0] = new KDParameter("@FProcessID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[0].Value = processId;
            parameters[1] = new KDParameter("@FormId", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[1].Value = formId;

            return (KDDataAccess.ExecuteSQL(ConnInfo, strSQL, parameters));
        }

        #endregion


        /// <summary>
        /// Removes the rows that tie a process to services, to managers and to over-receivers, in
        /// that order, using the same ID for each. The definition row in t_wf_DefProcess is left
        /// for DeleteProcess to remove.
        /// </summary>
        [AutoComplete]
        public bool Delete(KDConnectionInfo ConnInfo, string sID)
        {
            KDParameter paramID = new KDParameter("@ID", KDDataType.String, 36, ConnInfo.DataBaseType);
            paramID.Value = sID;
            string strSql = "delete from HRMS_ServiceProcesses where ProcessId=@ID";
            KDDataAccess.ExecuteSQL(ConnInfo, strSql, paramID);

            //处理相关
            paramID = new KDParameter("@ID", KDDataType.String, 36, ConnInfo.DataBaseType);
            paramID.Value = sID;
            strSql = "delete from HRMS_ProcessManager where ProcessId=@ID";
            KDDataAccess.ExecuteSQL(ConnInfo, strSql, paramID);
            //授权处理员相关
            paramID = new KDParameter("@ID", KDDataType.String, 36, ConnInfo.DataBaseType);
            paramID.Value = sID;
            strSql = "delete from wf_ProcessOverReceivers where ProcessID=@ID";
            KDDataAccess.ExecuteSQL(ConnInfo, strSql, paramID);

            // The results of the three deletes are not inspected, so the method returns true
            // whenever no exception is thrown, even when no rows matched.
            return true;
        }
		
		/// <summary>
        /// 删除流程定义 
        /// </summary>
        /// <param name="ConnInfo"></param>
        /// <param name="sID"></param>
        /// <returns></returns>
        [AutoComplete]
        public bool DeleteProcess(KDConnectionInfo ConnInfo, string sID)
        {
            // Deletes only the definition row. Related rows are removed separately by Delete.
            KDParameter paramID = new KDParameter("@ID", KDDataType.String, 36, ConnInfo.DataBaseType);
            paramID.Value = sID;
            string strSql = "delete from t_wf_DefProcess where FProcessID=@ID";

            return KDDataAccess.ExecuteSQL(ConnInfo, strSql, paramID);
        }

        /// <summary>
        /// 发布/撤回流程定义
        /// </summary>
        /// <param name="ConnInfo"></param>
        /// <param name="sID"></param>
        /// <param name="bRelease"></param>
        /// <returns></returns>
        public bool Release(KDConnectionInfo ConnInfo, string sID, bool bRelease)
        {
            string strSql = "update t_wf_DefProcess Set " +
                " FPublishStatus = @PublishStatus " +
                " Where FProcessID=@sID";

            KDParameter[] param = new KDParameter[2];
            param[0] = new KDParameter("@PublishStatus", KDDataType.Int, 4, ConnInfo.DataBaseType);
            // Publishing stores 1 and withdrawing stores 0. For example, Release(conn, id, false)
            // sets FPublishStatus to 0 for that process.
            param[0].Value = bRelease ? 1 : 0;
            param[1] = new KDParameter("@sID", KDDataType.String, 36, ConnInfo.DataBaseType);
            param[1].Value = sID;

            return (KDDataAccess.ExecuteSQL(ConnInfo, strSql, param));
        }

        /// <summary>
        /// 更新流程定义XML
        /// </summary>
        /// <param name="processDefXml"></param>
        /// <param name="processId"></param>
        public void SetProcDefXml(string processDefXml, string processId)
        {
            // Replaces the stored XML text for one process. The ? marks are positional, so the XML
            // value must come before the ID, and this call takes no KDConnectionInfo.
            string strSql = "UPDATE t_wf_DefProcess SET FProcessXml=? WHERE FProcessID=?";
            DbUtils.RunCommand(strSql, DbUtils.MakeTextInParam("FProcessXml", processDefXml),
                                       DbUtils.MakeVarCharInParam("FProcessID", processId, 36));
        }

        /// <summary>
        /// 复制流程定义
        /// </summary>
        /// <param name="htSrcWF"></param>
        /// <returns></returns>
        [AutoComplete]
        public string CopyWFDef(Hashtable htSrcWF, out XmlDocument xmlDoc)
        {
            // The out document is assigned first, so a caller always receives a non-null document,
            // and that document is still empty when the method returns "".
            xmlDoc = new XmlDocument();
            // htSrcWF must hold SourceProcessId, ProcessName, ProcessCode, ProcessDesc, FormId and
            // AuthorId, plus DateTime values under ValidFrom, ValidTo and CreateDate and a Guid
            // under ServiceId. A missing key yields null from Hashtable and throws at ToString or
            // at the cast.
            string strSourceWFID = htSrcWF["SourceProcessId"].ToString();
            // The new ID is created up front because it is written both into the XML Id attribute
            // and into the new row's key.
            string strNewWFID = Guid.NewGuid().ToString();

            string strSql = "SELECT FProcessXml FROM t_wf_DefProcess WHERE FProcessId= ?";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("FProcessId", strSourceWFID, 36));
            // If the source process does not exist, the method returns an empty string and inserts
            // nothing.
            if (dt.Rows.Count == 0)
            {
                return "";
            }

            // The XPaths below assume the Package/WorkflowProcesses/WorkflowProcess layout. If a
            // node is missing, SelectSingleNode returns null and the next member access throws.
            xmlDoc.LoadXml(dt.Rows[0]["FProcessXml"].ToString());
            XmlElement xmlElement = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess");
            xmlElement.SetAttribute("Id", strNewWFID);
            xmlElement.SetAttribute("Name", htSrcWF["ProcessName"].ToString());

            xmlElement = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ProcessHeader/ValidFrom");
            // ToShortDateString drops the time and formats the date with the current thread
            // culture. The Created element gets today's date, not the CreateDate value that goes
            // into FCreateDate.
            xmlElement.InnerText = ((DateTime)htSrcWF["ValidFrom"]).ToShortDateString();
            xmlElement = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ProcessHeader/ValidTo");
            xmlElement.InnerText = ((DateTime)htSrcWF["ValidTo"]).ToShortDateString();
            xmlElement = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ProcessHeader/Created");
            xmlElement.InnerText = DateTime.Now.ToShortDateString();

            xmlElement = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='Code']");
            xmlElement.InnerText = htSrcWF["ProcessCode"].ToString();

            // The INSERT … SELECT reads the source row only for FVersion and FSystemVersion. The
            // copy starts unpublished (FPublishStatus 0) with BuiltIn 0. Its twelve ? marks are
            // filled in the order of the twelve arguments below, and the last one is the source ID
            // in the WHERE clause.
            strSql = "INSERT INTO t_wf_DefProcess (FProcessId,FCode,FName,FDescription,FProcessXml," +
                   "FCreateDate,FAuthorId,FPublishStatus, FVersion, FValidFrom, FValidTo, FSystemVersion," +
                   "FServiceId, FormId, BuiltIn) SELECT ?,?,?,?,?," +
                   "?,?,0,FVersion,?,?,FSystemVersion," +
                   "?,?,0 FROM t_wf_DefProcess  WHERE FProcessId = ?";

            Guid g;
            // An empty FormId is stored as Guid.Empty. Any other value must parse as a GUID, or
            // the Guid constructor throws FormatException.
            if (htSrcWF["FormId"].ToString() == "")
            {
                g = Guid.Empty;
            }
            else
            {
                g = new Guid(htSrcWF["FormId"].ToString());
            }

            DbUtils.RunCommand(strSql,
                    DbUtils.MakeNVarCharInParam("", strNewWFID, 36),
                    DbUtils.MakeNVarCharInParam("", htSrcWF["ProcessCode"].ToString(), 80),
                    DbUtils.MakeNVarCharInParam("", htSrcWF["ProcessName"].ToString(), 80),
                    DbUtils.MakeNVarCharInParam("", htSrcWF["ProcessDesc"].ToString(), 500),
                    DbUtils.MakeTextInParam("", xmlDoc.OuterXml),
                    DbUtils.MakeDateTimeInParam("", (DateTime)htSrcWF["CreateDate"]),
                    DbUtils.MakeNVarCharInParam("", htSrcWF["AuthorId"].ToString(), 36),
                    DbUtils.MakeDateTimeInParam("", (DateTime)htSrcWF["ValidFrom"]),
                    DbUtils.MakeDateTimeInParam("", (DateTime)htSrcWF["ValidTo"]),
                    DbUtils.MakeGuidInParam("", (Guid)htSrcWF["ServiceId"]),
                    DbUtils.MakeGuidInParam("", g),
                    DbUtils.MakeNVarCharInParam("FProcessId", strSourceWFID, 36)
            );

            return strNewWFID;
        }

        #region ICopyWF 成员

        /// <summary>
        /// 复制流程变量
        /// </summary>
        /// <param name="processId"></param>
        /// <param name="serviceId"></param>
        [AutoComplete]
        public void CopyWFVariant(string processId, string serviceId)
        {
            // Copies every variable defined for the service into the process-variable table,
            // giving each a fresh newid() ID and carrying over name, type, default and the two
            // localized names. Nothing checks for existing rows, so calling it twice adds a second
            // set.
            string strSql = "INSERT INTO Wf_ProcesseVariants (Id,ProcessId,Name,DataType,DefaultValue," +
                "Name_CHT,Name_EN) SELECT newid(),?,Name,DataType,DefaultValue,Name_CHT,"+
                "Name_En  FROM  Wf_ServiceVariants WHERE ServiceId= ?";

            // Both strings must parse as GUIDs, or FormatException is thrown before any SQL runs.
            DbUtils.RunCommand(strSql, DbUtils.MakeGuidInParam("", new Guid(processId)),
                DbUtils.MakeGuidInParam("ServiceId", new Guid(serviceId)));
        }
        /// <summary>
        /// 复制流程时,修改相关属性
        /// </summary>
        /// <param name="processIdSrc">原流程Id</param>
        /// <param name="processIdNew">新流程Id</param>
        /// <param name="formId"></param>
        [AutoComplete]
        public void BindWFFormItem(string processIdSrc, string processIdNew, string formId)
        {
            // 弹出编辑模式的表单元素与变量Id不同,变量Id相同,用变量ID找到原来的流程变量Id.
            string strSql = "SELECT ID,Name FROM Wf_ProcesseVariants WHERE ProcessId=?";
            DataTable dtSrc;
            // The variables of the source and of the new process are loaded so that they can be
            // paired by Name. If either side has none, the method returns without touching any
            // form item, and that includes the system-field pass further down.
            DbUtils.RunSelectCommand(strSql, out dtSrc, DbUtils.MakeGuidInParam("ProcessId", new Guid(processIdSrc)));
            if (dtSrc.Rows.Count == 0)
            {
                return;
            }

            strSql = "SELECT ID,Name FROM Wf_ProcesseVariants WHERE ProcessId=?";
            DataTable dtNew;
            DbUtils.RunSelectCommand(strSql, out dtNew, DbUtils.MakeGuidInParam("ProcessId", new Guid(processIdNew)));
            if (dtNew.Rows.Count == 0)
            {
                return;
            }
            string strId;
            string strKeyDataId;
            for (int i = 0; i < dtSrc.Rows.Count; i++)
            {
                strKeyDataId = dtSrc.Rows[i]["ID"].ToString();

                // 在新流程中找到对应的流程变量
                DataRow[] dr = dtNew.Select("Name='" + dtSrc.Rows[i]["Name"].ToString() + "'");
                if (dr.Length > 0)
                {
                    strId = dr[0]["ID"].ToString();
                }
                else
                {
                    continue;
                }

                // frm_FormItems.KeyDataId=原流程定义变量ID,需要改为新复制出来的流程定义变量ID;
                strSql = "UPDATE frm_formitems SET KeyDataID = ? WHERE FormId = ? AND KeyDataID= ?";
                // The update is limited to the given FormId, so items of other forms that point at
                // the same variable are not changed.
                DbUtils.RunCommand(strSql, DbUtils.MakeGuidInParam("", new Guid(strId)),
                                    DbUtils.MakeGuidInParam("FormId", new Guid(formId)),
                                    DbUtils.MakeGuidInParam("KeyDataId", new Guid(strKeyDataId)));
            }

            // 处理系统字段.
            strSql = "SELECT Id,KeyDataID,SystemRefObject from frm_FormItems " +
                                "where FormId = ? and SystemRefObject is not null";
            DataTable dt;
            // Second pass: form items whose SystemRefObject is set hold a variable ID. Each
            // referenced variable's name is looked up, the variable with that name in the new
            // process is found, and SystemRefObject is rewritten to its ID. Items whose reference
            // cannot be resolved by both lookups keep their old value.
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("FormId", new Guid(formId)));
            string strRefObject;
            string strItemId;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strSql = "Select Name from wf_ProcesseVariants where id = ?";
                strRefObject = dt.Rows[i]["SystemRefObject"].ToString();
                // dtSrc and dtNew are reused as scratch tables here, since their earlier contents
                // are no longer needed. The stored SystemRefObject text must parse as a GUID.
                DbUtils.RunSelectCommand(strSql, out dtSrc, DbUtils.MakeGuidInParam("ID", new Guid(strRefObject)));
                if (dtSrc.Rows.Count > 0)
                {
                    strRefObject = dtSrc.Rows[0]["Name"].ToString();

                    strSql = "select Id from wf_ProcesseVariants where ProcessId=? and Name = ?";
                    DbUtils.RunSelectCommand(strSql, out dtNew,
                        DbUtils.MakeGuidInParam("ProcessId", new Guid(processIdNew)),
                        DbUtils.MakeNVarCharInParam("Name", strRefObject, 100));
                    if (dtNew.Rows.Count > 0)
                    {
                        // 通过原表单的SystemRefObject中是原流程定义的变量Id.需要找到新复制出来的实际Id.

                        strSql = "update frm_FormItems set SystemRefObject = ?  where Id = ?";
                        strRefObject = dtNew.Rows[0]["Id"].ToString();
                        strItemId = dt.Rows[i]["Id"].ToString();
                        DbUtils.RunCommand(strSql, DbUtils.MakeGuidInParam("SystemRefObject", new Guid(strRefObject)),
                                            DbUtils.MakeGuidInParam("Id", new Guid(strItemId)));
                    }
                }
            }
        }

        /// <summary>
        /// 修改流程定义首节点信息,如申请标题及发起节点可处理操作定义
        /// </summary>
        /// <param name="xmlDoc">流程定义XML文档</param>
        /// <param name="serviceId">服务ID</param>
        /// <param name="processId">流程定义ID</param>
        [AutoComplete]
        public void ModifyFirstNodeInfo(XmlDocument xmlDoc, string serviceId,
                     string processId, string cultureName)
        {
            //--- 业务操作不能还用，根据业务对象找到主页模板中对应的操作
            string strServiceId = serviceId;
            //人力资源应用设计器
            bool bHRAPPDesigner = false;
            //个人事实申请(仅在个人事实业务对象上做了业务操作,未在主页模板上做对应的操作)
            if (strServiceId.ToUpper() == "753AC3D9-0190-4C87-8020-8933F78F62E9")
            {
                // The comparison uses the upper-cased service ID, so lower-case input also
                // matches. This one ID is swapped for another for the operation lookup, and it
                // selects the shorter branch below that writes no FormalParameter.
                bHRAPPDesigner = true;
                //个人事实变动请求主页模板,查找时使用
                strServiceId = "B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48";
            }

            // Only the first row of the returned table is used. If the result is null or empty,
            // the method returns with both the document and the database unchanged.
            DataTable dt = ServiceDB.GetServiceOperate(new Guid(strServiceId));
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count == 0)
            {
                return;
            }

            //修改发起节点可处理操作定义,利用数据库可能会增加流程事件审批，判断
            XmlElement xmlAppEles = (XmlElement)xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/Applications");
            // The default ID is a new GUID, kept only when no Application is marked as the start
            // operation. Otherwise the found node's Id is reused, so the replacement element keeps
            // the same Id.
            string strapplicationId = Guid.NewGuid().ToString();
            XmlNode xmlNodeBeforeImport = null;
            XmlNodeList list = xmlAppEles.SelectNodes("Application");
            foreach (XmlNode node in list)
            {

                //判断是否为发起节点调试时定义的操作,将其数据库中获取的可处理操作替换isStatic
                XmlNode xmlNodeOperate = node.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name='Operate']");
                // The Operate text is compared in lower case, so "New" or "NEWADD" also match, and
                // the first match wins. Every Application ahead of that match needs an Operate
                // extended attribute, because a missing one gives null and InnerText throws.
                if (xmlNodeOperate.InnerText.ToLower() == "new" || xmlNodeOperate.InnerText.ToLower() == "newadd")
                {
                    xmlNodeBeforeImport = node;
                    strapplicationId = xmlNodeBeforeImport.Attributes["Id"].Value;
                    break;
                }



            }
            //Application
            string strAttrs = "Id|Name";
            // The values are joined with '|' because CreateXmlElement splits on it, so
            // OperateAlias must not contain '|', or the attributes shift.
            string strValues = strapplicationId + "|" + dt.Rows[0]["OperateAlias"].ToString();
            XmlElement xmlApplication = CreateXmlElement(xmlDoc, "Application", strAttrs, strValues, null);

            XmlElement xmlExtendedAttributes = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
            xmlApplication.AppendChild(xmlExtendedAttributes);
            //StartApplication_Url
            string strInnerText;
            // Both a DBNull and an empty target URL become the placeholder text "emptyUrl". Any
            // other value is copied as it is.
            if (System.DBNull.Value == dt.Rows[0]["FTargetUrl"])
            {
                strInnerText = "emptyUrl";
            }
            else
            {
                if (dt.Rows[0]["FTargetUrl"].ToString().Length == 0)
                {
                    strInnerText = "emptyUrl";
                }
                else
                {
                    strInnerText = dt.Rows[0]["FTargetUrl"].ToString();
                }
            }
            xmlExtendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Url", strInnerText));

            //StartApplication_Name
            strAttrs = "Name|IsStatic";
            // The Operate attribute is written with IsStatic set to False and the operation name
            // as its text.
            strValues = "Operate|False";
            strInnerText = dt.Rows[0]["OperateName"].ToString();
            xmlExtendedAttributes.AppendChild(
                CreateXmlElement(xmlDoc, "ExtendedAttribute", strAttrs, strValues, strInnerText));

            //D0100001_Name
            strInnerText = dt.Rows[0]["BusinessName"].ToString();
            xmlExtendedAttributes.AppendChild(
                CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectName", strInnerText));
            //D0100001_Name
            strInnerText = dt.Rows[0]["BusinessAlias"].ToString();
            xmlExtendedAttributes.AppendChild(
                CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectAlias", strInnerText));
            // This empty FormalParameters element is used only by the branch that follows. The
            // other path builds its own element.
            XmlElement xmlFPEles = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);

            // In this branch the Application gets an empty FormalParameters element, replaces the
            // start node, and the XML is saved before returning.
            if (bHRAPPDesigner)
            {
                xmlApplication.AppendChild(xmlFPEles);
                xmlAppEles.ReplaceChild(xmlApplication, xmlNodeBeforeImport);
                dt.Dispose();
                dt = null;

                UpdateWFProcessXml(xmlDoc, processId);

                return;
            }


            XmlElement xmlFormalParEles = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);

            //--- 申请标题的表签
            strAttrs = "Id|Mode|Index|RefObj|RefObjProperty|RefObjName|RefObjPropertyName";
            string strRefObj = dt.Rows[0]["BusinessName"].ToString();
            // The parameter Id is the business name, an underscore and the field name. For
            // example, "Leave" and "Title" give "Leave_Title".
            string strRefObjProperty = strRefObj + "_" + dt.Rows[0]["sys_field_name_"].ToString();

            string strfield_Name_Desc = (dt.Rows[0]["sys_field_name_"].ToString());
            string strD0100001_Name = dt.Rows[0]["BusinessAlias"].ToString();

            string strD0100001_Name_Desc = "";
            // The switch is case-sensitive and knows only "zh-chs", "zh-cht" and "en". Any other
            // culture leaves the property description empty.
            switch (cultureName)
            {
                case "zh-chs":
                    strD0100001_Name_Desc = (dt.Rows[0]["field_name_Desc"].ToString());
                    break;
                case "zh-cht":
                    strD0100001_Name_Desc = (dt.Rows[0]["field_name_CHT_Desc"].ToString());
                    break;
                case "en":
                    strD0100001_Name_Desc = (dt.Rows[0]["field_name_En_Desc"].ToString());
                    break;
            }

            // Seven values are paired with the seven attribute names above. For example, this
            // yields Id=Leave_Title, Mode=Out, Index=0, RefObj=Leave, RefObjProperty=Title, then
            // the business alias and the culture description.
            strValues = strRefObjProperty + "|" + "Out|0|" + strRefObj + "|" + strfield_Name_Desc
                      + "|" + strD0100001_Name + "|" + strD0100001_Name_Desc;
            XmlElement xmlFormalParEle = (XmlElement)CreateXmlElement(xmlDoc, "FormalParameter", strAttrs, strValues, null);
            XmlElement xmlDateTypeEle = (XmlElement)CreateXmlElement(xmlDoc, "DataType", null, null, null);
            xmlDateTypeEle.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "string", null));
            xmlFormalParEle.AppendChild(xmlDateTypeEle);
            xmlFormalParEles.AppendChild(xmlFormalParEle);

            // 将新创建的操作节点替换最初的操作节点
            xmlApplication.AppendChild(xmlFormalParEles);
            // ReplaceChild puts the new Application at the old node's position, so the order of
            // Applications stays the same.
            xmlAppEles.ReplaceChild(xmlApplication, xmlNodeBeforeImport);

            dt.Dispose();
            dt = null;

            // The caller's xmlDoc was changed in place and is now saved as a whole through
            // UpdateWFProcessXml.
            UpdateWFProcessXml(xmlDoc, processId);
        }

        /// <summary>
        /// 修改流程定义
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="processId"></param>
        [AutoComplete]
        public void UpdateWFProcessXml(XmlDocument xmlDoc, string processId)
        {
            // Overwrites the stored XML with the document's full OuterXml. This does the same job
            // as SetProcDefXml but starts from an XmlDocument.
            string strSql = "UPDATE t_wf_DefProcess SET FProcessXml=? WHERE FProcessId=?";
            DbUtils.RunCommand(strSql, DbUtils.MakeTextInParam("FProcessXml", xmlDoc.OuterXml),
                                       DbUtils.MakeNVarCharInParam("FProcessId", processId, 36));
        }

        /// <summary>
        /// 创建XmlElement
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="name"></param>
        /// <param name="attributes"></param>
        /// <param name="values"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        private XmlElement CreateXmlElement(XmlDocument xmlDoc, string name, string attributes, string values, string innerText)
        {
            // Attribute names and values are '|'-separated lists paired by index. For example,
            // "Name|IsStatic" with "Operate|False" gives Name="Operate" IsStatic="False". values
            // must have at least as many parts as attributes, or the index goes out of range, and
            // extra values are ignored. A null attributes argument ignores values, and a null
            // innerText leaves the element without text.
            XmlElement xmlEle = xmlDoc.CreateElement(name);
            if (attributes != null)
            {
                string[] AttrArray = attributes.Split('|');
                string[] ValueArray = values.Split('|');

                for (int i = 0; i < AttrArray.Length; i++)
                    xmlEle.SetAttribute(AttrArray[i], ValueArray[i]);
            }
            if (innerText != null)
                xmlEle.InnerText = innerText;

            return xmlEle;
        }

        #endregion

        #region IUpdateProcessOper 成员 关闭及打开

        /// <summary>
        /// 20060531 add 关闭流程 FUseStatus 设置为0
        /// </summary>
        /// <param name="ConnInfo">数据库链接信息</param>
        /// <param name="processId">流程ID</param>
        [AutoComplete]
        public void CloseProcess(KDConnectionInfo ConnInfo, Guid processId)
        {
            // Sets FUseStatus to 0 for one process. The Guid's text form is placed inside the SQL
            // literal, and the result of ExecuteSQL is discarded.
            string strSql = "UPDATE t_wf_DefProcess SET FUseStatus=0  WHERE FProcessID='" + processId.ToString() + "'";
            KDDataAccess.ExecuteSQL(ConnInfo, strSql);
        }

        /// <summary>
        /// 20060531 add 打开流程 FUseStatus 设置为1
        /// </summary>
        /// <param name="ConnInfo">数据库链接信息</param>
        /// <param name="processId">流程ID</param>
        [AutoComplete]
        public void OpenProcess(KDConnectionInfo ConnInfo, Guid processId)
        {
            // The same as CloseProcess, except that FUseStatus is set to 1.
            string strSql = "UPDATE t_wf_DefProcess SET FUseStatus=1  WHERE FProcessID='" + processId.ToString() + "'";
            KDDataAccess.ExecuteSQL(ConnInfo, strSql);
        }
        #endregion

        #region IUpdateProcessOper 成员

        /// <summary>
        /// 复制流程定义和业务操作对应关系表
        /// </summary>
        /// <param name="newServiceId">新业务操作Id</param>
        /// <param name="srcProcessId">原流程定义Id</param>
        /// <param name="newProcessId">新流程定义Id</param>
        [AutoComplete]
        public void CopyWFHolder(Guid newServiceId, Guid srcProcessId, Guid newProcessId)
        {
            // Each service link of the source process is inserted again with the new service ID
            // and new process ID, keeping its ownerId and ownerType.
            string strSql = @"
						INSERT INTO HRMS_ServiceProcesses 
						(serviceId,processId,ownerId,ownerType) 
						SELECT ?, ?, ownerId, ownerType 
						FROM HRMS_ServiceProcesses 
						WHERE processId = ? 
					";
            // The arguments follow the order of the ? marks: the new service ID, then the new
            // process ID, then the source ID for the WHERE clause.
            DbUtils.RunCommand(strSql,
               DbUtils.MakeGuidInParam("newServiceId", newServiceId),
               DbUtils.MakeGuidInParam("newProcessId", newProcessId),
               DbUtils.MakeGuidInParam("srcProcessId", srcProcessId)
                               );
        }

        /// <summary>
        /// 复制流程定义权限表
        /// </summary>
        /// <param name="srcProcessId">原流程定义Id</param>
        /// <param name="destProcessId">新流程定义Id</param>
        [AutoComplete]
        public void CopyWFOwnerRight(Guid srcProcessId, Guid destProcessId)
        {
            // Copies the source's right-range rows to the destination process, giving each copied
            // row a fresh newID() FID.
            string strSql = @"
						Insert Into HR_WF_RightRange (FID,FProcessID,FOwnerID,FOwnerType,FRange) 
						SELECT newID(),?,FOwnerID,FOwnerType,FRange 
						FROM HR_WF_RightRange 
						WHERE FProcessID = ? 
					";
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("destProcessId", destProcessId),
                DbUtils.MakeGuidInParam("srcProcessId", srcProcessId)
            );
        }

        /// <summary>
        /// 复制流程管理员
        /// </summary>
        /// <param name="srcProcessId">原流程定义Id</param>
        /// <param name="newProcessId">新流程定义Id</param>
        [AutoComplete]
        public void CopyWFManager(Guid srcProcessId, Guid newProcessId)
        {
            // Copies the manager rows, keeping ManagerId and ManagerType and swapping only
            // ProcessId. Repeated calls add duplicate rows.
            string strSql = @"
						insert into HRMS_ProcessManager 
						(ProcessId,ManagerId,ManagerType) 						
						SELECT ?, ManagerId, ManagerType 
						FROM HRMS_ProcessManager 
						WHERE ProcessId = ? 
					";
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("newProcessId", newProcessId),
                DbUtils.MakeGuidInParam("srcProcessId", srcProcessId)
            );
        }

        /// <summary>
        /// 复制流程定义授权处理员表
        /// </summary>
        /// <param name="srcProcessId">原流程定义Id</param>
        /// <param name="newProcessId">新流程定义Id</param>
        [AutoComplete]
        public void CopyWFReceiver(Guid srcProcessId, Guid newProcessId)
        {
            // Copies the over-receiver rows with fresh IDs, keeping ReceiverID, ReceiverType,
            // Condition and FIsCanViewBill.
            string strSql = @"
						INSERT INTO Wf_ProcessOverReceivers 
						(ID, ProcessID, ReceiverID, ReceiverType, Condition, FIsCanViewBill) 
						SELECT newid(), ?, ReceiverID, ReceiverType, Condition, FIsCanViewBill 
						FROM Wf_ProcessOverReceivers 
						WHERE ProcessId = ? 
					";
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("newProcessId", newProcessId),
               DbUtils.MakeGuidInParam("srcProcessId", srcProcessId)
            );
        }
        #endregion
    }
}
