/*
 * Lets the user pick a speciality from a two-level tree. Each category from
 * SpecialCategory.GetAllCategories becomes a parent node, and the specialities of that category
 * become its children. The tree is built only on the first request and postbacks do not rebuild
 * it. Button captions are set from localized resources while the page initializes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 专长选择页面
    /// </summary>
    public class PositionTitleSelect : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected KDTreeView treeview;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionTitleSelect));
            if (!IsPostBack)
            {
                Init_StandardTreeNode();
            }
        }

        /// <summary>
        /// 树初始化
        /// </summary>
        private void Init_StandardTreeNode()
        {
            #region 从数据库得到标准的专长列表

            // Each ArrayList element is cast to SpecialCategory by the foreach below, so an
            // element of any other type throws InvalidCastException.
            ArrayList myCategories = SpecialCategory.GetAllCategories();

            foreach (SpecialCategory cat in myCategories)
            {
                KDTreeNode categoryNode = new KDTreeNode();
                // The localized suffix appended to the name sets category nodes apart from
                // speciality nodes in the displayed text.
                categoryNode.Text = cat.Name + HRResource.GetResource("(类别)", "009019032659");
                // The "Category" suffix keeps a category node's ID from ever equalling a
                // speciality node's ID, which is the bare ID string.
                categoryNode.ID = cat.ID.ToString() + "Category";

                foreach (Speciality sp in cat.GetSpecialities())
                {
                    KDTreeNode specialityNode = new KDTreeNode();
                    specialityNode.Text = sp.Name;
                    specialityNode.ID = sp.ID.ToString();
                    categoryNode.Nodes.Add(specialityNode);
                }
                treeview.Nodes.Add(categoryNode);

            }

            #endregion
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
            imgBtn1.Text = HRResource.GetResource("确定", "009019027594");
            imgBtn2.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion


    }
}
