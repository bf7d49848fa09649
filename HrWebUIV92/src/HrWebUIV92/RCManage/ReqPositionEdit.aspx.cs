/*
 * Backs a page that creates or edits one position request line inside a staffing application,
 * which the appid query value identifies. Page_Load reads the query parameters and fills the
 * six-item request-type list on the first load. When an id is given, it loads the saved
 * ReqPosition into the controls through InitialControlValue. RequirementType_SelectedIndexChanged
 * reshapes the form for the chosen type, LbRefresh_Click shows the picked position's headcounts,
 * and BtnOk_Click checks the counts against the position's headcount before saving. When a
 * position may exceed its headcount, an over-limit case takes two postbacks: the first writes a
 * confirmation script through ltConfirmScript, and the save happens only when hdConfirmFlag comes
 * back as "1".
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
 

using HrWebUIV92.RCManage;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// The selected index of RequirementType is used as the stored ReqType code, 0 through 5, so
	/// the order in which Page_Load adds the list items must match the case numbers used in every
	/// method below.
	/// </summary>
	public class ReqPositionEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		protected System.Web.UI.WebControls.TextBox TxtPosition;
		protected System.Web.UI.WebControls.RequiredFieldValidator Position_RFV;
		protected System.Web.UI.WebControls.TextBox NeedingPersonNumber;
		protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV;
		protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV;
		protected System.Web.UI.WebControls.TextBox TxtEmp;
		protected System.Web.UI.WebControls.RequiredFieldValidator EmpNumber_RFV;
		protected System.Web.UI.WebControls.RegularExpressionValidator EmpNumber_REV;
		protected System.Web.UI.WebControls.TextBox TxtTempEmp;
		protected System.Web.UI.WebControls.RequiredFieldValidator TempEmpNumber_RFV;
		protected System.Web.UI.WebControls.RegularExpressionValidator TempEmpNumber_REV;
		protected System.Web.UI.WebControls.TextBox Reason;
		protected System.Web.UI.WebControls.TextBox PositionDescription;
		protected System.Web.UI.WebControls.CheckBox ContinuChk;
		protected System.Web.UI.WebControls.Label Status;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton BtnOk;
		protected System.Web.UI.WebControls.DropDownList RequirementType;
		protected System.Web.UI.WebControls.Label PosInfo;
		protected System.Web.UI.WebControls.LinkButton LbRefresh;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp;
		/// <summary>
		/// Holds the effective date as a short date string; an empty value blocks saving in
		/// BtnOk_Click.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenDate;
		/// <summary>
		/// Holds the Guid, as text, of the existing position picked for every type except 2; it
		/// stays empty until a position is chosen.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenPositionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden mflag;
		protected System.Web.UI.HtmlControls.HtmlInputHidden noticeid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden deptid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden uid;
		/// <summary>
		/// Set to "false" on every request and to "true" only after a successful save.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidBack;

		protected string AppId;
		/// <summary>
		/// Taken from the id query value; null means a new record, otherwise it is parsed as the
		/// Guid of the saved request.
		/// </summary>
		private string _id;
		protected string UnitCode = "";
		/// <summary>
		/// The values "1" and "2" put the page in view mode, which hides the lookup and the
		/// continuous-add checkbox.
		/// </summary>
		protected string View = "0";
		/// <summary>
		/// Becomes "0" only when msgid names a message that is not yet dealt with; otherwise it
		/// stays empty.
		/// </summary>
		protected string MsgStatus = "";
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// The position used for setting lookups; it stays Guid.Empty until it is read from a saved
		/// request or from HiddenPositionID.
		/// </summary>
		private System.Guid _positionId = System.Guid.Empty;// 优化SQL No.16834


		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal ltConfirmScript;
		protected System.Web.UI.WebControls.CheckBox IsPrincipalPosition;
		protected System.Web.UI.WebControls.Label txtPositionSetting;
		/// <summary>
		/// Holds "1" once the user has accepted the over-limit confirmation; it is reset to "0"
		/// after a continued add or any exception.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdConfirmFlag;
		/// <summary>
		/// Set to "true" after a save in continuous-add mode.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(ReqPositionEdit), true);
            hidBack.Value = "false";
			//Put user code to initialize the page here
			if (Request["from"] == "recruitsum")
			{
				LookUp.Visible=false;
			}
			
			AppId = Request["appid"];
			UnitCode = Request["unitcode"];
			// unitcode falls back to appdeptcode; both may still be null.
			if( UnitCode == null ) UnitCode = Request["appdeptcode"];
			_id= Request["id"];
			View = Request["view"];

			// Captions and validator messages are assigned on every request, postbacks included.
			MyBanner1.text = HRResource.GetResource("职位信息录入","009039046868");
			Number_RFV.ErrorMessage = HRResource.GetResource("必填项！","009039044251");
			Number_REV.ErrorMessage = HRResource.GetResource("人数有误！","009039046880");
			EmpNumber_RFV.ErrorMessage = HRResource.GetResource("必填项！","009039044251");
			EmpNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！","009039046880");
			Position_RFV.ErrorMessage = HRResource.GetResource("必填项！","009039044251");
			TempEmpNumber_RFV.ErrorMessage = HRResource.GetResource("必填项！","009039044251");
			TempEmpNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！","009039046880");
			ContinuChk.Text = HRResource.GetResource("连续添加","009039044254");
			IsPrincipalPosition.Text = HRResource.GetResource("组织单元负责人职位","009039046891");

			if(!IsPostBack)
			{
				TxtPosition.CssClass="f7textbox";
				// Each item's value matches its position in the list, but the rest of the code
				// reads SelectedIndex, not the value.
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("扩大编制","009039046870"),"0"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("缩减编制","009039046871"),"1"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("增加职位","009039045526"),"2"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("减少职位","009039046872"),"3"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("增加职员","009039045522"),"4"));
				RequirementType.Items.Add(new ListItem(HRResource.GetResource("减少职员","009039046873"),"5"));
				RequirementType.SelectedIndex = 0;
				// Must run after the list is filled, because it selects the saved type by index.
				InitialControlValue();

				//编制管理用
				if (Request["noticeid"] != null && Request["noticeid"] != string.Empty)
				{
					noticeid.Value = Request["noticeid"];
				}
				if (Request["deptid"] != null && Request["deptid"] != string.Empty)
				{
					deptid.Value = Request["deptid"];
				}
				uid.Value = Request["uid"];
				mflag.Value = Request["mflag"];

                // For type 2 (new position) no position exists yet, so _positionId stays
                // Guid.Empty when the setting text is fetched.
                if (_id != null && _id.Length > 0)
                {
                    ReqPosition req = new ReqPosition(new Guid(_id));
                    if (req.ReqType != 2)
                    {
                        _positionId = req.PositionID;
                    }
                    txtPositionSetting.Text = BaseInfo.GetPositionSettingText(_positionId);

                }
			}
			// Checked on every request; msgid must parse as a Guid.
			if (Request["msgid"] != null)
			{
				Message msg= new Message(new Guid(Request["msgid"]));
				if( msg != null && !msg.IsDeal ) 
					MsgStatus = "0";
			}
		}

		/// <summary>
		/// 初始化控件的值
		/// </summary>
		private void InitialControlValue()
		{
			// A null _id means a new record, whose effective date defaults to today.
			if( _id == null ) //新增 
			{
				HiddenDate.Value=DateTime.Today.ToShortDateString();
			}
			else
			{
				ReqPosition position = new ReqPosition(new Guid(_id));
				RequirementType.SelectedIndex = position.ReqType;
				NeedingPersonNumber.Enabled = true;
				// Every type except 2 refers to an existing position, which is loaded to show its
				// name and store its id; type 2 keeps only the proposed name.
				switch (position.ReqType)
				{
					case 0: //扩大
					case 1: //缩减
						Position position1 = new Position(position.PositionID);
						TxtPosition.Text = position1.Name;
						HiddenPositionID.Value = position1.ID.ToString();
						break;
					case 3: //减少职位
						Position position2 = new Position(position.PositionID);
						TxtPosition.Text = position2.Name;
						HiddenPositionID.Value = position2.ID.ToString();
						NeedingPersonNumber.Enabled = false;
                        // This pattern accepts a leading zero, so a count of 0 passes.
                        Number_REV.ValidationExpression = "[0-9](\\d){0,8}";
						break;
					case 2: //增加职位
						TxtPosition.Text = position.PositionName;
						// An empty CssClass makes the field a plain text box, since the new
						// position's name is typed rather than picked.
						TxtPosition.CssClass = "";
						LookUp.Visible = false;
                        Number_REV.ValidationExpression = "[0-9](\\d){0,8}";
						break;
					case 4: //增加职员
					case 5: //减少职员
						Position position3 = new Position(position.PositionID);
						TxtPosition.Text = position3.Name;
						HiddenPositionID.Value = position3.ID.ToString();
						TxtEmp.Text=position.ReqEmpNumber.ToString();
						TxtTempEmp.Text=position.ReqTempEmpNumber.ToString();
						TxtEmp.Enabled=true;
						TxtTempEmp.Enabled=true;
                        Number_REV.ValidationExpression = "[0-9](\\d){0,8}";
						break;
				}
				// The type is locked while editing, so the layout chosen above stays in step with
				// the saved record.
				RequirementType.Enabled = false;
				NeedingPersonNumber.Text=position.ReqNumber.ToString();
				HiddenDate.Value=position.EnableDate.ToShortDateString();
				PositionDescription.Text = position.PositionDesc;
				Reason.Text = position.Reason;	
				// Continuous add is offered only for new records.
				ContinuChk.Visible = false;

				if(position.IsPricipalPos ==1)
				{
					IsPrincipalPosition.Checked = true;
				}
				
			}
			// View mode also hides the lookup, even for types that would show it.
			if(View == "1" || View == "2")// 查看
			{
				ContinuChk.Visible = false;
				LookUp.Visible = false;
			}
		
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers, Page_Load among them, are attached here during Init, so they are in place
		/// before Load and the postback events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.LbRefresh.Click += new System.EventHandler(this.LbRefresh_Click);
			this.RequirementType.SelectedIndexChanged += new System.EventHandler(this.RequirementType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
			imgCancel.Text=HRResource.GetResource("取消","009039044262");
			BtnOk.Text=HRResource.GetResource("确定","009039044261");

		}
		#endregion

		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Refreshes _positionId from the current pick so that the setting checks below use
				// the chosen position.
				if (HiddenPositionID.Value.Length > 0)
				{
					_positionId = new Guid(HiddenPositionID.Value);// 优化SQL No.16834
				}
				//验证

				//生效日期是否为空
				if( HiddenDate.Value == "")
				{
					string strEnableDateNotNull = HRResource.GetResource("生效时间不能为空！","009039046886");
					Status.ForeColor=System.Drawing.Color.Red;
					Status.Text = strEnableDateNotNull;
                  
					return;

				}

				//判断增加职位是否存在
				int reqType = RequirementType.SelectedIndex;
				// A new position's name is checked twice: first against all existing names, then
				// against this application with the current record excluded (Guid.Empty when the
				// record is new).
				if( reqType == 2)
				{
					bool posNameExist = ReqPosition.IsPosNameExist(TxtPosition.Text);
					if(posNameExist)
					{
						string strSameNameExist = HRResource.GetResource("新增职位已存在，不能增加这个职位！","009039046887");
						Status.ForeColor=System.Drawing.Color.Red;
						Status.Text = strSameNameExist;
                        
						return;
					}

					posNameExist = ReqPosition.IsPosNameExist(AppId, _id == null?Guid.Empty.ToString():_id, TxtPosition.Text);

					if(posNameExist)
					{
						string strSameCurAppExist = HRResource.GetResource("当前用工申请已申请了这个职位，不能再次申请这个职位！","009039047549");
						Status.Text = strSameCurAppExist;
						Status.ForeColor=System.Drawing.Color.Red;
						
						return;
					}
				}
				else
				{
					// For the other types, the same position may not appear twice in one
					// application.
					if (ReqPosition.IsPosIdExist(AppId, _id == null ? Guid.Empty.ToString() : _id, HiddenPositionID.Value))
					{
						string strSameCurAppExist = HRResource.GetResource("当前用工申请已申请了这个职位，不能再次申请这个职位！", "009039047549");
						Status.ForeColor = System.Drawing.Color.Red;
						Status.Text = strSameCurAppExist;
						return;
					}
				}

				// All three counts are parsed for every type, even when the boxes are disabled;
				// empty or non-numeric text throws and ends in the catch, which shows ex.Message.
				int reqNumber = int.Parse(NeedingPersonNumber.Text);
				int empNumber = int.Parse(TxtEmp.Text);
				int tempEmpNumber = int.Parse(TxtTempEmp.Text);

				DateTime enableDate = DateTime.Parse(HiddenDate.Value);
				string reason = Reason.Text;
				string posDesc = PositionDescription.Text;

				Guid unitId = Guid.Empty;
				int posNumber = 0;
				// A new position belongs to the current employee's organisational unit.
				if( reqType == 2)   //增加职位
				{
					unitId = WebUtils.CurrentEmployee.OrganizationalUnit.ID;
				}
				else
				{
					// For the other types, both the unit and the headcount posNumber come from the
					// chosen position.
					Position position = new Position (new Guid (HiddenPositionID.Value));
					posNumber = position.Number;
					unitId = position.OrgUnitID;
                     
					//检查是否超过编制
					if( reqType ==1 || reqType ==5)   //缩减
					{
						// Example: with a headcount of 5 and a reduction of 6, 5 - 6 = -1 and the
						// request is rejected.
						if( posNumber - reqNumber <0)
						{
							string strRequestWrong = HRResource.GetResource("缩编数不能大于职位编制数，请重设！","009039046896");
							Status.ForeColor=System.Drawing.Color.Red;
							Status.Text = strRequestWrong;
							ClearConfirmScript();
							return;
						}
					}
					if(reqType == 4 || reqType == 5)   //增加，减少职员
					{
						if( empNumber == 0 && tempEmpNumber == 0 )
						{
							string strEmpNumberInvaild = HRResource.GetResource("增(减)编制(非编制)人数不能都为0，请重设！","009039046854");
							Status.ForeColor=System.Drawing.Color.Red;
							Status.Text = strEmpNumberInvaild;
							return;
						}
					}
                    // Example: posNumber 5, reqNumber 1, 4 in-headcount owners and empNumber 3
                    // give 3 + 4 = 7 > 6, so the request is blocked unless the position setting
                    // allows exceeding, in which case confirmation is asked.
                    if (reqType == 4 && empNumber + position.InNumberOwners.Count > posNumber + reqNumber)
					{
						if(!BaseInfo.IsPositionSettingCanBeyond(_positionId))// 优化SQL No.16834
						{
							string strNumberNoValid = HRResource.GetResource("（增加在编人数）和（在编人数）之和不能大于（编制数）和（扩大编制数）之和，请重设。","009039046855");
							Status.ForeColor=System.Drawing.Color.Red;
							Status.Text = strNumberNoValid;
							ClearConfirmScript();
							return;
						}
						else
						{
							// The first pass returns right after writing the prompt; the save goes
							// on only on a later postback where hdConfirmFlag is "1".
							if (hdConfirmFlag.Value != "1")
							{
								WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（增加在编人数）和（在编人数）之和可以大于（编制数）和（扩大编制数）之和，您真要确定吗？","009039046893"));
								return;
							}
						}
					}

					if(reqType == 1)     //缩减编制
					{
						// Example: Number 5 with 4 in-headcount owners leaves room for a reduction
						// of 1; a reduction of 2 trips this check.
						if(reqNumber > position.Number - position.InNumberOwners.Count)
						{
							if(!BaseInfo.IsPositionSettingCanBeyond(_positionId))// 优化SQL No.16834
							{
								Status.ForeColor=System.Drawing.Color.Red;
								Status.Text = HRResource.GetResource("缩减编制后，“在编人数”大于“编制”，如确定要缩减编制，请先完成将该职位上的职员进行调出或离职操作后，再缩减编制。请重新选择职位！", "009039047550");
								return;
							}
							else
							{
								if (hdConfirmFlag.Value != "1")
								{
									WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（缩编人数）可以大于（编制数）和（在编人数）之差，您真要确定吗？", "009039046892"));
									return;
								}
							}
						}
					}
					else if (reqType == 5)					// 减少职员
					{
						// Owners.Count minus the in-headcount owners gives the holders outside the
						// headcount. Example: 6 owners and 4 in headcount leave 2, so reducing
						// non-headcount staff by 3 is rejected.
						int currPosNum = position.InNumberOwners.Count;
						if (position.Owners.Count - currPosNum < tempEmpNumber)
						{
							string strOwnersInvalid = HRResource.GetResource("减少非编制人数必须不大于职位非编制人数，请重设！","009039046890");
							Status.ForeColor=System.Drawing.Color.Red;
							Status.Text = strOwnersInvalid;
							return;
						}
						else if (currPosNum < empNumber)
						{
							string strMaintainNumberHigher = HRResource.GetResource("减少编制人数必须不大于职位在编人数，请重设！","009039046852");
							Status.ForeColor=System.Drawing.Color.Red;
							Status.Text = strMaintainNumberHigher;
							return;
						}
						//优化 Bug 17915 
						if (posNumber - reqNumber < currPosNum - empNumber)
						{
							if(!BaseInfo.IsPositionSettingCanBeyond(_positionId))// 优化SQL No.16834
							{
								string strNumberNoValid = HRResource.GetResource("（职位编制人数）减去（缩编数）不能小于（在编人数）减去（减少在编人数），请重设。","009039046894");
								Status.ForeColor=System.Drawing.Color.Red;
								Status.Text = strNumberNoValid;
								ClearConfirmScript();
								return;
							}
							else
							{
								if (hdConfirmFlag.Value != "1")
								{
									WriteConfirmScript(HRResource.GetResource("在职位编制属性设置为允许超编时，（职位编制人数）减去（缩编数）可以小于（在编人数）减去（减少在编人数），您真要确定吗？", "009039046895"));
									return;
								}
							}
						}
					}
				}
				// Reached only after every check passes or the needed confirmation was given.
				ReqPosition reqPosition =null;
				//判断是新增还是修改
					if( _id == null)
					{
						reqPosition = new ReqPosition();
						reqPosition.ID = Guid.NewGuid();
					}
					else
					{
						// When editing, the saved record is reloaded and its fields are
						// overwritten below.
						reqPosition = new ReqPosition(new Guid(_id));
					}
				reqPosition.ReqAppID = new Guid(AppId);
				if( reqType !=2)
				{
					reqPosition.PositionID = new Guid(HiddenPositionID.Value);
				}
				else
				{
					reqPosition.PositionID = Guid.Empty;
					reqPosition.PositionName = TxtPosition.Text;
				}
				reqPosition.Reason = reason;
				reqPosition.PositionDesc = posDesc;
				reqPosition.ReqType = reqType;
				reqPosition.UnitID = unitId;
				// Both statuses are reset to 0 on every save, edits included.
				reqPosition.UpdateStatus = 0;
				reqPosition.ApproveStatus=0;
				reqPosition.CreateDate = System.DateTime.Now;
				reqPosition.EnableDate = enableDate;
				reqPosition.ReqNumber = int.Parse(NeedingPersonNumber.Text);
				// Employee counts are written only for types 4 and 5; for other types the saved
				// record keeps its loaded values.
				if( reqType == 4 || reqType == 5)					
				{
					reqPosition.ReqEmpNumber = empNumber;
					reqPosition.ReqTempEmpNumber = tempEmpNumber;
				}
				//添加主职位选择
				if(IsPrincipalPosition.Checked)
				{
					reqPosition.IsPricipalPos=1;
				}
				else
				{
					reqPosition.IsPricipalPos=0;
				}

				reqPosition.Save();

				hidBack.Value = "true";

				// Continuous add clears the text inputs, sets the counts back to 1 and keeps the
				// selected type; resetting hdConfirmFlag makes the next entry ask for confirmation
				// again.
				if(ContinuChk.Checked)
				{
					PosInfo.Text="";
					TxtPosition.Text="";
					Reason.Text="";
					PositionDescription.Text="";
					NeedingPersonNumber.Text="1";
					TxtEmp.Text="1";
					TxtTempEmp.Text="1";

					Status.ForeColor=System.Drawing.Color.Green;
					Status.Text = HRResource.GetResource("职位添加成功,请继续添加！","009039046858");
					hdConfirmFlag.Value="0";
					hdRefresh.Value="true";
				}
				else
				{
					// Otherwise the page emits script that sets m_dictReturn to true and closes
					// the window.
					ltscript.Text = "m_dictReturn = true; window.close();";
				} 
				
			}
			catch(Exception ex)
			{
				// Any failure, parse errors included, shows its message and drops a pending
				// confirmation.
				Status.ForeColor=System.Drawing.Color.Red;
				Status.Text = ex.Message;			
				hdConfirmFlag.Value="0";
			}

        }

		/// <summary>
		/// Clears Status so that only the prompt shows, and emits a call to the client-side
		/// SetConfirmFlag with the message.
		/// </summary>
		private void WriteConfirmScript(string msg)
		{
			Status.Text = "";
			ltConfirmScript.Text ="SetConfirmFlag('"+msg+"');";
		}

		/// <summary>
		/// Empties ltConfirmScript so that no confirmation prompt goes out alongside an error
		/// message.
		/// </summary>
		private void ClearConfirmScript()
		{
			ltConfirmScript.Text ="";
		}
		
		/// <summary>
		/// Runs after the lookup picks a position; it does nothing while no position is chosen.
		/// </summary>
		private void LbRefresh_Click(object sender, System.EventArgs e)
		{

			if(HiddenPositionID.Value!="")
			{
				Guid posId = new Guid(HiddenPositionID.Value);
                //优化
				txtPositionSetting.Text = BaseInfo.GetPositionSettingText(posId);

			    Position position = new Position (posId);
				PositionDescription.Text=position.Description.Responsibility;
				int count = position.Number;
                int ownerCount = position.InNumberOwners.Count;
				Status.Text="";
				// Shows the headcount, the total number of holders and the number of in-headcount
				// holders.
				PosInfo.Text= HRResource.GetResource("该职位编制人数：","009039046859") + count + HRResource.GetResource("人，现有人数：","009039046860")+ position.Owners.Count 
					+ HRResource.GetResource("人，在编人数：","009039046861") + ownerCount + HRResource.GetResource("人","009039046088");
			}
		
		}

		/// <summary>
		/// Clears every input back to its defaults, then enables controls to suit the newly chosen
		/// type.
		/// </summary>
		private void RequirementType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//为了有提示信息
			txtPositionSetting.Text = "";
			Status.Text = "";
			ClearConfirmScript();
			TxtPosition.Text = "";
			Status.Text = "";
			TxtPosition.CssClass="f7textbox";
			NeedingPersonNumber.Text="1";
			TxtEmp.Text="1";
			TxtTempEmp.Text="1";
			NeedingPersonNumber.Enabled = true;
			Reason.Text = "";
			PositionDescription.Text = "";
			PosInfo.Text = "";

            // By default the count must start with 1 to 9, so at least 1; types 2, 4 and 5 switch
            // to a pattern that also accepts 0, so "0" fails here but passes for type 4.
            Number_REV.ValidationExpression = "[1-9](\\d){0,8}";

			switch(RequirementType.SelectedIndex)
			{
				case 0:
				case 1:
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					LookUp.Visible=true;
					break;
				case 2:
					TxtPosition.CssClass="";
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					LookUp.Visible=false;
                    Number_REV.ValidationExpression = "[0-9](\\d){0,8}";
					break;
				case 3:
					TxtEmp.Enabled=false;
					TxtTempEmp.Enabled=false;
					LookUp.Visible=true;
					// Type 3 fixes the count at 0 and switches off its pattern validator.
					NeedingPersonNumber.Text="0";
					NeedingPersonNumber.Enabled=false;
					Number_REV.Enabled=false;
					break;
				case 4:
				case 5:
                    Number_REV.ValidationExpression = "[0-9](\\d){0,8}";
					TxtEmp.Enabled=true;
					TxtTempEmp.Enabled=true;
					LookUp.Visible=true;
					break;
			}

			// The principal-position checkbox shows only for a new position; other types clear it.
			if(RequirementType.SelectedIndex == 2)
			{
				IsPrincipalPosition.Visible = true;
			}
			else
			{
				IsPrincipalPosition.Checked = false;
				IsPrincipalPosition.Visible = false;
			}

		}
       
	}
}
