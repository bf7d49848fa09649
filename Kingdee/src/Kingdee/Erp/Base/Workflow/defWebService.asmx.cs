/*
 * Provides session-bound web methods for the workflow definition pages: releasing or withdrawing a
 * process, checking that a definition exists, validating process properties, deleting a process,
 * exporting its definition and looking up a process id. Every method reads the KDConnectionInfo
 * held in Session["ConnectionInfo"], so it works only for a caller whose session already holds
 * one. Results return as plain strings, either a localized message or, when a call fails, the
 * exception's message, so callers tell success from failure by the text. Localized messages come
 * from the ResourceManager for this type or from HRResource.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Text;

using System.Runtime.InteropServices;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
public class WfDefWebService : System.Web.Services.WebService
{
    public WfDefWebService()
    {
        //CODEGEN: 该调用是 ASP.NET Web 服务设计器所必需的
        InitializeComponent();
    }

    #region 组件设计器生成的代码
    //Required by the Web Services Designer 
    private IContainer components = null;
				
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
    }

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if(disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);		
    }
		
    #endregion

    [WebMethod(EnableSession=true)]
        public string Release(string sProcID, bool bRelease)
    {
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        ResourceManager rm = new ResourceManager(typeof(WfDefWebService));
        string sResult = "";
        // A release that succeeds returns "true" and a withdrawal returns an empty string; on
        // failure either is replaced by the exception message.
        if (bRelease)
        {
            sResult = "true";
        }
        try
        {
            ProcessManage pm = new ProcessManage();						
            if ( bRelease )
            {							
                // Before release, the stored definition is parsed and loaded into the workflow
                // client, so a definition that fails to parse or load stops the method before
                // pm.Release is called.
                string strXmlDefine = pm.GetProcDefXml(ci,sProcID);
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(strXmlDefine);
                Kingdee.Erp.Base.Workflow.Client.WfClientManager mgr = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();					
                mgr.Client.LoadXpdlDocument(xmldoc);

            }

            pm.Release(ci,sProcID,bRelease);
        }
        catch(Exception ex)
        {
            sResult = ex.Message;
        }		

        return sResult;
    }

    [WebMethod(EnableSession=true)]
        public string CheckReleaseRule(string sProcessId)
    {

        ResourceManager rm = new ResourceManager(typeof(WfDefWebService));
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        Process p = new Process();
        string xmlFile = p.GetProcDefXml(ci, sProcessId);
        // Only an empty definition string counts as missing; any other content returns "ok".
        if (xmlFile == "")
        {
            return rm.GetString("subFlowNotDef", ci.CurrentCultureInfo);
        }
        return "ok";			
    }

    [WebMethod(EnableSession=true)]
        public string StartProc(string objId, string operation)
    {
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        string sResult = "";
        ResourceManager rm = new ResourceManager(typeof(WfDefWebService));
        // Returns the StartProcSucc text without using objId or operation.
        sResult = rm.GetString("StartProcSucc", ci.CurrentCultureInfo);
        return sResult;			
    }
    [WebMethod(EnableSession=true)]
        public string ExecTask(string sTaskID)
    {
        return "temp";

    }
    [WebMethod(EnableSession=true)]
        public string DeleteIt(string func,string id)
    {
        ResourceManager rm = new ResourceManager(typeof(WfDefWebService));
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        string sResult = rm.GetString("DeleteSucceeded", ci.CurrentCultureInfo);
        		
        // Only func = "DeleteProc" deletes anything; any other value leaves the data as it is and
        // still returns the DeleteSucceeded text.
        switch(func)
        {
            case "DeleteProc":					
                ProcessManage pm = new ProcessManage();
                try
                {
                    pm.Delete(ci,id);
                }
                catch(Exception ex)
                {
                    sResult = ex.Message;
                }
                break;
        }
        return sResult;
    }

    [WebMethod(EnableSession=true)]
        public string CheckDataForProcProp(string sCode, string sCodeBack, string sName, string sOldName,string sCreateTime, string sValidFrom, string sValidTo, string sEditMode, string ProcessModelType)
    {            
        //取得连接数据库对象
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        string sErrCodeEmpty = HRResource.GetResource("请输入编码！","009001051970"); // "请输入编码！";
        string sErrNameEmpty = HRResource.GetResource("请输入名称！","009001051971"); //"请输入名称！";
        string sErrValidPeriod = HRResource.GetResource("生效日期应不大于失效日期！","009001051972"); //"生效日期应不大于失效日期！";
        string sErrCode = HRResource.GetResource("编码不允许重复，请重新输入！","009001051973"); //"编码不允许重复，请重新输入！";
        string sErrName = HRResource.GetResource("名称不允许重复，请重新输入！","009001051974"); //"名称不允许重复，请重新输入！";
        string sErrCodeName = HRResource.GetResource("编码和名称都不允许重复，请重新输入！","009001051975"); //"编码和名称都不允许重复，请重新输入！";

        // Checks run in a fixed order and the first failure is returned: empty code, empty name,
        // valid-from after valid-to, valid-from before the creation day, then duplicates. An empty
        // return means every check passed.
        if (sCode.Trim() == "")
        {
            return sErrCodeEmpty;
        }
        if (sName.Trim() == "")
        {
            return sErrNameEmpty;
        }
        DateTime dtValidFrom = new DateTime();
        DateTime dtValidTo = new DateTime();
        // Convert.ToDateTime throws on text it cannot parse, and that exception leaves the web
        // method.
        dtValidFrom = System.Convert.ToDateTime(sValidFrom);
        dtValidTo = System.Convert.ToDateTime(sValidTo);
        if (dtValidFrom > dtValidTo)
        {
            return sErrValidPeriod;
        }
        DateTime dtNow = DateTime.Now;
        // When sCreateTime is empty, the current date and time stand in as the creation moment.
        if (sCreateTime != "")
        {
            dtNow = System.Convert.ToDateTime(sCreateTime);
        }
        // The earlier-than check applies only when valid-from falls on a different calendar day
        // from the creation moment, and the Date comparison alone already decides this. A
        // valid-from on the creation day passes even if its time is earlier, while one a day
        // earlier returns the message with the creation date filled in.
        if ((dtValidFrom.Year != dtNow.Year) || (dtValidFrom.Month != dtNow.Month)
            || (dtValidFrom.Date != dtNow.Date))
        {
            if (dtValidFrom < dtNow)
            {
                string sCompTime = HRResource.GetResource("生效日期必须不小于创建日期({0})！","009001051976");
                return String.Format(sCompTime,dtNow.ToShortDateString());
            }
        }

        string sReturnValue = "";
        // Duplicate checks run only in the modes new and modify; any other mode returns an empty
        // string here.
        if ((sEditMode == "new")
            || (sEditMode == "modify"))
        {
            bool bSameCode = false;
            bool bSameName = false;
            // A code or name is looked up only when, after trimming, it differs from its value
            // before editing, so saving an unchanged record never reports itself as a duplicate.
            if (sCode.Trim() !=  sCodeBack.Trim())
            {
                bSameCode = Process.IsExistSameCode(sCode);
            }
            if (sName.Trim() != sOldName.Trim())
            {
                bSameName = Process.IsExistSameName(sName);
            }
            // Both duplicates give the combined message; otherwise the single matching message is
            // returned.
            if (bSameCode
                && bSameName != false)
            {
                sReturnValue = sErrCodeName;
            }
            else
            {
                if (bSameCode)
                {
                    sReturnValue = sErrCode;
                }
                if (bSameName)
                {
                    sReturnValue = sErrName;
                }
            }
        }
        return sReturnValue;
    }

    [WebMethod(EnableSession=true)]
        public string GetXMLFile(string sProcID)
    {
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];
        ResourceManager rm = new ResourceManager(typeof(WfDefWebService));
        string sResult = rm.GetString("OutputSucc", ci.CurrentCultureInfo);
        try
        {
            ProcessManage pm = new ProcessManage();

            string sDef = pm.GetProcDefXml(ci, sProcID);
						
            // A new GUID names each export, so repeated exports never overwrite each other. The
            // file goes to the server's c: root, and its name is not returned, only the OutputSucc
            // text.
            string sFileNameOutput = Guid.NewGuid().ToString(); 
			
            FileInfo objFile = new FileInfo("c:/" + sFileNameOutput + ".xml");
			
            StreamWriter objStream;
            objStream = objFile.CreateText();
            objStream.WriteLine(sDef);
            objStream.Close();

        }
        catch(Exception ex)
        {
            sResult = ex.Message;
        }
        return sResult;
    }

    [WebMethod(EnableSession=true)]
        public string GetProcessID(string serverId)
    {
        KDConnectionInfo ci = (KDConnectionInfo)Session["ConnectionInfo"];	

        string processID="";

        try
        {

            // The process id is resolved for the owner of the signed-in user, found from
            // ci.UserID; a UserID that is not a GUID throws, and the exception's message is
            // returned in place of an id.
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(ci.UserID));
            processID=Process.GetProcessID(ci,serverId,user.Owner.ID.ToString()); 
						
        }
        catch(Exception ex)
        {

            processID=ex.Message;
        }

        return processID;


    }


}
}
