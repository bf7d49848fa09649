/*
 * Lets an operator search user accounts by user name or real name, pick one, and continue to
 * NewEmployee.aspx with that account in the query string. The search lists each match as
 * "realname(username)", with the value "username~realname~userID". Confirming re-queries
 * HRMS_Users and, if the account is already there, shows a message instead of redirecting. txtshow
 * is cleared on every load and whenever the selection changes, so a message lasts only one
 * response.
 */
namespace Kingdee.ERP.HRMS.WebUI.HumanManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;

	public class AddUserAccount : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox keyword;
		protected System.Web.UI.WebControls.ListBox SelectedUser;
		protected System.Web.UI.WebControls.Button seachbtn;
		protected System.Web.UI.WebControls.Button usrbtn;
		protected System.Web.UI.WebControls.Button usrbtnCancel;
		protected System.Web.UI.WebControls.Label txtshow;
		protected System.Web.UI.WebControls.DropDownList sname;

		private void Page_Load(object sender, System.EventArgs e)
		{
			txtshow.Text = "";
			if (!IsPostBack)
			{
				// The item values are passed to Employee.GetUserList as the search type.
				sname.Items.Add(new ListItem("用户名","name"));
				sname.Items.Add(new ListItem("真实姓名","realname"));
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.seachbtn.Click += new System.EventHandler(this.seachbtn_Click);
			this.SelectedUser.SelectedIndexChanged += new System.EventHandler(this.SelectedUser_SelectedIndexChanged);
			this.usrbtn.Click += new System.EventHandler(this.usrbtn_Click);
			this.usrbtnCancel.Click += new System.EventHandler(this.usrbtnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// A blank or whitespace-only keyword leaves the list empty. Each user found is counted in
		/// HRMS_Users: zero or one row lists the user, and more than one throws an exception naming
		/// the duplicated ID.
		/// </summary>
		private void seachbtn_Click(object sender, System.EventArgs e)
		{
			SelectedUser.Items.Clear();
			string keytype = sname.SelectedItem.Value; //搜索类型
			string keyvalue = keyword.Text;        //搜索关键字
			if (keyvalue.Trim()!="")
			{
				DataTable dt = Employee.GetUserList(keytype.Trim(),keyvalue.Trim());
				foreach(DataRow dr in dt.Rows)
				{
					string username = dr["username"].ToString();
					string realname = dr["realname"].ToString();
					// The direct cast requires the UserID column to hold an Int32.
					System.Int32   userID = (System.Int32)dr["UserID"] ;

					// userID is an integer, so only digits are appended to the SQL.
					string susql = "Select * From HRMS_Users Where UserID = " + userID;
					DataTable existingUsers = ActivityBase.GetDataTable(susql);
					int rcount = existingUsers.Rows.Count;
					if(rcount<1)
					{
						SelectedUser.Items.Add(new ListItem(realname+"("+username+")",""+username+"~"+realname+"~"+userID+""));						
					}
					else if(rcount==1)
					{
						SelectedUser.Items.Add(new ListItem(realname+"("+username+")",""+username+"~"+realname+"~"+userID+""));
					}
					else
						throw new Exception("出错原因－>在系统中出现重复的用户ID:"+userID+",用户名:"+username+",姓名:"+realname);					
					
				}
			}
		}

		private void usrbtn_Click(object sender, System.EventArgs e)
		{
			if(SelectedUser.SelectedIndex>=0)
			{
				string straccountinfo = SelectedUser.SelectedItem.Value;

				// Part 2 is the user ID; if it does not parse, the handler returns without a
				// message.
				String[] s = straccountinfo.Split('~');
				int userID;
				if (!int.TryParse(s[2], out userID))
					return;
				string susql = "Select * From HRMS_Users Where UserID = " + userID;
				DataTable dt = ActivityBase.GetDataTable(susql);
				int count = dt.Rows.Count;

				if(count>0)  //为真，用户表中已添加该用户信息
				{
					txtshow.Text="该用户在此系统中已经存在!";
					return;
				}

				// The whole tilde-separated value is passed on as the accoutinfo parameter.
				Response.Redirect("NewEmployee.aspx?accoutinfo="+straccountinfo);

				
			}
		}

		private void usrbtnCancel_Click(object sender, System.EventArgs e)
		{
			// Goes to NewEmployee.aspx without any account information.
			Response.Redirect("NewEmployee.aspx");
		}

		private void SelectedUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtshow.Text = "";
		}
	}
}
