/*
 * Signs a user in from a single sign-on entry point and redirects to the main page. login takes
 * the user from one of two sources. The first is an encrypted EASParams value, decoded with the
 * algorithm number in AlgID and split into key=value pairs. The second is plain UserName, UserPwd,
 * HrDbName and HrDbID query values. It then fills session values, opens the database account
 * through LoginLib, validates the user, and stores rights, a connection-info object and an auth
 * cookie. Problems are reported through script placed in ltscript; any exception thrown by login
 * shows a modal error dialog from Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.BOS;
using Kingdee.BOS.SystemFramework;
using Kingdee.HR.Base;
namespace HrWebUIV92
{
	/// <summary>
	/// LoginFromPaySystem 的摘要说明。
	/// </summary>
	public class LoginFromPaySystem : KDBasePage
	{
		protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Cleared first so that only script produced by this request reaches the page.
			ltscript.Text="";
			try
			{
				login();	
			}
			catch(Exception oEx)
			{
				string ErrMsg=Server.UrlEncode(oEx.Message);
				// The same encoded message fills both halves around the "~" separator on the error
				// page.
				string fullMsg="var opurl=\"DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+ErrMsg+"~"+ErrMsg+"\";";
				fullMsg+="window.showModalDialog(opurl, \""+HRResource.GetResource("错误信息", "009019032771")+"\",\"dialogWidth:425px;dialogHeight:106px;status:no;resizable: yes; scroll:no\");";			
				ltscript.Text =fullMsg;
			}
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
		#region 方法
		/// <summary>
		/// 用户登录的页面方法
		/// </summary>
		private void login()
	    {			
			string UserName="";
			string UserPwd="";
			// null means no workstation was given, and the plain-login branch then builds one from
			// the remote address and session ID. The encrypted branch sets it to an empty string
			// instead.
			string Workstation=null;
			string EASParams="";
			string AlgID="";
			string curtime="";
			string HrDbName="";
			string HrDbID="";
			string Language="zh-chs";
			SSOUserInfo sso=new SSOUserInfo();
			
			
	
			#region 账号没有加密的登录方式,现已统一成加密了的

			if (Request["EASParams"]!=null)
			{							
				#region 账套的EASParams参数值解密		
				EASParams=Request.QueryString["EASParams"];
				AlgID=Request.QueryString["AlgID"];
				Session["EASParams"]=EASParams ;//把SSO集成参数的集合缓存，便于个人走账号直接进入(后来又不用了)
		
				string strParams;
				// AlgID must parse as an int, or int.Parse throws and Page_Load shows the error
				// dialog. The decoded text is expected as ";"-separated pairs such as
				// "Username=a;AcctID=3;CurTime=…".
				strParams=sso.GetDecodeParam(EASParams,int.Parse(AlgID));
				String[] strArrParams;
				strArrParams=strParams.Split(';');
				foreach (string str in strArrParams)
				{
			
					// Keys are matched by substring, and the value is everything after the first
					// "=". Test order therefore matters: a pair containing more than one key name
					// is claimed by the first test it passes.
					if (str.IndexOf("Username")!=-1)
					{
						UserName=str.Substring(str.IndexOf("=")+1);
					}
					else if (str.IndexOf("AcctID")!=-1)
					{
						HrDbID=str.Substring(str.IndexOf("=")+1);
					}
					else if (str.IndexOf("CurTime")!=-1)
					{
						curtime=str.Substring(str.IndexOf("=")+1);
					}
				}
				#endregion


				#region 判断当前时间和登陆时间是否超过2分钟		
				// A CurTime more than two minutes old is rejected; for example, 10:00:00 checked
				// at 10:02:30 gives 2.5 minutes and shows the timeout dialog. If CurTime is
				// missing, this check is skipped.
				if (curtime!="")
				{
					TimeSpan interval=System.DateTime.Now-DateTime.Parse(curtime);
					double ss=interval.TotalMinutes;				
					if (ss>2)
					{
						string ErrMsg=Server.UrlEncode("错误信息!");
						string Msg=Server.UrlEncode("访问超时,请重新登陆!");
						string fullMsg="var opurl=\"DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+ErrMsg+"~"+Msg+"\";";
						fullMsg+="window.showModalDialog(opurl, \""+ErrMsg+"\",\"dialogWidth:425px;dialogHeight:106px;status:no;resizable: yes; scroll:no\");";
						ltscript.Text =fullMsg;						
						return;
					}
				}
				#endregion
				UserPwd = "";
				Workstation = "";
				
				// This result only confirms that the user is bound. An empty string stops the
				// login; otherwise the value is replaced by the database name looked up from
				// AcctID.
				HrDbName=sso.GetUserAccount(UserName);
				if (HrDbName==string.Empty)
				{
					string fullMsg="alert('错误:与当前用户同名的HR用户未绑定SSO用户!');window.close();";
					ltscript.Text =fullMsg;
					return;
				}
				// HrDbID taken from AcctID must be an integer, or this line throws.
				HrDbName=sso.GetHrDbName(int.Parse(HrDbID));
			}
			#endregion
			else
			{
				// UserName and Language are required in this branch. A missing one throws on
				// ToString, and the exception is caught by Page_Load.
				UserName=Request["UserName"].ToString();
				Language=Request["Language"].ToString().ToLower();
				if (Request["UserPwd"]==null)
				{
					UserPwd="";
				}
				else
				{
					UserPwd=Request["UserPwd"].ToString();
				}			
				HrDbName=Request["HrDbName"];
				if (Request["HrDbID"]==null)
				{
					HrDbID="";
				}
				else
				{
					HrDbID=Request["HrDbID"].ToString();
				}			
				if (Workstation==null||Workstation=="")
				{
					Workstation=Request.ServerVariables["REMOTE_ADDR"]+"_"+Session.SessionID;
				}
			}

			// These values are stored before LoginLib and User.Login run, and the user check reads
			// HrDbName back from the session.
			Session["HrUserPassWord"]=UserPwd;
			Session["HrDbName"]=HrDbName;
			Session["HrDbID"]=HrDbID;
			#region 获取账套信息
			// "gr" is used unless GetGrantEmployeeSum returns a nonzero count, in which case "hr"
			// is passed to Login.
			string shareUser="gr";
			int i=LoginLib.GetGrantEmployeeSum();
			if (i!=0)
			{
				shareUser="hr";
			}

			LoginLib loginLib=new LoginLib() ;
			loginLib.Login(HrDbID,Workstation,UserName,UserPwd,shareUser);
			// The connection string built by LoginLib becomes the session value that other pages
			// read, such as the attachment download page.
			Session.Contents["ConnectionString"]=loginLib.ConnectStringForSQL;
			Session.Contents["DbServerType"]=DbServerType.MSSql;
			Session.Contents["Workstation"]=Workstation;
			Session.Contents["IsDemo"]=loginLib.IsDemo;
			#endregion

			#region 用户验证
			string RemoteInfo="";
			RemoteInfo+="REMOTE_ADDR:"+Request.ServerVariables["REMOTE_ADDR"]+";";
			RemoteInfo+="REMOTE_HOST:"+Request.ServerVariables["REMOTE_HOST"]+";";
			RemoteInfo+="SERVER_NAME:"+Request.ServerVariables["SERVER_NAME"]+";";
			// This call also reads K3Connection and CurrentLanguage from the session, so both must
			// already be set; if either is absent, ToString throws. An empty result means the
			// credentials were accepted.
			string err=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Login(UserName,UserPwd,RemoteInfo,Session["HrDbName"].ToString(),Session["K3Connection"].ToString(),Session["CurrentLanguage"].ToString());
			
			if (err=="")
			{
				User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserName);
				#region 设置用户的用户类型、权限和用户类型
				Session.Contents["UserID"]=user.ID;
				Response.Cookies["UserID"].Value=user.ID.ToString();
				Response.Cookies["UserAccount"].Value=user.Account;
				// Permissions are reset to null so the block below always reloads them:
				// employee-range rights when the user has an owner, otherwise the user's own
				// rights.
				Session.Contents["Permissions"] = null;
				if (Session.Contents["Permissions"] == null)
				{
					Session["UserType"]=user.UserType;
					if (user.Owner!=null)
					{
						Session.Contents["Permissions"] = Right.GetEmpRightRange(user.Owner.ID);
					}
					else
					{
						Session.Contents["Permissions"]=user.GetRights();					
					}
				}

				#endregion
					
					
				#region 通过设置要解析注册消息需要的参数
				//从登录信息当中取得账套信息并创建服务器端的连接。
				KDConnectionInfo connInfo=new KDConnectionInfo();
				KDConnectionInfo repConn=new KDConnectionInfo();
				connInfo.CurrentCultureInfo=new System.Globalization.CultureInfo(Language);
				connInfo.RepositoryConnInfo.CurrentCultureInfo=connInfo.CurrentCultureInfo;
				connInfo.ConnectionString=Session["ConnectionString"].ToString();
				repConn.ConnectionString=Session["ConnectionString"].ToString();
				repConn.DataBaseType=Kingdee.BOS.SystemFramework.DB.SqlServer2000;
				// OrgID is set to the physical path of the site's bin folder.
				connInfo.OrgID=Server.MapPath("")+@"\bin\";
				connInfo.RepositoryConnInfo=repConn;
				connInfo.DataBaseType=Kingdee.BOS.SystemFramework.DB.SqlServer2000;
				connInfo.UserID=user.ID.ToString();
				connInfo.UserName=user.Name;			
				EmployeeDistributeInfo dis=new EmployeeDistributeInfo();
				// A user with no owner gets Guid.Empty as the employee ID.
				if (user.Owner!=null)
					dis.EmployeeID=user.Owner.ID.ToString();
				else
					dis.EmployeeID=Guid.Empty.ToString();
				connInfo.EmployeeOrgInfo=dis;
				Session["ConnectionInfo"]=connInfo;
				Session["CurrentLanguage"]=Language;				
				#endregion

				System.Web.Security.FormsAuthentication.SetAuthCookie(user.Account,false);
				// Passing true ends the response after the auth cookie is set.
				Response.Redirect("../Default.aspx",true);
				//准备资源
				PrepareResources(typeof(LoginFromPaySystem));				
			}
			else
			{
				//不成功弹出提示信息
				string fullMsg="alert('用户名或密码有误!');location.href='../login.aspx';";
				// On failure, the script alerts the user and sends the browser back to the login
				// page.
				ltscript.Text =fullMsg;
			}
			#endregion                            

		}
		#endregion
	}
}
