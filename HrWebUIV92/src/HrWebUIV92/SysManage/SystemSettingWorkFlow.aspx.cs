/*
 * Builds a settings table with one row per human-resources service, where an administrator chooses
 * whether each service runs through a workflow, and saves the choices when the save link is
 * clicked. Page_Load rebuilds the rows from ServiceFactory's service collection on every request,
 * so the save handler can find them on postback. Each row has a fixed layout: a label cell, a
 * radio list whose ID is the service's GUID, and, for three specific services, a third cell
 * holding a checkbox or a description. save_it_Click walks the table rows, turns each selected
 * radio option into an Enable, Both or Disable call, and stores the two checkbox settings as
 * system parameters.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.InterViewSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructureDataControl;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// SystemSettingWorkFlow 的摘要说明。
	/// </summary>
	public class SystemSettingWorkFlow : Kingdee.HR.Base.KDBasePage
	{
        #region ASP code

        protected System.Web.UI.WebControls.Table Table;
        protected LinkButton save_it;
        protected Literal ltScript;
        #endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SystemSettingWorkFlow));
            ServiceCollection sc = ServiceFactory.Instance.GetHumanServices();
            // Postback click events are raised after Load, so the rows are in place when
            // save_it_Click reads the radio lists by their position in Table.Rows.
            CreateControls(sc);
		}
        #region Create Web Control

        private void CreateControls(ServiceCollection coll)
        {
            foreach (Service s in coll)
            {
                // Cell order matters: save_it_Click expects the radio list as the first control of
                // cell 1 and any checkbox as the first control of cell 2.
                TableRow tr = new TableRow();
                TableCell c1 = new TableCell();
                c1.Attributes.Add("valign", "bottom");
                c1.Attributes.Add("width","160px");
                Label lb = new Label();
                lb.Text = s.Name + ":";
                c1.Controls.Add(lb);
                tr.Cells.Add(c1);

                TableCell c2 = new TableCell();
                RadioButtonList rblist = new RadioButtonList();
                // The radio list ID carries the service GUID, so the save handler can rebuild the
                // Guid and look the service up again.
                rblist.ID = s.ID.ToString();
                // Guid.ToString produces lowercase hexadecimal, so the ID is upper-cased before it
                // is compared with the uppercase case labels.
                switch (rblist.ID.ToUpper())
                {
                    case "51B0029C-391B-43C1-BAB9-141BA9EA9DB9"://考勤申请
                    case "29C816CC-658A-4E89-B19D-2B212FA7280D":
                    case "EFBC1D1D-8B93-494F-8D29-354D885996BC":
                    case "2260C7D0-9A6B-4905-A277-31DCAC29E4E1"://离职
                    case "B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48"://入职
                    case "063CC463-F5B4-4865-ADD7-963206A57EE8"://DD_入职审批
                    case "D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA"://社会招聘
                    case "CC23E83E-4E41-42B1-82BA-4C113949D92E"://DD_录用审批
                    case "1C879F98-047A-4F52-9169-A2735DDE5EE6"://DD_面试安排
                    case "847AE1BB-F261-4C74-B2DB-766812011B2C"://转正
                    case "4B472EDB-8AB3-4BFA-BA16-5CED7FAD41DA"://DD 转正审批
                    case "D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F"://DD 合同审批
                        // Services with the listed IDs get only two options, with values 0 and 1;
                        // every other service also gets a third option with value 2.
                        rblist.Items.Add(new ListItem(HRResource.GetResource("启用", "009019028880"), "0"));
                        rblist.Items.Add(new ListItem(HRResource.GetResource("不启用", "009019028881"), "1"));                                        
                        break;
                    default:
                        rblist.Items.Add(new ListItem(HRResource.GetResource("启用", "009019028880"), "0"));
                        rblist.Items.Add(new ListItem(HRResource.GetResource("不启用", "009019028881"), "1"));
                        rblist.Items.Add(new ListItem(HRResource.GetResource("同时并存", "009019028884"), "2"));
                break;
                }
                rblist.AutoPostBack = false;
                rblist.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
                rblist.TextAlign = TextAlign.Right;
                // The stored IsUseWorkflow maps to an option index: 1 selects option 0, 2 selects
                // option 2, and any other value selects option 1. A two-option list with a stored
                // 2 ends up with no option selected, and save_it_Click then makes no call for that
                // service, because none of its branches matches.
                if (s.IsUseWorkflow == 1)
                {
                    rblist.Items[0].Selected = true;
                    rblist.Items[1].Selected = false;
                    // The Count check keeps two-option lists from being indexed past their last
                    // item.
                    if (rblist.Items.Count >= 3)
                    {
                        rblist.Items[2].Selected = false;
                    }
                }
                else if (s.IsUseWorkflow == 2)
                {
                    rblist.Items[0].Selected = false;
                    rblist.Items[1].Selected = false;
                    if (rblist.Items.Count >= 3)
                    {
                        rblist.Items[2].Selected = true;
                    }
                }
                else
                {
                    rblist.Items[0].Selected = false;
                    rblist.Items[1].Selected = true;
                    if (rblist.Items.Count >= 3)
                    {
                        rblist.Items[2].Selected = false;
                    }
                }
                c2.Controls.Add(rblist);
                tr.Cells.Add(c2);


                Guid id = s.ID;
                if (id.ToString().ToUpper() == "51B0029C-391B-43C1-BAB9-141BA9EA9DB9")
                {
                    TableCell cCheckBox = new TableCell();
                    cCheckBox.Attributes.Add("valign", "bottom");
                    cCheckBox.Attributes.Add("width", "200px");
                    CheckBox cbIsNotSplit = new CheckBox();
                    // save_it_Click matches this ID to decide which system parameter to write.
                    cbIsNotSplit.ID = "IsATSWFSetting";
                    cbIsNotSplit.Text = HRResource.GetResource("禁用考勤工作流拆分功能", "009019054743");

                    cbIsNotSplit.AutoPostBack = false;
                    // The initial state mirrors the stored system profile flag of the same name.
                    if (BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting"))
                    {
                        cbIsNotSplit.Checked = true;
                    }
                    else
                    {
                        cbIsNotSplit.Checked = false;
                    }

                    cCheckBox.Controls.Add(cbIsNotSplit);
                    tr.Cells.Add(cCheckBox);
                }

                if (id.ToString().ToUpper() == "29C816CC-658A-4E89-B19D-2B212FA7280D")
                {
                    TableCell cDesc = new TableCell();
                    // The descCell ID lets save_it_Click skip this cell, since it holds a label
                    // rather than a checkbox.
                    cDesc.ID = "descCell";
                    cDesc.Attributes.Add("valign", "top");
                    cDesc.Attributes.Add("width", "360px");
                    Label lblDesc = new Label();
                    lblDesc.ID = "lblDesc";
                    lblDesc.Text=HRResource.GetResource("说明：勾选此参数后，可提升考勤职员假期、加班、出差、补签卡申请审批工作流的处理性能，但这四个工作流将都不再支持根据单据记录进行工作流拆分的功能。","009019056594");
                    // RowSpan 3 lets the explanation extend down beside the two rows that follow
                    // it in the rendered table.
                    cDesc.RowSpan = 3;
                    cDesc.Controls.Add(lblDesc);
                    tr.Cells.Add(cDesc);
                }
                if (s.ID.ToString().ToUpper() == "0FD0D226-6C6C-47DF-83E0-CC138203C18B")
                {
                    TableCell cLevelChgCB = new TableCell();
                    CheckBox cbLevelChg = new CheckBox();
                    // The control ID is spelled differently from the profile key
                    // IsHasPositonLevelChange, which is read below and written on save, so both
                    // spellings must be kept as they are.
                    cbLevelChg.ID = "IsHasPositionLevelChange";
                    cbLevelChg.Text = HRResource.GetResource("转正时调整职级", "009019028885");
                    cbLevelChg.AutoPostBack = false;
                    if (BaseInfo.IsSystemProfileSetTrue("IsHasPositonLevelChange"))
                    {
                        cbLevelChg.Checked = true;
                    }
                    else
                    {
                        cbLevelChg.Checked = false;
                    }

                    cLevelChgCB.Controls.Add(cbLevelChg);
                    tr.Cells.Add(cLevelChgCB);
                }
                this.Table.Rows.Add(tr);
                tr = null;
            }

        }

        #endregion

        /// <summary>
        /// Applies one radio list's selection directly, using the same option-to-operation mapping
        /// as save_it_Click. Unlike the save handler, it shows the interview warning whenever that
        /// one service is disabled, without first checking the stored state.
        /// </summary>
        private void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioButtonList rblist = (RadioButtonList)sender;

            Guid id = new Guid(rblist.ID);
            Service s = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(id);
            if (rblist.Items[0].Selected)
            {
                Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Enable);
            }
            else if (rblist.Items.Count >= 3 && rblist.Items[2].Selected)
            {
                Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Both);
            }
            else if (rblist.Items[1].Selected)
            {
                if (id.ToString().ToUpper() == "D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA")
                {
                    if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.HaveNeedViewPersons())
                    {
                        Response.Write("<script language=javascript>alert('" + HRResource.GetResource("当前有应聘人员处于未安排面试状态或正在面试状态，现在改为不走面试流程，这批人员将不能查看到！", "009019028882") + "');</script>");
                    }
                }
                Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Disable);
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
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.save_it.Click += new System.EventHandler(save_it_Click);
		}
		#endregion

        private void save_it_Click(object sender, EventArgs e)
        {
            // Every row is expected to follow the layout built by CreateControls; a row whose cell
            // 1 does not start with a radio list would fail the cast.
            foreach (TableRow tr in Table.Rows)
            {                                
                RadioButtonList rblist = (RadioButtonList)tr.Cells[1].Controls[0];
                Guid id = new Guid(rblist.ID);
                // The service is read again here, so its IsUseWorkflow below is the stored value
                // from before this save.
                Service s = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(id);
                if (rblist.Items[0].Selected)
                {
                    Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Enable);
                }
                else if (rblist.Items.Count >= 3 && rblist.Items[2].Selected)
                {
                    Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Both);
                }
                else if (rblist.Items[1].Selected)
                {
                    if (id.ToString().ToUpper() == "D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA")
                    {
                        // The pending-interview warning appears only when this service moves from
                        // enabled or both to disabled. Response.Write emits the alert script ahead
                        // of the page output, and the disable still goes ahead.
                        if (s.IsUseWorkflow == 1 || s.IsUseWorkflow == 2)
                        {
                            if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.HaveNeedViewPersons())
                            {
                                Response.Write("<script language=javascript>alert('" + HRResource.GetResource("当前有应聘人员处于未安排面试状态或正在面试状态，现在改为不走面试流程，这批人员将不能查看到！", "009019028882") + "');</script>");
                            }
                        }
                    }
                    Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.SetIsUseWorkFlow(s, ServiceOperationType.Disable);
                }

                // Only rows that have a third cell, other than the description cell, are treated
                // as checkbox rows.
                if (tr.Cells.Count > 2 && tr.Cells[2].ID != "descCell")
                {
                    // Any exception from the cast or the parameter save is discarded, and the loop
                    // moves on to the next row.
                    try
                    {
                        CheckBox cb = (CheckBox)tr.Cells[2].Controls[0];

                        if (cb.ID == "IsATSWFSetting")
                        {
                            BaseInfo.SaveSystemParamSetting("HRMS", "IsATSWFSetting", cb.Checked ? "1" : "0");
                        }
                        else if (cb.ID == "IsHasPositionLevelChange")
                        {
                            BaseInfo.SaveSystemParamSetting("HRMS", "IsHasPositonLevelChange", cb.Checked ? "1" : "0");
                        }
                    }
                    catch
                    {

                    }
                }                
            }
            // The success alert is set after the loop, whatever number of services actually
            // changed.
            ltScript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019028883") + "');";
        }
	}
}
