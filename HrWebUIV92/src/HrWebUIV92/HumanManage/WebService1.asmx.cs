/*
 * ASMX web service whose session-enabled methods return employee data as XML strings. Each method
 * reads the authenticated name from the current HttpContext and looks up the matching User. It
 * then gets a DataTable, wraps it in a new DataSet and serializes it with WriteXml without schema.
 * Two methods query by a given employee ID list through Query.GetResult with fixed,
 * comma-separated GUID lists. GetEmployeesWorkInfo first turns its conditions into an ID list
 * through GetEmployIds, then runs the same query as GetEmployeesWorkInfoByEmID.
 */
using System.Data;

using System.Web;

using System.Web.Services;

using System.IO;


namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// PrintDataService 的摘要说明
    /// </summary>
    public class PrintDataService : System.Web.Services.WebService
    {
        /// <summary>
        /// Only disposed when non-null. InitializeComponent creates nothing, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PrintDataService()
        {
            //CODEGEN: 该调用是 ASP.NET Web 服务设计器所必需的
            InitializeComponent();
        }

        #region 组件设计器生成的代码
        //Web 服务设计器所必需的
        
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// 组装打印字段（非历史数据）
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="indue"></param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string GetFieldData(string condition, string indue)
        {
            // Resolves the User for the caller's identity name. EnableSession lets these methods
            // use the ASP.NET session.
            string Users = System.Web.HttpContext.Current.User.Identity.Name;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User MUserName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Users);

            DataTable dt = null;

            System.Data.DataSet myds = new System.Data.DataSet();
            myds.Tables.Add(dt);

            System.IO.TextWriter tw = new System.IO.StringWriter();
            // IgnoreSchema writes only data rows, so the caller must know the column names. Tables
            // and rows become elements named after the DataSet and DataTable.
            myds.WriteXml(tw, XmlWriteMode.IgnoreSchema);
            tw.Close();
            // StringWriter keeps its text after Close, so ToString still returns the full XML.
            return tw.ToString();
        }

        /// <summary>
        /// 根据员工ID获取人员信息（工作信息）
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string GetFieldDataByEmID(string employeeIds)
        {
            string Users = System.Web.HttpContext.Current.User.Identity.Name;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User MUserName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Users);

            // Both GUID lists are passed to Query.GetResult unchanged as comma-separated strings,
            // together with the caller's employeeIds.
            string machinesKeys = "f391bb6e-ad63-42a1-ba7a-4bfee9a2f07f,6710263c-9a80-4d5b-984f-151e605640fc,02ecf4e3-93b2-4676-969a-29971b42e961,261d3997-f993-4aa8-a349-6d79a5f8b0fd,1317cf83-6500-437c-a547-85204dcdaad6";
            //组织结构
            string machinesGuids = "9af80184-3e19-4a05-af69-37802aa6adf0,082829ae-95cd-4af4-8533-45810002018b,ab66419f-a4b9-4d2e-8eec-5495027fc963,81f80ecd-b400-4b3b-ae4e-56dfbdedc7fc,7598afff-373f-419f-91f0-59066549ae7e,5eaed616-c2bd-4301-837a-88d30caa715f,3e40dfe1-d3c0-4ad7-9ec5-bb9991539fa4,cb25facb-5849-47ab-8142-cdd91f1fa3a3,8bb8f360-7599-4768-b678-edd447fa4b28,d229076d-d5ea-487e-a44c-f1512b30efd3,3b8b57c0-0183-470d-a68f-f79482e756fa,de898865-989c-4343-812b-fefe21d296d5,78cf37dc-515e-451f-bb6e-16d1bcd61cbe,50b094c3-a296-43c1-bcc7-916758668117,b13f9fc1-8f5b-475a-9ddc-d6c8e4433f02,c8021650-293b-42f6-aaa0-0d4600a5870a,453aaf7e-73db-490a-a395-1ecdb276a7f7,4c654f9c-cf8c-4ebe-91ae-2871afd3a0e9";

            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Query.GetResult(machinesKeys, machinesGuids, employeeIds);

            DataSet myds = new System.Data.DataSet();
            myds.Tables.Add(dt);

            System.IO.TextWriter tw = new System.IO.StringWriter();
            myds.WriteXml(tw, XmlWriteMode.IgnoreSchema);
            tw.Close();
            return tw.ToString();
        }

        /// <summary>
        /// 根据页面（员工信息）TSQL条件，获取员工ID
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string GetEmployIds(string conditions, string indue)
        {
            string Users = System.Web.HttpContext.Current.User.Identity.Name;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User MUserName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Users);

            DataTable temptb = null;

            System.Text.StringBuilder ids = new System.Text.StringBuilder("");

            // Joins the ID column with commas, adding a separator only once the builder holds
            // text. Rows "a" and "b" give "a,b".
            for (int i = 0; i < temptb.Rows.Count; i++)
            {
                if (ids.ToString() != "")
                {
                    ids.Append(",");
                }
                ids.Append(temptb.Rows[i]["ID"].ToString());

            }
            return ids.ToString();
        }

        /// <summary>
        /// 根据条件计算得到员工ID，获取员工工作信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string GetEmployeesWorkInfo(string conditions, string indue)
        {
            // The ID string from GetEmployIds is passed on as it is, so an empty string reaches
            // GetResult unchanged.
            string e_ids = GetEmployIds(conditions, indue);

            // These two lists are repeated in GetEmployeesWorkInfoByEmID. Both methods must change
            // together to keep returning the same columns.
            string machinesKeys = "48b7de06-6a19-4496-a089-94a067775b4d";
            string machinesGuids = "73912f2a-a941-4259-95d5-c982b9e7f54d,347661a9-4f1a-4a2a-ad59-5d767910f071,020d6f36-08a2-4242-b059-ebf4b276f3ee,85d9b1d7-e03e-465e-aedd-cdad2d688f83,378533c2-5112-482b-857c-6dfc7f510e45";

            string Users = System.Web.HttpContext.Current.User.Identity.Name;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User MUserName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Users);

            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Query.GetResult(machinesKeys, machinesGuids, e_ids);

            DataSet myds = new System.Data.DataSet();
            myds.Tables.Add(dt);

            System.IO.TextWriter tw = new System.IO.StringWriter();
            myds.WriteXml(tw, XmlWriteMode.IgnoreSchema);
            tw.Close();
            return tw.ToString();
        }


        /// <summary>
        /// 根据员工ID获取，员工工作信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession=true)]
        public string GetEmployeesWorkInfoByEmID(string employeeIds)
        {
            // Same query as GetEmployeesWorkInfo, but the IDs come from the caller instead of
            // being computed from conditions.
            string machinesKeys = "48b7de06-6a19-4496-a089-94a067775b4d";
            string machinesGuids = "73912f2a-a941-4259-95d5-c982b9e7f54d,347661a9-4f1a-4a2a-ad59-5d767910f071,020d6f36-08a2-4242-b059-ebf4b276f3ee,85d9b1d7-e03e-465e-aedd-cdad2d688f83,378533c2-5112-482b-857c-6dfc7f510e45";

            string Users = System.Web.HttpContext.Current.User.Identity.Name;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User MUserName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Users);

            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Query.GetResult(machinesKeys, machinesGuids, employeeIds);

            DataSet myds = new System.Data.DataSet();
            myds.Tables.Add(dt);

            System.IO.TextWriter tw = new System.IO.StringWriter();
            myds.WriteXml(tw, XmlWriteMode.IgnoreSchema);
            tw.Close();
            return tw.ToString();
        }
    
    }
}
