/*
 * Lets a user edit a team's membership with two list boxes. One holds the current members of the
 * team named by the teamid query value; the other holds candidates from the unit in a hidden
 * field. Picking a unit on the client changes the hidden field, and its ServerChange event fills
 * the candidate list. The add and remove buttons send the selected IDs to the team and then rebind
 * both lists.
 */
namespace Kingdee.ERP.HRMS.WebUI.HumanManage
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.HR.Base;

    public class TeamMemberManage : KDBasePage
    {
        protected System.Web.UI.WebControls.Label lbTeamName;
        protected System.Web.UI.WebControls.TextBox txtunit;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected System.Web.UI.WebControls.ListBox lbcanadd;
        protected System.Web.UI.WebControls.ListBox lbhavemembers;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;        
        protected System.Web.UI.WebControls.ImageButton imgBtnAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnDel;        
        protected Guid m_teamid;
        public TeamMemberManage()
        {
            // Page_Init runs InitializeComponent, which wires Load, both buttons and the hidden
            // field's change event during Init.
            Page.Init += new EventHandler(Page_Init);
        }
        private void InitialServerImg()
        {
            this.imgBtnAdd.ImageUrl="../"+ImagePackURL+"/btn_right_1.gif";
            this.imgBtnDel.ImageUrl = "../" + ImagePackURL + "/btn_left_1.gif";
        }

        #region Web 窗体设计器生成的代码
        
        private void InitializeComponent()
        {    
            this.imgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnAdd_Click);
            this.imgBtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnDel_Click);   
            this.hdunitid.ServerChange += new System.EventHandler(this.hdem_change);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TeamMemberManage));
            if(!IsPostBack)
            {
                InitialServerImg();
                // Members are bound only on the first request; afterwards the list boxes come back
                // from ViewState until an add or remove rebinds them.
                inlbhavem();
            }
        }

        private void inlbhavem()
        {
            // teamid must be a GUID in the query string, otherwise this throws. m_teamid is set
            // only here and not kept across requests, so the click handlers read the query string
            // again.
            m_teamid = new Guid (Request.QueryString["teamid"]);
            Team team= new Team(m_teamid);
            lbhavemembers.DataSource=team.Members;
            lbhavemembers.DataTextField="Name";
            lbhavemembers.DataValueField="ID";
            lbhavemembers.DataBind();
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();        
        }

        /// <summary>
        /// 初始化候选小组成员
        /// </summary>
        private void initcanadd()
        {
            // With no unit chosen, the candidate list is left as it is.
            if(hdunitid.Value=="" || hdunitid.Value==null)
            {
                return;
            }
            else
            {
                Guid unitid=new Guid(hdunitid.Value);
                lbcanadd.DataSource=Team.GetCanBeAddMembers(unitid);
                lbcanadd.DataTextField="Name";
                lbcanadd.DataValueField="ID";
                lbcanadd.DataBind();
            }
        }

        /// <summary>
        /// 页面刷新时初始化候选小组成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hdem_change(object sender, System.EventArgs e)
        {
            // ServerChange fires on a postback only when the hidden value differs from its earlier
            // value, and ASP.NET raises it before the button click events.
            initcanadd();
        }

        /// <summary>
        /// 增加成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The buffer is sized for all items but filled only with the selected ones; Array.Copy
            // then trims it to the first i entries. For example, 5 items with 2 selected gives a
            // 2-element array.
            Guid[] emid=new Guid[lbcanadd.Items.Count];
            int i=0;
            foreach (ListItem li in lbcanadd.Items)
            {
                if (li.Selected)
                {
                    emid[i++]= new Guid(li.Value);
                }
            }
            // With nothing selected, the team is not called.
            if (i == 0)
            {
                return;                
            }
            else
            {
                Guid[] emid2=new Guid[i];
                Array.Copy(emid,emid2,i);
                Team teamtemp =new Team(new Guid(Request.QueryString["teamid"]));
                teamtemp.AddMembers(emid2);
                // Both lists are rebound from their sources after the change.
                inlbhavem();
                initcanadd();
            }
        }

        /// <summary>
        /// 删除成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Works like imgBtnAdd_Click but collects selections from the member list and calls
            // DeleteMembers.
            Guid[] emid=new Guid[lbhavemembers.Items.Count];
            int i=0;
            foreach (ListItem li in lbhavemembers.Items)
            {
                if (li.Selected)
                {
                    emid[i++]= new Guid(li.Value);
                }
            }
            if(i==0)
            {
                return;
            }
            else
            {
                Guid[] emid2=new Guid[i];
                Array.Copy(emid,emid2,i);
                Team teamtemp =new Team(new Guid(Request.QueryString["teamid"]));
                teamtemp.DeleteMembers(emid2);
                inlbhavem();
                initcanadd();
            }    
        }
    }
}
