/*
 * Keeps seven on/off employment settings, each stored under a fixed FID, in step with seven
 * checkboxes: Page_Load reads them in on first load, and lbSave_Click writes all seven back. On
 * every request, postbacks included, Page_Load also refills the StoreItemNames queue with seven
 * names from IOHRDept.Get7TableName in a fixed order. GetItemName then takes those names one at a
 * time, so callers must ask for them in that same order. The FID GUIDs are repeated literally in
 * both the read and the save code, and each pair must match.
 */
using System;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	
	public class EmploySetting : KDBasePage
	{
		protected System.Web.UI.WebControls.CheckBox cbxHRFirst;
		protected System.Web.UI.WebControls.CheckBox cbxEmployPerson;
		protected System.Web.UI.WebControls.CheckBox cbxCorrelation;
		protected System.Web.UI.WebControls.CheckBox cbxHRFinal;
		protected System.Web.UI.WebControls.CheckBox cbxOfficeDirector;
		protected System.Web.UI.WebControls.CheckBox cbxPresident;
		protected System.Web.UI.WebControls.CheckBox cbxCheckIn;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Holds the seven names for the current request only, in queue order; it is rebuilt by
		/// Page_Load and emptied as GetItemName is called.
		/// </summary>
		private System.Collections.Queue StoreItemNames;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmploySetting));
            // Cleared first on every request so that a save alert appears only on the response to
            // that save, since Page_Load runs before lbSave_Click.
            ltscript.Text = "";
            Hashtable ht = IOHRDept.Get7TableName();
            // The order of these Enqueue calls is the order in which GetItemName returns names;
            // reordering them changes which name each caller receives. A key missing from the
            // hashtable makes ToString throw here.
            StoreItemNames = new Queue();
            StoreItemNames.Enqueue(ht["hrinit"].ToString());
            StoreItemNames.Enqueue(ht["userdept"].ToString());
            StoreItemNames.Enqueue(ht["relatedept"].ToString());
            StoreItemNames.Enqueue(ht["hrdept"].ToString());
            StoreItemNames.Enqueue(ht["office"].ToString());
            StoreItemNames.Enqueue(ht["ceoapprove"].ToString());
            StoreItemNames.Enqueue(ht["register"].ToString());
			if (!this.IsPostBack)
			{
                // Runs only on the first load; on postback the checkboxes keep the values the user
                // posted, so lbSave_Click saves what was edited.
                System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.GetEmploySettingInfo();
				for (int i=0;i<dt.Rows.Count;i++)
				{
					// Each row is matched to its checkbox by FID, upper-cased so that lowercase
					// GUID text still matches. Rows with other FIDs are ignored, and a checkbox
					// with no matching row keeps its default state. FIsShow equal to "1" checks
					// the box, and any other value clears it.
					if(dt.Rows[i]["FID"].ToString().ToUpper()=="CDBBF96C-CFCF-4773-9C11-915240C1C1B8")
					{
						cbxHRFirst.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="A4CFFC41-1F4E-4AF7-9884-0373577A33BA")
					{
						cbxEmployPerson.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="878900EE-62BF-4DC7-BF6A-1A3979B565D4")
					{
						cbxCorrelation.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="F6F70887-24E6-4D86-8A81-A4D156B728F8")
					{
						cbxHRFinal.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="3EA934E4-71B9-4FE4-B011-81A2F0A19D8A")
					{
						cbxOfficeDirector.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="6E99C96B-93FB-4531-A5EE-01AB335FB43D")
					{
						cbxPresident.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
					else if(dt.Rows[i]["FID"].ToString().ToUpper()=="911EA2F5-FBBB-48FA-A539-D3B1DA6DDAB3")
					{
						cbxCheckIn.Checked=dt.Rows[i]["FIsShow"].ToString()=="1";
					}
				}
			}
		}

        /// <summary>
        /// Each call removes and returns the next queued name. An eighth call in the same request
        /// throws, because the queue holds only seven names.
        /// </summary>
        protected string GetItemName()
        {
            return StoreItemNames.Dequeue().ToString();
        }

		private void lbSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Writes each checkbox as 1 or 0 against the same FID it was read from in
				// Page_Load. The seven updates run in sequence; an exception in any of them skips
				// the remaining calls and shows the failure alert, while the calls already made
				// stay made.
				int value=cbxHRFirst.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("CDBBF96C-CFCF-4773-9C11-915240C1C1B8"));
				value=cbxEmployPerson.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("A4CFFC41-1F4E-4AF7-9884-0373577A33BA"));
				value=cbxCorrelation.Checked?1:0;;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("878900EE-62BF-4DC7-BF6A-1A3979B565D4"));
				value=cbxHRFinal.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("F6F70887-24E6-4D86-8A81-A4D156B728F8"));
				value=cbxOfficeDirector.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("3EA934E4-71B9-4FE4-B011-81A2F0A19D8A"));
				value=cbxPresident.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("6E99C96B-93FB-4531-A5EE-01AB335FB43D"));
				value=cbxCheckIn.Checked?1:0;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.EmploySetting.UpdateEmploySetting(value, new Guid("911EA2F5-FBBB-48FA-A539-D3B1DA6DDAB3"));
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027814") + "')";
			}
			catch (Exception)
			{
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009019027815") + "')";
			}
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Attaches Page_Load and the save handler before base.OnInit runs.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
		}
		#endregion
	}
}
