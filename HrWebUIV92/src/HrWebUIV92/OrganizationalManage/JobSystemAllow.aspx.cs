/*
 * Lists the companies directly under a selected organizational unit and lets the user set each
 * one's AllowReferrence flag from a checkbox in its grid row. The unit id is parsed from
 * selectedid on every request, but the grid is bound only on the first one, with company IDs as
 * data keys. On confirm, each row's key is turned back into a Company, and its flag is written
 * only when it differs from the checkbox. The page then closes through a script that sets
 * m_dictReturn.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// JobSystemAllow 的摘要说明。
	/// </summary>
	public class JobSystemAllow : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.DataGrid dgcom;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.Literal lbmsg;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

		private	System.Guid m_unit;

		/// <summary>
		/// Page_Init is hooked in the constructor; it runs InitializeComponent, which wires the
		/// click and load handlers and sets the button texts.
		/// </summary>
		public JobSystemAllow()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}	

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(JobSystemAllow));
            m_unit=new Guid(Request.QueryString["selectedid"]);
            if(!IsPostBack)
            {
                dgcom.PagerStyle.Visible=false;

                dgcom.CssClass = "solidborder datalist content";
                dgcom.BorderColor = System.Drawing.Color.FromName("#ACACC8"); 
                dgcom.BorderWidth = new Unit("1px");
                dgcom.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                dgcom.HeaderStyle.CssClass = "DataListTitle";
                dgcom.CellPadding = 0;
                dgcom.CellSpacing = 0;
                dgcom.Attributes.Add("onrowselected","f_domodify();");

                OrganizationalUnit oUnit = OrganizationalUnit.GetOrganizationalUnit(m_unit);
                CompanyCollection childs = oUnit.NextCompanies;

                // With no child companies, the user is sent to a message page instead of seeing an
                // empty grid.
                if(childs.Count>0)
                {
                    dgcom.DataSource=childs;
                    // Makes DataKeys[i] the company ID that the click handler and checkenable
                    // parse back into a Guid.
                    dgcom.DataKeyField="ID";

                    dgcom.DataBind();
                }
                else
                {
                    Response.Redirect("KingdeeMsgBox.aspx?ynmsg="+Server.UrlEncode("该公司没有子公司,不用授权!"));
                }
            }
		}

        /// <summary>
        /// Disables the checkbox of every listed company that already has positions.
        /// </summary>
        private void checkenable() 
        {
            for(int i=0;i<dgcom.Items.Count;i++)
			{
				System.Guid ComID=new System.Guid(dgcom.DataKeys[i].ToString());
				Company com=new Company(ComID);

				if(com.Positions.Count>0)
				{
					CheckBox chk=(CheckBox)dgcom.Items[i].FindControl("chk");
					chk.Enabled=false;
				}
			}
        }

        /// <summary>
        /// Returns false when the company has any entry in AllPositions, and true otherwise.
        /// </summary>
        protected bool isEnable(Company _comp)
        {
            if(_comp.AllPositions.Count>0)
                return false;
            return true;
        }

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            for(int i=0;i<dgcom.Items.Count;i++)
            {
                DataGridItem item=dgcom.Items[i];
                Guid comID=new Guid(dgcom.DataKeys[i].ToString());
                CheckBox chk=(CheckBox)item.FindControl("chk");
                Company com = new Company(comID);
                // Writing only on a change avoids touching companies whose flag already matches
                // the checkbox.
                if (com.AllowReferrence != chk.Checked)
                {
                    try
                    {
                        com.AllowReferrence = chk.Checked;
                    }
                    catch (Exception ex)
                    {
                        string ErrMsg = Server.UrlEncode("受权给" + com.Name + "有误!");
                        string ErrInfo = ex.Message;

                        string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrInfo;
                        // Response.Redirect ends the request, so the rows after the failing one
                        // are not processed, while the earlier ones stay saved.
                        Response.Redirect(strURL);
                    }
                }
            }
            lbscript.Text ="m_dictReturn=true;window.close();";
        }
	}
}
