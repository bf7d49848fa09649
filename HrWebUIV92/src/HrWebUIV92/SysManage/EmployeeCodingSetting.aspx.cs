/*
 * Manages automatic employee-code generation in three modes: 0 for off, 1 for the system default
 * rule and 2 for a user-defined rule. A separate flag controls whether codes are regenerated on
 * re-entry. On first load, Page_Load adds the two radio items, selects one from the stored mode
 * and fills a table that explains the default code layout. Both click handlers take the mode from
 * the setUseGenValue hidden field rather than from the radio list, save it with the re-entry flag,
 * and regenerate codes. Only lbSetUseGen can turn generation off or clear the codes. IsUseSysGen
 * passes the resulting mode to the markup.
 */
namespace HrWebUIV92.SysManage 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;

	/// <summary>职员代码编码设置</summary>
	public class EmployeeCodingSetting : KDBasePage
	{
		protected LinkButton lbSetUseGen;
		protected LinkButton lbGenerate;
		protected HtmlGenericControl FONT1;
		protected Table Table1;
		protected Literal message;
		protected HtmlInputHidden setUseGenValue;
		protected HtmlInputHidden clearFlag;
		protected Label state;
		protected RadioButtonList rd_selected;
		protected CheckBox ckbReInPosSystemRule;

		/// <summary>
		/// Holds the mode as "0", "1" or "2". It resets to "0" on each request, so a postback that
		/// runs neither handler renders "0".
		/// </summary>
		public string IsUseSysGen = "0";
		/// <summary>
		/// Re-read from storage on every request, postbacks included.
		/// </summary>
		public bool isExistEmpSetting;
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(EmployeeCodingSetting));

            this.isExistEmpSetting = EmployeeCoding.GetNewEmpSettingInfo();

			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                // Items are added only on first load and are restored from view state afterwards.
                // Item index 0 has value "0" (system rule) and index 1 has value "1" (user rule),
                // which differ from the stored mode numbers.
                ListItem item = new ListItem();
                item.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统默认规则", "009019027973");//系统默认规则
                item.Value = "0";
                this.rd_selected.Items.Add(item);

                item = new ListItem();
                item.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户自定义规则", "009019027974"); ;//用户自定义规则
                item.Value = "1";
                this.rd_selected.Items.Add(item);

                this.ckbReInPosSystemRule.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重新入职后自动重新生成职员代码", "009019057046");

				int useGeneral = EmployeeCoding.GetCodingSetting();

				// Stored mode 1 selects item 0. Any other positive mode, such as 2, selects item
				// 1.
				if ( useGeneral > 0)
				{
					state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已启用！","009019027965");
                    if (useGeneral == 1)
                    {
                        this.rd_selected.Items[0].Selected = true;
                    }
                    else
                    {
                        this.rd_selected.Items[1].Selected = true;
                    }

                    // The re-entry flag is read only when generation is on. When it is off, the
                    // box is simply unchecked.
                    bool check = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCoding.GetReInPosSystemRule();
                    this.ckbReInPosSystemRule.Checked = check;
				}
				else
				{
                    this.rd_selected.Items[0].Selected = false;
                    this.rd_selected.Items[1].Selected = false;
                    this.ckbReInPosSystemRule.Checked = false;
                    state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已禁用！", "009019027966");
				}

				this.IsUseSysGen =useGeneral.ToString();
				// The table text describes a ten-character layout. Per that text, birth year 1985,
				// male, joining in 2010 and first in sequence would read 85M1000001.
				Table1.Rows[0].Cells[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("位数","009019027950");
				Table1.Rows[0].Cells[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规则","009019027951");
				Table1.Rows[1].Cells[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第一，二位","009019027952");
				Table1.Rows[1].Cells[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("出生年份后两位数字","009019027953");
				Table1.Rows[2].Cells[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第三位","009019027954");
				Table1.Rows[2].Cells[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("性别代码（男为M，女为F）","009019027955");
				Table1.Rows[3].Cells[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第四，五位","009019027957");
				Table1.Rows[3].Cells[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("入司年份的后两位数字","009019027958");
				Table1.Rows[4].Cells[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("六至十位","009019027959");
				Table1.Rows[4].Cells[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统按照入司日期自动生成流水号，从00001开始","009019027960");
			}
			// Cleared on every request so the completion alert, held in the Literal's view state,
			// does not pop up again.
			message.Text="";
		}
		#endregion

		#region EmployeeCoding OnClickEvent
		
		/// <summary>生成代码</summary>
		private void lbGenerate_OnClick(object sender, System.EventArgs e)
		{
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCoding info = new EmployeeCoding();
            // The checkbox state is saved as 0 or 1 together with the mode.
            int check = 0;
            if (this.ckbReInPosSystemRule.Checked)
            {
                check = 1;
            }

			// Mode "1" saves the system rule and regenerates every code with it.
			if(setUseGenValue.Value=="1")
			{
				EmployeeCoding.SetCodingSetting(1);

                EmployeeCoding.SetReInPosSystemRule(check);

				info.GenerateAllCoding();
                this.rd_selected.Items[0].Selected = true;
				state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已启用！","009019027965");
				message.Text ="alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 生成职员代码完毕！ ","009019027967")+"');";
			}
			else if(setUseGenValue.Value=="2")
			{
				EmployeeCoding.SetCodingSetting(2);

                EmployeeCoding.SetReInPosSystemRule(check);
		
				// Here clearFlag must hold an integer string. A non-numeric value throws
				// FormatException after the mode has already been saved.
				info.GenerateAllCodingByUserRule(Int32.Parse(clearFlag.Value));
                this.rd_selected.Items[1].Selected = true;
				state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已启用！","009019027965");
				message.Text ="alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 生成职员代码完毕！ ","009019027967")+"');";
			}
			// Any other mode value changes nothing in storage, but IsUseSysGen still takes the raw
			// hidden value.
			this.IsUseSysGen =setUseGenValue.Value;
			
		}
		#endregion

		#region  设置启用系统代码生成器
		private void lbSetUseGen_OnClick(object sender, System.EventArgs e)
		{

            int check = 0;
            if (this.ckbReInPosSystemRule.Checked)
            {
                check = 1;
            }
			// The order of the checks matters: a mode of 2 or 1 wins, and clearFlag is consulted
			// only for other modes.
			if(setUseGenValue.Value=="2")
			{
				EmployeeCoding.SetCodingSetting(2);
                EmployeeCoding.SetReInPosSystemRule(check);

				EmployeeCoding info = new EmployeeCoding();
				info.GenerateAllCodingByUserRule(Int32.Parse(clearFlag.Value));
				message.Text ="alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 生成职员代码完毕！ ","009019027967")+"');";
			}
			else if(setUseGenValue.Value=="1")
			{
				EmployeeCoding.SetCodingSetting(1);
                EmployeeCoding.SetReInPosSystemRule(check);

				EmployeeCoding info = new EmployeeCoding();
				info.GenerateAllCoding();
				message.Text ="alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 生成职员代码完毕！ ","009019027967")+"');";
			}
			else if (clearFlag.Value=="true")
			{
                EmployeeCoding.SetCodingSetting(0);
                EmployeeCoding.SetReInPosSystemRule(0);
				EmployeeCoding info=new EmployeeCoding();
				info.ClearAllCoding();
			}
			else
			{
				// Generation is switched off and the re-entry flag is reset, but existing codes
				// are kept.
				EmployeeCoding.SetCodingSetting(0);
                EmployeeCoding.SetReInPosSystemRule(0);
			}

			// The mode must be numeric. A non-numeric value throws here, after the settings above
			// have been written.
			int useGeneral = int.Parse(setUseGenValue.Value);

			// This uses the same mode-to-item mapping as the first load.
			if ( useGeneral > 0)
			{
				state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已启用！","009019027965");
                if (useGeneral == 1)
                {
                    this.rd_selected.Items[0].Selected = true;
                }
                else
                {
                    this.rd_selected.Items[1].Selected = true;
                }
			}
			else
			{
                this.rd_selected.Items[0].Selected = false;
                this.rd_selected.Items[1].Selected = false;
                state.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统代码生成功能已禁用！", "009019027966");
			}
            this.IsUseSysGen =useGeneral.ToString();
		}
		#endregion


		#region OnInit
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="e"></param>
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
			this.lbGenerate.Click += new System.EventHandler(this.lbGenerate_OnClick);
			this.lbSetUseGen.Click += new System.EventHandler(this.lbSetUseGen_OnClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
