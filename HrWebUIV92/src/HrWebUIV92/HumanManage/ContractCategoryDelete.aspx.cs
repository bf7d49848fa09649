/*
 * Confirms and performs the deletion of the one contract category whose Guid arrives as ItemsID.
 * On the first load `ContractCategory.GetCategoryList` returns rows for that id. Any row with a
 * non-null CategoryID blocks deletion, and the title then says contracts exist under the category.
 * The decision is kept in ViewState, so the confirm click deletes only when the first load allowed
 * it. The window is closed either way.
 */
#region		using

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    ///		ContractCategoryDelete 的摘要说明。
    /// </summary>
    public class ContractCategoryDelete : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;

        protected System.Web.UI.WebControls.Literal ltTitle;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;


        /// <summary>
        /// Missing or empty ViewState reads as false. Otherwise the stored bool round-trips through
        /// ToString, so "True" parses to true and "False" to false.
        /// </summary>
        private bool IsAllowDelete
        {
            get
            {
                return !(ViewState["IsAllowDelete"] == null || ViewState["IsAllowDelete"].ToString() == String.Empty) &&
                       Boolean.Parse(ViewState["IsAllowDelete"].ToString());
            }
            set
            {
                ViewState["IsAllowDelete"] = value;
            }
        }

        #region    Web 窗体设计器生成的代码

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (ContractCategoryDelete));
            if (!IsPostBack)
            {
                #region	初始化数据

                WebUtils.AssertExist(Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
                DataTable acdt =
                    ContractCategory.GetCategoryList(new Guid(Request["ItemsID"]));
                // `DataTable.Select` returns an empty array, not null, when no row matches, so the
                // length test decides the case.
                DataRow[] drs = acdt.Select("CategoryID is not null");
                if( drs != null && drs.Length>0 )
                {
                    IsAllowDelete = false;
                }
                else
                {
                    IsAllowDelete = true;
                }
                ltDeleteItemInfo.Text = string.Empty;
                
                if (IsAllowDelete)
                {

                    ltTitle.Text = HRResource.GetResource("确定要删除下列合同类别吗?", "009019031077");

                    // The allowed path lists every returned row's Name.
                    for (int i = 0; i < acdt.Rows.Count; i++)
                    {
                        ltDeleteItemInfo.Text += (i + 1) + " : " + HttpUtility.HtmlEncode(Convert.ToString(acdt.Rows[i]["Name"])) + "<br>";
                    }
                }
                else
                {
                    ltTitle.Text = HRResource.GetResource("不能删除所选合同类别，因为该类别下已建合同。如要删除，请先删除该类别下所有合同。", "009019031078"); 
                    // The blocked path lists only the rows with a non-null CategoryID.
                    for (int i = 0; i < drs.Length; i++)
                    {
                        ltDeleteItemInfo.Text += (i + 1) + " : " + HttpUtility.HtmlEncode(Convert.ToString(drs[i]["Name"])) + "<br>";
                    }
                }
                #endregion	 初始化数据
            }
        }


        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            WebUtils.AssertExist(Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
            // The flag set on the first load is not checked again here. With no try/catch, an
            // exception from `DeleteFolder` propagates out of the handler.
            if (IsAllowDelete)
            {
                ContractCategory.DeleteFolder(new Guid(Request["ItemsID"])); 
            } 
 
            // This runs even when nothing was deleted, so a blocked category just closes the
            // dialog.
            WindowClose();
        }

        private void WindowClose()
        {
            // The script text is emitted through the literal, and m_dictReturn is set to true on
            // both paths of the click.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            Load += new EventHandler(Page_Load);

            imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        #endregion
    }
}
