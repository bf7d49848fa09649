/*
 * Lets an administrator mark each employee type as counted or not counted toward position
 * headcount. Page_Load reloads the types on every request, drops those whose FInPosition is 1, 2
 * or 3, and rebuilds a label and a two-option radio list for each remaining type, with the type's
 * FieldValue as the list ID. Picking the counted option posts back at once, and it is reverted,
 * with the over-headcount positions shown in a dialog, when any position under that type already
 * exceeds its headcount. The save button then writes only the types whose choice differs from the
 * stored value or that have none stored.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;

using Kingdee.ERP.HRMS.BusinessObject.Security;
using Kingdee.ERP.HRMS.Common;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.SysManage
{
	public class EmployeeWorkTypeSetting : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Table Table;
		protected System.Web.UI.WebControls.LinkButton lbsave;
		/// <summary>
		/// Filtered employee-type rows, refilled on every request; the table builder and the save
		/// handler walk them in the same order and find each radio list by the row's FieldValue.
		/// </summary>
		protected DataRow[] drs;
		protected System.Web.UI.WebControls.Literal ltscript;
				
		public bool enableChange
		{
			get{
				// Kept in view state as text; an unset value reads as true.
				return ViewState["enableChange"] == null ? true : bool.Parse(ViewState["enableChange"].ToString());
			}
			set{
				ViewState["enableChange"] = value;
			}
		}
		#region 加载页面
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmployeeWorkTypeSetting));

            DataTable dt = Employee.GetInPositionEmployeeType();
            drs = dt.Select("FInPosition <> 2 and FInPosition <> 3 and " +
                    "FInPosition <> 1"); //除去1,2,3 的三类员工
			this.ltscript.Text = "";
			// The dynamic controls are rebuilt on every request, postbacks included, so their
			// posted selections are restored and the change and click handlers can find them.
			CreateControls();
		}
		#endregion

		#region 生成表格
		private void CreateControls()
		{	
            

			for(int i = 0;i < drs.Length;i++)
			{
                TableRow TableRow = new TableRow();
				TableCell TableCell = new TableCell();
				TableCell.Attributes.Add("valign","bottom");
				TableCell.Attributes.Add("width","160px");
				Label Label = new Label();
                Label.Text = drs[i]["Text_"].ToString() + HRResource.GetResource("：","009019028037");
				TableCell.Controls.Add(Label);
				TableRow.Cells.Add(TableCell);

				TableCell = new TableCell();
				RadioButtonList radiobuttnlist = new RadioButtonList();
                radiobuttnlist.ID = drs[i]["FieldValue"].ToString();
				radiobuttnlist.Items.Add(new ListItem(HRResource.GetResource("不作为在编员工类别","009019028032"),"0"));
				radiobuttnlist.Items.Add(new ListItem(HRResource.GetResource("作为在编员工类别","009019028033"),"1"));

				radiobuttnlist.SelectedIndexChanged+=new EventHandler(RadioButtonList1_SelectedIndexChanged);
				radiobuttnlist.AutoPostBack = true;
				radiobuttnlist.RepeatDirection = RepeatDirection.Horizontal;
				radiobuttnlist.TextAlign = TextAlign.Right;
				// Only a value whose text is "false" in any case selects the first option; any
				// other text, including an empty one, selects the second.
				if(drs[i]["InPositionNumber"] == null || drs[i]["InPositionNumber"].ToString().ToLower().Trim() == "false")
				{
					radiobuttnlist.Items[0].Selected = true;
					radiobuttnlist.Items[1].Selected = false;
				}
				else
				{
					radiobuttnlist.Items[0].Selected = false;
					radiobuttnlist.Items[1].Selected = true;
				}
								
				TableCell.Controls.Add(radiobuttnlist);
				TableRow.Cells.Add(TableCell);
				this.Table.Rows.Add(TableRow);
				TableRow = null;
			}
		}
		#endregion

		#region 保存
		private void lbsave_Click(object sender, System.EventArgs e)
		{
			for(int i = 0; i < drs.Length; i++)
			{
                // Finds the list that CreateControls built for this row under the same FieldValue
                // ID; it always starts with one option selected.
                RadioButtonList rbl = (RadioButtonList)Table.FindControl(drs[i]["FieldValue"].ToString());
				bool tempBool = false;
				if(rbl.SelectedItem.Value == "1")
				{
					tempBool = true;
				}
                // Types with no stored value, or whose choice differs from it, are written; a
                // stored value must parse as a boolean.
                if (drs[i]["InPositionNumber"] == DBNull.Value || tempBool != bool.Parse(drs[i]["InPositionNumber"].ToString()))
				{
                    // FieldValue must parse as a 16-bit integer, the same text the change handler
                    // parses from the list ID. For example, a type stored as "False" whose list
                    // now reads "1" differs, so SetIsInPositionNumber(s, true) runs.
                    Int16 s = Int16.Parse(drs[i]["FieldValue"].ToString());
					if(rbl.Items[1].Selected)
					{
					
						Employee.SetIsInPositionNumber(s,true);
					}
					else if(rbl.Items[0].Selected)
					{
						Employee.SetIsInPositionNumber(s,false);
					}
				}
			}
            
			this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功！","009019028036") + "');";
		}
		#endregion

		/// <summary>
		/// 用于处理单选框选择的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RadioButtonList rbl = (RadioButtonList)sender;
			// The list ID is the type's FieldValue, so parsing it recovers the employee-type key.
			Int16 id = Int16.Parse(rbl.ID);
			// Only a switch to the counted option is checked; switching back to not counted goes
			// through without a query.
			if(rbl.Items[1].Selected)
			{
				DataTable pos_dt = null;
				//获取属于选中职员类型下在编员工数量超过职位编制的职位
				pos_dt = Employee.OverrunNumberPositions(id.ToString());
				if(pos_dt != null && pos_dt.Rows.Count > 0)
				{
					StringBuilder sb = new System.Text.StringBuilder();
					for(int i = 0;i < pos_dt.Rows.Count;i++)
					{
						sb.Append(HRResource.GetResource("职位：[","009019028034") + pos_dt.Rows[i]["positionName"].ToString() + "]");
						sb.Append("<br>");
					}	
					string ErrMsg = this.Server.UrlEncode(HRResource.GetResource("在编人数大于职位编制，请在职位体系中修改职位编制再进行此操作！","009019028031"));
					// The list of over-headcount positions goes into session state under
					// HumanSystemError, while only the URL-encoded summary message travels in the
					// query string.
					this.Session["HumanSystemError"] = sb.ToString();
					string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg;
					this.ltscript.Text = "MsgWindow(\""+ url + "\",'" + HRResource.GetResource("修改失败","009019028035") + "');";
					// Reverting to the first option keeps the refused choice out of the next save.
					rbl.SelectedIndex = 0;
					this.enableChange = false;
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbsave.Click += new EventHandler(this.lbsave_Click);
		}
		#endregion
	}
}
