/*
 * Adds training records for several employees to one class in a single step. The client fills
 * hidden fields through lookups, and two link-button postbacks copy those values onto the page.
 * lbClass_Click resolves the class's training type and class type, and lbEmp_Click adds the
 * looked-up employees to the candidate list. The image buttons move candidates into the selected
 * list. btnOK_Click requires type, class type, employees and status before it inserts one record
 * per selected employee and closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDRawDataProvider;
using Kingdee.ERP.HRMS.CommonServices;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.PBSystem;


namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// EmpTrainNote1 的摘要说明。
	/// </summary>
	public class EmpTrainNoteAdd : Kingdee.HR.Base.KDBasePage
	{
        #region 初始化,加载数据
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.TextBox txtclassname,txtemp;
		protected System.Web.UI.WebControls.ImageButton ImageAdd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.ImageButton ImageDel;
		protected System.Web.UI.WebControls.ImageButton ImageAddAll;
		protected System.Web.UI.WebControls.ImageButton ImageDelAll;
		/// <summary>
		/// Employees who will receive a record; only this list is saved.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lbMemberSelected;
        /// <summary>
        /// Candidates from the employee lookup; btnOK_Click does not read it.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbMemberList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdclassid;

		/// <summary>
		/// Filled on the client by lookups; hdempids and hdempnames hold comma-separated lists
		/// matched by position.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdclassname,hdempids,hdempnames;		
		/// <summary>
		/// Permission codes joined on first load for use by the client.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden RangeCodes;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp1;		
        protected System.Web.UI.HtmlControls.HtmlImage LookUp2;
        protected System.Web.UI.HtmlControls.HtmlImage Img1;
		
		protected System.Web.UI.WebControls.DropDownList drpStatus;
		protected System.Web.UI.WebControls.LinkButton lbEmp;
		protected System.Web.UI.WebControls.LinkButton lbClass;
		protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtClassType;
        protected System.Web.UI.WebControls.TextBox txtTrainType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTrainTypeId;

        

		private void InitialServerImg()
		{
			//初始化下拉菜单
			drpStatus.Items.Add(new ListItem("","-100"));
			DataTable StatusTbl = EmpTrainNote.GetTrainNoteStatusList();
			foreach (DataRow dr in StatusTbl.Rows)
			{
				// Each status shows its Description and posts its Code, which btnOK_Click parses
				// as an int.
				drpStatus.Items.Add(new ListItem(dr["Description"].ToString(),dr["Code"].ToString()));
			}
			drpStatus.SelectedIndex = 0;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(EmpTrainNoteAdd));
			if (!IsPostBack)
			{
				InitialServerImg();	

                string[] Range = WebUtils.GetPermissionCode(new Guid("2C607B54-391A-414C-AEAC-6CC3202501FF"));
				string RangeCodeStr = string.Empty;
				// Codes are joined with commas, e.g. {"01","02"} gives "01,02"; with no codes the
				// value stays empty.
				foreach (string RangCode in Range)
				{
					if(RangeCodeStr!=string.Empty)
						RangeCodeStr+=",";
					RangeCodeStr+=RangCode;
				}

				RangeCodes.Value = RangeCodeStr;   	
			}
		}

		protected void btnOK_Click(object sender, System.EventArgs e)
		{
            if (this.hdTrainTypeId.Value == "")
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("请选择培训类型！", "009039044451"), HRResource.GetResource("请选择培训类型！", "009039044451")));
                return;
            }
            if (this.hdClassTypeId.Value == "")
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("请选择课程类型！", "009039044452"), HRResource.GetResource("请选择课程类型！", "009039044452")));
                return;
            }
			// 验证Page有效性...
			if(this.lbMemberSelected.Items.Count == 0)
			{
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("请选择职员!","009039044444"), HRResource.GetResource("请选择职员!","009039044444")));
				return;
			}

			// Index 0 is the blank placeholder added by InitialServerImg.
			if(this.drpStatus.SelectedIndex == 0)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("请选择记录状态！","009039044453"), HRResource.GetResource("请选择记录状态！","009039044453")));
				return;
			}
            Guid classid;
			try
			{
				// An empty or malformed class id throws here and is reported by the catch like any
				// insert failure.
				classid = new Guid(this.hdclassid.Value);
                ArrayList EmpIdsList = new ArrayList();
                foreach (ListItem item in this.lbMemberSelected.Items)
                {
                    EmpIdsList.Add(item.Value.Trim());
                }
                // All selected employee ids, trimmed, go in one call together with the class,
                // training type, class type and status code.
                EmpTrainNote.InsertTrainNote(EmpIdsList, classid, new Guid(this.hdTrainTypeId.Value.Trim()), new Guid(this.hdClassTypeId.Value.Trim()), int.Parse(this.drpStatus.SelectedItem.Value.Trim()));
				closewindow();
			}
			catch (Exception exc)
			{
				// The notice shows the exception's stack trace as its detail.
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("操作失败!","009039044445"), exc.StackTrace));
				return;
			}
		}
		private void lbClass_Click(object sender, System.EventArgs e)
		{
            Guid classid = new Guid(this.hdclassid.Value);
            // The type string is read as "trainTypeId|classTypeId"; null or any other shape leaves
            // the type fields unchanged.
            string type = TrainClass.GetType(classid); 
            if ( type != null)
            {
                string[] typeArr = type.Split('|');
                if (typeArr.Length == 2)
                {
                    // Names are looked up in the current culture, and the raw ids go to the hidden
                    // fields that btnOK_Click reads.
                    this.txtTrainType.Text = TrainClass.GetClassTrainTypeNameById(new Guid(typeArr[0].Trim()), CultureName.ToLower());
                    this.hdTrainTypeId.Value = typeArr[0];
                    this.txtClassType.Text = TrainClass.GetClassTypeNameById(new Guid(typeArr[1].Trim()), CultureName.ToLower());
                    this.hdClassTypeId.Value = typeArr[1];
                }
            }
		}
		private void closewindow()
		{
			ltscript.Text = "pagereturnvalue=true;window.close();";
		}
		

		private void lbEmp_Click(object sender, System.EventArgs e)
		{
          // Names and ids are paired by index, so both lists must have the same length: ids "a,b"
          // with names "Ann,Bob" add two items.
          string[] empid = hdempids.Value.Split(',');
            string[] empName = hdempnames.Value.Split(',');
            //循环判断职员是否已经存在
            for (int i = 0; i < empid.Length; i++)
            {
                ListItem tempItem = new ListItem(empName[i].ToString(), empid[i].ToString().Trim());
                // Only employees not already in the candidate list are added.
                if (!this.HasSelected2(tempItem))
                {
                    lbMemberList.Items.Add(new ListItem(empName[i].ToString(), empid[i].ToString().Trim()));
                }
            }
		}

		/// <summary>
		/// ListItem equality compares both text and value, so an item with the same id but a
		/// different name counts as new.
		/// </summary>
		protected bool HasSelected(ListItem item)
		{
			foreach (ListItem lni in this.lbMemberSelected.Items)
			{
				if(lni.Equals(item))
				{
					return true;
				}
			}
			return false;
		}

        protected bool HasSelected2(ListItem item)
        {
            foreach (ListItem lni in this.lbMemberList.Items)
            {
                if (lni.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }
		private void ImageAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (ListItem li in this.lbMemberList.Items)
			{
				if(li.Selected && !HasSelected(li))
				{
					// A copy is added, so the item's selected state in the candidate list is not
					// carried over.
					lbMemberSelected.Items.Add(new ListItem(li.Text,li.Value));
				}
			}
		}

		private void ImageDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			for(int i=0;i<lbMemberSelected.Items.Count;i++)
			{
				if (this.lbMemberSelected.Items[i].Selected)
				{
					this.lbMemberSelected.Items.RemoveAt(i);
					// Stepping back after RemoveAt rechecks the slot the next item moved into.
					// With A and B selected in A, B, C, A is removed at index 0, then B, now at
					// index 0, is removed too.
					i--;
				}		
			}
		}

		private void ImageAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (ListItem li in this.lbMemberList.Items)
			{
				if(!HasSelected(li))
				{
					// The candidate's own ListItem object is added, so one instance sits in both
					// lists.
					lbMemberSelected.Items.Add(li);
				}
			}
		}

		private void ImageDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMemberSelected.Items.Clear();
		}
		#endregion

		#region Web Form Designer generated code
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
			this.ImageAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAdd_Click);
			this.ImageDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDel_Click);
			this.ImageAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAddAll_Click);
			this.ImageDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDelAll_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.lbEmp.Click += new System.EventHandler(this.lbEmp_Click);
			this.lbClass.Click += new System.EventHandler(this.lbClass_Click);
			this.Load += new System.EventHandler(this.Page_Load);

            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }
		#endregion
	}
}
