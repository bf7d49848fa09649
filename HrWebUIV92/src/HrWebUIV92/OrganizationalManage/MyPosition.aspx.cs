/*
 * Builds the position tree for the signed-in user after a CheckDog check against the session's
 * user group type. One root lists the user's primary position followed by any other positions. A
 * second root appears only when the user is authorised to write descriptions of further positions.
 * Every leaf opens PositionDescriptionInfo.aspx in the frmright frame with an AbleEdit flag. The
 * page also records in session whether the request came from the personnel-management entry.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.WebControls;
using Kingdee.Web.UI.WebControls;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for MyPosition.
    /// </summary>
    public partial  class MyPosition : Kingdee.HR.Base.KDBasePage
    {

        /// <summary>
        /// Session-backed, so the flag outlives this request; returns "false" when the session
        /// entry is absent or empty.
        /// </summary>
        protected string IsFromRenShiGuanLiPosition
        {
            get
            {
                if (Session["IsFromRenShiGuanLiPosition"] != null && Session["IsFromRenShiGuanLiPosition"].ToString() != "")
                    return Session["IsFromRenShiGuanLiPosition"].ToString();
                else
                    return "false";
            }
            set
            {
                Session["IsFromRenShiGuanLiPosition"] = value;
            }
        }

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeveiw;
        /// <summary>
        /// Set only on first load and used only while the tree is built.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MyPosition));

            MyBanner1.text = HRResource.GetResource("我的职位", "009019030176");
            if (!IsPostBack)
            {
            
                // "gr" is used when the session has no UserGroupType.
                string grouptype = "gr";
                if (Session["UserGroupType"] != null)
                {
                    grouptype = Session["UserGroupType"].ToString();
                }
                try
                {
                    // 鉴别自己是否拥有正确的狗  注：可以为空，只当鉴别自己拥有正确的狗的时候返回，默认grouptype的值为“gr”
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(grouptype);
                }
                catch (Exception ex) // 如果没有正确的狗则被引导到错误页面
                {                   
                    // A failed check redirects to the error page and stops before any part of the
                    // tree is built.
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }

                #region 鉴别需要传来的参数

                // 判断是否是从人事管理里的我的职位传来的请求
                if (Request["IsFromRenShiGuanLiPosition"] != null && Request["IsFromRenShiGuanLiPosition"] != "")
                {
                    // A non-empty request value overwrites the session flag; when the parameter is
                    // absent, any earlier session value is kept.
                    IsFromRenShiGuanLiPosition = Request["IsFromRenShiGuanLiPosition"];
                }
                
                #endregion 

                
                // The user is looked up by login name; its Owner is the person whose positions are
                // listed.
                CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);
                PositionDescEditor pde = new PositionDescEditor();
                // Positions the owner may write descriptions for; their count decides whether the
                // second root is added.
                PositionCollection plist = pde.EditPositions(CurrentUser.Owner.ID);
                // Two levels open by default, enough to show both roots and their leaves.
                treeveiw.ExpandLevel = 2;
                //我的职位
                KDTreeNode mycompany = new KDTreeNode();

                // Root nodes are headings that point at the welcome page; both roots use the same
                // ID string.
                mycompany.ID = "tndeventlogmanager";
                mycompany.Text =HRResource.GetResource("我的职位","009019030176");
                mycompany.NodeData = "type";
                mycompany.NavigateUrl = "../Welcome.aspx";
                mycompany.Target = "frmright";
                treeveiw.Nodes.Add(mycompany);
                mycompany.Expanded = true;

                KDTreeNode KN = new KDTreeNode();
                KN.ID = CurrentUser.Owner.PrimaryPosition.ID.ToString();
                KN.Text = CurrentUser.Owner.PrimaryPosition.Name;
                KN.NodeData = "myPosition";
                // The primary position is always first and editable; the bool concatenates as
                // "True".
                KN.NavigateUrl = "PositionDescriptionInfo.aspx?PositionID=" + CurrentUser.Owner.PrimaryPosition.ID + "&AbleEdit=" + true ;
                KN.Target = "frmright";
                mycompany.Nodes.Add(KN);

                // The loop skips the primary position, which is already listed, and adds the
                // part-time suffix to the rest. For example, positions {P, A} with primary P give
                // the leaves P and then A with the suffix.
                for (int i = 0; i < CurrentUser.Owner.Positions.Count; i++)
                {
                    KDTreeNode kn = new KDTreeNode();
                    kn.ID = CurrentUser.Owner.Positions[i].ID.ToString();
                    if (CurrentUser.Owner.PrimaryPosition.ID != CurrentUser.Owner.Positions[i].ID)
                    {
                        kn.Text = CurrentUser.Owner.Positions[i].Name + HRResource.GetResource("[兼职]", "009019028388"); 
                        kn.NodeData = "myPosition";
                        kn.NavigateUrl = "PositionDescriptionInfo.aspx?PositionID=" + CurrentUser.Owner.Positions[i].ID + "&AbleEdit=" + true;
                        kn.Target = "frmright";
                        mycompany.Nodes.Add(kn);
                    }
                }

                if (plist.Count > 0)
                {
                    //编写下属岗位
                    KDTreeNode editcompany = new KDTreeNode();
                    editcompany.ID = "tndeventlogmanager";
                    editcompany.Text = HRResource.GetResource("授权编写职位","009019030177"); 
                    editcompany.NodeData = "type";
                    editcompany.NavigateUrl = "../Welcome.aspx";
                    editcompany.Target = "frmright";
                    treeveiw.Nodes.Add(editcompany);
                    editcompany.Expanded = true;

                    for (int i = 0; i < plist.Count; i++)
                    {
                        KDTreeNode kn = new KDTreeNode();
                        kn.ID = plist[i].ID.ToString();
                        kn.Text = plist[i].Name;
                        kn.NodeData = "position";
                        // The bool concatenates as "False".
                        kn.NavigateUrl = "PositionDescriptionInfo.aspx?PositionID=" + plist[i].ID + "&AbleEdit=" + false;//编写下属岗位不可编辑
                        kn.Target = "frmright";
                        editcompany.Nodes.Add(kn);
                    }
                }
            }
        }

        /// <summary>
        /// InitializeComponent turns off response storage with no-store and wires Page_Load before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Response.Cache.SetNoStore();
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
