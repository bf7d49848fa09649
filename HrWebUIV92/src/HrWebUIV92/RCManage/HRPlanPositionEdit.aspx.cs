/*
 * Adds or edits one position entry of a human-resource plan. Page_Load fills a comma-joined
 * permission code list and the validator messages. On first load it fills RequirementType with six
 * types and, when a "pid" is given, InitialControlValue loads that entry. RequirementType's
 * selected index is used directly as the entry's PlanType, so the item order must stay 0 to 5.
 * BtnOk_Click checks for duplicates and checks the entered numbers against the position's
 * establishment, sometimes through a two-submit confirmation carried in hdConfirmFlag. It then
 * saves and either resets the form for another entry or redirects to the list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using HrWebUIV92;
using DropDownList = System.Web.UI.WebControls.DropDownList;

namespace HrWebUIV92.RCManage
{
	public class HRPlanPositionEdit : KDBasePage
	{
		protected KDErpButton imgCancel;
		protected TextBox TxtPosition;
		protected TextBox AppDept;
		protected RequiredFieldValidator Position_RFV;
		protected TextBox NeedingPersonNumber;
		protected RequiredFieldValidator Number_RFV;
		protected RegularExpressionValidator Number_REV;
		protected TextBox TxtEmp;
		protected RequiredFieldValidator EmpNumber_RFV;
		protected RegularExpressionValidator EmpNumber_REV;
		protected TextBox TxtTempEmp;
		protected RequiredFieldValidator TempEmpNumber_RFV;
		protected RegularExpressionValidator TempEmpNumber_REV;
		protected TextBox Reason;
		protected TextBox PositionDescription;		
		protected CheckBox ContinuChk;
		protected Label Status;
		protected KDErpButton BtnOk;
		protected DropDownList RequirementType;
		protected Label PosInfo;
		protected LinkButton LbRefresh;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenPositionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hiddenappdeptid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden planid;	
		protected System.Web.UI.HtmlControls.HtmlInputHidden rangeCodes;	
		protected System.Web.UI.HtmlControls.HtmlInputHidden _pid;	
		/// <summary>
		/// Stays Guid.Empty until it is set on first load from an entry whose type is not 2, or at
		/// save from HiddenPositionID; the over-establishment setting checks read it.
		/// </summary>
		private Guid _positionId = Guid.Empty;
		/// <summary>
		/// "1" means the user accepted the confirmation prompt; it is reset to "0" after a
		/// continuous add and after any exception.
		/// </summary>
		protected HtmlInputHidden hdConfirmFlag;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// Set only on first load; isworkflow stays null unless the "workflow" parameter is "true".
		/// </summary>
		protected string isview;
		protected string isworkflow;
		protected CheckBox IsPrincipalPosition;
		protected Label txtPositionSetting;
		protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HRPlanPositionEdit), true);
			// Joins the codes granted for a fixed permission Guid into one comma-separated string,
			// e.g. {"A","B"} gives "A,B", and an empty array gives "".
			string[] CodeArray = WebUtils.GetPermissionCode(new Guid("0c927c6a-6fd9-43dc-b713-c235da6ae15b"));
			string CodeString = string.Empty;
			foreach (string Code in CodeArray)
			{
				if (CodeString != string.Empty)
				{
					CodeString += ",";
				}
				CodeString += Code;
			}
			rangeCodes.Value = CodeString;
            this.MyBanner1.text = HRResource.GetResource("职位信息录入", "009039046868");
			Number_RFV.ErrorMessage = HRResource.GetResource("必填项！", "009039044251");
			Number_REV.ErrorMessage = HRResource.GetResource("人数有误！", "009039046880");
			EmpNumber_RFV.ErrorMessage = HRResource.GetResource("必填项！", "009039044251");
			EmpNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！", "009039046880");
			Position_RFV.ErrorMessage = HRResource.GetResource("必填项！", "009039044251");
			TempEmpNumber_RFV.ErrorMessage = HRResource.GetResource("必填项！", "009039044251");
			TempEmpNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！", "009039046880");
			ContinuChk.Text = HRResource.GetResource("连续添加", "009039044254");
			this.IsPrincipalPosition.Text = HRResource.GetResource("组织单元负责人职位", "009039046891");
            
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// The values 0 to 5 stand for expand establishment, reduce establishment, add
				// position, remove position, add staff and reduce staff. Save and load both use
				// SelectedIndex as the type, so this order is relied on.
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("扩大编制", "009039046870"),"0"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("缩减编制", "009039046871"),"1"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("增加职位", "009039045526"),"2"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("减少职位", "009039046872"),"3"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("增加职员", "009039045522"),"4"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("减少职员", "009039046873"),"5"));
				RequirementType.SelectedIndex=0;
				planid.Value = Request["planid"];
				_pid.Value = Request["pid"];
				LookUp.Visible = true;
				LookUp2.Visible = false;
				TxtPosition.CssClass = "f7textbox";
				// Runs after the defaults above so that an existing entry can override the lookup
				// and style settings; the view and workflow flags that follow take precedence over
				// both.
				InitialControlValue();
				isview="false";
				if(Request["flag"]=="view")
				{
					isview="true";
					LookUp.Visible = false;
					LookUp2.Visible = false;
				}
				if(Request["workflow"]=="true")
				{
					isworkflow="true";
					this.NeedingPersonNumber.Enabled=false;
					this.TxtEmp.Enabled=false;
					this.TxtTempEmp.Enabled=false;
					this.Reason.Enabled=false;
					this.PositionDescription.Enabled=false;
					
					this.ltscript.Text = "validdate.enabled=false;";
                    this.MyBanner1.text = HRResource.GetResource("查看规划", "009039045967");
				}
                // An add-position entry (type 2) has no real position, so _positionId stays Empty
                // and the setting text is requested for Empty.
                if (_pid.Value.Length > 0)
                {
                    HRPlanPosition myPP = new HRPlanPosition(new Guid(_pid.Value));
                    if (myPP.PlanType != 2)
                    {
                        _positionId = myPP.PositionID;
                    }
                    txtPositionSetting.Text = BaseInfo.GetPositionSettingText(_positionId);
                }
			}
		}
        /// <summary>
        /// With no "pid" this only sets the date to today. Otherwise it loads the entry, fills the
        /// department, position and numbers, locks RequirementType and hides ContinuChk, so
        /// continuous entry is offered only for new entries.
        /// </summary>
        private void InitialControlValue()
		{
			string appDeptId ="";
			if(_pid.Value=="")
			{
				this.HiddenDate.Value=System.DateTime.Today.ToShortDateString();
			}
			else
			{
				HRPlanPosition myHRPlanPos = new HRPlanPosition(new Guid(_pid.Value));
				if(myHRPlanPos.UnitID.ToString()!="00000000-0000-0000-0000-000000000000")
				{
					OrganizationalUnit rOrganizationalUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(myHRPlanPos.UnitID.ToString()));
					this.AppDept.Text=rOrganizationalUnit.Name;
					appDeptId = myHRPlanPos.UnitID.ToString();
				}
				else
				{
                    AppDept.Text = "";
                    if (myHRPlanPos.ReqID != Guid.Empty)
                    {
                        // Only the first row is read, with column 0 as the unit id and column 1 as
                        // its name.
                        DataTable dt = HRPlanPosition.GetUnitNameFromReqApplication(myHRPlanPos.ID);
                        if (dt.Rows.Count > 0)
                        {
                            this.AppDept.Text = dt.Rows[0][1].ToString();
                            appDeptId = dt.Rows[0][0].ToString();
                        }
                    }
				}
			
				LookUp.Visible = true;
				LookUp2.Visible = false;
				// Works only because the item index equals the stored PlanType value.
				this.RequirementType.SelectedIndex=myHRPlanPos.PlanType;
				switch(myHRPlanPos.PlanType)
				{
					case 0:
						this.TxtPosition.Text=myHRPlanPos.PositionName;
						break;
					case 1:
						this.TxtPosition.Text=myHRPlanPos.PositionName;
						break;
					case 2:
						this.LookUp.Visible=false;
						this.LookUp2.Visible=true;
						this.TxtPosition.Text=myHRPlanPos.PositionName;
						this.TxtPosition.CssClass="kdtext";
						// One to nine digits with a leading zero allowed, so 0 passes, unlike the
						// "[1-9]..." default set when the type changes.
						this.Number_REV.ValidationExpression="[0-9](\\d){0,8}";
						break;
					case 3:
						this.TxtPosition.Text=myHRPlanPos.PositionName;
						this.LookUp.Visible=true;
						// When editing a remove-position entry, the person number is locked along
						// with its validator.
						if(Request["flag"]!=null && Request["flag"].ToLower()=="edit")
						{
							NeedingPersonNumber.Enabled = false;
							Number_REV.Enabled=false;
						}
						break;
					case 4:
						Position rPosition=new Position(myHRPlanPos.PositionID);
						this.TxtPosition.Text=rPosition.Name;
						this.HiddenPositionID.Value=myHRPlanPos.PositionID.ToString();
						this.TxtEmp.Text=myHRPlanPos.PlanEmpNumber.ToString();
						this.TxtTempEmp.Text=myHRPlanPos.PlanTempEmpNumber.ToString();
						this.TxtEmp.Enabled=true;
						this.TxtTempEmp.Enabled=true;
						break;
					case 5:
						Position rPosition2=new Position(myHRPlanPos.PositionID);
						this.TxtPosition.Text=rPosition2.Name;
						this.HiddenPositionID.Value=rPosition2.ID.ToString();
						this.TxtEmp.Text=myHRPlanPos.PlanEmpNumber.ToString();
						this.TxtTempEmp.Text=myHRPlanPos.PlanTempEmpNumber.ToString();
						this.TxtEmp.Enabled=true;
						this.TxtTempEmp.Enabled=true;
						this.Number_REV.ValidationExpression="[0-9](\\d){0,8}";
						break;
				}
				this.RequirementType.Enabled=false;
				this.NeedingPersonNumber.Text=myHRPlanPos.PlanNumber.ToString();
				this.HiddenDate.Value=myHRPlanPos.EnableDate.ToShortDateString();
				this.PositionDescription.Text=myHRPlanPos.PositionDesc;
				this.Reason.Text=myHRPlanPos.Reason;
				// Runs after the switch, so the hidden field always ends up holding the entry's
				// stored PositionID.
				this.HiddenPositionID.Value=myHRPlanPos.PositionID.ToString();
				this.Hiddenappdeptid.Value=appDeptId;
				this.ContinuChk.Visible=false;
				if (myHRPlanPos.IsPricipalPos == 1)
				{
					this.IsPrincipalPosition.Checked = true;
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
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.LbRefresh.Click += new System.EventHandler(this.LbRefresh_Click);
			this.RequirementType.SelectedIndexChanged += new System.EventHandler(this.RequirementType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
			imgCancel.Text = HRResource.GetResource("取消", "009039044262");
			BtnOk.Text = HRResource.GetResource("确定", "009039044261");
		}
        #endregion

		/// <summary>
		/// The order is: date present, duplicate checks, integer parsing, per-type establishment
		/// checks, then save. Any exception, such as a non-numeric count or an empty id, is caught
		/// and shown in Status.
		/// </summary>
		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(HiddenPositionID.Value.Length>0)
				{
					this._positionId = new Guid(HiddenPositionID.Value);
				}
				if(this.HiddenDate.Value=="")
				{
					string strMsg=HRResource.GetResource("生效时间不能为空！", "009039046886");
					this.Status.ForeColor = Color.Red;
					this.Status.Text=strMsg;
					return;
				}
				int ReqType=this.RequirementType.SelectedIndex; 
				if(ReqType == 2 )
				{
					// Add position runs two name checks: first whether the name exists at all,
					// then whether this plan already has it, excluding the current entry (Empty
					// for a new one).
					if(HRPlanPosition.IsExistPosName(this.TxtPosition.Text))
					{
						string strMsg = HRResource.GetResource("新增职位已存在，不能增加这个职位！", "009039046887");
						this.Status.ForeColor = Color.Red;
						this.Status.Text=strMsg;
						return;
					}
					else
					{
						Guid _planid =new Guid(planid.Value.ToString());
						Guid _pid2;
						if(_pid.Value!="")
						{
							_pid2 = new Guid(_pid.Value.ToString());
						}
						else
						{
							_pid2 =Guid.Empty;
						}
						if(HRPlanPosition.IsExistPosName(this.TxtPosition.Text,_planid,_pid2))
						{
							string strMsg = HRResource.GetResource("当前人力规划已规划了这个职位，不能再次规划这个职位！", "009039046888");
							this.Status.Text=strMsg;
							this.Status.ForeColor = Color.Red;
							return;
						}
					}
				}
				else
				{
					Guid _planid =new Guid(planid.Value.ToString());
					Guid _pid2;
					if(_pid.Value!="")
					{
						_pid2 = new Guid(_pid.Value.ToString());
					}
					else
					{
						_pid2 =Guid.Empty;
					}
					// Other types check for duplicates by position id within the plan; an empty
					// HiddenPositionID makes the Guid constructor throw, which lands in the catch.
					if(HRPlanPosition.IsExistPosID(new Guid(HiddenPositionID.Value),_planid,_pid2))
					{
						string strMsg = HRResource.GetResource("当前人力规划已规划了这个职位，不能再次规划这个职位！", "009039046888");
						this.Status.ForeColor = Color.Red;
						this.Status.Text=strMsg;
						return;
					}
				}
				// All three counts are parsed for every type, so the employee boxes must still
				// hold integers when unused; they default to "1".
				int pnumb = int.Parse(NeedingPersonNumber.Text);
				int pnumb2 = int.Parse(TxtEmp.Text);
				int pnumb3 = int.Parse(TxtTempEmp.Text);
				DateTime lTime = System.DateTime.Parse(HiddenDate.Value);
				string lReason=this.Reason.Text;
				string lPosdesc=this.PositionDescription.Text;
				HRPlan rplan=new HRPlan(new Guid(planid.Value));
				Guid _appDeptID=Guid.Empty;
				int _cmpent=0;
				if(ReqType!=2)
				{
					// _cmpent is the position's establishment number; the entry's department is
					// taken from the position rather than from the form.
					Position rPosition=new Position(new Guid(HiddenPositionID.Value));
					//职位编制人数
					_cmpent=rPosition.Number;
					_appDeptID=rPosition.OrgUnitID;

					if(ReqType==1 || ReqType==5)
					{
						// Applies to types 1 and 5, e.g. an establishment of 5 with a reduction of
						// 6 gives -1 and is rejected.
						if((_cmpent-pnumb)<0)
						{
							string strMsg = HRResource.GetResource("缩编数不能大于职位编制数，请重设！", "009039046896");
							this.Status.ForeColor=Color.Red;
							this.Status.Text=strMsg;
							this.ClearConfirmScript();
							return;
						}
					}
					if(ReqType==4 || ReqType==5)
					{
						if(pnumb2==0 && pnumb3==0)
						{
							string strMsg = HRResource.GetResource("增(减)编制(非编制)人数不能都为0，请重设！", "009039046854");
							this.Status.ForeColor = Color.Red;
							this.Status.Text=strMsg;
							this.ClearConfirmScript();
							return;
						}
					}
					if(ReqType==5)
					{
						// curLate is the in-establishment head count, and Owners.Count minus
						// curLate is the non-establishment count, e.g. 8 owners with 6 in
						// establishment leaves 2, so reducing non-establishment staff by 3 is
						// rejected.
						int curLate = rPosition.InNumberOwners.Count;
						if(rPosition.Owners.Count-curLate<pnumb3)
						{
							string strMsg = HRResource.GetResource("减少非编制人数必须不大于职位非编制人数，请重设！", "009039046890");
							this.Status.ForeColor = Color.Red;
							this.Status.Text=strMsg;
							this.ClearConfirmScript();
							return;
						}
						if(curLate<pnumb2)
						{
							string strMsg = HRResource.GetResource("减少编制人数必须不大于职位在编人数，请重设！", "009039046852");
							this.Status.ForeColor = Color.Red;
							this.Status.Text=strMsg;
							this.ClearConfirmScript();
							return;
						}
                        // Example: establishment 10 reduced by 2 leaves 8, while 9 in
                        // establishment reduced by 0 leaves 9. Since 8 < 9, this is blocked unless
                        // the position allows exceeding its establishment.
                        if (_cmpent - pnumb < curLate - pnumb2)
                        {
                            if (!BaseInfo.IsPositionSettingCanBeyond(this._positionId))
                            {
                                string strMsg = HRResource.GetResource("（职位编制人数）减去（缩编数）不能小于（在编人数）减去（减少在编人数），请重设。", "009039046894");
                                this.Status.ForeColor = Color.Red;
                                this.Status.Text = strMsg;
                                this.ClearConfirmScript();
                                return;
                            }
                            // Saving continues only when hdConfirmFlag is "1"; otherwise a
                            // SetConfirmFlag call carrying the message is written out and nothing
                            // is saved on this submit.
                            if (this.hdConfirmFlag.Value != "1")
                            {
                                this.WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（职位编制人数）减去（缩编数）可以小于（在编人数）减去（减少在编人数），您真要确定吗？", "009039046895"));
                                return;                            
                            }
                        }
					}
					// Add staff, e.g. 6 in establishment plus 3 added is 9, which is more than
					// establishment 7 plus expansion 1 (8), so it is rejected or needs
					// confirmation.
					if((pnumb2+rPosition.InNumberOwners.Count)>(pnumb+_cmpent) && ReqType==4)
					{
						if(!BaseInfo.IsPositionSettingCanBeyond(this._positionId) )
						{
							string strMsg = HRResource.GetResource("（增加在编人数）和（在编人数）之和不能大于（编制数）和（扩大编制数）之和，请重设。", "009039046855");
							this.Status.ForeColor = Color.Red;
							this.Status.Text=strMsg;
							this.ClearConfirmScript();
							return;
						}
						else
						{
							if(this.hdConfirmFlag.Value!="1")
							{
								this.WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（增加在编人数）和（在编人数）之和可以大于（编制数）和（扩大编制数）之和，您真要确定吗？", "009039046893"));
								return;
							}
						}
					}
					// A reduce-establishment entry is refused outright when in-establishment staff
					// already equals the establishment, unless exceeding is allowed. It is also
					// checked against the gap, e.g. establishment 10, 8 in establishment and a
					// reduction of 3 gives 10 < 11.
					if(ReqType==1)
					{
					    int curLate =rPosition.InNumberOwners.Count;//已经存在的该职位编制下的员工数，是小于编制的
						int cmpent = rPosition.Number;//职位编制数
						if(curLate==cmpent)
						{
                            if (!BaseInfo.IsPositionSettingCanBeyond(this._positionId))
                            {
                                string strMsg = HRResource.GetResource("该职位在编人数等于编制数，不能进行缩编操作！", "009039046856");
                                this.Status.ForeColor = Color.Red;
                                this.Status.Text = strMsg;
                                this.ClearConfirmScript();
                                return;
                            }
						}
						if(cmpent<(curLate+pnumb))
						{
                            if (!BaseInfo.IsPositionSettingCanBeyond(this._positionId))
                            {
                                string strMsg = HRResource.GetResource("缩编人数不能大于编制数和在编人数之差！", "009039046857");
                                this.Status.ForeColor = Color.Red;
                                this.Status.Text = strMsg;
                                this.ClearConfirmScript();
                                return;
                            }
                            if (this.hdConfirmFlag.Value != "1")
                            {
                                this.WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（缩编人数）可以大于（编制数）和（在编人数）之差，您真要确定吗？", "009039046892"));
                                return;    
                            }
						}
					}
				}
				// A new entry gets a fresh Guid; an existing one is reloaded and its fields are
				// overwritten below.
				HRPlanPosition myHRPlanPos;
				if(_pid.Value=="")
				{
					myHRPlanPos=new HRPlanPosition();
					myHRPlanPos.ID=Guid.NewGuid();
				}
				else
				{
					myHRPlanPos=new HRPlanPosition(new Guid(_pid.Value));
				}
				myHRPlanPos.HRPlanID=new Guid(planid.Value);
				if(ReqType==2)
				{
					myHRPlanPos.PositionID=Guid.Empty;
					myHRPlanPos.PositionName=TxtPosition.Text;
					// Add position takes its department from Hiddenappdeptid; if that is empty,
					// the Guid constructor throws and the catch reports it.
					_appDeptID=new Guid(Hiddenappdeptid.Value.ToString());
				}
				else
				{
					myHRPlanPos.PositionID=new Guid(HiddenPositionID.Value);
				}
				myHRPlanPos.Reason=lReason;
				myHRPlanPos.PositionName=TxtPosition.Text;
				myHRPlanPos.PositionDesc=lPosdesc;
				myHRPlanPos.PlanType=ReqType;
				myHRPlanPos.UnitID=_appDeptID;
				// Update and approval status are reset to 0 on every save, edits included.
				myHRPlanPos.UpdateStatus=0;
				myHRPlanPos.ApproveStatus=0;
				myHRPlanPos.CreateDate=DateTime.Now;
				myHRPlanPos.EnableDate=lTime;
				myHRPlanPos.PlanNumber=int.Parse(NeedingPersonNumber.Text);
				// Employee counts are written only for types 4 and 5; other types keep whatever
				// values the entry already had.
				if(ReqType == 4 || ReqType == 5)
				{
					myHRPlanPos.PlanEmpNumber=pnumb2;
					myHRPlanPos.PlanTempEmpNumber=pnumb3;
				}
				if(this.IsPrincipalPosition.Checked)
				{
					myHRPlanPos.IsPricipalPos = 1;	
				}
				else
				{
					myHRPlanPos.IsPricipalPos = 0;	
				}
				myHRPlanPos.Save();
				// Because ContinuChk is hidden when editing, this path always starts from a new
				// entry, so the next save creates another one. The confirmation flag is cleared so
				// the next entry is prompted again.
				if(ContinuChk.Checked)
				{
					PosInfo.Text="";
					if(ReqType==2)
					{
						LookUp.Visible=false;
						LookUp2.Visible=true;
					}
					else
					{
						LookUp.Visible=true;
						LookUp2.Visible=false;
					}
					TxtPosition.Text="";
					Reason.Text="";
					AppDept.Text="";
					PositionDescription.Text="";  
					NeedingPersonNumber.Text="1";
                    TxtEmp.Text = "1";
                    TxtTempEmp.Text = "1";
					Status.ForeColor=Color.Green;
					Status.Text=(HRResource.GetResource("职位添加成功,请继续添加！", "009039046858"));
					this.hdConfirmFlag.Value = "0";
				}
                else
                {
                    // Passes the workflow-related query parameters through unchanged, together
                    // with the plan id.
                    Response.Redirect("HRPlanPositionList.aspx?wfflag="+Request["wfflag"]+"&wfprocessid="+Request["wfprocessid"]+"&BizObjId="+Request["BizObjId"]+"&msgid="+Request["msgid"]+"&assignmentId="+Request["assignmentId"]+"&planid="+planid.Value);		
                }
			}
			catch(System.Exception err)
			{
				this.Status.ForeColor=Color.Red;
				this.Status.Text=err.Message;
				this.hdConfirmFlag.Value = "0";
			}
		}

		/// <summary>
		/// Clears Status and puts a SetConfirmFlag call with the message into ltscript; BtnOk_Click
		/// returns right after calling this, so nothing is saved on that submit.
		/// </summary>
		private void WriteConfirmScript(string msg)
		{	
			this.Status.Text ="";
			this.ltscript.Text = "SetConfirmFlag('"+ msg +"');";
		}

		/// <summary>
		/// Removes any pending prompt script, so a submit rejected by a hard rule does not also
		/// show a confirmation.
		/// </summary>
		private void ClearConfirmScript()
		{
			this.ltscript.Text ="";
		}

		/// <summary>
		/// Does nothing when no position is chosen. Otherwise it fills the department, hidden
		/// department id, description, setting text and a summary of establishment, current and
		/// in-establishment counts from the chosen position.
		/// </summary>
		private void LbRefresh_Click(object sender, System.EventArgs e)
		{
			if(HiddenPositionID.Value!="")
			{
				Guid posID = new Guid(HiddenPositionID.Value);
				this.txtPositionSetting.Text = BaseInfo.GetPositionSettingText(posID);
				Position rPosition = new Position(posID);
				this.AppDept.Text=rPosition.OrganizationalUnit.Name;
				this.PositionDescription.Text=rPosition.Description.Responsibility;
				this.Hiddenappdeptid.Value=rPosition.OrgUnitID.ToString();
				this.PosInfo.Text=(HRResource.GetResource("该职位编制人数：", "009039046859")+rPosition.Number.ToString()
					+HRResource.GetResource("人，现有人数：", "009039046860")+rPosition.Owners.Count
					+HRResource.GetResource("人，在编人数：", "009039046861")
                    + rPosition.InNumberOwners.Count+ HRResource.GetResource("人", "009039046088"));
				this.Status.Text="";
			}
		}

		/// <summary>
		/// Field values are reset only for new entries (empty "pid"). The default pattern requires
		/// a number of at least 1, and each case then enables the fields its type uses.
		/// </summary>
		private void RequirementType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtPositionSetting.Text = "";
			this.Status.Text = "";
			this.ClearConfirmScript();		
			if(_pid.Value=="")
			{
				TxtPosition.Text="";
				TxtPosition.CssClass="f7textbox";
				NeedingPersonNumber.Text="1";
                TxtEmp.Text = "1";
                TxtTempEmp.Text = "1";
				NeedingPersonNumber.ReadOnly=false;
				Reason.Text="";
				PositionDescription.Text="";
				PosInfo.Text="";
				Number_REV.ValidationExpression="[1-9](\\d){0,8}";
			}
			LookUp.Visible=true;
			LookUp2.Visible=false;
			switch (RequirementType.SelectedIndex)
			{
				case 0:
				case 1:
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					LookUp.Visible=true;
					NeedingPersonNumber.Enabled=true;
					break;
				case 2:
					Number_REV.ValidationExpression="[0-9](\\d){0,8}";
					LookUp2.Visible=true;
					this.TxtPosition.CssClass="kdtext";
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					LookUp.Visible=false;			
					break;
				case 3:
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					this.LookUp.Visible=true;
					this.TxtPosition.CssClass="f7textbox";
					// Remove position fixes the number at 0 and disables its validator, since 0
					// would fail the "[1-9]..." pattern set above.
					NeedingPersonNumber.Text="0";
					NeedingPersonNumber.Enabled=false;
					Number_REV.Enabled=false;
					NeedingPersonNumber.ReadOnly=true;
					break;
				case 4:
					Number_REV.ValidationExpression="[0-9](\\d){0,8}";
					TxtEmp.Enabled=true;
					TxtTempEmp.Enabled=true;
					LookUp.Visible=true;
					break;
				case 5:
					Number_REV.ValidationExpression="[0-9](\\d){0,8}";
					TxtEmp.Enabled=true;
					TxtTempEmp.Enabled=true;
					LookUp.Visible=true;
					NeedingPersonNumber.Enabled=true;
					break;
			}
			// The principal-position option applies only to add position; for every other type it
			// is unchecked as well as hidden, so it saves as 0.
			if (this.RequirementType.SelectedIndex == 2)
			{
				this.IsPrincipalPosition.Visible = true;
			}
			else
			{
				this.IsPrincipalPosition.Checked = false;
				this.IsPrincipalPosition.Visible = false;
			}
		}
	}
}
