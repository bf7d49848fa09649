/*
 * Serves background requests from an employee redeployment page and sends back plain text. The
 * abstract base page builds the connection info once per session and caches it, sets control
 * captions from a resource collection, and makes sure a workflow process definition is published
 * before any field value is written into process data. The derived page reads an action from the
 * query string. It either returns the details of a position, or decodes a Base64 packet of
 * employee records and submits one workflow process per record, or a pair for an exchange.
 * SetProcessData and SetProcessDataID both call CheckProcess first, so publishing happens lazily
 * before the first write. Replies are written as Unicode text, with "~" separating the message
 * part from the data part.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using Kingdee.BOS.SystemFramework;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.HumanManage
{


    /// <summary>
    /// Base for pages that submit workflow process data for one service. Subclasses supply Service
    /// and PutData, and Operate ties the two together into a submission.
    /// </summary>
    public abstract class ServiceOperationPage2 : System.Web.UI.Page
    {
        /// <summary>
        /// Assigned only by the PrepareResources overloads, so Resources returns null until one of
        /// them has run.
        /// </summary>
        private ResourcesCollection _resCollection;


        /// <summary>
        /// Service whose process definition drives ProcessId, CheckProcess and every submission
        /// made through ServiceOperation.
        /// </summary>
        protected abstract Service Service { get; }
        /// <summary>
        /// Called by Operate after the process data has been created and before it is submitted;
        /// the index is passed through unchanged.
        /// </summary>
        protected abstract void PutData(int index, IProcessData data);


        /// <summary>
        /// Each read builds a new ServiceOperation and parses its process id string into a Guid.
        /// Nothing is cached, so every use repeats the lookup.
        /// </summary>
        protected System.Guid ProcessId
        {
            get
            {
                return new Guid(new ServiceOperation(Service).GetProcessId());
            }
        }

        protected ResourcesCollection Resources
        {
            get
            {
                return _resCollection;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no current employee, otherwise the employee ID as
        /// text. ConnectionInfo stores it in the employee org info.
        /// </summary>
        protected string EmployeeID
        {
            get
            {
                Employee e = WebUtils.CurrentEmployee;
                if (e == null)
                {
                    return "";
                }
                else
                {
                    return e.ID.ToString();
                }
            }
        }

        /// <summary>
        /// Returns an empty string when there is no current user; otherwise the user ID as text,
        /// which ConnectionInfo stores as UserID.
        /// </summary>
        protected string UserID
        {
            get
            {
                User e = WebUtils.CurrentUser;
                if (e == null)
                {
                    return "";
                }
                else
                {
                    return e.ID.ToString();
                }
            }
        }

        /// <summary>
        /// Built at most once per session and stored under the "ConnectionInfo" session key. Later
        /// changes to the session language or user do not reach the cached object until the session
        /// entry is removed.
        /// </summary>
        public KDConnectionInfo ConnectionInfo
        {
            get
            {

                // Outside an HTTP request there is no session to read or cache in, so null is
                // returned.
                if (System.Web.HttpContext.Current == null)
                {
                    return null;
                }

                if (Session["ConnectionInfo"] != null)
                {
                    return (KDConnectionInfo)Session["ConnectionInfo"];
                }
                KDConnectionInfo connectionInfo = new KDConnectionInfo();
                KDConnectionInfo RepositoryConn = new KDConnectionInfo();
                // The culture comes from the CurrentLanguage session value when it is present;
                // otherwise zh-CHS is used.
                if (Session["CurrentLanguage"] != null)
                {
                    connectionInfo.CurrentCultureInfo = new System.Globalization.CultureInfo(Session["CurrentLanguage"].ToString());
                }
                else
                {
                    //default
                    connectionInfo.CurrentCultureInfo = new System.Globalization.CultureInfo("zh-CHS");
                }
                connectionInfo.RepositoryConnInfo.CurrentCultureInfo = connectionInfo.CurrentCultureInfo;
                // Requires Session["ConnectionString"] to be set. The same string is used for both
                // the main connection and the repository connection.
                connectionInfo.ConnectionString = Session["ConnectionString"].ToString();
                RepositoryConn.ConnectionString = Session["ConnectionString"].ToString();
                // Both connection objects get the default value of the DB enum as their database
                // type.
                RepositoryConn.DataBaseType = default(DB);
                connectionInfo.RepositoryConnInfo = RepositoryConn;
                connectionInfo.DataBaseType = default(DB);
                connectionInfo.UserID = UserID;
                // OrgID receives the physical path of the current request's folder with "\bin\"
                // appended.
                connectionInfo.OrgID = Server.MapPath("") + "\\bin\\";
                EmployeeDistributeInfo info = new EmployeeDistributeInfo();
                info.EmployeeID = EmployeeID;
                connectionInfo.EmployeeOrgInfo = info;


                // Caching here means every later call in this session returns this same instance.
                Session["ConnectionInfo"] = connectionInfo;

                return connectionInfo;
            }
        }

        /// <summary>
        /// Uses an explicit culture name instead of the session culture and does not touch any
        /// controls.
        /// </summary>
        protected void PrepareResources(Type typeinfo, string languageName)
        {
            _resCollection = new ResourcesCollection(typeinfo);
            _resCollection.Culture = new System.Globalization.CultureInfo(languageName);
        }

        /// <summary>
        /// Without auto-scan, only KDErpButton fields receive resource text.
        /// </summary>
        protected void PrepareResources(Type typeinfo)
        {
            PrepareResources(typeinfo, false);
        }

        /// <summary>
        /// Reflects over the non-public instance fields of typeinfo. Each field name must match a
        /// control ID that FindControl can resolve, or a KDException is thrown. The culture is read
        /// from ConnectionInfo, so the session connection string must already exist.
        /// </summary>
        protected void PrepareResources(Type typeinfo, bool bAutoScan)
        {
            _resCollection = new ResourcesCollection(typeinfo);
            _resCollection.Culture = ConnectionInfo.CurrentCultureInfo;
            System.Reflection.FieldInfo[] fields = typeinfo.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            for (int i = 0; i < fields.Length; i++)
            {
                // Auto-scan adds captions for labels, drop-down lists, tab strips and check boxes
                // on top of the button handling below.
                if (bAutoScan)
                {
                    if (fields[i].FieldType.Equals(typeof(Label)))
                    {
                        Label label = (Label)this.FindControl(fields[i].Name);
                        if (label == null)
                        {
                            throw new KDException(fields[i].Name + "在客户端已经删除，但是服务器端仍保留了定义");
                        }
                        // When no resource entry exists, the label keeps the text from its markup.
                        string labelResValue = _resCollection[fields[i].Name];
                        if (labelResValue != null)
                        {
                            label.Text = labelResValue;
                        }
                    }
                    else if (fields[i].FieldType.Equals(typeof(KDDropDownList)))
                    {
                        string ddlName = fields[i].Name;
                        // Drop-down resources are stored under the field name plus "Text" and plus
                        // "Value", as parallel lists separated by "|". For example, "A|B" with
                        // "1|2" yields the items (A,1) and (B,2).
                        string ddlText = _resCollection[ddlName + "Text"] == null ? "" : _resCollection[ddlName + "Text"];
                        string ddlValue = _resCollection[ddlName + "Value"] == null ? "" : _resCollection[ddlName + "Value"];
                        // When the text resource is missing or blank, the existing items are left
                        // untouched.
                        if (ddlText.Trim() != "")
                        {
                            KDDropDownList ddl = (KDDropDownList)this.FindControl(fields[i].Name);
                            if (ddl == null)
                            {
                                throw new KDException(fields[i].Name + "在客户端已经删除，但是服务器端仍保留了定义");
                            }
                            ddl.Items.Clear();
                            string[] ddlTextArr = ddlText.Split('|');
                            string[] ddlValueArr = ddlValue.Split('|');
                            for (int j = 0; j <= ddlTextArr.GetUpperBound(0); j++)
                            {
                                ddl.Items.Add(ddlTextArr[j], ddlValueArr[j]);
                            }
                        }
                    }
                    else if (fields[i].FieldType.Equals(typeof(KDTabStrip)))
                    {
                        string strName = fields[i].Name;
                        string strValue = _resCollection[strName] == null ? "" : _resCollection[strName];
                        if (strValue.Trim() != "")
                        {
                            KDTabStrip kdTabStrip = (KDTabStrip)this.FindControl(fields[i].Name);
                            if (kdTabStrip == null)
                            {
                                throw new KDException(fields[i].Name + "在客户端已经删除，但是服务器端仍保留了定义");
                            }
                            string[] strValueArr = strValue.Split('|');
                            for (int j = 0; j < strValueArr.Length; j++)
                            {
                                // Only odd item indexes get text: the values "X|Y" go to items 1
                                // and 3, and the even slots keep whatever they held.
                                kdTabStrip.Items[j * 2 + 1].Text = strValueArr[j];
                            }
                        }
                    }
                    else if (fields[i].FieldType.Equals(typeof(CheckBox)))
                    {
                        CheckBox chk = (CheckBox)this.FindControl(fields[i].Name);
                        if (chk == null)
                        {
                            throw new KDException(fields[i].Name + "在客户端已经删除，但是服务器端仍保留了定义");
                        }
                        // The check box text is assigned even when the resource lookup yields
                        // nothing.
                        chk.Text = _resCollection[fields[i].Name];
                    }
                }

                // common
                if (fields[i].FieldType.Equals(typeof(KDErpButton)))
                {
                    KDErpButton btn = (KDErpButton)this.FindControl(fields[i].Name);
                    if (btn == null)
                    {
                        throw new KDException(fields[i].Name + "在客户端已经删除，但是服务器端仍保留了定义");
                    }
                    btn.Text = _resCollection[fields[i].Name];
                }
            }
        }

        /// <summary>
        /// Per page instance, and pages are created per request, so the publish check runs at most
        /// once per request.
        /// </summary>
        private bool isPublish;
        /// <summary>
        /// When the definition is not yet published, it is released and the service's key data is
        /// defined for it. The flag is then set either way, so later calls skip the database check.
        /// </summary>
        protected void CheckProcess()
        {
            if (!isPublish)
            {
                string processID = ProcessId.ToString();
                ProcessManage manager = new ProcessManage();
                if (!manager.GetPublishStatus(ConnectionInfo, processID))
                {
                    manager.ProceDefRelease(ConnectionInfo, processID);
                    Service.BizInfoHandler.DefineKeyData(processID, Service);
                }
                isPublish = true;
            }
        }



        /// <summary>
        /// Looks up the form key by process id and field name. Names with no matching key are
        /// skipped silently, leaving data unchanged.
        /// </summary>
        protected void SetProcessData(string name, string value, IProcessData data)
        {
            CheckProcess();
            ProcessFormKeyData formData = ProcessFormKeyData.GetInstance(ProcessId, name);
            if (formData != null)
                data.SetValue(formData, value);
        }

        /// <summary>
        /// Same lookup as SetProcessData, but it stores the value on the ID side of the key through
        /// SetValueID.
        /// </summary>
        protected void SetProcessDataID(string name, string value, IProcessData data)
        {
            CheckProcess();
            ProcessFormKeyData formData = ProcessFormKeyData.GetInstance(ProcessId, name);
            if (formData != null)
                data.SetValueID(formData, value);
        }

        /// <summary>
        /// Generic submission path: create empty process data for the process, let the subclass
        /// fill it, then submit it against Service.
        /// </summary>
        protected void Operate(int index)
        {
            IProcessData data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());
            PutData(index, data);
            ServiceOperation sp = new ServiceOperation(data, Service);

            sp.Submit();
        }
    }


    /// <summary>
    /// Redeployment page. Its PutData is empty, so it fills process data field by field in
    /// SaveARedeploy instead of going through Operate.
    /// </summary>
    public class HumanRedeployOperate : ServiceOperationPage2
    {
        /// <summary>
        /// Set lazily on the first Service read and reused for the rest of this page instance.
        /// </summary>
        protected Service service;
        protected override Service Service
        {
            get
            {
                if (service == null)
                    service = ServiceFactory.Instance.GetService(new Guid("B313C077-9F2E-4229-A385-88F26E8A8383"));

                return service;
            }
        }

        /// <summary>
        /// Resources are prepared without auto-scan, which still requires the session connection
        /// info. Only non-postback requests are answered, and each one ends the response.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HumanRedeployOperate));
            if (!IsPostBack)
            {



                string strRetu = "";
                // Requires an action parameter. An action not listed below produces an empty
                // response body.
                switch (Request["action"].ToLower())
                {
                    case "getjobandunit":
                        strRetu = GetJobAndUnit(Request["positionid"]);
                        break;

                    case "saveredeploy":
                        // CheckUpgrad runs before any decoding. Any exception in this branch
                        // becomes the reply text, with no "~" part.
                        try
                        {
                            ProcessManage.CheckUpgrad();
                            // The request body is Base64 text, read with encoding detection
                            // enabled and decoded into a dictionary of employee records.
                            System.IO.StreamReader sr = new System.IO.StreamReader(Request.InputStream, true);
                            string content = sr.ReadToEnd();
                            sr.Close();
                            KDWebPacket.PacketClass packet = new KDWebPacket.PacketClass();
                            KFO.Dictionary oDct = (KFO.Dictionary)packet.GetObjectFromBase64(content);
                            // The mere presence of a Type parameter, whatever its value, selects a
                            // position exchange instead of separate redeployments.
                            if (Request["Type"] != null)
                            {
                                strRetu = ExchangePosition(oDct);
                            }
                            else
                            {
                                strRetu = SaveRedeploy(oDct);
                            }
                        }
                        catch (Exception ex)
                        {
                            strRetu = ex.Message;
                        }
                        break;
                }





                // Response.End stops the rest of the page lifecycle, so only strRetu reaches the
                // client.
                Response.Clear();
                Response.ContentEncoding = System.Text.Encoding.Unicode;
                Response.Write(strRetu);
                Response.End();
            }
        }

        /// <summary>
        /// 依据职位查详细的职位及职位下的单位
        /// </summary>
        /// <param name="positionid"></param>
        /// <returns></returns>
        private string GetJobAndUnit(string positionid)
        {
            // Builds "unitFullName~unitID~positionTypeName~positionID~jobName~jobID". The job
            // parts are empty when the position has no job, and an empty position id returns an
            // empty string.
            string strtemp = "";

            if (positionid != string.Empty)
            {
                Position p = Position.GetPosition(new Guid(positionid));

                strtemp = strtemp + p.OrganizationalUnit.FullName;
                strtemp = strtemp + "~" + p.OrganizationalUnit.ID.ToString();
                strtemp = strtemp + "~" + p.PositionTypeName;

                strtemp = strtemp + "~" + p.ID.ToString();

                Job oPJob = p.Job;
                string sJobID = "";
                string sJobName = "";
                if (oPJob != null)
                {
                    sJobID = p.Job.ID.ToString();
                    sJobName = p.Job.Name;
                }
                strtemp = strtemp + "~" + sJobName + "~" + sJobID;
            }

            return strtemp;
        }

        /// <summary>
        /// 保存异动
        /// </summary>
        /// <param name="oDct"></param>
        /// <returns></returns>
        private string SaveRedeploy(KFO.Dictionary oDct)
        {
            string strRtri = "";
            string strItemKey = "";
            string strData = "";
            string strTemp = "";
            // The dictionary is indexed from 1 up to Count, and each entry is looked up by its
            // name.
            for (int i = 1; i <= oDct.Count; i++)
            {
                KFO.Dictionary ht; //获取Json数组一分部 为每条员工异动记录

                strItemKey = oDct.get_Name(i);
                ht = (KFO.Dictionary)oDct.GetValue(strItemKey, null);



                // Null entries are skipped and add nothing to either part of the reply.
                if (ht != null)
                {
                    string ECode = ht.GetValue("Ecode", "").ToString();
                    string EName = ht.GetValue("Ename", "").ToString();
                    ////定岗职位和部分相同不允许执行
                    if (ht.GetValue("D_PID", "").ToString() != ht.GetValue("PID", "").ToString())
                        strTemp = GenaralRedeploy(ht);
                    else
                        strTemp = HRResource.GetResource(" 异动前后职位相同", "009019032218");
                    // Every record adds "Name[Code]" followed by either its failure text or the
                    // success text, then a newline.
                    strRtri += EName;
                    strRtri += "[" + ECode + "]";
                    strRtri += (strTemp != "") ? strTemp : HRResource.GetResource(" 异动成功!", "009019032217");
                    strRtri += "\n";
                    // Failed records add their EM_ID to a comma-separated list after "~". For
                    // example, if the second of two records fails, the reply is
                    // "A[1]<success>\nB[2]<reason>\n~<id of B>".
                    if (strTemp != "")
                    {
                        if (strData != "")
                            strData += ",";
                        strData += ht.GetValue("EM_ID", "").ToString();
                    }
                }
            }
            return strRtri + "~" + strData;
        }

        /// <summary>
        /// 执行互调
        /// </summary>
        /// <returns></returns>
        private string ExchangePosition(KFO.Dictionary oDct)
        {

            // Uses exactly the first two entries and concatenates their error texts, so an empty
            // result means both submissions succeeded.
            string returnMessage = SaveARedeploy((KFO.Dictionary)oDct.GetValue(oDct.get_Name(1), null)) +
                SaveARedeploy((KFO.Dictionary)oDct.GetValue(oDct.get_Name(2), null));
            if (returnMessage != "")
            {
                returnMessage += HRResource.GetResource(" 互调失败!", "009019032215");
                // On failure, the names of both entries are appended after "~" in place of
                // employee IDs.
                returnMessage = returnMessage + "~" + oDct.get_Name(1) + "," + oDct.get_Name(2);
            }
            else
            {
                returnMessage = HRResource.GetResource(" 互调成功!", "009019032216") + "~";
            }
            return returnMessage;
        }

        /// <summary>
        /// Checks run in order: vacancy first, then whether the employee already holds the target
        /// position, then the save. Each failure returns a fixed resource message.
        /// </summary>
        private string GenaralRedeploy(KFO.Dictionary ht)
        {
            string strTemp = "";
            string Eid = ht.GetValue("D_PID", "").ToString();
            string Pid = ht.GetValue("EM_ID", "").ToString();
            // Any non-empty result from IsEnableToAddEmp is treated as having no vacancy, and its
            // text is replaced by the fixed message.
            strTemp = Position.IsEnableToAddEmp(new Guid(ht.GetValue("D_PID", "").ToString()), ht.GetValue("EM_ID", "").ToString(), "", "");
            if (strTemp.Length > 0)
                return HRResource.GetResource(" 异动失败,异动到的职位没有空缺编制.", "009019032214");
            // Catches the case where the employee already owns the target position, for example as
            // a part-time post, even when D_PID differs from PID.
            strTemp = CheckPositionIsSame(new Guid(ht.GetValue("D_PID", "").ToString()), new Guid(ht.GetValue("EM_ID", "").ToString()));
            if (strTemp.Length > 0)
                return HRResource.GetResource("异动前后职位相同(检查是否有兼职)", "009019032219");
            return SaveARedeploy(ht);

        }


        /// <summary>
        /// 校验异动前和异动后职位是否相同，相同则返回错误提示
        /// </summary>
        /// <param name="positionID"></param>
        /// <param name="EmpID"></param>
        /// <returns></returns>
        private string CheckPositionIsSame(System.Guid positionID, System.Guid EmpID)
        {
            // Compares GUID strings trimmed and lower-cased against every owner of the position.
            // It returns "same" on the first match and an empty string otherwise.
            Position postion = new Position(positionID);
            EmployeeCollection employees = postion.Owners;
            foreach (Employee employee in employees)
            {
                if (EmpID.ToString().ToLower().Trim() == employee.ID.ToString().ToLower().Trim())
                {
                    return "same";
                }
            }
            return "";
        }

        /// <summary>
        /// 保存单个异动记录
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        private string SaveARedeploy(KFO.Dictionary ht)
        {
            // Any exception while building or submitting becomes the returned message; an empty
            // string means the submission went through.
            IProcessData oIprocessData;
            string returnMessage;

            try
            {
                // A fresh process data object is created for each record, so no values carry over
                // between records.
                oIprocessData = ProcessDataFactory.CreateProcessData(ProcessId.ToString());
                SetProcessData("异动对象", ((ht.GetValue("Ename", "")).ToString()), oIprocessData);
                SetProcessDataID("异动对象", ((ht.GetValue("EM_ID", "")).ToString()), oIprocessData);
                // The position before the move is taken from the employee's current primary
                // position, not from the record.
                Employee oempl = new Employee(new System.Guid(ht.GetValue("EM_ID", "").ToString()));
                SetProcessData("异动类型", ((ht.GetValue("D_Type", "")).ToString()), oIprocessData);
                SetProcessDataID("异动类型", ((ht.GetValue("D_TypeID", "")).ToString()), oIprocessData);
                SetProcessData("异动对象异动后的职位", ((ht.GetValue("D_Pname", "")).ToString()), oIprocessData);
                SetProcessDataID("异动对象异动后的职位", ((ht.GetValue("D_PID", "")).ToString()), oIprocessData);
                SetProcessData("异动对象异动前的职位", oempl.PrimaryPosition.Name, oIprocessData);
                SetProcessDataID("异动对象异动前的职位", oempl.PrimaryPosition.ID.ToString(), oIprocessData);
                // The optional level, title and salary fields are written only when their ID or
                // value in the record is non-empty.
                if (ht.GetValue("D_JobLevelID", "").ToString() != "")
                {
                    SetProcessData("异动对象异动后的职级", ht.GetValue("D_JobLevelName", "").ToString(), oIprocessData);
                    SetProcessDataID("异动对象异动后的职级", ht.GetValue("D_JobLevelID", "").ToString(), oIprocessData);
                }
                if (ht.GetValue("JobLevelID", "").ToString() != "")
                {
                    SetProcessData("异动对象异动前的职级", ht.GetValue("JobLevelName", "").ToString(), oIprocessData);
                    SetProcessDataID("异动对象异动前的职级", ht.GetValue("JobLevelID", "").ToString(), oIprocessData);
                }
                if (ht.GetValue("D_SpecialityID", "").ToString() != "")
                {
                    SetProcessData("异动对象异动后的职称", ht.GetValue("D_SpecialityName", "").ToString(), oIprocessData);
                    SetProcessDataID("异动对象异动后的职称", ht.GetValue("D_SpecialityID", "").ToString(), oIprocessData);
                }
                if (ht.GetValue("SpecialityID", "").ToString() != "")
                {
                    SetProcessData("异动对象异动前的职称", ht.GetValue("SpecialityName", "").ToString(), oIprocessData);
                    SetProcessDataID("异动对象异动前的职称", ht.GetValue("SpecialityID", "").ToString(), oIprocessData);
                }
                if (ht.GetValue("Salary", "").ToString() != "")
                {
                    SetProcessData("异动对象异动前的薪资", ht.GetValue("Salary", "").ToString(), oIprocessData);
                }
                if (ht.GetValue("D_Salary", "").ToString() != "")
                {
                    SetProcessData("异动对象异动后的薪资", ht.GetValue("D_Salary", "").ToString(), oIprocessData);
                }

                ht.GetValue("ApplyDate", "").ToString();
                // The apply date goes in through SetTempValue instead of a form key lookup, so it
                // does not depend on CheckProcess or ProcessFormKeyData.
                oIprocessData.SetTempValue("申请日期", ht.GetValue("ApplyDate", "").ToString());
                if (ht.GetValue("EffectDate", "").ToString() != "")
                {
                    ht.GetValue("EffectDate", "").ToString();
                    SetProcessData("拟生效日期", ht.GetValue("EffectDate", "").ToString(), oIprocessData);
                }
                // The salary sync date falls back to the effective date when SalaryDate is missing
                // or empty.
                if (ht.GetValue("SalaryDate", "") != null && ht.GetValue("SalaryDate", "").ToString() != "")
                {
                    SetProcessData("同步工资生效日期", ht.GetValue("SalaryDate", "").ToString(), oIprocessData);
                }
                else
                {
                    SetProcessData("同步工资生效日期", ht.GetValue("EffectDate", "").ToString(), oIprocessData);
                }
                ht.GetValue("EnterComDate", "").ToString();
                // The company and department entry dates are read from the D_-prefixed keys, while
                // the job dates below use the unprefixed keys.
                SetProcessData("入司日期", ht.GetValue("D_EnterComDate", "").ToString(), oIprocessData);
                ht.GetValue("EnterDepDate", "").ToString();
                SetProcessData("入部门日期", ht.GetValue("D_EnterDepDate", "").ToString(), oIprocessData);
                ht.GetValue("InJobDate", "").ToString();
                SetProcessData("开始担任当前职务日期", ht.GetValue("InJobDate", "").ToString(), oIprocessData);
                ht.GetValue("InJobLevelDate", "").ToString();
                SetProcessData("担任当前职级日期", ht.GetValue("InJobLevelDate", "").ToString(), oIprocessData);
                SetProcessData("具体原因", ht.GetValue("Note", "").ToString(), oIprocessData);
                ServiceOperation sp = new ServiceOperation(oIprocessData, Service);
                sp.Submit();
            }
            catch (Exception ex)
            {
                returnMessage = ex.Message;
                return returnMessage;
            }
            return "";
        }
        #region Web Form Designer generated code

        /// <summary>
        /// Wires Page_Load before base.OnInit raises the page's Init event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Empty override of the abstract member; if Operate were called on this page, it would
        /// submit process data with no fields set.
        /// </summary>
        protected override void PutData(int index, IProcessData data)
        {
        }
    }
}
