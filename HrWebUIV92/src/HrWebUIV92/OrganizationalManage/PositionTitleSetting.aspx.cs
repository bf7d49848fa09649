/*
 * Shows the professional-title hierarchy as a grid and imports new titles from a hidden field. On
 * the first load the licence is checked and the grid is bound. The grid's GetDataSource handler
 * then flattens every category and its specialities into a DataTable. The link button reads a
 * delimited string from the hidden field and turns it into (title, category, level) triplets. It
 * creates every category and level first, then each title under them, and rebinds the grid.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Web.UI;

using System.Web;
using System.Web.UI.WebControls;
using System.IO;

using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common.ServicePara;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.UIUtils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Triplet = System.Web.UI.Triplet;
namespace HrWebUIV92.OrganizationalManage
{
    public class PositionTitleSetting : Kingdee.HR.Base.KDBasePage
    {

        #region webcontrol declare
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbrefstandard;
        protected System.Web.UI.HtmlControls.HtmlInputHidden refstandard;
        #endregion

        #region event

        /// <summary>
        /// Banner and header texts are set on every request. The licence check and the initial
        /// binding run only on the first load; on postback the grid is rebound by the click
        /// handler.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionTitleSetting));
            MyBanner1.text = HRResource.GetResource("职称体系", "009019030807");
            //表头列显示名称国际化
            IniDataGrid();

            if (!IsPostBack)
            {
                try
                {
                    LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// Builds one row per speciality, grouped by category. The category name appears only on a
        /// category's first row, so the grid reads as grouped. For example, category A with
        /// specialities x and y gives the rows (A, x) and ("", y). A category with no specialities
        /// adds no row at all.
        /// </summary>
        protected DataTable GetDatasource()
        {
            ArrayList CategoryList = SpecialCategory.GetAllCategories();
            ArrayList SpecialityList = new ArrayList();
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("ID", typeof(string)));
            dt.Columns.Add(new DataColumn("CategoryName", typeof(string)));
            dt.Columns.Add(new DataColumn("SpecialityName", typeof(string)));
            dt.Columns.Add(new DataColumn("LevelName", typeof(string)));
            dt.Columns.Add(new DataColumn("Description", typeof(string)));
            foreach (SpecialCategory speCategory in CategoryList)
            {
                // This flag is reset for each category, so every category's first speciality
                // carries the category name.
                bool isFirst = true;
                SpecialityList = speCategory.GetSpecialities();
                foreach (Speciality speciality in SpecialityList)
                {
                    if (isFirst)
                    {
                        DataRow dr = dt.NewRow();
                        dr["ID"] = speciality.ID.ToString();
                        dr["CategoryName"] = speCategory.Name;
                        dr["SpecialityName"] = speciality.Name;
                        dr["LevelName"] = speciality.Level.Name;
                        dr["Description"] = speciality.Description;
                        dt.Rows.Add(dr);
                        isFirst = false;
                    }
                    else
                    {
                        DataRow dr = dt.NewRow();
                        dr["ID"] = speciality.ID.ToString();
                        dr["CategoryName"] = "";
                        dr["SpecialityName"] = speciality.Name;
                        dr["LevelName"] = speciality.Level.Name;
                        dr["Description"] = speciality.Description;
                        dt.Rows.Add(dr);
                    }

                }

            }
            return dt;
        }

        /// <summary>
        /// Wired to the grid's GetDataSource event. It rebuilds the whole table from GetDatasource
        /// on every call and keys rows by the speciality ID string.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid MyGrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            MyGrid.DataSource = this.GetDatasource();
            MyGrid.DataKeyField = "ID";
        }


        /// <summary>
        /// Does nothing but rebind when the hidden field is null or empty.
        /// </summary>
        private void lbrefstandard_Click(object sender, System.EventArgs e)
        {
            String refstandardString = refstandard.Value;
            ArrayList allParts = new ArrayList();
            ArrayList validParts = new ArrayList();
            if (refstandardString != null && refstandardString != "")
            {
                // Segments are separated by '-'. Empty segments and any segment starting with '<'
                // are dropped. Each kept segment holds '~'-separated items, and each item is a
                // "title,category,level" triple. For example, "a,b,c~d,e,f-<x" yields the triplets
                // (a,b,c) and (d,e,f).
                string[] arrayParts = refstandardString.Split('-');
                foreach (string part in arrayParts)
                {
                    allParts.Add(part);
                }
                foreach (string part in allParts)
                {
                    if (part != "" && part[0] != '<')
                    {
                        validParts.Add(part);
                    }
                }

                ArrayList arrayList = new ArrayList();
                foreach (string part in validParts)
                {
                    string[] arrayItems = part.Split('~');
                    foreach (string item in arrayItems)
                    {
                        if (item != "")
                        {
                            string[] arrayOrgC;
                            // An item with fewer than three comma parts makes the index access
                            // throw IndexOutOfRangeException. Parts beyond the third are ignored.
                            arrayOrgC = item.Split(',');
                            Triplet triOrgC;
                            triOrgC = new Triplet();
                            triOrgC.First = arrayOrgC[0];
                            triOrgC.Second = arrayOrgC[1];
                            triOrgC.Third = arrayOrgC[2];
                            arrayList.Add(triOrgC);
                        }
                    }
                }
                // This first pass calls Create for every category and level named in the input
                // before any speciality is built. The second pass can therefore construct them by
                // name and attach each new title to them.
                foreach (Triplet tri in arrayList)
                {
                    SpecialCategory.Create(tri.Second.ToString(), "");
                    SpecialLevel.Create(tri.Third.ToString(), "");
                }
                foreach (Triplet tri in arrayList)
                {
                    SpecialCategory category;
                    SpecialLevel level;
                    category = new SpecialCategory(tri.Second.ToString());
                    level = new SpecialLevel(tri.Third.ToString());
                    Speciality.Create(tri.First.ToString(), "", category, level);
                }
            }
            // Rebinding runs whether or not anything was imported, so the grid refreshes after
            // every click.
            dgItemList.DataBind();

        }

        #endregion

        #region function
        /// <summary>
        /// Only columns 1 to 4 are relabelled; column 0 is left as declared in the markup.
        /// </summary>
        private void IniDataGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类别", "009019029614");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职称", "009019029616");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职称级别", "009019029615");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("职称备注", "009019030814");
        }
        /// <summary>
        /// Builds four bound columns in code, each 100px wide and not wrapping, and appends them
        /// after the grid's existing columns. Their data fields are lowercase forms of the
        /// DataTable's column names.
        /// </summary>
        private void BoundField()
        {
            BoundColumn CategoryName = new BoundColumn();
            CategoryName.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类别", "009019029614");
            CategoryName.DataField = "categoryName";
            CategoryName.HeaderStyle.Width = new Unit("100px");
            CategoryName.ItemStyle.Wrap = false;
            CategoryName.HeaderStyle.Wrap = false;

            BoundColumn SpecialityName = new BoundColumn();
            SpecialityName.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称", "009019029616");
            SpecialityName.DataField = "specialityName";
            SpecialityName.HeaderStyle.Width = new Unit("100px");
            SpecialityName.ItemStyle.Wrap = false;
            SpecialityName.HeaderStyle.Wrap = false;

            BoundColumn LevelName = new BoundColumn();
            LevelName.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称级别", "009019029615");
            LevelName.DataField = "levelName";
            LevelName.HeaderStyle.Width = new Unit("100px");
            LevelName.ItemStyle.Wrap = false;
            LevelName.HeaderStyle.Wrap = false;

            BoundColumn Description = new BoundColumn();
            Description.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称备注", "009019030814");
            Description.DataField = "description";
            Description.HeaderStyle.Width = new Unit("100px");
            Description.ItemStyle.Wrap = false;
            Description.HeaderStyle.Wrap = false;


            dgItemList.Columns.Add(CategoryName);
            dgItemList.Columns.Add(SpecialityName);
            dgItemList.Columns.Add(LevelName);
            dgItemList.Columns.Add(Description);

        }
        /// <summary>
        /// This is protected so the page markup can call it. If the text contains CRLF, every CRLF
        /// becomes &lt;br&gt; and no trimming happens; otherwise the text is only trimmed. For
        /// example, "a\r\nb" becomes "a&lt;br&gt;b" and " x " becomes "x".
        /// </summary>
        protected string ConvertString(object description)
        {
            if (description.ToString().IndexOf("\r\n") >= 0)
            {
                return description.ToString().Replace("\r\n", "<br>");
            }
            else
            {
                return description.ToString().Trim();
            }
        }
        #endregion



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
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbrefstandard.Click += new System.EventHandler(this.lbrefstandard_Click);
        }
        #endregion
    }

}
