/*
 * Builds a settings page that sorts employee categories into four grids, one per container, by the
 * FInPosition values 0, 1, 2 and 3 in the table from Employee.GetInPositionEmployeeType. OnInit
 * wires Page_Load through InitializeComponent. Page_Load adds the toolbar icons, sets the
 * container titles on the first request only, and then fills every grid. Each grid gets its rows
 * as an XML string that InitGridXML builds from its share of the same table. The icons raise no
 * server events: each calls the client function f_modify with a source grid and a target group, so
 * any change they make starts in browser script.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Data;
    using System.Text;
    using System.Web.UI.WebControls;

    public class OutOfPositionSetting : KDBasePage
    {
        protected Table Table;
        protected LinkButton lbsave;
        protected Literal ltscript;
        protected KDContainer KDContainerInPos;
        protected KDContainer KDContainerOutPos;
        protected KDContainer KDContainerDimission;
        protected KDContainer KDContainerRetire;
        /// <summary>
        /// The grids inpos, outpos, dimission and retire show the categories whose FInPosition is
        /// 0, 1, 2 and 3, as assigned in InitListBox.
        /// </summary>
        protected KDXGrid inpos;
        protected KDXGrid outpos;
        protected KDXGrid dimission;
        protected KDXGrid retire;

        /// <summary>
        /// Adds three icons to each of the four containers, twelve in all. Each icon targets one of
        /// the three other groups, so every pair of groups can be reached directly from either
        /// side. Page_Load calls this on every request, postbacks included, so the toolbars are
        /// rebuilt each time rather than restored.
        /// </summary>
        private void InitalIcons()
        {
            // Both paths are relative to the page's URL, so they resolve against the folder above
            // SysManage.
            string imgPath = "../images/";
            string behaviorPath = "../workflow/behaviors/";
            KDIcon icon = new KDIcon();
            icon.ID = "icon1";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("不在职", @"009019028279");
            icon.ToolTip = HRResource.GetResource("设置为不在职员工类别", @"009019028289");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            // The first argument names the grid the icon sits on, and the second names the group
            // to move to. The work is done by f_modify in page script, because EnableServerEvent
            // is off.
            icon.ClientEvent = "f_modify('inpos','outPos')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerInPos.ToolBars.Add(icon);
            // Each pass creates a fresh KDIcon, so reusing the variable leaves the icons already
            // added to a toolbar untouched.
            icon = new KDIcon();
            icon.ID = "icon2";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_copy.gif";
            icon.Text = HRResource.GetResource("离职", @"009019028286");
            icon.ToolTip = HRResource.GetResource("设置为离职员工类别", @"009019028290");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('inpos','dimission')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerInPos.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon3";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_delete.gif";
            icon.Text = HRResource.GetResource("离退休", @"009019028287");
            icon.ToolTip = HRResource.GetResource("设置为离退休员工类别", @"009019028291");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('inpos','retire')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerInPos.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon4";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("在职", @"009019028278");
            icon.ToolTip = HRResource.GetResource("设置为在职员工类别", @"009019028288");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            // The out-of-position container's icons start here. They follow the same pattern, with
            // 'outpos' as the source grid.
            icon.ClientEvent = "f_modify('outpos','inPos')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerOutPos.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon5";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_copy.gif";
            icon.Text = HRResource.GetResource("离职", @"009019028286");
            icon.ToolTip = HRResource.GetResource("设置为离职员工类别", @"009019028290");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('outpos','dimission')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerOutPos.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon6";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_delete.gif";
            icon.Text = HRResource.GetResource("离退休", @"009019028287");
            icon.ToolTip = HRResource.GetResource("设置为离退休员工类别", @"009019028291");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('outpos','retire')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerOutPos.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon7";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("在职", @"009019028278");
            icon.ToolTip = HRResource.GetResource("设置为在职员工类别", @"009019028288");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            // The same three-target pattern repeats for the dimission container, then for the
            // retire container, each passing its own grid name as the source.
            icon.ClientEvent = "f_modify('dimission','inPos')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerDimission.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon8";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("不在职", @"009019028279");
            icon.ToolTip = HRResource.GetResource("设置为不在职员工类别", @"009019028289");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('dimission','outPos')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerDimission.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon9";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_delete.gif";
            icon.Text = HRResource.GetResource("离退休", @"009019028287");
            icon.ToolTip = HRResource.GetResource("设置为离退休员工类别", @"009019028291");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('dimission','retire')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerDimission.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon10";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("在职", @"009019028278");
            icon.ToolTip = HRResource.GetResource("设置为在职员工类别", @"009019028288");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('retire','inPos')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerRetire.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon11";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_edit.gif";
            icon.Text = HRResource.GetResource("不在职", @"009019028279");
            icon.ToolTip = HRResource.GetResource("设置为不在职员工类别", @"009019028289");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('retire','outPos')";
            icon.ShowText = true;
            icon.Width = new Unit("80px");
            this.KDContainerRetire.ToolBars.Add(icon);
            icon = new KDIcon();
            icon.ID = "icon12";
            icon.ImagePath = imgPath;
            icon.ImageName = "tbtn_copy.gif";
            icon.Text = HRResource.GetResource("离职", @"009019028286");
            icon.ToolTip = HRResource.GetResource("设置为离职员工类别", @"009019028290");
            icon.EnableServerEvent = false;
            icon.BehaviorPath = behaviorPath;
            icon.ClientEvent = "f_modify('retire','dimission')";
            icon.ShowText = true;
            icon.Width = new Unit("60px");
            this.KDContainerRetire.ToolBars.Add(icon);
        }

        /// <summary>
        /// Sets localized captions on the first two columns of header row 0 in all four grids.
        /// Indexing column 1 requires each grid to declare at least two header columns in its
        /// markup, or the indexer throws.
        /// </summary>
        private void InitialXGrid()
        {
            this.inpos.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", @"009019027994");
            this.inpos.Headers[0].Columns[1].Caption = HRResource.GetResource("类别名称", @"009019028292");
            this.outpos.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", @"009019027994");
            this.outpos.Headers[0].Columns[1].Caption = HRResource.GetResource("类别名称", @"009019028292");
            this.dimission.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", @"009019027994");
            this.dimission.Headers[0].Columns[1].Caption = HRResource.GetResource("类别名称", @"009019028292");
            this.retire.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", @"009019027994");
            this.retire.Headers[0].Columns[1].Caption = HRResource.GetResource("类别名称", @"009019028292");
        }

        /// <summary>
        /// Turns a set of category rows into the XML shape the grids read from DataXml. Each row
        /// adds one ROW element with two cells to ROWGROUP. For example, two rows give two ROW
        /// elements whose first cells read 1 and 2.
        /// </summary>
        private string InitGridXML(DataRow[] drs)
        {
            // @@rows is the only placeholder replaced; FUNCGROUP is always emitted empty.
            string template = "<DATA>\r\n\t\t\t\t<ROWGROUP>\r\n\t\t\t\t\t@@rows\r\n   \t\t\t\t</ROWGROUP>\r\n\t\t\t\t<FUNCGROUP>\t\t\r\n\t\t\t\t</FUNCGROUP>\r\n\t\t\t</DATA>\r\n\t\t\t";
            StringBuilder rowsXml = new StringBuilder();
            string categoryName = "";
            string fieldValue = "";
            string inPosition = "";
            // A null or empty array leaves rowsXml empty, so the grid receives an empty ROWGROUP
            // and shows no rows instead of failing.
            if ((drs != null) && (drs.Length > 0))
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    categoryName = drs[i]["Text_"].ToString();
                    fieldValue = drs[i]["FieldValue"].ToString();
                    inPosition = drs[i]["FInPosition"].ToString();
                    // The first cell holds a 1-based running number with a fixed value of 0, so
                    // only the second cell carries data.
                    rowsXml.Append("<ROW><CELL text='" + (i + 1).ToString() + "' value='0' tag=''></CELL>");
                    // Category text goes to text, FieldValue to value and the FInPosition group
                    // code to tag, so client script can read each row's key and its current group
                    // from this cell.
                    rowsXml.Append(string.Concat(new object[] { "<CELL text='", categoryName, "' value='", fieldValue, "' tag='", inPosition, "'></CELL>" }));
                    rowsXml.Append("</ROW>");
                }
            }
            return template.Replace("@@rows", rowsXml.ToString());
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.lbsave.Click += new EventHandler(this.lbsave_Click);
        }

        /// <summary>
        /// Handlers are attached before base.OnInit, so Page_Load is subscribed before the Load
        /// stage fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void lbsave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fetches the category table once and splits it with four DataTable.Select filters. A row
        /// whose FInPosition is outside 0 to 3 appears in no grid, and a row with a duplicate value
        /// still appears only once, in the grid for its value. It runs on every request, so the
        /// grids always reflect the table as currently loaded.
        /// </summary>
        private void InitListBox()
        {
            this.InitialXGrid();
            DataTable inPositionEmployeeType = Employee.GetInPositionEmployeeType();
            this.inpos.DataXml = this.InitGridXML(inPositionEmployeeType.Select("FInPosition = 0"));
            this.outpos.DataXml = this.InitGridXML(inPositionEmployeeType.Select("FInPosition = 1"));
            this.dimission.DataXml = this.InitGridXML(inPositionEmployeeType.Select("FInPosition = 2"));
            this.retire.DataXml = this.InitGridXML(inPositionEmployeeType.Select("FInPosition = 3"));
        }

        /// <summary>
        /// The order matters: resources are prepared before any HRResource lookups, icons are
        /// added, titles are set on the first request only, and the grids are refilled last.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(OutOfPositionSetting));
            // Cleared on every request so script text held over from an earlier response is not
            // written out again.
            this.ltscript.Text = "";
            this.InitalIcons();
            // Titles are set only on the initial GET; on postbacks the containers keep whatever
            // values they hold.
            if (!base.IsPostBack)
            {
                this.KDContainerInPos.ExpTitle = HRResource.GetResource("在职员工类别", "009019028282");
                this.KDContainerInPos.ColTitle = HRResource.GetResource("在职员工类别", "009019028282");
                this.KDContainerOutPos.ExpTitle = HRResource.GetResource("不在职员工类别", @"009019028283");
                this.KDContainerOutPos.ColTitle = HRResource.GetResource("不在职员工类别", @"009019028283");
                this.KDContainerDimission.ExpTitle = HRResource.GetResource("离职员工类别", @"009019028284");
                this.KDContainerDimission.ColTitle = HRResource.GetResource("离职员工类别", @"009019028284");
                this.KDContainerRetire.ExpTitle = HRResource.GetResource("离退休员工类别", @"009019028285");
                this.KDContainerRetire.ColTitle = HRResource.GetResource("离退休员工类别", @"009019028285");
            }
            this.InitListBox();
        }
    }
}
