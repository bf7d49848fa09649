/*
 * Backs a popup for moving a newly entered employee off a wrongly assigned position. On the first
 * load it joins the user's permission range codes for one fixed permission into RangesCode. It
 * keeps the employee and position ids from the query string in ViewState and stores the enter date
 * in a hidden field. The window is closed with an alert if the position is not the employee's
 * primary one, or if the employee already has more than one in-position record. On a later
 * postback, lbSetPosition_Click checks the chosen position and fills the position, unit, job and
 * job level fields. It then sets hdStatus to "true", or to "false" when the choice is rejected.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data ;
using Kingdee.HR.Base;
namespace HrWebUIV92.HumanManage
{
	public class PositionChange : KDBasePage 
	{
        #region 控件
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.TextBox txtJob;
		protected System.Web.UI.WebControls.DropDownList ddlJobLevel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewPositionId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdInPostDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEnterDate;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.LinkButton lbSetPosition;
		protected System.Web.UI.WebControls.Literal ltMsg;
		protected System.Web.UI.WebControls.Literal ltScript;
        #endregion

        #region 页面数据
        /// <summary>
        /// Comma-joined permission range codes kept in ViewState across postbacks; reads as an
        /// empty string until Page_Load sets it.
        /// </summary>
        protected string RangesCode
        {
            get 
            {
                if(ViewState["RangesCode"] ==null )
                {
                    return string.Empty;
                }
                return  ViewState["RangesCode"].ToString();

            }
            set { ViewState["RangesCode"]=value;}
        }

        /// <summary>
        /// Reads as "true" while nothing has been stored under this ViewState key.
        /// </summary>
        protected string CanSubmit
        {
            get
            {
                if (ViewState["CanSubmit"]==null)
                {
                    return "true";
                }
                return ViewState["CanSubmit"].ToString();
            }
            set{ ViewState["CanSubmit"]=value; }
        }

        /// <summary>
        /// Employee id from the query string, kept in ViewState; an empty string when none was
        /// stored.
        /// </summary>
        protected string EmployeeID
        {
            get { if(ViewState["employeeId"]!=null) return ViewState["employeeId"].ToString();
            return "";}
            set { ViewState["employeeId"]=value;}
        }

        /// <summary>
        /// Id of the position being corrected; an empty string when the query string had no
        /// positionId, which then never equals the primary position id.
        /// </summary>
        protected string PositionID
        {
            get { if(ViewState["PositionID"]!=null) return ViewState["PositionID"].ToString();
            return "";}
            set { ViewState["PositionID"]=value;}
        }


        protected Kingdee.ERP.HRMS.Human.Service  service;
        protected DataTable dataSource;
        #endregion


#region 控件定义

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK ;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel ;

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(PositionChange));	
			// 在此处放置用户代码以初始化页面	
            ltMsg.Text = "";
            ltScript.Text="";
			if (!IsPostBack)
			{
				//获取用户权限范围.
                //如下处理,是为了能够在控制范围中去除范围内所有的子部门
                //入错职位调整使用'员工授权'范围
                string premssionId = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
                // The fixed GUID selects the permission whose ranges limit which staff this user
                // may handle.
                string[] p = WebUtils.GetUserPermissionRanges(new Guid(premssionId));
                if(p.Length!=0)
                {
                    string rangesCode = string.Empty;
                    // Joins the codes with commas and no trailing separator; for example, codes
                    // "A", "B" and "C" give "A,B,C", and a single code gives just that code.
                    foreach(string code in p)
                    {
                        if(rangesCode !=string.Empty)
                        {
                            rangesCode += ",";
                        }
                        rangesCode += code;
                    }
                    this.RangesCode = rangesCode;
                }
                else
                {
                    this.RangesCode = "" ;
                }

                // The remaining checks run only when an employeeID is passed; a malformed id makes
                // new Guid throw.
                if (Request.QueryString["employeeID"]!=null )
                {
                    EmployeeID=Request.QueryString["employeeID"];
                    PositionID= Request.QueryString["positionId"];

                    Employee theEM = new Employee(new Guid(EmployeeID));
                    //因为有且只有一个雇佣时间，编辑框本身就是只读的
                    hdEnterDate.Value = theEM.WorkInfo.EnterDate.ToShortDateString(); //雇佣时间

                    //职位是否必职位，因为入错职位调整只能针对主职位，兼职职位和借职职位不能处理
                    if ( theEM.PrimaryPosition.ID.ToString().ToUpper().Trim()!=PositionID.ToUpper().Trim())
                    {
                        // The alert and the close are sent as one script, and the return skips the
                        // record check that follows.
                        ltScript.Text="alert('"+HRResource.GetResource(" 当前职位为兼职职位或借调职位,不能进行入错职位调整! ","009019032653")+"');window.close();";
                        return;
                    }
					
                    //查询出该用户的职位变动记录，不可个数为1
                    string commText="select InPositionDate,DimissionDate from Wf_biz_InPositionInfo  where EM_ID= '"+new Guid(EmployeeID).ToString()+"' order by InPositionDate ";
                    IDbDataParameter[] parameters = new IDbDataParameter[0] ;
                    DataTable pdt ;
                    DbUtils.RunSelectCommand(commText,out pdt, parameters);
                    //默认操作员工有一条基本的入职记录
                    if (pdt.Rows.Count>1)
                    {
                        ltScript.Text="alert('"+HRResource.GetResource(" 当前职员不是新建的，不能进行入错职位调整!","009019032654")+"');window.close();";
                        return;
                    }

                }	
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.lbSetPosition.Click += new System.EventHandler(this.lbSetPosition_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		    btnOK.Text=HRResource.GetResource("确定","009019027594");
				imgCancel.Text=HRResource.GetResource("取消","009019027595");
		}

        #endregion

		#region 事件响应
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			
		}
		#endregion

		#region 按钮单击事件响应	

		private void lbSetPosition_Click(object sender, System.EventArgs e)
		{
            //等于空就是还没选择.
			if (this.hdNewPositionId.Value!=null && this.hdNewPositionId.Value!=string.Empty)
			{
                // Picking the current position is rejected without regard to case. The script also
                // clears the client-side textbox and hidden id, and hdStatus "false" marks the
                // selection as invalid.
                if(PositionID.ToUpper()==hdNewPositionId.Value.ToUpper())
                {
                    ltMsg.Text="alert('"+HRResource.GetResource(" 该员工已经在所选职位中！","009019032655")+"');theForm.txtPosition.value='';theForm.hdNewPositionId.value='';";
                    txtPosition.Text  ="";
                    txtUnit.Text ="";
                    txtJob.Text="";
                    ddlJobLevel.Items.Clear();
                    hdStatus.Value ="false";
                    return;
                }
                //添加职位时的场合判度.
				Position _position = Position.GetPosition((new Guid(this.hdNewPositionId.Value)));
				// Capacity is checked only when IsAllowExceed is not 1; any non-empty text
				// returned by IsEnableToAddEmp counts as full and is shown with the warning.
				if (_position.IsAllowExceed!=1)
				{
					string returntxt=Position.IsEnableToAddEmp(new Guid(this.hdNewPositionId.Value),EmployeeID,"","");
					if ( returntxt!=string.Empty && returntxt!="")
					{
						Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn","", HRResource.GetResource(" 职位人员已满，请重新选择职位！","009019032656"),returntxt));
						txtPosition.Text="";
						txtUnit.Text ="";
						txtJob.Text="";
						ddlJobLevel.Items.Clear();
						hdStatus.Value="false";
						return;
					}
				}
					// Reached when the position is new to the employee and either has room or may
					// be exceeded.
					txtPosition.Text = _position.Name;
					txtUnit.Text=_position.OrganizationalUnit.Name;
					ddlJobLevel.Items.Clear();
					//职位绑定
						Job _job = _position.Job ;
                        //用于未定义职位子系列的职位变动
                        if (_job!=null)
                        {
						System.Collections.ArrayList _joblevels ;
                            txtJob.Text= _job.Name;
						    _joblevels = _job.JobLevels;
						    foreach(JobLevel _joblevel in _joblevels)
						    {
							    ddlJobLevel.Items.Add(new ListItem (_joblevel.Name,_joblevel.ID.ToString()));
						    }
                        }else
                        {
                            txtJob.Text=string.Empty;
                        }
					//保存职员状态和职位
					hdStatus.Value ="true";

			}
		}
		#endregion

    }
}
