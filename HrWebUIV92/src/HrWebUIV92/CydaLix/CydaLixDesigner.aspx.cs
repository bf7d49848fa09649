/*
 * Prepares the print-template designer page. On the first load it runs the CheckDog("gr") check,
 * reads the database catalog from the session connection string, and makes sure the per-culture
 * database XML files exist and match the database. When ReportDB.HaTableChanged returns rows, the
 * dictionary is upgraded for zh-chs, zh-cht and en and marked as changed, which forces those XML
 * files to be rebuilt further down. Failures reach the browser in one of two ways: as a call to
 * the client function f_AlertErrorMess through ltscript, or as an alert written straight into the
 * response.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.MultiReportSystem;
using Kingdee.Log.DataAccess;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common.Library;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using Operator;
using Kingdee.ERP.HRMS.BusinessFacade.UserManageSystem;

namespace HrWebUIV92.CydaLix
{
    public class CydaLixDesigner : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdReportId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsDefault;

        #region Web 窗体设计器生成的代码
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CydaLixDesigner));
            MyBanner1.text = HRResource.GetResource("套打设计管理", "009039047795");
            // Cleared on every request so that a client call set during an earlier request is not
            // sent again; only the catch blocks below set it.
            ltscript.Text = "";
            // All checks run only on the first GET; postbacks just refresh the banner text.
            if (!this.IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("gr");
                }
                catch (Exception ex)
                {
                    // When the check fails, the user is sent to the error page and none of the XML
                    // work runs.
                    KDBasePage.RedirectErrorPage((System.Web.UI.Page)this, ex);
                    return;
                }

                // The session must hold a connection string here; a missing entry makes the Split
                // below throw.
                string connString = (string)Session.Contents["ConnectionString"];

                string catalog = string.Empty;
                string[] parameters = connString.Split(new char[] { ';' });
                // Takes the text after the first '=' of the first segment that contains "Catalog",
                // e.g. "Data Source=srv;Initial Catalog=HRDB" gives "HRDB". The match is
                // case-sensitive, and when no segment matches, catalog stays empty.
                foreach (string s in parameters)
                {
                    if (s.IndexOf("Catalog") != -1)
                    {
                        catalog = s.Substring(s.IndexOf("=") + 1).Trim();
                        break;
                    }
                }
                string currentCulture = base.CultureName.ToLower();
                DictReport dictReport = new DictReport();
                DataTable temptable= ReportDB.HaTableChanged();
                                        if (temptable.Rows.Count>0)
                                        {
                                            dictReport.Upgrade("zh-chs", 0);
                                            dictReport.Upgrade("zh-cht", 0);
                                            dictReport.Upgrade("en", 0);
                                            DictReport.SetTableXmlChanged(0);
                                            // Setting Changed makes the check below rebuild the
                                            // XML even when the file exists and its date matches.
                                            dictReport.Changed = true;
                                        }

                string dbXmlPath;
                try
                {
                    dbXmlPath = dictReport.GetDbXmlPath(currentCulture, catalog);
                }
                catch
                {
                    // Any failure to resolve the path is reported as a wrong install path, and the
                    // page stops here.
                    Response.Write("<script>alert('" + HRResource.GetResource("请使用正确的安装包路径访问！", "009039047831") + "');window.history.back();</script>");
                    return;

                }

                XmlDocument checkDoc = new XmlDocument();
                string strVersionInfo = "";
                try
                {
                    strVersionInfo = dictReport.GetHrdbXml(currentCulture);
                    checkDoc.LoadXml(strVersionInfo);
                    XmlNode versionNode = checkDoc.SelectSingleNode("//FILE/VERSION");
                    // The DATE element of this culture's XML is compared with
                    // ReportDB.GetXmlDateTime(). If the element is missing, the InnerText access
                    // throws, and because that is not a BaseDBArgumentNullException it escapes
                    // this handler.
                    DateTime paraDate = Convert.ToDateTime(checkDoc.SelectSingleNode("//FILE/DATE").InnerText);
                    // Rebuilds when any of three things holds: the file at dbXmlPath is absent,
                    // the dictionary was just upgraded above, or the dates differ. All three
                    // cultures are rebuilt together, and Changed is reset only after all three
                    // succeed.
                    if (System.IO.File.Exists(dbXmlPath) == false || dictReport.Changed == true || paraDate != ReportDB.GetXmlDateTime())//签名不相同
                    {
                        try
                        {
                            dictReport.UpdateHrdbXml("zh-chs", catalog);
                            dictReport.UpdateHrdbXml("zh-cht", catalog);
                            dictReport.UpdateHrdbXml("en", catalog);
                            dictReport.Changed = false;
                        }
                        catch (BaseDBArgumentNullException)
                        {
                            // A BaseDBArgumentNullException from a rebuild lets the page keep
                            // running and asks the client to show its error message.
                            ltscript.Text = "f_AlertErrorMess();";
                        }
                        catch (Exception ex)
                        {
                            // For any other rebuild failure: when the OS version string contains
                            // "NT 5.2", the user is told to give the Users group write access to
                            // the XML folder under the page's directory; otherwise the exception
                            // message is shown. Response.End then stops the page.
                            string os = System.Environment.OSVersion.ToString().ToUpper();
                            string recruitFolder = Server.MapPath("") + @"\XML";
                            if (os.IndexOf("NT 5.2") != -1)
                            {
                                Response.Write("<script>alert('" + HRResource.GetResource("请先设置WEB服务器[", "009039047832") + recruitFolder + HRResource.GetResource("]目录安全性，给予[Users]用户组[写入]权限！", "009039047833") + "');window.history.back();</script>");

                            }
                            else
                            {
                                Response.Write("<script>alert('" + ex.Message + "');window.history.back();</script>");
                            }
                            Response.End();
                        }
                    }
                }
                catch (BaseDBArgumentNullException)
                {
                    ltscript.Text = "f_AlertErrorMess();";
                }
            }
        }

        /// <summary>
        /// 带字段引用的SQL
        /// </summary>
        /// <returns></returns>
        private string GetRefInfoSql()
        {

            // Returns a SQL template whose ##TableName and ##FieldName markers a caller must
            // replace. It finds a field of that table that other fields reference and selects it
            // together with ##FieldName. If several fields qualify, the variable keeps whichever
            // value the SELECT assigns last.
            return @"
				DECLARE @FRefFieldName nvarchar(200)

				SELECT @FRefFieldName = sys_field_name_ FROM HRMS_Fields 
				WHERE TableID = (SELECT TOP 1 ID FROM HRMS_Tables WHERE sys_table_name = '##TableName')
				AND ID IN (SELECT RefFieldID FROM HRMS_Fields)

				exec('SELECT '+ @FRefFieldName + ',' + '##FieldName' + ' FROM '+ '##TableName')
					";
        }
    }
}
