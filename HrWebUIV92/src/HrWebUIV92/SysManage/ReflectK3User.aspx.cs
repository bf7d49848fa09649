/*
 * Asks for confirmation, then links selected HR users to K3 users. On the first request Page_Load
 * splits the comma-separated UserIDs query value and loads each user. It sorts each account into
 * already-set or existing-but-unset groups, checked against a single GetK3UserList table, and
 * writes the summary into DeleteDialogBox1. When the dialog's DeleteButtonClick fires, Reflect
 * goes over the same ids with a freshly loaded table. For each user not yet set, it either marks
 * the existing entry as an HR user or creates a new one. It then closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// ReflectK3User 的摘要说明。
	/// </summary>
	public class ReflectK3User : KDBasePage
	{
		protected HrWebUIV92.UserControls.DeleteDialogBox DeleteDialogBox1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(ReflectK3User));
                                                                   
			if (!Page.IsPostBack){
                //用来存放操作返回结果的字符数组				
				string[] UserIDList=Request.QueryString["UserIDs"].Split(',');				
				string SetedK3User="";
				string NoSetedK3User="";
                string SelectedStr = "";
				UserInfo myUserInfo=new UserInfo();
				DataTable K3UserTable=myUserInfo.GetK3UserList();
				foreach (string UserID1 in UserIDList)
				{
					Guid UserID=new Guid(UserID1);
					User SelUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserID);
                    // A comma is added only before items after the first, so three accounts give
                    // "a,b,c". Accounts are HTML-encoded because they end up in dialog text.
                    if (SelectedStr != "")
                    {
                        SelectedStr += ",";
                    }
                    SelectedStr += HttpUtility.HtmlEncode(SelUser.Account);
        
                    // HasSet is tested first, so a user who is already set is listed only in that
                    // group even if ExistK3User would also match; users matching neither appear
                    // only in SelectedStr.
                    if (myUserInfo.HasSet(SelUser.Account,K3UserTable)){         //已经设置成K3用户
                        if (SetedK3User != ""){
                            SetedK3User += ",";
                        }
                        SetedK3User+= HttpUtility.HtmlEncode(SelUser.Account);
                    }
                    else if(myUserInfo.ExistK3User(SelUser.Account,K3UserTable)){//在k3中存在而未被设置过K3用户
                        if (NoSetedK3User != ""){
                            NoSetedK3User+=",";
                        }
                        NoSetedK3User+= HttpUtility.HtmlEncode(SelUser.Account);
    				}
				}
                string DelParamStr = Kingdee.ERP.HRMS.Common.HRResource.GetResource("选择的用户包括：", "009019028459")
                    + "<br>" + SelectedStr;
                // Both group headings are added as soon as either list has entries, even if the
                // other list is empty.
                if (NoSetedK3User != "" || SetedK3User != "")
                {
                    //按钮点击后对话框上的文字
                    DelParamStr += Kingdee.ERP.HRMS.Common.HRResource.GetResource("其中：1、K3创建的用户包括：（如果继续操作将会覆盖这些K3用户！）", "009019028460");
                    DelParamStr += NoSetedK3User;
                    DelParamStr += Kingdee.ERP.HRMS.Common.HRResource.GetResource("2、已经被设置为K3用户的包括：（这些用户不会被重新设置！）", "009019028461");
                    DelParamStr += SetedK3User;
                }

                DeleteDialogBox1.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您确认要将以下用户设为K3用户吗？", "009019028462");
				DeleteDialogBox1.ltDeleteItemInfo.Text = DelParamStr;
			}
		}

        private void Reflect(object sender, System.EventArgs e)
        {
            string connString = Session.Contents["ConnectionString"].ToString();
            // Wraps the session connection string in braces inside fixed settings; the text ends
            // with "Language=" so the suffix added below completes it.
            string dbName = "ConnectString={" + connString + "};UserName=Administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=7.0/2000;SubID=super;AcctType=gy;Setuptype=rlzy;Language=";

            string languageSuffix = "chs";

            if (Session["CurrentLanguage"] != null)
            {
                string currentLanageNow = Session["CurrentLanguage"].ToString().ToLower();
                // Lower-casing makes "zh-CHT" map to "cht"; only "en" maps to "en", and anything
                // else, such as "en-us", falls back to "chs", as does a missing session value.
                switch (currentLanageNow)
                {
                    case "zh-cht":
                        languageSuffix = "cht"; break;
                    case "en":
                        languageSuffix = "en"; break;
                    default:
                        languageSuffix = "chs"; break;
                }
            }

            dbName += languageSuffix;

            //用来存放操作返回结果的字符数组
            string[] UserIDList = Request.QueryString["UserIDs"].Split(',');
            UserInfo myUserInfo = new UserInfo();
            // The table is read again at click time instead of reusing the one from Page_Load, so
            // these decisions follow the current data, which may differ from what the dialog
            // showed.
            DataTable K3UserTable = myUserInfo.GetK3UserList();
            foreach (string UserID1 in UserIDList)
            {
                Guid UserID = new Guid(UserID1);
                User SelUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserID);
                // Users already set are skipped, so they are never changed by this loop.
                if (!myUserInfo.HasSet(SelUser.Account, K3UserTable))
                {//以前不是K3用户
                    if (myUserInfo.ExistK3User(SelUser.Account, K3UserTable))
                    {//k3中存在而未被设置过K3用户
                        myUserInfo.SetK3UserAsHRUser(SelUser.Account);
                    }
                    else
                    {
                        // With an owning employee, the contact text is the localized prefix
                        // followed by the employee's name in parentheses; without one, it is the
                        // user's Description.
                        string ContactInfo = "";
                        Employee emp = SelUser.Owner;
                        if (emp != null)
                        {
                            ContactInfo = Kingdee.ERP.HRMS.Common.HRResource.GetResource("由人力资源系统同步的用户", "009019028463") +
                                "(" + emp.Name + ")";
                        }
                        else
                        {
                            ContactInfo = SelUser.Description;
                        }
                        string strHostIP = Request.ServerVariables["REMOTE_HOST"];
                        string strIP = Request.ServerVariables["REMOTE_ADDR"];
                        // The new entry gets an empty string as the third argument, and the
                        // client's host and address from the request's server variables.
                        myUserInfo.CreateK3User(dbName, SelUser.Account, "", ContactInfo, strHostIP, strIP);
                    }
                }
            }

            // Runs only after every user has been handled; an exception for one user stops the
            // loop, and the users before it stay processed.
            DeleteDialogBox1.WindowClose();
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
            this.DeleteDialogBox1.DeleteButtonClick += new System.EventHandler(this.Reflect);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
