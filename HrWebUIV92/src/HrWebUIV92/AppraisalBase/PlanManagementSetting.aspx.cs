/*
 * Configures the item list of a plan page, where the page type (0, 1 or 2) selects which item set
 * is loaded. Page_Load stores the type from the query string in a hidden field and fills the
 * spread. initSpreadData binds the loaded rows with culture-specific name columns, or an empty
 * table with the default layout when there are no rows or loading fails. Saving reads the spread's
 * changed rows from the XML posted in hdModifyXml, writes them through MyPlanItemSetting and
 * reloads the spread.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HrWebUIV92.AppraisalBase
{
	public class PlanManagementSetting : KDBasePage
    {
        protected Label MessInfo;
        protected Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected LinkButton lbSave;
        protected HtmlInputHidden hdModifyXml;
        protected HtmlInputHidden hdPageType;
        protected Literal lt_script;

        #region lastItemTypeName
        /// <summary>
        /// 上一条记录类型
        /// </summary>
        protected string lastItemTypeName = "";
        #endregion

        /// <summary>
        /// Item set id chosen in GetDatasource; a new page instance starts with Guid.Empty.
        /// </summary>
        private Guid _id;

        #region 绩效类型标识
        
        /// <summary>
        /// 0：个人目标计划   1：团队计划  2：任务管理
        /// </summary>
        public int PageType
        {
            set
            {
                hdPageType.Value = value.ToString(); 
            }
            get
            {
                // The value lives in hdPageType so it survives postbacks; reading throws when the
                // field is empty or not a number.
                return Int32.Parse(hdPageType.Value);
            }
        }
        #endregion
		
		private void Page_Load(object sender, EventArgs e)
		{
            PrepareResources(typeof(PlanManagementSetting));
            lt_script.Text = "";

			if(!IsPostBack)
			{
                // An absent or empty pageType leaves the hidden field as it is.
                if (Request.QueryString["pageType"] != null && Request.QueryString["pageType"] != "")
                {
                    PageType = Int32.Parse(Request.QueryString["pageType"]);
                }
                initSpreadData();

			}
		}



        #region 加载Spread数据
        private void initSpreadData()
        {
            try
            {
                
               DataTable dt = GetDatasource();

                // An empty result and any exception both fall back to the empty layout, so the
                // spread always renders.
                if (dt.Rows.Count > 0)
                {
                    BindObjDatasource(dt);
                }
                else
                {
                    BindNullObjDatasource();
                }
            }
            catch
            {
                BindNullObjDatasource();
            }

        }

        /// <summary>
        /// Blanks ItemTypeName on each row whose trimmed value equals the previous row's, so a type
        /// label appears only on the first row of each consecutive run. The comparison uses the
        /// previous original value, not the blanked one, so A, A, A, B, A becomes A, "", "", B, A.
        /// A blank first row matches the initial "" and stays blank.
        /// </summary>
        private DataTable ChangeSourceData(DataTable dt)
        {
            string lastItemTypeNameTemp = "";
            string itemTypeNameTemp = "";
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                itemTypeNameTemp = dt.Rows[j]["ItemTypeName"].ToString();
                if (itemTypeNameTemp.Trim() == lastItemTypeNameTemp.Trim())
                {
                    dt.Rows[j]["ItemTypeName"] = "";
                }

                lastItemTypeNameTemp = itemTypeNameTemp;
            }

            return dt;
        }
        
        private void BindObjDatasource(DataTable dt)
        {
            this.KDSpread1.ExtentX = 4;
            this.KDSpread1.ExtentY = 20;
            this.KDSpread1.RowHeight = 20;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            #region 表头
            // The four leading columns are hidden by width 0; the resource supplies the six
            // visible headers as one pipe-separated string.
            string Spread_HeaderText = "FID|FIsEditable|FRefTableName|FRefFieldName|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("类型|顺序|名称|显示|自定义名称|备注", "009036040793");
            #endregion

            #region 字段名
            string Spread_FieldText = "FID|FIsEditable|FRefTableName|FRefFieldName|{0}|FSequence|{1}|FIsDisplay|FDefinedName|FRemark";
            string Spread_CellTypeStr = "FID|FIsEditable|FRefTableName|FRefFieldName|{0}|FSequence=Int|{1}|FIsDisplay=CheckBox|FDefinedName|FRemark";
            // Only the exact culture names "en" and "zh-cht" (after lower-casing) pick the _EN or
            // _CHT columns; every other culture uses the base columns. The two placeholders are
            // the type and name columns.
            string cultureName = Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower();
            if (cultureName == "en")
            {
                Spread_FieldText = string.Format(Spread_FieldText, "ItemTypeName_EN", "FName_EN");
                Spread_CellTypeStr = string.Format(Spread_CellTypeStr, "ItemTypeName_EN", "FName_EN");
            }
            else if (cultureName == "zh-cht")
            {
                Spread_FieldText = string.Format(Spread_FieldText, "ItemTypeName_CHT", "FName_CHT");
                Spread_CellTypeStr = string.Format(Spread_CellTypeStr, "ItemTypeName_CHT", "FName_CHT");
            }
            else
            {
                Spread_FieldText = string.Format(Spread_FieldText, "ItemTypeName", "FName");
                Spread_CellTypeStr = string.Format(Spread_CellTypeStr, "ItemTypeName", "FName");
            }
            #endregion

            #region 列宽
            // Ten widths, one per field; the last is 30 here and 40 in the empty layout.
            string Spread_ColsWidth = "0|0|0|0|15|5|25|5|25|30";
            #endregion

            this.KDSpread1.HeaderText = Spread_HeaderText;
            this.KDSpread1.FieldText = Spread_FieldText;
            this.KDSpread1.CellTypes = Spread_CellTypeStr;
            this.KDSpread1.ColsWidth = Spread_ColsWidth;
            this.KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// 绑定为空
        /// </summary>
        private void BindNullObjDatasource()
        {
            this.KDSpread1.ExtentX = 4;
            this.KDSpread1.ExtentY = 20;
            this.KDSpread1.RowHeight = 20;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            #region 表头
            string Spread_HeaderText = "FID|FIsEditable|FRefTableName|FRefFieldName|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("类型|顺序|名称|显示|自定义名称|备注", "009036040793");
            #endregion

            #region 字段名
            // The empty layout always uses the base type and name columns, whatever the culture.
            string Spread_FieldText = "FID|FIsEditable|FRefTableName|FRefFieldName|ItemTypeName|FSequence|FName|FIsDisplay|FDefinedName|FRemark";
            string Spread_CellTypeStr = "FID|FIsEditable|FRefTableName|FRefFieldName|ItemTypeName|FSequence=Int|FName|FIsDisplay=CheckBox|FDefinedName|FRemark";
            #endregion

            #region 列宽
            string Spread_ColsWidth = "0|0|0|0|15|5|25|5|25|40";
            #endregion

            this.KDSpread1.HeaderText = Spread_HeaderText;
            this.KDSpread1.FieldText = Spread_FieldText;
            this.KDSpread1.CellTypes = Spread_CellTypeStr;
            this.KDSpread1.ColsWidth = Spread_ColsWidth;
            // A DataTable with no rows or columns leaves the spread empty.
            this.KDSpread1.DataSource = new DataTable();
        }
        #endregion

        #region GetDatasource
        protected DataTable GetDatasource() 
        {
            // Types other than 0, 1 or 2 leave _id unchanged, which is Guid.Empty on a fresh
            // request.
            if (PageType == 0)
            {
                _id = new Guid("245DB038-C567-49F4-9778-334003680F2F");//目标计划项目设置IO
            }
            else if (PageType == 1)
            {
                _id = new Guid("CCF767B0-13FE-4D9F-8992-FA08F4652748");//团队计划项目设置IO
            }
            else if (PageType == 2)
            {
                _id = new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607");//任务管理项目设置IO
            }

            DataTable dt = MyPlanItemSetting.GetMyPlanItemBySchemaId(_id);

            return dt;
        }
        #endregion

        #region lbSave_Click save
        private void lbSave_Click(object sender, EventArgs e)
        {
            // With no posted changes, nothing is saved and no script is emitted.
            if (hdModifyXml.Value.Trim() != "")
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // A null resolver keeps LoadXml from fetching external DTDs or entities named
                    // in the posted XML.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(hdModifyXml.Value);
                    // The spread helper turns the change XML into a table of modified rows for
                    // ModifyItemData.
                    DataTable modifyTable = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(xmlDoc);

                    MyPlanItemSetting.ModifyItemData(modifyTable);

                    // Reloading after the update shows the stored values before the client-side
                    // f_savesuccess is told the outcome; any exception reports false instead.
                    initSpreadData();

                    lt_script.Text = "f_savesuccess(true);";
                }
                catch
                {
                    lt_script.Text = "f_savesuccess(false);";
                }
            }
        }
        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the save click and Load before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
	}
}
