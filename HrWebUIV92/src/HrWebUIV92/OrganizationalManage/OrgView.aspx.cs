/*
 * Builds an organization chart as SVG markup and hands it to an Xml control. With an id in the
 * request, the markup comes from OrganizationalUnit.GetOrgViewXml for the current user. Without
 * one, BuildLayout loads units down to a depth derived from the level parameter and the user's
 * permission ranges, keeps only units whose code lies inside a range, and renders each one through
 * BuildNode. The result is stored in Common.NodeXml, wrapped in a canvas group that carries layout
 * figures, then in an svg root. The color and isShowUnitPrincipalInfo parameters choose the
 * gradient, the font colour and whether each box lists up to three principals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Text;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.OrganizationalManage
{
    public class OrgView : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Xml XmlWfProcDef;
        /// <summary>
        /// Holds the current employee's organizational unit ID, or stays empty when that lookup
        /// throws.
        /// </summary>
        protected string DefaultId = "";   // 默认选中节点的id
        protected string Id;
        protected string Type;
        protected string Action;
        private string _color;
        private string _fontColor;
        private bool IsShowUnitPrincipalInfo;
        protected string FrameBaseName;
        protected string str;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(OrgView));

            this.Id = Request["id"];
            this.Type = Request["type"];
			this.Action = Request["action"];

            //是否显示组织负责人信息
            this.IsShowUnitPrincipalInfo = true;
            
            str = Request["isShowUnitPrincipalInfo"];
            FrameBaseName = Request["frameBaseName"];

            // Only the exact value "1", after trimming, turns principal info on. A missing or
            // different value turns it off, replacing the true set above.
            if (this.Page.Request["isShowUnitPrincipalInfo"] != null && this.Page.Request["isShowUnitPrincipalInfo"].Trim() == "1")
            {
                IsShowUnitPrincipalInfo = true;            
            }
            else
            {
                IsShowUnitPrincipalInfo = false;
            }

            try
            {
                DefaultId = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.OrganizationalUnit.ID.ToString();
            }
            catch
            {
                DefaultId = "";
            }
            _color = Request["color"];
            // Colour codes 2 and 4 get white text; every other value, including none, gets black.
            if (_color == "2" || _color == "4")
            {
                _fontColor = "white";
            }
            else
            {
                _fontColor = "black";
            }
            // With an id, the whole chart comes from one facade call, and BuildLayout and the
            // level parameter are not used.
            if (Id != null)
            {
                string EmployeeId = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID.ToString();
				//权限控制
                Common.NodeXml = OrganizationalUnit.GetOrgViewXml(Id, EmployeeId);
            }
            else
            {
                Id = "";

                int level, startlevel, count;

                string xml = BuildLayout(out level, out startlevel, out count);

                // The canvas attributes give the client script the widest level (maxlevel), the
                // first level shown (startlevel) and the number of filled levels (count), all as
                // computed by BuildLayout.
                Common.NodeXml = "<" + "g id=\"canvas\" IsShowUnitPrincipalInfo=\""+IsShowUnitPrincipalInfo+"\" divWidth=\"0\" divHeight=\"0\" maxlevel=\"" + level.ToString() + "\" startlevel=\"" + startlevel.ToString() + "\" count=\"" + count.ToString() + "\">" + xml + "</" + "g>";
            }

            // The prolog declares gb2312 as the document encoding.
            string buffer = "<" + "?xml version=\"1.0\"  encoding=\"gb2312\"?" + ">" + "<svg>";
            buffer = buffer + Common.NodeXml + "</" + "svg>";

            this.XmlWfProcDef.DocumentContent = buffer;
        }

        /// <summary>
        /// Returns one SVG group for a unit: a rounded rect 90 wide, filled with the gradient named
        /// after _color, with the unit name centred at the top. In principal mode the rect is 80
        /// high and holds three text rows. Otherwise it is 30 high and holds only the name. In
        /// principal mode, Em_ID and POS_ID carry the shown principals' IDs, each prefixed with
        /// '|', and maxcount holds their number.
        /// </summary>
        public string BuildNode(string id, string parentId, string nodeName, string level)
        {
            if (IsShowUnitPrincipalInfo)
            {
                StringBuilder sbEmpId = new StringBuilder();
                StringBuilder sbPostId = new StringBuilder();
                StringBuilder sbPostName = new StringBuilder();
                StringBuilder sbEmpName = new StringBuilder();
                StringBuilder sbXbuffer = new StringBuilder();

                int displayCount = 0;

                DataTable dt = OrganizationalUnit.GetUnitPrincipalInfo(id);
                // At most three principals are shown; any further rows are ignored.
                if (dt.Rows.Count > 3)
                {
                    displayCount = 3;
                }
                else
                {
                    displayCount = dt.Rows.Count;
                }

                // Always emits three rows. Rows past displayCount get empty position and employee
                // text, because the builders were cleared at the end of the previous pass.
                for (int i = 1; i <= 3; i++)
                {
                    if (i <= displayCount)
                    {
                        sbEmpId.Append("|" + dt.Rows[i - 1]["EM_ID"].ToString());
                        sbPostId.Append("|" + dt.Rows[i - 1]["ID"].ToString());
                        sbPostName.Append(dt.Rows[i - 1]["PosName"].ToString());
                        sbEmpName.Append(dt.Rows[i - 1]["EmpName"].ToString());
                    }                    

                    // Rows sit 20 units apart, giving y = 30, 50 and 70.
                    int nY = 10 + i * 20;
                    byte[] b = System.Text.Encoding.Default.GetBytes(sbPostName.ToString());
                    int bbLength = b.Length;
                    // The employee name starts to the right of the position name, at 8 units per
                    // byte of that name in the system default encoding plus 45. For example, a
                    // 4-byte name gives x = 77.
                    int x = bbLength * 8 + 45;
                    string postName = CovertToXmlTag(sbPostName.ToString());
                    string empName = CovertToXmlTag(sbEmpName.ToString());
                    sbXbuffer.Append("<text onclick=\"positiondetail_ondbclick(evt," + i + ")\" length=\"" + bbLength + "\" " +
                                    "type=\"position\" " +
                                    "style=\"fill:" + _fontColor + ";\" text-anchor=\"middle\" font-family=\"KaiTi_GB2312\" " +
                                    " font-size=\"13\" x=\"15\" y=\"" + nY + "\" pid=\"" + id + "\" text=\"" + postName +
                                    "\">" + postName + "</text>" +
                                    "<text onclick=\"employee_ondblclick(evt," + i + ")\" type=\"employee\" " +
                                    "style=\"fill:" + _fontColor + ";\" text-anchor=\"left\" font-family=\"KaiTi_GB2312\" " +
                                    " font-size=\"13\" x=\"" + x + "\" y=\"" + nY + "\" pid=\"" + id + "\" text=\"" + empName +
                                    "\" >" + empName + "</text>");
                    // Clearing the builders keeps each row to its own position and employee name.
                    sbPostName.Length = 0;
                    sbEmpName.Length = 0;
                }

                // With two principals, Em_ID reads like "|id1|id2" and maxcount is 2.
                return "<g id=\"" + id + "\" Em_ID=\"" + sbEmpId.ToString() + "\" POS_ID=\"" + sbPostId.ToString() + "\" maxcount=\"" + displayCount + "\" parentid=\"" + parentId + "\" level=\"" + level + "\"" +
                    " onmousedown=\"node_onmousedown1(evt)\"" +
                    " onmouseout=\"node_onmouseout1(evt)\"" +
                    " onmouseover=\"node_onmouseover1(evt)\"" +
                    " offset=\"\"><rect fill=\"url(#linearGradient_" + System.Security.SecurityElement.Escape(_color) + ")\" type=\"orgnization\"" +
                    " stroke-width=\"1\" stroke=\"#6b6b6b\" rx=\"5\" ry=\"5\" transform=\"translate(0,0)\" width=\"90\" height=\"80\" />" +
                    "<text onclick=\"orgunit_ondblclick(evt)\" type=\"unite\" style=\"fill:" + _fontColor + ";\" text-anchor=\"middle\" font-family=\"KaiTi_GB2312\"  " +
                    "font-size=\"13\" x=\"45\" y=\"10\" pid=\"" + id + "\" text=\"" + nodeName + "\">" +
                    nodeName + "</text>" + sbXbuffer + "</g>";
            }
            else
            {
                return "<g id=\"" + id + "\" parentid=\"" + parentId + "\" level=\"" + level + "\"" +
                       " onmousedown=\"node_onmousedown1(evt)\"" +
                       " onmouseout=\"node_onmouseout1(evt)\"" +
                       " onmouseover=\"node_onmouseover1(evt)\"" +
                       " offset=\"\"><rect fill=\"url(#linearGradient_" + System.Security.SecurityElement.Escape(_color) + ")\"" +
                       " stroke-width=\"1\" stroke=\"#6b6b6b\" rx=\"5\" ry=\"5\" transform=\"translate(0,0)\" width=\"90\" height=\"30\" />" +
                       "<text onclick=\"orgunit_ondblclick(evt)\" style=\"fill:" + _fontColor + ";\" text-anchor=\"middle\" font-family=\"KaiTi_GB2312\"  " +
                       "font-size=\"13\" x=\"45\" y=\"10\" pid=\"" + id + "\" text=\"" + nodeName + "\">" +
                       nodeName + "</text></g>";
            }
        }

        /// <summary>
        /// Collects the units the user may see and builds their nodes. It reads the permission
        /// ranges for one of three fixed permission IDs, chosen by a session flag and Type, and
        /// works out how deep to load. It emits the root KD01 if covered, then, for every loaded
        /// unit, its covered direct children. Out values: startLevel is the smallest level emitted,
        /// count is the number of filled levels, and level is the level with the most nodes.
        /// </summary>
        private string BuildLayout(out int level, out int startLevel, out int count)
        {
            //登陆者对于mainOrg的权限
            int mainOrgLevel = int.Parse(Request["level"]);
            string mainOrg = "";
            //如果是自组织上下级视图
            if (Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
            {
                mainOrg = Type == "org" ? "AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC" : "203D5E11-F06B-4EA2-8835-1638C341E534";
            }
            else
            {
                mainOrg = "7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33";
            }

            string[] permissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(mainOrg));
            // With no ranges, the chart is empty and all out values are zero.
            if (permissionRanges.Length == 0)
            {
                level = 0;
                count = 0;
                startLevel = 0;
                return "";
            }

            int minCodeLength = 10000;
            foreach (string pr in permissionRanges)
            {
                if (pr.Length < minCodeLength)
                {
                    minCodeLength = pr.Length;
                }
            }
            //最小的编码对应的层数
            mainOrgLevel = mainOrgLevel + ((minCodeLength - 4) / 5);
            //根据层次得到编码的长度
            int minLength = 4 + (mainOrgLevel - 1) * 5;

            DataTable dt = OrganizationalUnit.GetUnit(minLength);

            StringBuilder sb = new StringBuilder();
            string strCode = "";
            bool isPermissionScope = false;
            int x = 0;
            // 最大级次
            int maxLevel = 0;

            // Starts above any real level so the first emitted unit lowers it; it stays 100 if
            // nothing is emitted.
            startLevel = 100;

            DataView dtView = new DataView(dt);
            //取得顶级单元
            dtView.RowFilter = "code = 'KD01'";
            int i = 1;
            level = 0;
            count = 0;

            foreach (DataRowView dr in dtView)
            {
                strCode = dr["code"].ToString();
                isPermissionScope = false;
                string unitId = dr["id"].ToString();
                for (x = 0; x < permissionRanges.Length; x++)
                {
                    if (strCode.StartsWith(permissionRanges[x]))
                    {
                        isPermissionScope = true;
                        break;
                    }
                }
                if (isPermissionScope)
                {
                    startLevel = 1;
                    level = 1;
                    count = 1;
                    sb.Append(
                        BuildNode(dr["id"].ToString(), "*", CovertToXmlTag(dr["name"].ToString()), dr["level"].ToString())
                        );
                }
            }
            // Indexed by level and sized mainOrgLevel + 2, so index mainOrgLevel + 1 (children of
            // a unit at mainOrgLevel) fits.
            int[] nums = new int[mainOrgLevel + 2];
            for (int m = 0; m < nums.Length; m++)
            {
                nums[m] = 0;
            }
            //根据父节点，得到本级的内容    
            foreach (DataRow parentRow in dt.Rows)      //取得各部门单元
            {
                // Selects direct children only: the code starts with the parent code plus '.', and
                // the level is exactly one deeper.
                dtView.RowFilter = "code like '" + parentRow["code"].ToString() + ".%' and level=" + (int.Parse(parentRow["level"].ToString()) + 1).ToString();
                int curNum = 0;
                foreach (DataRowView dr in dtView)
                {
                    i = (int)dr["level"];
                    strCode = dr["code"].ToString();
                    string strId = dr["id"].ToString();
                    isPermissionScope = false;
                    for (x = 0; x < permissionRanges.Length; x++)
                    {
                        if (strCode.StartsWith(permissionRanges[x]))
                        {
                            isPermissionScope = true;
                            break;
                        }
                    }
                    if (isPermissionScope)
                    {
                        // startLevel keeps the smallest level among all emitted units.
                        if (startLevel > i)
                        {
                            startLevel = i;
                        }                        
                        curNum++;
                        sb.Append(
                            BuildNode(dr["id"].ToString(), parentRow["id"].ToString(), CovertToXmlTag(dr["name"].ToString()), dr["level"].ToString())
                            );
                    }
                }
                // Adds this parent's covered children to the tally for their level.
                nums[int.Parse(parentRow["level"].ToString()) + 1] += curNum;
            }

            // Starts at index 2, so the root level adds nothing here and count builds on the 1 set
            // for the root. Ties keep the lower level, because only a strictly larger tally
            // replaces it. For example, with the root shown, nums[2] = 3 and nums[3] = 5 give
            // count 3 and level 3.
            for (int m = 2; m < nums.Length; m++)
            {
                if (nums[m] > 0)
                {
                    count = count + 1;
                }
                if (nums[m] > maxLevel)
                {
                    maxLevel = nums[m];
                    level = m;
                }
            }

            return sb.ToString();
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
    }
}
