/*
 * Lists event-log entries of one log type in a KDGrid, with an optional search filter and a clear
 * action limited to system administrators. Page_Load maps the "ID" query value to a fixed type
 * GUID in m_logTypeID, records whether the user is a system admin, and rebuilds the grid columns.
 * When the grid asks for data, GetDatasource reads the log for that type, either unfiltered or
 * with a filter clause built from the ';'-separated SearchOption parameter. Template columns draw
 * an icon and localized label for each entry type and a message cut to ten characters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
    public class LogList : Kingdee.HR.Base.KDBasePage //System.Web.UI.Page
    {
        /// <summary>
        /// Fixed identifiers for the three log types that Page_Load can select. Any other "ID"
        /// value leaves m_logTypeID as Guid.Empty.
        /// </summary>
        private static readonly System.Guid ApplicationLogTypeID = new System.Guid("{A1BABAC3-DE14-4883-85F8-DF4C98CF8F79}");
        private static readonly System.Guid PermissionLogTypeID = new System.Guid("{B71744FD-C504-4040-9783-3399BEBD6876}");
        private static readonly System.Guid SystemLogTypeID = new System.Guid("{4DDB15E8-580F-491C-8D1B-A09A2C460E27}");

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbClear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Guid m_logTypeID;

        /// <summary>
        /// Maps the selected GUID back to a name. The Application type and Guid.Empty both give "",
        /// because only Permission and System are tested.
        /// </summary>
        public string Type
        {
            get
            {
                if (m_logTypeID == PermissionLogTypeID)
                    return "Permission";
                else if (m_logTypeID == SystemLogTypeID)
                    return "System";
                else
                    return "";
            }
        }

        /// <summary>
        /// Holds the string "true" or "false", not a bool. lbClear_Click compares it with "true",
        /// which works because Page_Load sets it before click handlers run.
        /// </summary>
        protected string IsAdmin;
        #region 窗体设计器生成的代码
        /// <summary>
        /// Runs on every load, postbacks included, so the template columns and their DataBinding
        /// handlers exist whenever the grid binds. Headers are set by their positions before the
        /// inserts: starting from [0, Time, Source, User], AddAt(1) gives [0, Type, Time, Source,
        /// User], and then AddAt(4) gives [0, Type, Time, Source, Message, User].
        /// </summary>
        private void InitialGrid()
        {
            //设置时间、事件、用户、来源、消息为HR资源
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("时间", "009019028081");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("来源", "009019028066");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("用户", "009019027714");
            //根据事件类型绘制事件列
            TemplateColumn templateColumn = new TemplateColumn();
            templateColumn.HeaderText = HRResource.GetResource("类型", "009019028068");
            templateColumn.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.BuildTemplateTypeColumn));
            this.dgItemList.Columns.AddAt(1, templateColumn);
            //根据消息类型绘制部分消息列
            TemplateColumn templateColumn1 = new TemplateColumn();
            templateColumn1.HeaderText = HRResource.GetResource("消息", "009019028082");
            templateColumn1.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.BuildTemplateTypeColumnMessage));
            this.dgItemList.Columns.AddAt(4, templateColumn1);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(LogList));
            if (SysManager.GetAdminType(HttpContext.Current.User.Identity.Name) == SysManagerType.SystemAdmin)
            {
                IsAdmin = "true";
            }
            else
            {
                IsAdmin = "false";
            }
            // 在此处放置用户代码以初始化页面
            string strTypeID = Request.QueryString["ID"];
            // The value is trimmed and matched case-sensitively, so "system" matches no case and
            // selects Guid.Empty.
            if (strTypeID != null && strTypeID != "")
            {
                switch (strTypeID.ToString().Trim())
                {
                    case "Application":
                        m_logTypeID = ApplicationLogTypeID;
                        break;
                    case "Permission":
                        m_logTypeID = PermissionLogTypeID;
                        break;
                    case "System":
                        m_logTypeID = SystemLogTypeID;
                        break;
                    default:
                        m_logTypeID = System.Guid.Empty;
                        break;
                }

                // The raw ID text from the query string is written into the hidden input only when
                // one was given.
                this.logid.Value = strTypeID;
            }
            else
            {
                m_logTypeID = System.Guid.Empty;
            }
            //根据参数设置Grid
            this.InitialGrid();
            // 如果不是回发数据则绑定Grid
            if (!IsPostBack)
            {
                // 设置自动排序
                this.dgItemList.AutoSort = true;
                //绑定表格
                this.dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 获得数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            // Builds the grid's rows. It is called through dgItemList_GetDataSource whenever the
            // grid binds, and it reads m_logTypeID, which Page_Load has already set for this
            // request.
            DataTable dt;
            int maxRetturn;
            try
            {
                maxRetturn = this.dgItemList.MaxReturn;
            }
            catch
            {
                // If reading the grid's MaxReturn throws, at most 500 rows are requested.
                maxRetturn = 500;
            }
            //获得检索数据
            if (Request.Params["SearchOption"] == null)
            {
                dt = EventLogNew.GetLogListByType(this.m_logTypeID, maxRetturn);

            }
            else
            {
                string[] srcData;
                string src;
                string[] typeitem;
                string type;
                int j;

                // SearchOption fields are read by position: 0 user, 1 row limit, 2 start date, 3
                // end date, 4 source, 5 comma-separated entry types. An empty field adds no
                // condition.
                src = "";
                //搜索条件（1；100；）
                string[] strSearch = Request.Params["SearchOption"].Split(';');
                try
                {
                    // A missing or non-numeric limit field falls back to 500 and replaces the
                    // grid's MaxReturn.
                    maxRetturn = System.Int32.Parse(strSearch[1]);
                }
                catch
                {
                    maxRetturn = 500;
                }

                //操作员
                if (strSearch[0] != "")
                {
                    src = "(UserAccount like '%" + EscapeSearchValue(strSearch[0]) + "%') and";
                }

                // 查询起始日期

                if (strSearch[2] != "")
                {
                    // Style 111 formats TimeGenerated as yyyy/mm/dd text, so both date bounds are
                    // string comparisons. The input must use the same format to compare correctly.
                    src = src + "(convert(char(10),TimeGenerated,111) >= '" + EscapeSearchValue(strSearch[2]) + "') and";
                }

                //查询终止日期
                if (strSearch[3] != "")
                {
                    src = src + "(convert(char(10),TimeGenerated,111) <= '" + EscapeSearchValue(strSearch[3]) + "') and";
                }

                //来源
                if (strSearch[4] != "")
                {
                    src = src + " (Source like '%" + EscapeSearchValue(strSearch[4]) + "%') AND";
                }

                //错误类型
                if (strSearch[5] != "")
                {
                    type = "";
                    typeitem = strSearch[5].Split(',');
                    for (j = 0; j < typeitem.Length; j++)
                    {
                        int entryType;
                        // Each type item is URL-decoded and must parse as an integer. Items that
                        // fail to parse are skipped and add no condition.
                        if (!int.TryParse(HttpContext.Current.Server.UrlDecode(typeitem[j]), out entryType))
                        {
                            continue;
                        }
                        // For the type field "1,2" this builds "(EntryType = 1)OR (EntryType =
                        // 2)", and the wrapping parentheses then join it to src.
                        if (type != "")
                        {
                            type = type + "OR (EntryType = " + entryType + ")";
                        }
                        else
                        {
                            type = type + "(EntryType = " + entryType + ")";
                        }
                    }
                    src = src + "(" + type + ")";
                }
                // The assembled clause goes to the overload that takes a filter. With user "bob"
                // and types "1,2" it reads "(UserAccount like '%bob%') and((EntryType = 1)OR
                // (EntryType = 2))".
                dt = EventLogNew.GetLogListByType(this.m_logTypeID, maxRetturn, src);
            }

            return dt;
        }

        /// <summary>
        /// URL-decodes the value and then doubles every single quote, so O'Brien becomes O''Brien
        /// inside the quoted literal.
        /// </summary>
        private string EscapeSearchValue(string value)
        {
            return HttpContext.Current.Server.UrlDecode(value).Replace("'", "''");
        }

        /// <summary>
        /// Builds each Type cell from an icon followed by a label link. Their DataBinding handlers
        /// fill them from the row when the grid binds.
        /// </summary>
        private void BuildTemplateTypeColumn(System.Web.UI.Control ctrl)
        {
            System.Web.UI.WebControls.HyperLink hyperLink1 = new System.Web.UI.WebControls.HyperLink();
            hyperLink1.ID = "hpltype";
            hyperLink1.DataBinding += new EventHandler(this.DataBind__hpltype);
            System.Web.UI.WebControls.Image image;
            image = new System.Web.UI.WebControls.Image();
            image.ID = "imgtype";
            image.DataBinding += new EventHandler(this.DataBind__imgtype);
            System.Web.UI.IParserAccessor item;
            item = (System.Web.UI.IParserAccessor)ctrl;
            item.AddParsedSubObject(image);
            item.AddParsedSubObject(hyperLink1);
        }

        public void DataBind__imgtype(object sender, System.EventArgs e)
        {
            System.Web.UI.WebControls.DataGridItem Container;
            System.Web.UI.WebControls.Image target;
            target = ((System.Web.UI.WebControls.Image)(sender));
            Container = ((DataGridItem)(target.NamingContainer));
            EventLogEntryType type;
            System.Data.DataRowView DataItem;
            DataItem = ((System.Data.DataRowView)(Container.DataItem));
            // The row's EntryType value is cast straight to EventLogEntryType. The enum name gives
            // the icon file, for example Error becomes ../images/Error.gif.
            type = ((EventLogEntryType)(DataItem["EntryType"]));
            target.ImageUrl = "../images/" + type.ToString() + ".gif";
        }

        public void DataBind__hpltype(object sender, System.EventArgs e)
        {
            System.Web.UI.WebControls.DataGridItem Container;
            System.Web.UI.WebControls.HyperLink target;
            target = ((HyperLink)(sender));
            Container = ((DataGridItem)(target.NamingContainer));
            EventLogEntryType type;
            System.Data.DataRowView DataItem;
            DataItem = ((System.Data.DataRowView)(Container.DataItem));
            type = ((EventLogEntryType)(DataItem["EntryType"]));
            // Error, Information and Warning get localized labels. Any other value shows its enum
            // name.
            switch (type)
            {
                case EventLogEntryType.Error:
                    target.Text = HRResource.GetResource("错误", "009019028070");
                    break;
                case EventLogEntryType.Information:
                    target.Text = HRResource.GetResource("信息", "009019028071");
                    break;
                case EventLogEntryType.Warning:
                    target.Text = HRResource.GetResource("警告", "009019028072");
                    break;
                default:
                    target.Text = type.ToString();
                    break;
            }

        }

        private void lbClear_Click(object sender, System.EventArgs e)
        {
            // Non-admins return here without clearing anything. The grid is rebound only after an
            // actual clear.
            if (IsAdmin != "true")
            {
                return;
            }
            EventLogNew.ClearByType(this.m_logTypeID);
            this.dgItemList.DataBind();
        }



        /// <summary>
        /// Builds each Message cell from a single link, filled by DataBind__hplMessage.
        /// </summary>
        private void BuildTemplateTypeColumnMessage(System.Web.UI.Control ctrl)
        {
            System.Web.UI.WebControls.HyperLink hyperLink1 = new System.Web.UI.WebControls.HyperLink();
            hyperLink1.ID = "hplMessage";
            hyperLink1.DataBinding += new EventHandler(this.DataBind__hplMessage);
            System.Web.UI.IParserAccessor item;
            item = (System.Web.UI.IParserAccessor)ctrl;
            item.AddParsedSubObject(hyperLink1);
        }

        public void DataBind__hplMessage(object sender, System.EventArgs e)
        {
            System.Web.UI.WebControls.DataGridItem Container;
            System.Web.UI.WebControls.HyperLink target;
            target = ((HyperLink)(sender));
            Container = ((DataGridItem)(target.NamingContainer));
            System.Data.DataRowView DataItem;
            string showMessage = "";
            //获取事件的主消息内容
            DataItem = ((System.Data.DataRowView)(Container.DataItem));
            showMessage = DataItem["Message"].ToString();
            // Only the first ten characters are shown, so "Database connection lost" becomes
            // "Database c...". Text of ten characters or fewer stays unchanged.
            if (showMessage.Length > 10)
            {
                showMessage = showMessage.Substring(0, 10) + "...";
            }
            target.Text = showMessage;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = this.GetDatasource();
            // The ID column is set as the grid's key field each time the source is supplied.
            grid.DataKeyField = "ID";
        }
        #region web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbClear.Click += new System.EventHandler(this.lbClear_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion



        #endregion

        #endregion
    }
}
