/*
 * Second step of the performance and actual value import wizard, where the user maps the columns
 * of an uploaded Excel sheet to appraisal item fields. On first load it takes the uploaded table
 * from session, or reloads it by the upload id kept in session. It then binds three repeaters: the
 * sheet's columns, the item fields of the business type named in the session period string, and
 * default pairs whose names match exactly. On submit it reads the mapping the browser posts as
 * URL-encoded XML, picks permission codes by exam type, runs ActualDetailImport, stores its
 * NotValidToSave result in session and transfers to ActualDetailWizard4. Every failure writes text
 * into the message element and stays on this page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using HrWebUIV92;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效实际值导入、选择excel对应字段
    /// </summary>
    public class ActualDetailWizard3 : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected LinkButton lbsubmit;
        protected Repeater DocumentColumnRepeater;
        protected Repeater DictionaryColumnRepeater;
        protected Repeater DefaultRepeater;
        protected HtmlGenericControl message;
        protected HtmlInputHidden examType;
        /// <summary>
        /// Set to false when the page initializes and on every error path of the submit handler;
        /// read from outside only through IsDisplayStatusBar.
        /// </summary>
        private bool m_isDisplayStatusBar;

        protected bool IsDisplayStatusBar
        {
            get { return m_isDisplayStatusBar; }
        }

        #region PageLoad
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ActualDetailWizard3));
            if (!IsPostBack)
            {
                // examType is copied into a hidden input only on the first request, so later
                // postbacks such as the submit click read it back from the posted form rather than
                // from the query string.
                examType.Value = Request["examType"].ToString();
                InitPage();
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            this.m_isDisplayStatusBar = false;
            // The table cached in session is preferred; only when it is absent is the upload
            // reloaded by the Guid stored under UploadFileId. lbsubmit_Click repeats the same
            // two-step lookup.
            DataTable document = (DataTable)Session["UploadFile"];
            if (document == null)
            {
                Guid uploadFileId = (Guid)Session["UploadFileId"];
                document = DocumentLoader.LoadFromID(uploadFileId);
            }
            // When neither source yields a table, the page only shows a message chosen by examType
            // and binds nothing; examType "1" gets the organization unit text and any other value
            // gets the employee text.
            if (document == null)
            {
                //绩效值导入为1，实际值导入为2
                if (examType.Value == "1")
                {
                    message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置组织单元ID，不能导入记录，请在Excel表格中设置组织单元对应的组织单元ID，重新导入！", "009036040902");
                }
                else
                {
                    message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置员工ID，不能导入记录，请在Excel表格中设置员工对应的员工ID，重新导入！", "009036040908");
                }   
                return;
            }
            DataColumnCollection columns = document.Columns;
            // The repeater binds straight to the DataColumn objects, one row per sheet column.
            DocumentColumnRepeater.DataSource = columns;
            DocumentColumnRepeater.DataBind();

            //获取考评期间所对应的业务类型Id 
            Guid actualPeriodId, busiTypeId;
            GetActualDataInfo(out actualPeriodId, out busiTypeId);
            // The item fields come from the business type id, which is the second half of the
            // session period string.
            TableFieldCollection fields = ItemObj.GetAllField(busiTypeId, 0);//HRMS_Item中实际值定义的条目 
            DictionaryColumnRepeater.DataSource = fields;
            DictionaryColumnRepeater.DataBind();
            //展现本来excel中列与实际字段列有相同的部分（默认->）
            this.InitDefault(columns, fields);
        }

        /// <summary>
        /// 获取考评期间所对应的业务类型Id 
        /// </summary>
        /// <param name="actualPeriodId">考评期间Id</param>
        /// <param name="busiTypeId">业务类型Id</param>
        private void GetActualDataInfo(out Guid actualPeriodId, out Guid busiTypeId)
        {
            // Session["ActualPeriod"] holds two Guids joined by '|', period id first and business
            // type id second. Each part is trimmed before parsing, so spaces around the bar are
            // accepted.
            string actualPeri = this.Session["ActualPeriod"].ToString();
            string[] strPerioId = actualPeri.Split(new char[] { '|' });
            actualPeriodId = new Guid(strPerioId[0].Trim());
            busiTypeId = new Guid(strPerioId[1].Trim());
        }

        /// <summary>
        /// Data-binding helper that returns one cell of an object[] row as text, or an empty string
        /// when the item is not an object array. For a default row {"Score", "=&gt;", fieldId},
        /// index 2 yields the field id as a string.
        /// </summary>
        protected string ShowAt(object obj, int index)
        {
            object[] o = obj as object[];
            if (o == null)
            {
                return string.Empty;
            }
            return o[index].ToString();
        }
        #endregion

        #region InitDefault
        /// <summary>
        /// Builds the default mapping. For each sheet column it takes the first field whose Name
        /// equals the column name exactly (ordinal and case-sensitive) and adds a three-element
        /// row: column name, arrow marker and field ID. Columns with no matching field add no row,
        /// so the bound list can be empty.
        /// </summary>
        private void InitDefault(DataColumnCollection columns, TableFieldCollection fields)
        {
            ArrayList result = new ArrayList();
            foreach (DataColumn column in columns)
            {
                foreach (TableField field in fields)
                {
                    if (column.ColumnName == field.Name)
                    {
                        object[] temp = { column.ColumnName, "=>", field.ID };
                        result.Add(temp);
                        break;
                    }
                }
            }
            DefaultRepeater.DataSource = result;
            DefaultRepeater.DataBind();
        }
        #endregion

        #region OnInit
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbsubmit.Click += new System.EventHandler(this.lbsubmit_Click);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");//取消
            this.ImageNext.Text = HRResource.GetResource("下一步", "009036039622");//下一步
        }
        #endregion

        #region 下一步
        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbsubmit_Click(object sender, System.EventArgs e)
        {
            // The client posts the chosen column mapping as URL-encoded XML in the mappingXml form
            // field. A missing, empty or whitespace-only value counts as no mapping and stops here
            // with the generic resource message.
            string mappingXml = Request.Form["mappingXml"];
            if (mappingXml == null || mappingXml.Trim() == string.Empty)
            {
                message.InnerHtml = base.Resources["500003"];
                this.m_isDisplayStatusBar = false;
                return;
            }
            XmlDocument mappingDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // posted text. Any parse failure is reported with the same generic message as an empty
            // mapping.
            mappingDoc.XmlResolver = null;
            try
            {
                mappingDoc.LoadXml(HttpUtility.UrlDecode(mappingXml));
            }
            catch
            {
                message.InnerHtml = base.Resources["500003"];
                this.m_isDisplayStatusBar = false;
                return;
            }
            DataTable document = (DataTable)Session["UploadFile"];
            if (document == null)
            {
                Guid uploadFileId = (Guid)Session["UploadFileId"];
                document = DocumentLoader.LoadFromID(uploadFileId);
            }
            if (document == null)
            {
                message.InnerHtml = base.Resources["500003"];
                return;
            }
            string[] arrPermissionCode;
            //获取权限编码数组
            Guid progId;
            // examType "1" selects the permission program for plan value import; any other value
            // selects the one for actual value import. The resulting codes are passed to
            // LoadFromSource.
            if (examType.Value == "1")
            {
                //获得绩效计划导入权限Code
                progId = new Guid("6612619c-60c2-42b3-b3d3-cb325d61d927");            	
            	arrPermissionCode = WebUtils.GetPermissionCode(progId);
            }
            else
            {
         		//获得实际值导入权限Code
            	progId = new Guid("e789063f-073f-4e0c-9dc2-7ec9c1b7f940");
            	arrPermissionCode = WebUtils.GetPermissionCode(progId);
            }
            
            //获得当前session中存储的考评计划与业务类型

            Guid actualPeriodId, busiTypeId;
            GetActualDataInfo(out actualPeriodId, out busiTypeId);
            //获取员工编码或员工名称标识
            string objectNameOrId = (string)Session["EmployeeCodeName"];
            // The importer is given the mapping's root element, the employee code-or-name marker
            // kept in session, the period and business type ids, and the exam type converted to an
            // integer.
            ActualDetailImport import = new ActualDetailImport(document, mappingDoc.DocumentElement, objectNameOrId, actualPeriodId, busiTypeId, Convert.ToInt32(examType.Value));
            try
            {
                //加载指标导入
                import.LoadFromSource(arrPermissionCode, document, actualPeriodId, WebUtils.CurrentEmployee);
                // The importer's NotValidToSave result is kept in session under the NotValidToSave
                // key, and this happens only when loading succeeds.
                Session[NotValidToSave] = import.NotValidToSave;
            }
            catch (System.Data.OleDb.OleDbException err)
            {
                // One specific OleDb error code gets a localized message about over-long cells;
                // any other OleDb error shows its own text.
                if (err.ErrorCode == -2147217833)
                {
                    message.InnerHtml = HRResource.GetResource("所选择的excel文件含有数据过长的单元格，请修改后再导入！", "009036040911");
                }
                else
                {
                    message.InnerHtml = err.Message;
                }
                this.m_isDisplayStatusBar = false;
                return;
            }
            catch (System.Exception err)
            {
                message.InnerHtml = err.Message;
                this.m_isDisplayStatusBar = false;
                return;
            }
            //重定向页面
            Server.Transfer(string.Format("ActualDetailWizard4.aspx?examType={0}&importDataSum={1}", this.examType.Value, import.ImportDataSum));
        }
        #endregion

        /// <summary>
        /// Session key used for the importer's NotValidToSave result; it is public, so other pages
        /// can use the same key string.
        /// </summary>
        public const string NotValidToSave = "NotValidToSave";
    }
}
