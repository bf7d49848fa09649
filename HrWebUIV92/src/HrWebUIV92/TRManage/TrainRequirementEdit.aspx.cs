/*
 * Runs an ASP.NET page that creates or edits one training requirement record. On first load,
 * Page_Load reads id, view, code, noticeid and hrapply from the request. It then either copies an
 * existing TrainRequirement into the text boxes, hidden fields and the three grids (through
 * FillXGrid), or prefills a new record with today's date and the current user's unit. The two link
 * buttons look up a unit's principal and write the name and ID into the manager fields. On OK,
 * imgBtnOk_Click checks the request number for duplicates, validates the course grid XML and the
 * form, copies every field back into a TrainRequirement and saves it in one transaction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using System.Xml;
using Kingdee.ERP.HRMS.Common.Utils;
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// Id, View, Code and HRApply are read again from the query string on every request, postbacks
	/// included, so they must stay in the page URL for a save to reach the right record and mode.
	/// </summary>
	public class TrainRequirementEdit : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.RegularExpressionValidator revMinNum;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.TextBox txtClassName;
		protected System.Web.UI.WebControls.TextBox txtClassType;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.TextBox txtAim;
		protected System.Web.UI.WebControls.TextBox txtChannel;
		protected System.Web.UI.WebControls.TextBox txtTeacher;
		protected System.Web.UI.WebControls.TextBox txtContactWay;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgClass;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgEmployee;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgPosition;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		/// <summary>
		/// The date fields hold short date strings. An empty begin or end date means no date and
		/// becomes DateTime.MinValue on save, while an empty apply date makes DateTime.Parse throw
		/// during the save.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplyDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
		/// <summary>
		/// These hidden ID fields hold GUID strings, and an empty value means nothing was chosen.
		/// The save path passes any non-empty value to new Guid, so it must be a well-formed GUID.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtPartNum;
		protected System.Web.UI.WebControls.TextBox txtCondition;
		protected System.Web.UI.WebControls.Literal ltScript;

		/// <summary>
		/// A null or empty Id means a new record is being created; otherwise it is the GUID of the
		/// record to edit.
		/// </summary>
		protected string Id;
		protected string View;
		protected System.Web.UI.WebControls.TextBox txtNo;
		protected System.Web.UI.WebControls.TextBox txtTrainPlanTime;
		protected System.Web.UI.WebControls.TextBox txtActualizeUnit;
		protected System.Web.UI.WebControls.TextBox txtActualizeUnitManager;
		protected System.Web.UI.WebControls.TextBox txtRequireUnitManager;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActualizeUnitID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActualizeUnitManagerID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRequireUnitManagerID;
		protected System.Web.UI.WebControls.LinkButton lbGetActualizeManager;
		protected System.Web.UI.WebControls.LinkButton lbGetRequireUnitManager;
		protected System.Web.UI.WebControls.RadioButton rbBegEndDate;
		protected System.Web.UI.WebControls.RadioButton rbPlanTime;
		
		protected string HRApply;
		/// <summary>
		/// Code is a comma-separated list of prefixes that CheckPermission compares against
		/// organizational unit codes.
		/// </summary>
		protected string Code;
		
		/// <summary>
		/// The column order set here must match the cell indexes used elsewhere. In the class grid,
		/// cell 1 is the course name, 3 the participant count, 4 the plan date and 5 the advice
		/// time, and imgBtnOk_Click and FillXGrid address cells by those positions. The
		/// required-course column gets its choices as the yes text, then "|,", then the no text.
		/// </summary>
		private void InitialXGrid()
		{
			xgEmployee.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元","009039044391");
			xgEmployee.Headers[0].Columns[1].Caption = HRResource.GetResource("职位","009039046044");
			xgEmployee.Headers[0].Columns[2].Caption = HRResource.GetResource("职员","009039044393");
			xgEmployee.Headers[0].Columns[3].Caption = HRResource.GetResource("是否必修","009039046046");
			xgEmployee.Headers[0].Columns[3].Param = HRResource.GetResource("是","009039045554") +"|," + HRResource.GetResource("否","009039045530");

			xgPosition.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元","009039044391");
			xgPosition.Headers[0].Columns[1].Caption = HRResource.GetResource("职位","009039046044");
			xgPosition.Headers[0].Columns[2].Caption = HRResource.GetResource("是否必修","009039046046");
			xgPosition.Headers[0].Columns[2].Param = HRResource.GetResource("是","009039045554") + "|," + HRResource.GetResource("否","009039045530");

			xgClass.Headers[0].Columns[0].Caption = HRResource.GetResource("课程编号","009039044395");
			xgClass.Headers[0].Columns[1].Caption = HRResource.GetResource("课程名称","009039044396");
			xgClass.Headers[0].Columns[2].Caption = HRResource.GetResource("课程类型","009039044910");
			xgClass.Headers[0].Columns[3].Caption = HRResource.GetResource("参与人数","009039046057");
			xgClass.Headers[0].Columns[4].Caption = HRResource.GetResource("计划日期","009039046067");
			xgClass.Headers[0].Columns[5].Caption = HRResource.GetResource("建议时间","009039044911");
			xgClass.Headers[0].Columns[6].Caption = HRResource.GetResource("参与条件","009039044912");
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Resources are prepared before any HRResource.GetResource call on this page.
			base.PrepareResources(typeof(TrainRequirementEdit));
			btnOk.Text = HRResource.GetResource("确定","009039044261");
 			btnCancel.Text = HRResource.GetResource("取消","009039044262");
 			cbxContinueAdd.Text = HRResource.GetResource("连续添加","009039044254");
			// The script literal is cleared on each request so that only an alert produced by the
			// current postback is sent to the browser.
			ltScript.Text = "";

			Id = Request["id"];
			View = "";
			if(Request["view"] != null)
			{
				View = Request["view"].ToString();
			}

			Code = "";
			if(Request["code"] != null)
			{
				Code = Request["code"].ToString();
			}


            string noticeid = "";
            if (Request["noticeid"] != null)
            {
                noticeid = Request["noticeid"].ToString();
            }
            // Any non-empty noticeid replaces the code taken from the URL with the fixed value
            // "KD01".
            if (noticeid != null && noticeid != "")
            {
                Code = "KD01";
            }


			HRApply = Request["hrapply"];

			// Captions, messages and field values are set only on the first GET. On postbacks the
			// posted values and view state stay as they are.
			if(!IsPostBack)
			{
				InitialXGrid();
				revMinNum.ErrorMessage=HRResource.GetResource("数字有误！","009039046042");
				Requiredfieldvalidator1.ErrorMessage = HRResource.GetResource("必选项","009039046056");
				Requiredfieldvalidator2.ErrorMessage = HRResource.GetResource("必选项","009039046056");
				rfvName.ErrorMessage = HRResource.GetResource("必填项","009039045422");

				if(Id != null && Id != "")
				{
					// new Guid throws a FormatException if the id in the query string is not a
					// valid GUID.
					TrainRequirement require = new TrainRequirement(new Guid(Id));
					if(require != null)
					{
						this.txtName.Text = require.Name;
						this.txtClassName.Text = require.ClassName;
						Guid ClassTypeID=require.ClassTypeID;
						// Guid.Empty is stored as an empty string, so the save path treats it as
						// no course type chosen and leaves ClassTypeID unset.
						hdClassTypeId.Value=ClassTypeID==Guid.Empty?"":ClassTypeID.ToString();
						this.txtContent.Text = require.Content;
						this.txtAim.Text = require.Aim;
						this.txtContactWay.Text = require.ContactWay;
						this.txtChannel.Text = require.AdviceChannel;
						this.txtTeacher.Text = require.AdviceTeacher;

						hdApplyDate.Value = require.ApplyDate.ToShortDateString();
						hdBeginDate.Value = "";
						// DateTime.MinValue is the record's marker for no date, so it is shown as
						// an empty field rather than as a formatted date.
						if(require.BeginDate != DateTime.MinValue)
						{
							hdBeginDate.Value = require.BeginDate.ToShortDateString();
						}
						hdEndDate.Value = "";
						if(require.EndDate != DateTime.MinValue)
						{
							hdEndDate.Value = require.EndDate.ToShortDateString();
						}
						this.txtRemark.Text = require.Remark;
						this.txtClassType.Text = TrainClassType.GetFullName(require.ClassTypeID);

						this.txtCondition.Text = require.Condition;
						this.txtPartNum.Text = require.PartNum.ToString();
						// hdUnitId must be filled here first, because the requiring-manager
						// fallback below reads it.
						if (require.ApplyOrgUnit != Guid.Empty)
						{
							OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(require.ApplyOrgUnit);
							this.txtUnit.Text = unit.Name;
							this.hdUnitId.Value = require.ApplyOrgUnit.ToString();
						}
						if (require.ActualizeUnitID != Guid.Empty)
						{
							OrganizationalUnit ActualizeUnit = OrganizationalUnit.GetOrganizationalUnit(require.ActualizeUnitID);
							this.txtActualizeUnit.Text = ActualizeUnit.Name;
							this.hdActualizeUnitID.Value = require.ActualizeUnitID.ToString();
						}
						
						this.txtNo.Text=require.TrainNo;
						this.txtTrainPlanTime.Text=require.TrainPlanTime;
						this.txtActualizeUnitManager.Text = Employee.GetNameByEmployeeID(require.ActualizeManagerID);
						if (require.RequireUnitManagerID!= Guid.Empty)
						{
							this.txtRequireUnitManager.Text = Employee.GetNameByEmployeeID(require.RequireUnitManagerID);
							this.hdRequireUnitManagerID.Value = require.RequireUnitManagerID.ToString();
						}
						else 
						{
							// When the record has no requiring manager, the principal of the
							// applying unit is used instead. For example, if ApplyOrgUnit is set
							// but RequireUnitManagerID is Guid.Empty, that unit's Principal name
							// and ID are shown, and they are saved only if the user then presses
							// OK.
							bool boo=false;
							if(hdUnitId.Value!="")
							{
								if(hdUnitId.Value.ToString()!=Guid.Empty.ToString())
									boo=true;
							}
							if(boo){
							OrganizationalUnit actualizeunit=OrganizationalUnit.GetOrganizationalUnit(new Guid(hdUnitId.Value));
							this.txtRequireUnitManager.Text = actualizeunit.Principal.Name;
							this.hdRequireUnitManagerID.Value = actualizeunit.Principal.ID.ToString();
							}
						}
						
						
						if (require.ActualizeManagerID != Guid.Empty)
						{
							this.txtActualizeUnitManager.Text = Employee.GetNameByEmployeeID(require.ActualizeManagerID);
							this.hdActualizeUnitManagerID.Value = require.ActualizeManagerID.ToString();
						}
						else 
						{
							// Same fallback for the actualize side: with no stored manager, the
							// principal of the actualize unit (filled into hdActualizeUnitID
							// above) is shown.
							bool boo=false;
							if(hdActualizeUnitID.Value!="")
							{
								if(hdActualizeUnitID.Value.ToString()!=Guid.Empty.ToString())
									boo=true;
							}
							if(boo){
							OrganizationalUnit actUnit=OrganizationalUnit.GetOrganizationalUnit(new Guid(hdActualizeUnitID.Value));
							this.txtActualizeUnitManager.Text = actUnit.Principal.Name;
							this.hdActualizeUnitManagerID.Value = actUnit.Principal.ID.ToString();
							}
						}
						
						
						FillXGrid(require.ID.ToString());
						
						
						// In edit mode, continuous adding is hidden and the method returns before
						// the new-record branch runs.
						cbxContinueAdd.Visible = false;
						return;
					}
				}
            else
            {
                // New record: the apply date defaults to today and the applying unit comes from
                // the employee linked to the logged-in user.
                hdApplyDate.Value = DateTime.Now.ToShortDateString();
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
                Employee employee = user.Owner;
                if (employee != null)
                {
                    OrganizationalUnit oUnit = employee.OrganizationalUnit;
                    // The user's unit and its principal are prefilled only when the unit code
                    // starts with one of the Code prefixes. With an empty Code, both fields stay
                    // blank.
                    if (CheckPermission(oUnit.Code))
                    {
                        this.txtUnit.Text = employee.OrgUnitName;
                        this.hdUnitId.Value = employee.OrganizationalUnit.ID.ToString();

                        OrganizationalUnit requireunit = OrganizationalUnit.GetOrganizationalUnit(new Guid(hdUnitId.Value));
                        this.txtRequireUnitManager.Text = requireunit.Principal.Name;
                        this.hdRequireUnitManagerID.Value = requireunit.Principal.ID.ToString();
                    }
                }
            }
			}
		}
		/// <summary>
		/// Returns true when permission starts with any comma-separated entry of Code. For example,
		/// Code "01,03" with "0102" matches "01" and returns true, while "02" matches nothing and
		/// returns false. An empty or null Code always returns false.
		/// </summary>
		private bool CheckPermission(string permission)
		{
			if(Code == null || Code == "")
			{
				return false;
			}

			string[] sums = Code.Split(',');
			foreach(string sum in sums)
			{
				if (permission.StartsWith(sum))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Overwrites the requiring manager with the principal of the unit currently in hdUnitId.
		/// Nothing happens if no unit has been chosen.
		/// </summary>
		private void lbGetRequireUnitManager_Click(object sender, System.EventArgs e)
		{
			if (hdUnitId.Value != "")
			{
				OrganizationalUnit requireOrgUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(hdUnitId.Value));
				this.txtRequireUnitManager.Text = requireOrgUnit.Principal.Name;
				this.hdRequireUnitManagerID.Value = requireOrgUnit.Principal.ID.ToString();
			}
		}

		/// <summary>
		/// Same lookup for the actualize unit: its principal replaces any manager already shown.
		/// </summary>
		private void lbGetActualizeManager_Click(object sender, System.EventArgs e)
		{
			if (hdActualizeUnitID.Value != "")
			{
				OrganizationalUnit actualizeOrgUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(hdActualizeUnitID.Value));
				this.txtActualizeUnitManager.Text = actualizeOrgUnit.Principal.Name;
				this.hdActualizeUnitManagerID.Value = actualizeOrgUnit.Principal.ID.ToString();
			}
		}


		/// <summary>
		/// Checks run in a fixed order, and the first failure stops the method without saving:
		/// duplicate request number, course grid rows, advice time, text lengths, course or
		/// suggestion present, date order, applying unit. Only then does the method build the
		/// record and save it.
		/// </summary>
		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			
			String stNo=this.txtNo.Text;
			if (Id!= null && Id !="")
			{
				TrainRequirement trainReq=new TrainRequirement(new Guid(Id));
				
				// The duplicate check runs only when the number was changed, so re-saving a record
				// under its own number does not collide with itself.
				if (stNo!=trainReq.TrainNo)
				{
					if (TrainRequirement.Exist("TrainNo",stNo))
					{
						ltScript.Text = "alert('"+HRResource.GetResource("申请编号已存在，请重新输入！","009039046072")+"')";
						return;
					}
				}
				
			}
			else
			{
				if (TrainRequirement.Exist("TrainNo",stNo))
				{
					ltScript.Text = "alert('"+HRResource.GetResource("申请编号已存在，请重新输入！","009039046072")+"')";
					return;
				}
			}


			string strNoTimes = "";
			string strNoTimeAndDate="";//同时输入了'计划时间'和'建议时间'(两者必有其一，不允许两者同时输入)
			string strDateError = "";
			string strPart="";
			// Each ROW of the class grid is checked by cell position. Course names from cell 1 are
			// collected into comma-joined lists, one list for each kind of problem.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xgClass.DataXml);
			XmlNodeList ClassList=xmlDoc.SelectNodes("DATA/ROWGROUP/ROW");
			if(ClassList!=null)
			{
				foreach(XmlNode node in ClassList)
				{
					// A row with both a plan date and an advice time is rejected, because exactly
					// one of the two must be given.
					if(node.ChildNodes[4].Attributes["text"].Value!="" && node.ChildNodes[5].Attributes["text"].Value!="")
					{
						if(strNoTimeAndDate!="")
						{
							strNoTimeAndDate += ",";
						}
						strNoTimeAndDate+=node.ChildNodes[1].Attributes["text"].Value;
					}
					// A row with neither a plan date nor an advice time is also rejected.
					if(node.ChildNodes[4].Attributes["text"].Value=="" && node.ChildNodes[5].Attributes["text"].Value=="")
					{
						if(strNoTimes != "")
						{
							strNoTimes += ",";
						}
						strNoTimes += node.ChildNodes[1].Attributes["text"].Value;
					}
					// A non-empty plan date must parse with Convert.ToDateTime under the current
					// culture, or the course name is added to the date-error list.
					if (node.ChildNodes[4].Attributes["text"].Value != "")
					{
						try
						{
							Convert.ToDateTime(node.ChildNodes[4].Attributes["text"].Value);
						}
						catch
						{
							if (strDateError != "")
							{
								strDateError += ",";
							}
							strDateError += node.ChildNodes[1].Attributes["text"].Value;
						}
					}
					else
					{
						node.ChildNodes[4].Attributes["text"].Value = "1/1/1";
					}
					//参与人数KDXK提供的字段无法检查空值	
					if(node.ChildNodes[3].Attributes["text"].Value=="")
					{
					// Any row with a blank participant count sets this flag; it holds no course
					// names.
					strPart="false";
					}
					}
				// Only one alert is shown, chosen in this order: missing time, bad date, both
				// given, missing participant count. Course names are escaped before they are
				// placed inside the script string.
				if (strNoTimes != "")
				{
					ltScript.Text = "alert('"+HRResource.GetResource("在课程列表中计划日期和建议时间不能同时为空。列表如下：","009039046068")+EscapeScriptString(strNoTimes) +"')";
					return;
				}
				
				if (strDateError != "")
				{
					ltScript.Text = "alert('"+HRResource.GetResource("在课程列表中输入的计划日期有误，列表如下：","009039046069") + EscapeScriptString(strDateError) +"')";
					return;
				}
				if(strNoTimeAndDate!="")
				{
					ltScript.Text = "alert('"+HRResource.GetResource("在课程列表中不能同时保存计划日期和建议时间，它们中只能选择其一，计划日期和建议时间同时存在课程如下：","009039046070")+EscapeScriptString(strNoTimeAndDate)+"')";
					return;
				}
				
				if(strPart!="")
				{
					ltScript.Text = "alert('"+HRResource.GetResource("参与人数不能为空！","009039046073")+ EscapeScriptString(strDateError) +"')";
					return;	
				}
			}
			
		
			
			// When the advice-time option is selected, the advice time text must not be empty.
			if (this.rbPlanTime.Checked && this.txtTrainPlanTime.Text =="")
			{
				ltScript.Text = "alert('"+HRResource.GetResource("当你选择建议时间时建议时间不能为空。","009039046071")+"')";
				return;
			}
			// The 250 limit counts .NET string characters, not bytes.
			if(txtAim.Text.Length>250)
			{
				lblStatus.ForeColor = Color.Red;
				lblStatus.Text = HRResource.GetResource("课程目的过长，请控制在250个字以内，保存失败！","009039045411");
				return;
			}
			if (txtContent.Text.Length>250)
			{
				lblStatus.ForeColor = Color.Red;
				lblStatus.Text = HRResource.GetResource("课程内容说明过长，请控制在250个字以内，保存失败！","009039045412");
				return;
			}
			// A typed course suggestion needs a course type. With no suggestion, the class grid
			// must hold at least one cell, which is tested by searching the raw XML text for CELL
			// or cell.
			if(txtClassName.Text.Trim().Length != 0)
			{
				if(hdClassTypeId.Value == "")
				{
					lblStatus.ForeColor = Color.Red;
					lblStatus.Text = HRResource.GetResource("您输入了建议课程，请再选择课程类型，保存失败！","009039045415");
					return;
				}
			}
			else
			{
				if(xgClass.DataXml.IndexOf("CELL") == -1 && xgClass.DataXml.IndexOf("cell") == -1)
				{
					lblStatus.ForeColor = Color.Red;
					lblStatus.Text = HRResource.GetResource("您既没有选择已有课程，也没有输入建议课程，保存失败！","009039045416");
					return;
				}
			}
			{
				// Empty dates become DateTime.MinValue before comparison. With only a begin date,
				// begin is greater than MinValue and the save is refused. With only an end date,
				// MinValue is less than the end date and the save goes on.
				DateTime beginTime = hdBeginDate.Value == ""?DateTime.MinValue:DateTime.Parse(hdBeginDate.Value);
				DateTime endTime = hdEndDate.Value == ""?DateTime.MinValue:DateTime.Parse(hdEndDate.Value);
				if(beginTime>endTime)
				{
					lblStatus.ForeColor = Color.Red;
					lblStatus.Text = HRResource.GetResource("开始日期不能大于结束日期，保存失败！","009039046047");
					return;
				}
				else
				{
					if(hdUnitId.Value == "")
					{
						lblStatus.ForeColor = Color.Red;
						lblStatus.Text = HRResource.GetResource("必须指定申请部门，保存失败！","009039046048");
						return;
					}
					else
					{
						try
						{
							// An existing record is reloaded by Id. A new one gets a fresh GUID
							// and, if noticeid was passed, is linked to that notice.
							TrainRequirement require = null;
							if(Id != null && Id != "")
							{
								require = new TrainRequirement(new Guid(Id));
							}
							else
							{
								require = new TrainRequirement();
								require.ID = Guid.NewGuid();
                                string notice = Request["noticeid"];
                                if (notice != null)
                                {
                                    require.NoticeID = new Guid(notice);
                                }
							}

							require.Name = this.txtName.Text;
							require.ClassName = this.txtClassName.Text;
							
	
							require.ApplyOrgUnit = new Guid(hdUnitId.Value);
							if(hdClassTypeId.Value!="")
							{
								require.ClassTypeID = new Guid(hdClassTypeId.Value);
							}							
							require.Content = this.txtContent.Text;
							require.Aim = this.txtAim.Text;
							require.ContactWay = this.txtContactWay.Text;
							require.AdviceChannel = this.txtChannel.Text;
							require.AdviceTeacher = this.txtTeacher.Text;
							require.ApplyDate = DateTime.Parse(hdApplyDate.Value);
							require.BeginDate = hdBeginDate.Value == ""?DateTime.MinValue:DateTime.Parse(hdBeginDate.Value);
							require.EndDate = hdEndDate.Value == ""?DateTime.MinValue:DateTime.Parse(hdEndDate.Value);
							require.Remark = this.txtRemark.Text;
							// Every encoded apostrophe in the class XML is doubled before it is
							// stored; for example, one "&#x27;" becomes two in a row.
							if(xgClass.DataXml.ToString().IndexOf("&#x27;") > -1)
							{
								xgClass.DataXml=xgClass.DataXml.Replace("&#x27;","&#x27;&#x27;");
							}
							require.Classes = xgClass.DataXml;
							require.Positions = xgPosition.DataXml;
							require.Employees = xgEmployee.DataXml;
							require.Condition = txtCondition.Text;
							// Status is 1 when hrapply is "1", otherwise 0.
							require.Status = HRApply=="1"?1:0;
							require.PartNum = (txtPartNum.Text.Trim().Length == 0) ? 0 : Int32.Parse(txtPartNum.Text);

							// The operator is recorded only for HR applications or notice-based
							// requests, using the employee linked to the logged-in user.
							if(HRApply=="1" || Request["noticeid"] != null)
							{
								User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
								require.OperaterID = user.Owner.ID;
							}

							require.TrainNo=this.txtNo.Text;
							require.TrainPlanTime=this.txtTrainPlanTime.Text;
							require.ActualizeUnitID= this.hdActualizeUnitID.Value!="" ? new Guid(this.hdActualizeUnitID.Value) : Guid.Empty;
							require.ActualizeManagerID=this.hdActualizeUnitManagerID.Value!=""? new Guid(this.hdActualizeUnitManagerID.Value):Guid.Empty;
							require.RequireUnitManagerID=this.hdRequireUnitManagerID.Value!=""? new Guid(this.hdRequireUnitManagerID.Value):Guid.Empty;
							// Any exception from building or saving the record, including a GUID
							// or integer parse failure above, is caught below and its message is
							// shown in lblStatus.
							require.SaveWithTrans();

							// Set only after SaveWithTrans returns without throwing.
							hdRefresh.Value = "1";

							// With continuous adding, the form stays open: the name and the
							// employee and position grids are cleared, and every other field keeps
							// its value for the next entry.
							if(cbxContinueAdd.Checked)
							{
								lblStatus.ForeColor = Color.Green;
								lblStatus.Text = HRResource.GetResource("保存成功！","009039045418");
								txtName.Text = "";
								// The empty grid XML has the same DATA, ROWGROUP and FUNCGROUP
								// shape that FillXGrid builds.
								xgEmployee.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
								xgPosition.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
							}
							else
							{
								// Without continuous adding, the emitted script closes the window
								// after a successful save.
								ltScript.Text="window.close();";
							}
						}
						catch(Exception ex)
						{
							lblStatus.ForeColor = Color.Red;
							lblStatus.Text = ex.Message;
						}
					}
				}
			}
		}

		private static string EscapeScriptString(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach(char c in text)
			{
				if (char.IsLetterOrDigit(c) || c == ',' || c == ' ')
				{
					sb.Append(c);
				}
				else
				{
					sb.Append("\\u" + ((int)c).ToString("x4"));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Rebuilds the three grids' XML from the stored participants and courses of one
		/// requirement. A null table leaves that grid's XML unchanged, and an empty table gives a
		/// grid with no rows.
		/// </summary>
		private void FillXGrid(string applicationId)
		{
			DataTable table = ClassParticipator.GetEmployeeListByRequirement(applicationId);
			if(table != null)
			{
				StringBuilder employeeXml = new StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow row in table.Rows)
				{
					// Display texts go through XmlUtils.ConvertXmlTag before being placed in
					// single-quoted attributes, while the ID columns are inserted as they are.
					employeeXml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(row["UnitName"].ToString()) + "' value='' tag=''></CELL>");
					employeeXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["PositionName"].ToString()) + "' value='' tag=''></CELL>");
					employeeXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["EmployeeName"].ToString()) + "' value='" + row["EmployeeID"].ToString() + "' tag=''></CELL>");
					// The required flag is stored in the value attribute and the text attribute is
					// left empty.
					employeeXml.Append("<CELL text='' value='" + row["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
				}
				employeeXml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				xgEmployee.DataXml = employeeXml.ToString();
			}
			table = ClassParticipator.GetPositionListByRequirement(applicationId);
			if(table != null)
			{
				StringBuilder positionXml = new StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow row in table.Rows)
				{
					positionXml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(row["UnitName"].ToString()) + "' value='' tag=''></CELL>");
					positionXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["PositionName"].ToString()) + "' value='" + row["PositionID"].ToString() + "' tag=''></CELL>");
					positionXml.Append("<CELL text='' value='" + row["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
				}
				positionXml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				xgPosition.DataXml = positionXml.ToString();
			}
			table = RequirementClass.GetClassListByRequirement(applicationId);
			if(table != null)
			{
				StringBuilder classXml = new StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow row in table.Rows)
				{
					// The first cell's value carries the requirement-class row ID, and the second
					// cell's value carries the course's own ClassID.
					classXml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(row["ClassCode"].ToString()) + "' value='" + row["ID"].ToString() + "' tag=''></CELL>");
					classXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["ClassName"].ToString()) + "' value='" + row["ClassID"].ToString() + "' tag=''></CELL>");
					classXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["ClassTypeName"].ToString()) + "' value='' tag=''></CELL>");
					classXml.Append("<CELL text='" + row["PartNum"].ToString() + "' value='' tag=''></CELL>");
					// An empty AdviceDate, DateTime.MinValue or the text "1900-1-1 0:00:00" gives
					// an empty plan-date cell. The empty test comes first, so an empty string is
					// never passed to DateTime.Parse.
					if (row["AdviceDate"].ToString()==""||DateTime.Parse(row["AdviceDate"].ToString())==DateTime.MinValue ||row["AdviceDate"].ToString()=="1900-1-1 0:00:00")
					{
						classXml.Append("<CELL text='' value='' tag=''></CELL>");
					}
					else
					{
						classXml.Append("<CELL text='" + DateTime.Parse(row["AdviceDate"].ToString()).ToShortDateString() + "' value='' tag=''></CELL>");
					}
					classXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["AdvicePlanDate"].ToString()) + "' value='' tag=''></CELL>");
					classXml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["Condition"].ToString()) + "' value='' tag=''></CELL></ROW>");
				}
				classXml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				xgClass.DataXml = classXml.ToString();
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and click handlers before base.OnInit runs, so
		/// Page_Load is registered before the page fires its Load event.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbGetActualizeManager.Click += new System.EventHandler(this.lbGetActualizeManager_Click);
			this.lbGetRequireUnitManager.Click += new System.EventHandler(this.lbGetRequireUnitManager_Click);
			this.btnOk.Click+=new EventHandler(imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
#endregion
	}
}
