/*
 * Lists exam papers for the training module and lets the user query them, delete them and export
 * them to other organisational units. On the first request, Page_Load checks the "px" group with
 * CheckDog, sets the grid headers, stores permission codes in a hidden field and binds the grid.
 * The grid rows come from dgItemList_GetDatasource via KDGrid1_GetDataSource, filtered by the
 * user's ranges and by the condition and sort held in a hidden field. Delete removes a paper's
 * items and then the paper. Export copies the selected paper and its items into each chosen unit
 * that has no paper of that name yet.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage {
	/// <summary>
	/// PaperList 的摘要说明。
	/// </summary>
	public class PaperList : Kingdee.HR.Base.KDBasePage {
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.LinkButton lbExport;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Rangecodes;
		protected System.Web.UI.WebControls.LinkButton LinkDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectcompanyids;

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e) {
			// Condition holds "condition|sort". An empty value becomes "|", so both parts are
			// empty strings; any nonempty value must contain a '|' for conditions[1] to exist.
			string condition = this.Condition.Value;
			if (condition == "") {
				condition = "|";
			}
			string[] conditions = condition.Split('|');
			this.KDGrid1.DataSource = this.dgItemList_GetDatasource(conditions[0], conditions[1]);
			this.KDGrid1.DataKeyField = "ID";
		}

		/// <summary>
		/// Set from the query string only on the first request. Each postback is served by a new
		/// page instance, so con is null then.
		/// </summary>
		protected string con;

		private void InitialGrid() {
			this.KDGrid1.Columns[1].HeaderText = HRResource.GetResource("试卷名称", "009039044687");
			this.KDGrid1.Columns[2].HeaderText = HRResource.GetResource("公司或部门", "009039044726");
			this.KDGrid1.Columns[3].HeaderText = HRResource.GetResource("题目数量", "009039044727");
			this.KDGrid1.Columns[4].HeaderText = HRResource.GetResource("试卷总分", "009039044728");
			this.KDGrid1.Columns[5].HeaderText = HRResource.GetResource("建立时间", "009039044729");
			this.KDGrid1.Columns[6].HeaderText = HRResource.GetResource("是否使用", "009039044730");
			this.KDGrid1.Columns[7].HeaderText = HRResource.GetResource("试卷来源", "009039044731");
		}

		private void Page_Load(object sender, System.EventArgs e) {
            this.PrepareResources(typeof(PaperList));
            this.MyBanner1.text = HRResource.GetResource("试卷管理", "009039044725");
			if(!this.IsPostBack) {
				try {
					SystemManager.LoginLib.CheckDog("px");
				} catch (Exception ex) {
					RedirectErrorPage(this, ex);
					return;
				}
				this.InitialGrid();
				
				con=Request["condition"];

				#region 获取权限值
				// Codes for this feature are joined with commas into the Rangecodes hidden field,
				// e.g. {"01","02"} gives "01,02". An empty array leaves the field empty.
				string[] rangs = WebUtils.GetPermissionCode(new Guid("AB9001A8-9911-4224-B148-0057906B36A1"));
				string rangCodes = string.Empty;
				foreach (string code in rangs) {
					if (rangCodes != string.Empty) {
						rangCodes += ",";
					}
					rangCodes += code;
				}
				this.Rangecodes.Value = rangCodes;
				#endregion

				this.KDGrid1.RegisteRequireGenerateAttribute("itemAmount", "ItemAmount");
				this.KDGrid1.RegisteRequireGenerateAttribute("itemIsUsed", "IsUsed");
				this.KDGrid1.RegisteRequireGenerateAttribute("itemName", "Name");
				this.KDGrid1.DataBind();
			}
		}

		protected ICollection dgItemList_GetDatasource(string condition, string sort) {
			#region 初始化不加载列表
			// A query value of "init" shows an empty list on first display. Because con is null on
			// postbacks, a later query loads real data.
			if (con=="init") {
				return new ArrayList();
			}
			#endregion
			#region 模块功能权限
			Guid functionID = new Guid("2A316BE0-BF0A-4E92-A3CE-84CC6D0E5B27");

			// The listing uses the user's ranges for a different feature id than the one whose
			// codes go into Rangecodes.
			string[] ranges = WebUtils.GetUserPermissionRanges(functionID);
			ArrayList itemList = Paper.GetPaperList(ranges, condition, sort);
			#endregion

			return itemList;
		}

		/// <summary>
		/// 试卷状态
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected string GetStatusName(Paper p) {
			string statusName =HRResource.GetResource("未使用", "009039044732");
			// Only IsUsed 1 counts as used; any other value shows as unused.
			if (p.IsUsed == 1) {
				statusName = HRResource.GetResource("已使用", "009039044733");
			}
			return statusName;
		}
		/// <summary>
		/// 建立时间
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected string GetCreateDate(Paper p) {
			string createDate = "";
			createDate = p.CreateDate.ToShortDateString();
			return createDate;
		}
		/// <summary>
		/// 试卷来源
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected string GetOriginName(Paper p) {
			string originName = HRResource.GetResource("自建", "009039044734");
			// Origin 1 marks a copy made by export; any other value shows as self-built.
			if (p.Origin == 1) {
				originName = HRResource.GetResource("上级导出", "009039044735");
			}
			return originName;
		}
		/// <summary>
		/// 试卷来源单位
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected string GetUnitName(Paper p) {
			string unitName = "";
			// The unit is looked up once for each row this is called for.
			OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(p.UnitID);
			unitName = unit.FullName;
			return unitName;
		}

		private void LinkDelete_Click(object sender, System.EventArgs e) {
			try {
				// delete is passed to RunInTransaction.Run. If it throws, a warning shows the
				// exception message, and the grid rebinds either way.
				RunInTransaction gun = new RunInTransaction();//定义事务
				RunInTransactionDelegate del = new RunInTransactionDelegate(delete);
				gun.Run(del);
			} catch (Exception ex) {
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
			}
			this.KDGrid1.DataBind();
		}

		private void delete() { //执行删事务
			// selectedids must hold exactly one Guid. The paper's items are deleted before the
			// paper itself.
			string ID = this.selectedids.Value;
			ArrayList itemList = Paper.GetItemList(new Guid(ID));
			foreach (PaperItem pi in itemList) {
				pi.Delete();
			}
			Paper p = new Paper(new Guid(ID));
			p.Delete();
		}

		private void LbQuery_Click(object sender, System.EventArgs e) {
			this.KDGrid1.DataBind();
		}

		private void export() {
			string pname = "";
			string companyids = this.selectcompanyids.Value;
			// Same copy logic as lbExport_Click, but without counting or messages.
			string[] unitids = companyids.Split(',');
			//先增加试卷选试卷题目
			string pid = this.selectedids.Value;
			Paper oldpaper = new Paper(new Guid(pid));
			pname = oldpaper.Name;
			//依次增加公司档案对照公司
			foreach (string id in unitids) {//id是公司ID
				if (!Paper.IsHasExportToUnit(pname, new Guid(id))) {
					Paper p = new Paper();
					Guid pID = Guid.NewGuid();
					p.ID = pID;
					p.UnitID = new Guid(id);
					p.Name = oldpaper.Name;
					p.CreateDate = oldpaper.CreateDate;
					p.TotalScore = oldpaper.TotalScore;
					p.ItemAmount = oldpaper.ItemAmount;
					p.Origin = 1;//导出的
					p.IsUsed = 0;//未使用
					p.Save();
					//增加试卷对应的题目
					ArrayList itemList = Paper.GetItemList(new Guid(pid));
					foreach (PaperItem oldpi in itemList) {
						PaperItem newpi = new PaperItem();
						newpi.ID = Guid.NewGuid();
						newpi.PaperID = pID;
						newpi.Number = oldpi.Number;
						newpi.Name = oldpi.Name;
						newpi.Content = oldpi.Content;
						newpi.Score = oldpi.Score;
						newpi.Answer = oldpi.Answer;
						newpi.Save();
					}
				}
			}
		}

		private void lbExport_Click(object sender, System.EventArgs e) {
			string msg=HRResource.GetResource("导出成功！", "009039044736");
			try {
				string pname = "";
				string companyids = this.selectcompanyids.Value;
				string[] unitids = companyids.Split(',');
				//先增加试卷选试卷题目
				string pid = this.selectedids.Value;
				Paper oldpaper = new Paper(new Guid(pid));
				pname = oldpaper.Name;
				// These saves are not passed to RunInTransaction, so copies made before an
				// exception stay saved.
				int exportnum = 0;
				string names = "";
				//依次增加公司档案对照公司
				foreach (string id in unitids) {//id是公司ID
					// A unit that already has a paper with this name is skipped, so repeating an
					// export adds no duplicates there.
					if (!Paper.IsHasExportToUnit(pname, new Guid(id))) {
						Paper p = new Paper();
						// The copy gets a new id, the target unit, origin 1 and the unused state,
						// and keeps the source's name, creation date, total score and item count.
						Guid pID = Guid.NewGuid();
						p.ID = pID;
						p.UnitID = new Guid(id);
						p.Name = oldpaper.Name;
						p.CreateDate = oldpaper.CreateDate;
						p.TotalScore = oldpaper.TotalScore;
						p.ItemAmount = oldpaper.ItemAmount;
						p.Origin = 1;//导出的
						p.IsUsed = 0;//未使用
						p.Save();
						//增加试卷对应的题目
						ArrayList itemList = Paper.GetItemList(new Guid(pid));
						// exportnum and names grow once for each unit that receives a copy. With
						// three units, one of which already had paper "X", the count is 2 and
						// names is "X,X".
						exportnum++;
						if (names != "") {
							names += ",";
						}
						names += oldpaper.Name;
						// Each item is copied with a new id and points at the new paper.
						foreach (PaperItem oldpi in itemList) {
							PaperItem newpi = new PaperItem();
							newpi.ID = Guid.NewGuid();
							newpi.PaperID = pID;
							newpi.Number = oldpi.Number;
							newpi.Name = oldpi.Name;
							newpi.Content = oldpi.Content;
							newpi.Score = oldpi.Score;
							newpi.Answer = oldpi.Answer;
							newpi.Save();
						}
					}
				}
				if(exportnum>0){
					this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", msg, names));
				}
				// Zero copies means every chosen unit already had a paper with this name.
				if(exportnum==0){
					this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("已存在同名的试卷！", "009039044617"), HRResource.GetResource("已存在同名的试卷！", "009039044617")));
				}
				this.KDGrid1.DataBind();
			} catch (Exception ex) {
				// An empty or malformed paper or unit id throws from the Guid constructor and ends
				// up here.
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",HRResource.GetResource("操作失败!", "009039044445"), ex.StackTrace));
			}

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.lbExport.Click += new System.EventHandler(this.lbExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);

		}
		#endregion
	}
}
