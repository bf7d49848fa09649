/*
 * Backs a grid page for revising salary and grade data. On the first request only, it checks the
 * user's permission and redirects to an error page if it is missing. On every request it reads the
 * SQL pieces for the current Type from the schema session, configures the KDSpread grid from
 * field, header and width strings that SLSalaryModify builds, and loads rows limited by the user's
 * permission ranges. Besides the grid it writes two script variables straight into the response:
 * KDspreadFieldText with the grid's field list, and lockColumn with the position of a grade field
 * in the SELECT list. Page_Load must fill the SQL fields before InitData and remarkLockColumn use
 * them.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using HRMSUIV92.UserControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR_SLBF;
namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLSalaryEdit : KDBasePage
	{
        protected System.Web.UI.WebControls.Literal ltscript;
        protected framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Guid slnID;

        public Guid SlnID
        {
            get
            {
                return slnID;
            }
            set
            {
                slnID = value;
            }
        }

        /// <summary>
        /// Filled by InitData with the 1-based positions of the grid columns to lock, separated by
        /// commas.
        /// </summary>
        protected string _lockCols = "";
        /// <summary>
        /// These are copied from the schema session on each request and stay empty strings if
        /// reading the session fails.
        /// </summary>
        private string _sqlSelect = "";
        private string _sqlWhere = "";
        private string _sqlOrder = "";
        private string _sqlWhereAdvance = "";
        private string _sqlStatistic = "";
        private string _SchemaContent = "";
		private void Page_Load(object sender, System.EventArgs e)
		{           
            //添加ResourceManager
            base.PrepareResources(typeof(SLSalaryEdit));
            this.MyBanner1.text =Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订薪酬定薪数据","009024037627");
            //修订薪酬定薪数据的权限ID
            Guid gdPermissionItemID = new Guid("20876032-8759-4ceb-babb-32125309b776");

            // 权限只在首次加载时检查；方案SQL每次请求都读取，回发时表格仍按方案取数
            if(!IsPostBack)
            {
                //检查当前用户是否具有修订薪酬定薪数据的权限
                if (!Kingdee.ERP.HRMS.WebUI.WebUtils.ValidatePermission(gdPermissionItemID))
                {
                    string sRedirURL = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    sRedirURL += this.Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)","009024037157"));
                    this.Response.Redirect(sRedirURL);
                    return;
                }
            }
                
                // Any failure while reading the schema session is swallowed, so InitData then runs
                // with whichever fields were already filled and empty strings for the rest.
                try
                {
                    SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                    this._sqlSelect         = schemaSession.SqlSelect;
                    this._sqlWhere          = schemaSession.SqlWhere;
                    this._sqlOrder          = schemaSession.SqlOrder;
                    this._sqlWhereAdvance   = schemaSession.SqlWhereAdvance;
                    this._sqlStatistic      = schemaSession.SqlStatistic;
                    this._SchemaContent     = schemaSession.SchemaContent.InnerText.ToString();
                }
                catch
                {
                }
            //修订薪酬定薪数据范围权限
            string[] rangs = WebUtils.GetUserPermissionRanges(gdPermissionItemID);
            //初始化数据
            InitData(rangs);
            //锁定列
            remarkLockColumn(this._sqlSelect);
            
		}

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

		/// <summary>
		/// Sets up the grid's layout and builds its header, field, width and cell-type strings.
		/// Three extra columns are appended after the schema's own: grade state, value state and a
		/// checkbox. Their widths are "0|0|10", so the two state columns are hidden. It then
		/// queries the rows and, if that works, binds them and sets the cell types.
		/// </summary>
		private void InitData(string[] rangs)
		{
            string strCellTypes;
			DataTable dt = new DataTable();
            this.KDSpread1.ExtentX = 15;
			this.KDSpread1.ExtentY = 70;
            this.KDSpread1.Width = "100%";
			this.KDSpread1.Height = "95%";
			this.KDSpread1.ShowSerialColumn = true;
			this.KDSpread1.AllowSort = true;
			this.KDSpread1.ShowColHeaders = true;
			this.KDSpread1.AllowRowMove = true;
			this.KDSpread1.CtrlID = "KDSpread1";
            HR_SLBF.SLSalaryModify sm = new SLSalaryModify();
            // The field itself is changed, so GetDataSources also receives the advanced WHERE text
            // without tabs.
            _sqlWhereAdvance = _sqlWhereAdvance.Replace("\t", "");
            // As used below, element 0 is the header text, element 1 the '|'-separated field list
            // with "=Type" suffixes, and element 2 the column widths.
            string[] spreadProps = sm.getKDSpreadPropStr(Request["type"], _sqlSelect, _sqlWhereAdvance);
            //为前台隐藏列（定级定薪）赋值
            this.KDSpread1.HeaderText = spreadProps[0] + Kingdee.ERP.HRMS.Common.HRResource.GetResource("|定级|定薪|选择", "009024037391");
            
            //处理Float字段类型转换
            string fieldText = spreadProps[1].Replace("=Float", "");
            // fieldText has had only "=Float" removed, so any other type suffix stays in the field
            // names given to the grid.
            this.KDSpread1.FieldText = fieldText + "|FDefGradeState|FDefValueState|Fchecked";
            string[] arrFieldText = fieldText.Split('|');
            StringBuilder sbLockCols = new StringBuilder();
            // Every field whose name doesn't contain "HR_PL_SalaryLayout_DefAmount" is locked,
            // using its 1-based position. For example, "FName|HR_PL_SalaryLayout_DefAmount1|FCode"
            // gives "1,3". The three appended columns aren't in this array, so they are never
            // locked.
            for(int i = 0;i < arrFieldText.Length;i++)
            {
                if(arrFieldText[i].IndexOf("HR_PL_SalaryLayout_DefAmount") < 0)
                {
                    int intTemp = i + 1;
                    sbLockCols.Append(intTemp.ToString());
                    sbLockCols.Append(",");
                }
            }
            // This drops the trailing comma. If every field contains the marker, the builder is
            // empty and Remove(-1, 1) throws an ArgumentOutOfRangeException.
            _lockCols = sbLockCols.Remove(sbLockCols.Length - 1, 1).ToString();

            // The field list goes out with the three appended column names, written directly into
            // the response ahead of the page markup.
            Response.Write("<script language=javascript>var KDspreadFieldText = '" + KDSpread1.FieldText + "'</script>");
			// The cell types are built from the original spreadProps[1], so unlike FieldText they
			// still carry the "=Float" suffixes.
			strCellTypes = spreadProps[1] + "|FDefGradeState=int|FDefValueState=int|Fchecked=CheckBox";
            this.KDSpread1.ColsWidth =  spreadProps[2]+"|0|0|10";
            
			//查询数据
            try
            {
                // If the query throws, dt is still the empty table created above, so the grid is
                // bound to zero rows while the alert script closes the window.
                dt = GetDataSources(rangs);
            }
            catch
            {
                ltscript.Text   = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案设置有误，请重新设置方案！", "009024037322") + "');window.close();";
            }
            
			if(dt != null)
			{
				//设置数据源
				this.KDSpread1.DataSource = dt;
                // The table and the cell-type string both go to ReplaceSpreadDateType, and its
                // result replaces strCellTypes before it is applied.
                strCellTypes = SLBFBase.ReplaceSpreadDateType(dt, strCellTypes);
				//设置类型
                this.KDSpread1.CellTypes = strCellTypes;
			}
		}

        /// <summary>
        /// Adds an untyped "Fchecked" column after the query so the rows have a field to back the
        /// grid's checkbox column. Errors from GetKDSpreadDataA reach the caller unchanged.
        /// </summary>
        public DataTable GetDataSources(string[] rangs)
        {
            DataTable dt;
            SLSalaryModify sm = new SLSalaryModify();
            dt = sm.GetKDSpreadDataA(_sqlSelect, _sqlWhere, _sqlOrder, _sqlWhereAdvance, rangs);
            //增加选择列
            DataColumn dcChecked = new DataColumn();
            dcChecked.ColumnName = "Fchecked";
            dt.Columns.Add(dcChecked);
            return dt;
        }

        /// <summary>
        /// Splits the SELECT text on commas and keeps the zero-based index of the last item that
        /// contains "hr_pl_defgrade", ignoring case. For example, "a,HR_PL_DefGrade.x,b" gives 1.
        /// When nothing matches, the result is 0, the same as a match on the first item.
        /// </summary>
        private void remarkLockColumn(string strSelect)
        {
            int iLockColID = 0;
            string[] strSelectFields = strSelect.Split(',');
             for(int i = 0; i < strSelectFields.Length; i++)
             {
               if (strSelectFields[i].ToLower().IndexOf("hr_pl_defgrade") >= 0)
               {
                    iLockColID = i;
               }
             }
             this.Page.Response.Write("<script language=javascript>var lockColumn=" + iLockColID.ToString() + ";</script>");
        }
	}
}
