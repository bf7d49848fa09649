/*
 * Add/edit dialog for a business object. On the first request an id in the request loads that
 * object into the text boxes. Every postback builds a new object from the boxes and adds it under
 * a fresh Guid when there is no id, or updates the object with that id. Its result goes back to
 * the browser as script in ltScript.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	public class WfObjectEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbCode;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbName;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbAlias;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbTable;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbAssembly;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox tbClass;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btOK;
		protected System.Web.UI.WebControls.CheckBox chkContinue;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btCancel;
		protected System.Web.UI.WebControls.Literal ltScript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(WfObjectEdit));
			string id = Request["id"];

			if (!IsPostBack)
			{
				chkContinue.Text = HRResource.GetResource("连续添加", "009001024326");

                if (id != null)
                {
					BusinessObject obj = new BusinessObject(ConnectionInfo, id);
                    // If the loaded object has no ID, the boxes stay empty.
                    if (obj.ID != null)
					{
						tbCode.Text = obj.Code;
						tbName.Text = obj.Name;
						tbAlias.Text = obj.Alias;
						tbTable.Text = obj.Table;
						tbAssembly.Text = obj.AssemblyName;
						tbClass.Text = obj.ClassName;
						// Continuous adding only applies when creating, so the checkbox is hidden
						// while editing.
						chkContinue.Visible = false;
					}
				}
			}
			else
			{
                // Every postback runs the save.
                BusinessObject obj = new BusinessObject();
                obj.Code = tbCode.Text;
				obj.Name = tbName.Text;
				obj.Alias = tbAlias.Text;
				//The Table can be null
				if(tbTable.Text =="")
					obj.Table = Guid.Empty.ToString();
				else
					obj.Table = tbTable.Text;

				obj.AssemblyName = tbAssembly.Text;
				obj.ClassName = tbClass.Text;
                // The business type is taken from the request on each save, for both add and
                // update.
                obj.BusinessTypeID = Request["businesstypeid"];

                try
				{
					// Whether an id is in the request decides between add and update.
					if(id == null)
					{
						obj.ID = System.Guid.NewGuid().ToString();
                        obj.Add(ConnectionInfo, (System.EnterpriseServices.ITransaction)null);

						// Unchecked, the dialog closes. Checked, the boxes are cleared for the
						// next entry and the dialog stays open after a success alert. returnVal is
						// 'ok' in both cases.
						if(!chkContinue.Checked)
						{
							ltScript.Text = "returnVal = 'ok';close();";
						}
						else
						{
							tbCode.Text =	"";
							tbName.Text =	"";
							tbAlias.Text =	"";
							tbTable.Text =	"";
							tbAssembly.Text =	"";
							tbClass.Text =	"";

							ltScript.Text = "returnVal = 'ok';alert('" + HRResource.GetResource("保存成功！", "009001025010") + "');";
						}
						
					}
					else
					{
						obj.ID = id;
                        obj.Update(ConnectionInfo, (System.EnterpriseServices.ITransaction)null);
						ltScript.Text = "returnVal = 'ok';close();";
					}
				}
				catch(Exception ex)
				{
					// On failure no returnVal is set and the entered values stay in the boxes, so
					// the user can correct them and save again.
					ltScript.Text = "alert(" + EscapeString(ex.Message) + ");";
				}
			}
		}
		/// <summary>
		/// Handlers are attached and button captions set before the base OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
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
            this.btOK.Text = HRResource.GetResource("确定", "009001024329");
            this.btCancel.Text = HRResource.GetResource("取消", "009001024330");     
		}
	}
}
