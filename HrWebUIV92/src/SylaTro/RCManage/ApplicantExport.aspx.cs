/*
 * Builds a downloadable applicant resume import template from the positions the user marks in a
 * grid. On the first request the grid's column captions are localized. When the export link is
 * clicked, the grid's posted XML is read, and each row whose select cell matches the first option
 * becomes one template row carrying the position and organization values. More blank applicant
 * columns are then appended. The table and pipe-delimited header, field and width strings are
 * handed to the ledger control, and a client-side export call is written into the script literal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Collections;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using HRMSUIV92.UserControls;

namespace SylaTro.RCManage
{
    public class ApplicantExport : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbExport;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgPosition;

        /// <summary>
        /// 当前登录人范围
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // The value lives in ViewState, and an empty string is returned when nothing has
                // been stored yet.
                if (ViewState["RangesCode"] == null)
                    return String.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }

        /// <summary>
        /// ASP.NET raises Load before postback events, so the ledger is reset to an empty table and
        /// blank texts on every request. Only lbExport_Click, which runs afterwards, fills it for
        /// the export response.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ApplicantExport));
            MyBanner1.text = HRResource.GetResource("职位列表", "009039046423"); ;
            // Captions are set only on the first request.
            if (!this.IsPostBack)
            {
                this.InitialXGrid();
            }

            // 初始化权限相关
            Guid[] arParas = new Guid[1];            
            // RangesCode is recomputed on every request from this one permission id, replacing
            // whatever ViewState held.
            arParas[0] = new Guid("EA99F40C-A3D0-4442-AC4C-4ABF67D4E039");
            RangesCode = WebUtils.GetPermissionCode(arParas);

            myLedger.DataSource = new DataTable();
            myLedger.HeaderText = "";
            myLedger.FieldText = "";
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        /// <returns></returns>
        private void InitialXGrid()
        {
            // The column indexes must match the grid's layout. Column 3 is the select column, and
            // lbExport_Click reads cells 0 to 3 by the same positions.
            xgPosition.Headers[0].Columns[0].Caption = HRResource.GetResource("应聘职位", "009039046242");
            xgPosition.Headers[0].Columns[1].Caption = HRResource.GetResource("应聘组织单元", "009039046424");
            xgPosition.Headers[0].Columns[2].Caption = HRResource.GetResource("应聘组织单元（全名称）", "009039046425");
            xgPosition.Headers[0].Columns[3].Caption = HRResource.GetResource("选择", "009039045747");
            // The option string is split on '|' during export, and its first piece counts as
            // "selected". With "是|,否", Split('|')[0] yields "是".
            xgPosition.Headers[0].Columns[3].Param = HRResource.GetResource("是|,否", "009039045468");

        }   

        private void lbExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region 获取选中的应聘职位

                // The posted XML is expected as DATA/ROWGROUP/ROW, with each row's cells as child
                // nodes carrying a "text" attribute.
                string org = xgPosition.DataXml;

                DataTable dt = new DataTable();
                dt.Columns.Add(HRResource.GetResource("应聘人编号", "009039046386"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘人姓名", "009039046426"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘职位", "009039046242"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("其它可从事的工作", "009039046387"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘组织单元", "009039046424"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘组织单元（全名称）", "009039046425"), typeof(string));

                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external entities or DTDs referenced
                // by the posted XML.
                doc.XmlResolver = null;
                doc.LoadXml(org);
                XmlNodeList rowList = doc.SelectNodes("DATA/ROWGROUP/ROW");
                if (rowList != null)
                {
                    foreach (XmlNode row in rowList)
                    {
                        XmlNodeList cellList = row.ChildNodes;
                        // 只取“选择”列选了“是”（该列的第一项）的职位
                        if (cellList[3].Attributes["text"].Value != xgPosition.Headers[0].Columns[3].Param.Split('|')[0])
                            continue;
                        // The six values line up with the six columns added above. Applicant
                        // number, name and other work stay null, while position and organization
                        // come from cells 0, 1 and 2.
                        dt.Rows.Add(new object[6] { null, null, cellList[0].Attributes["text"].Value, null, cellList[1].Attributes["text"].Value, cellList[2].Attributes["text"].Value });

                    }
                }


                #endregion

                #region 添加表格字段，
                // These 21 columns are added after the rows exist, so existing rows hold DBNull in
                // them and the template ends with 27 columns.
                dt.Columns.Add(HRResource.GetResource("身份证号码", "009039046351"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("年龄", "009039046240"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("性别", "009039046356"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("体重", "009039046391"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("身高", "009039046432"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("移动电话", "009039046433"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("公司电话", "009039046376"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("家庭电话", "009039046434"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("联系地址", "009039046359"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("EMail", "009039046435"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("居住详细地址", "009039046394"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("籍贯", "009039046313"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("出生地", "009039046314"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("邮政编码", "009039046315"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("入司前连续工作时间", "009039046321"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("人事档案所在地", "009039046395"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("原职业类别", "009039046379"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("现从事专业", "009039046323"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘原因", "009039046397"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("专长", "009039046398"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("兴趣爱好", "009039046399"), typeof(string));
                #endregion

                this.myLedger.DataSource = dt;

                string strHeader = "";
                string strWidth = "";
                // Each column contributes its name plus '|' to the header and name length times 20
                // to the width. For example, "年龄" (2 characters) gives "40|".
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    strHeader += dt.Columns[i].ColumnName;
                    strHeader += "|";

                    strWidth += (dt.Columns[i].ColumnName.Length * 20).ToString();
                    strWidth += "|";
                }

                myLedger.ShowOrder = true;
                myLedger.Tag = HRResource.GetResource("应聘简历导入模板", "009039046428");
                // HeaderText keeps the trailing '|', while FieldText and ItemWidthText drop it.
                // The Substring calls cannot fail because the table always has 27 columns.
                myLedger.HeaderText = strHeader;
                myLedger.FieldText = strHeader.Substring(0, strHeader.Length - 1);
                myLedger.ItemWidthText = strWidth.Substring(0, strWidth.Length - 1);

                // The literal emits a call to the client function iLdgExportData, which runs when
                // the response loads.
                ltscript.Text = "iLdgExportData();";

            }
            catch (System.Exception exc)
            {
                // Any failure, such as malformed XML or a row missing a cell or its "text"
                // attribute, is shown as an alert. The message is JavaScript-encoded so quotes
                // cannot break the script string.
                ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(exc.Message) + "');";
            }

        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit so Page_Load and the click handler are attached
        /// before the page's Load stage.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///	设计器支持所需的方法 - 不要使用代码编辑器修改
        ///	此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbExport.Click += new System.EventHandler(this.lbExport_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
