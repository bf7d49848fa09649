/*
 * Renders the positions of one organizational unit, given by the unitid query string, as an XML
 * data island in ltxml, and picks a toolbar script for the parent window in ltscript. Page_Load
 * reads the unit and chooses a permission set from a session flag. It emits searchtoolbar when a
 * non-empty permitted range is a prefix of the unit code, otherwise shownewposittoolbar. The XML
 * is built by BuildNodelevel and BuildNodeNew calling each other down the NextPositions chain,
 * keeping only positions that belong to the unit in m_unitid.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    public class ShowNoPersonPosition : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltxml;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Set in Page_Load before the tree is built, because BuildNodelevel compares every
        /// position's unit against it.
        /// </summary>
        protected System.Guid m_unitid;

        protected string m_header = "<xml id=\"pxml\" ><?xml version=\"1.0\" encoding=\"GB2312\"?><UNIT>";
        protected string m_floor = "</UNIT></xml>";
        /// <summary>
        /// Same text as m_header followed by m_floor, written when the unit has no root positions.
        /// </summary>
        String m_noposition = "<xml id=\"pxml\" ><?xml version=\"1.0\" encoding=\"GB2312\"?><UNIT></UNIT></xml>";

        public ShowNoPersonPosition()
        {
            // Init is hooked in the constructor so that InitializeComponent can attach the Load
            // handler before Load runs.
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ShowNoPersonPosition));
            // new Guid throws when unitid is absent or not a GUID, so every request must carry it.
            m_unitid = new Guid(Request.QueryString["unitid"]);
            OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            if (organizationalUnit.UnitRootPosition == null)
            {
                string strCurrentUserName = WebUtils.GetCurrentUserName();
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strCurrentUserName);
            }
            string[] strrange = null;
            // from 人事管理->职位管理菜单
            if (Session["IsFromRenShiGuanLiPosition"] == null || Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() == "true")
            {
                strrange = WebUtils.GetUserPermissionRanges(new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70"));
            }
            // from 员工管理->职位信息 菜单
            else
            {
                strrange = WebUtils.GetUserPermissionRanges(new Guid("5456CD48-9639-453E-8DBD-EDC7BAE00294"));
            }
            string unitcode = organizationalUnit.Code;
            foreach (string str in strrange)
            {
                // Each pass resets the default script, so shownewposittoolbar is what remains
                // unless a range matches and the loop breaks. With no ranges at all, ltscript is
                // left unchanged.
                ltscript.Text = "window.parent.push_command('shownewposittoolbar();');";
                // A range matches the unit code as its prefix.
                if (str.Length > 0 && unitcode.StartsWith(str))
                {
                    ltscript.Text = "window.parent.push_command('searchtoolbar();');";
                    break;
                }
            }
            PositionCollection allpositions = organizationalUnit.UnitRootPositions;
            {
                String sHtmltree = "";
                sHtmltree += m_header;
                if (allpositions.Count > 0)
                {
                    sHtmltree += this.BuildNodelevel(allpositions);
                }
                else
                {
                    // The header already appended is discarded and the prebuilt empty document is
                    // written, so no POSITION element appears.
                    sHtmltree = m_noposition;
                    ltxml.Text = sHtmltree;
                    return;
                }
                sHtmltree += m_floor;
                ltxml.Text = sHtmltree;
            }
        }
        protected string BuildNodeNew(Position ps)
        {
            String sHtmlnode = "";
            // Name and number are HTML-encoded before being placed in the XML. PERSONS is the
            // count of InNumberOwners, and the subordinate positions nest inside the same INFO
            // element.
            sHtmlnode = "<INFO><NAME>" + HttpUtility.HtmlEncode(Convert.ToString(ps.Name)) + "</NAME> <Num>" + HttpUtility.HtmlEncode(Convert.ToString(ps.Number)) + "</Num><PERSONS>" + ps.InNumberOwners.Count.ToString() + "</PERSONS>";
            sHtmlnode += this.BuildNodelevel(ps.NextPositions);
            sHtmlnode += "</INFO>";
            return sHtmlnode;
        }

        private string BuildNodelevel(PositionCollection pss)
        {
            string result = "";
            // An empty collection produces nothing, which ends the recursion. A non-empty one
            // always writes a POSITION wrapper, even if every member is filtered out.
            if (pss.Count != 0)
            {
                result += "<POSITION>";
                foreach (Position position in pss)
                {
                    // Positions of other units are dropped together with everything below them,
                    // since their NextPositions are never visited.
                    if (position.OrganizationalUnit.ID == m_unitid)
                    {
                        result += BuildNodeNew(position);
                    }
                }
                result += "</POSITION>";
            }
            return result;
        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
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
