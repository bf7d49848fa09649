/*
 * Confirms and performs deletion of a query-scheme category node, given by the nodeid and nodeText
 * query values. On first load it refuses built-in categories (type 2 or one fixed ID) and
 * categories referenced by schemes, sending the user to the error page. Otherwise it lists the
 * node and its children for confirmation. The Status value kept in view state drives a two-step
 * confirm: the first click in state Load lists the related schemes and moves to CheckOrgUnit, and
 * the next click deletes the node and closes the window through a client script. Both handlers
 * re-check the built-in rule, because nodeid is read again on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	///	SchemeTypeDrop 的摘要说明.
	/// </summary>
	public class SchemeTypeDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		public System.Web.UI.WebControls.Literal ltQuestionInfo;
		public System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Parsed from the query string on every request in Page_Load, so the click handler can use
        /// it as well.
        /// </summary>
        private Guid nodeId;
        private string nodeText;
				
		/// <summary>
		/// Defaults to Load when nothing is stored yet; it is kept in view state so it survives the
		/// postbacks between the two clicks.
		/// </summary>
		protected string Status
		{
			get
			{
				if(this.ViewState["Status"]==null)
				{
					return "Load";
				}
				else
				{
					return this.ViewState["Status"].ToString();
				}
			}

			set
			{
				this.ViewState["Status"]=value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SchemeTypeDrop));
            
            // A missing or empty nodeid stops the page; a value that is not a GUID makes the Guid
            // constructor throw a FormatException.
            if (Request["nodeid"] == string.Empty || Request["nodeid"] == null)
            {
                throw new Exception("nodeid is null");
            }
            nodeId = new Guid(Request["nodeid"]);

            nodeText = Request["nodeText"];
			if(!this.IsPostBack)
			{
                Guid tempid;
                try
                {
                    tempid = new Guid(nodeId.ToString());
                }
                catch
                {
                    tempid = Guid.Empty;
                }

                #region 获取查询方案类别对象及校验删除方案的主从关系
                // The checks below run in order, and the first one that fails redirects to the
                // error page and stops.
                SchemeTypeTree CurrendSchemeTypeTree = SchemeTypeTree.GetSchemeTypeTree(nodeId);
                //内置类别不可以删除
                if (CurrendSchemeTypeTree.Type == 2 ||
                     tempid == (new Guid("BDC25650-8BDE-1698-BA8C-169888169888")))
                {
                    string errormessage = String.Format(
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource(
                        "[{0}]是内置类别，名称不能被修改或删除！","009019028481"),nodeText);
                    this.RedirecErrorPage(errormessage,errormessage);
                    return;
                }
                //如果此类别或类别的子类别已应用于方案，则不可删除
                if (CurrendSchemeTypeTree.CheckIsRef())
                {
                    string message = Kingdee.ERP.HRMS.Common.HRResource.GetResource(
                        "该类别或该类别的子类别中存在方案数据，不能删除！", "009019028482");
                    this.RedirecErrorPage(message, message);
                    return;
                }

			    ArrayList al = new ArrayList();
				// Each child's name is HTML-encoded and appended after the node's own name, e.g.
				// "A,B,C" for node A with children B and C.
				al = CurrendSchemeTypeTree.Children;
				//如果当前查询方案分类有下级不允许删除
				if(al.Count>0)
				{	
					this.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该方案分配类别有下级级别，你真的要删除吗？","009019028479");    
					this.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(nodeText);
					foreach(SchemeTypeTree item in al)
					{
						this.ltDeleteItemInfo.Text += "," + HttpUtility.HtmlEncode(item.Name);
					}

				}
				else
				{
					this.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("你真的要删除下列数据吗？","009019028273");    
					this.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(nodeText);
				}
                #endregion               
			}
		}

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019028956");
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级", "009019028939");
		}
		#endregion

		/// <summary>
		/// Runs on each click of the sure button; Status decides whether this click shows the
		/// referencing schemes or deletes the node.
		/// </summary>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
            Guid tempid;
            try
            {
                tempid = new Guid(nodeId.ToString());
            }
            catch
            {
                tempid = Guid.Empty;
            }
            SchemeTypeTree CurschemeTypeTree = SchemeTypeTree.GetSchemeTypeTree(nodeId);
            //内置类别不可以删除
            if (CurschemeTypeTree.Type == 2 || 
                tempid == (new Guid("BDC25650-8BDE-1698-BA8C-169888169888")))
            {
                return;
            }
			// In state Load, when the collection is not null, its names are shown as an
			// HTML-encoded, comma-separated list, the state moves to CheckOrgUnit and the method
			// returns, so the user must click again. When the collection is null, the state
			// changes and control falls through to the deletion block in the same click.
			if(Status == "Load")
			{
                //校验是否有下级级别是方案级别，或者自身是方案级别
                SchemeTypeTreeCollection myschemetypetreeall = CurschemeTypeTree.GetAllSchemeType();
				//判断查询方案节点是否正在被其他查询方案引用
				if(myschemetypetreeall!=null)
				{
					if(myschemetypetreeall.Count>=0)
					{
						this.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前级别，或者下级级别被下列查询方案引用，是否真的删除？","009019028480");    
						for(int i=0;i<myschemetypetreeall.Count;i++)
						{
							if(i==0)
							{
								this.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(myschemetypetreeall[i].Name);
							}
							else
							{
								this.ltDeleteItemInfo.Text += ","+HttpUtility.HtmlEncode(myschemetypetreeall[i].Name);
							}
						}
						this.Status = "CheckOrgUnit";
						return ;
					}
				}
				else
				{
					this.Status = "CheckOrgUnit";
				}
			}

			if(Status=="CheckOrgUnit")
			{
                try
                {
                    // On success the window closes; any exception from Delete goes to the error
                    // page, with its message as the detail.
                    SchemeTypeTree.Delete(nodeId);
                    this.WindowClose();
                }
                catch (Exception ex)
                {
                    this.RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除失败！", "009019027882"), ex.Message.ToString());
                }
			}
		}

		//统一窗口关闭代码
		private void WindowClose()
		{
			// The literal renders this script, so the browser sets pageReturnValue to true and
			// then closes the window.
			this.ltscript.Text = "pageReturnValue=true;window.close();" ;
		}

		private void RedirecErrorPage(string errorInfo,string detailInfo)
		{		
			// Both texts are URL-encoded and joined with "~" into the single ErrMsg query value of
			// the error page.
			string errMsg=Server.UrlEncode(errorInfo) ;
			string detailmsg=Server.UrlEncode(detailInfo);
			
			//传输错误信息，转向错误页面
			string urlstr=@"../ErrHandle/HumanSystemError.aspx?ErrMsg="+errMsg+"~"+detailmsg;
			Response.Redirect(urlstr);
		}
	}
}
