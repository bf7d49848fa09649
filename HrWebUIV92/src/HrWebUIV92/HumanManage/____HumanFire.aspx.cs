/*
 * Lets a user dismiss employees. The page builds a table with one editable row per selected
 * employee and starts one workflow process per row on submit. Page_Load restores the
 * comma-separated id list and picks the permission bill for normal or out-of-position mode. It
 * loads the ids already in a dimission, fire, retire or inactive-service process, then rebuilds
 * the header and rows on every request so posted row values can be found again by control ID.
 * lbSave_click walks hdEmpId, has PutData copy each row into an IProcessData, and submits it;
 * PutData can clear the shared submit flag. Results collect in sb, and only ids that were not
 * submitted stay in hdEmpId for the rebuilt table.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using TableRow = System.Web.UI.WebControls.TableRow;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrganizationManagement;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Kingdee.HR.Base;


namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// 员工辞退
	/// </summary>
	public class HumanFire : ServiceOperationPage
	{				
		/// <summary>
		/// Collects the per-employee result text for one request. PutData appends the employee name
		/// and any rule failure, and lbSave_click appends the outcome; the whole text is shown in
		/// the result dialog.
		/// </summary>
		protected StringBuilder sb = new StringBuilder();
		protected System.Web.UI.WebControls.Table mytable;
		
		private string sendFailed = String.Empty;
		
		/// <summary>
		/// Cleared by PutData when a date rule fails, read by lbSave_click right after PutData,
		/// then set back to true so the next employee starts unblocked.
		/// </summary>
		protected bool submit = true;
		/// <summary>
		/// Fetched from the service factory on first access and cached in the service field;
		/// ServiceOperation in lbSave_click submits through it.
		/// </summary>
		protected override Kingdee.ERP.HRMS.Human.Service Service
		{
			get
			{
				// The cache lasts only for this page instance, so each request fetches the service
				// at most once.
				if (service == null)
				{					
					service = ServiceFactory.Instance.GetService(new Guid("E0C8A753-D8E6-4224-AF80-9751D09A2120"));
				}
				return service;
			}
		}
		
		#region HtmlControl
		protected Kingdee.ERP.HRMS.Human.Service service;
		
		//单据类别：分部为0，组织单元为1，集团为2
		protected System.Web.UI.HtmlControls.HtmlInputHidden ownerType;
		//职员ID
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
		
		//员工ID字符串
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpList;

		//日期
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;


		//日期1
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;

		 
		//存储已选择的权限
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedOwnerIDs;

		//标识此员工是否在审批流程中（如果在，则不能再次提交）
		protected System.Web.UI.HtmlControls.HtmlInputHidden InOtherProcess;

		//流程实例ID
		protected System.Web.UI.HtmlControls.HtmlInputHidden process_Id;
				
		#endregion
				
		#region WebControl
		protected System.Web.UI.WebControls.LinkButton lbCreate;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.Literal ltscript;
		
		#endregion

		/// <summary>
		/// Upper-cased ids of employees already in a valid dimission, fire, retire or
		/// inactive-service record. It is filled in Page_Load, which runs before the click
		/// handlers, so both row building and saving filter against the same list.
		/// </summary>
		private List<string> hasFiredList;
		
		/// <summary>
		/// 行计数器
		/// </summary>
		protected int recordCount = 0;
		
		/// <summary>
		/// 权限编码范围字符串
		/// </summary>
		protected string RangesCode
		{
			set
			{
				// Recomputed in every Page_Load from the bill id chosen for the current mode.
				ViewState["RangesCode"] = value;
			}
            get
            {
                // Returns an empty string when nothing has been stored yet.
                return (ViewState["RangesCode"] == null) ? string.Empty : ViewState["RangesCode"].ToString();    
            }
		}
		
		/// <summary>
		/// 是否是离岗的辞退退休
		/// </summary>
		protected bool IsInOutOfPosManagement
		{
			set
			{
				ViewState["IsInOutOfPosManagement"] = value;
			}
			get
			{
				// False until the out-of-position source is seen; the value is stored as a bool
				// and parsed back from its string form.
				return ViewState["IsInOutOfPosManagement"] != null && bool.Parse(ViewState["IsInOutOfPosManagement"].ToString());
			}
		}
	
		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loads this page's resource strings before anything reads Resources.
			PrepareResources(typeof(HumanFire));

			// Cleared at the start of every request.
			sendFailed = string.Empty;

			//将员工ID字符串作为全局变量保存
			if(ViewState["hdEmpList"] != null && ViewState["hdEmpList"].ToString() != string.Empty)
			{
				// On postbacks, puts the filtered id list saved by BuildChildControls back into
				// the hidden hdEmpList field.
				hdEmpList.Value = ViewState["hdEmpList"].ToString();
			}
		
			// Clears any script left in the literal from the previous round trip.
			ltscript.Text = "";
			
			//辞退的权限码
			string billID = "eb1a2bbb-fa75-4a28-bafc-360eb2633c0f";
			
			
			// The session, license and query-string checks run only on the first request;
			// postbacks rely on the ViewState flag instead.
			if(!IsPostBack)
			{

        //检查数据库连接错误,如果有错误的话转到提示信息页面
                if (Session.Contents["ConnectionString"] == null)
                {
                    // Without a connection string in the session, the response is an alert script
                    // and processing stops at Response.End.
                    string erpmessage = "<script>alert('" + Resources["501045"] + "');</script>";
                    Response.Write(erpmessage);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // Any exception here sends the user to the error page, and the method
                        // returns before the table is built.
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception er)
                    {
                        KDBasePage.RedirectErrorPage(this, er);
                        return;
                    }
                }
				
				/**
				 * 离岗管理流程，需要查询组织单元离岗和职位离岗辞退
				 */
				if(Page.Request["source"] != null && Page.Request["source"].ToString() != string.Empty
					&& Page.Request["source"].ToString().ToLower().Trim() == "outofposmanagement")
				{
					// Chosen when the query parameter source equals outofposmanagement, ignoring
					// case and surrounding spaces. It switches the permission bill and takes the
					// employee ids from the OutOfPosEmIds session entry instead of the posted
					// field.
					billID = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";
					IsInOutOfPosManagement = true;
					
					//取离岗职员ID
					if(Session["OutOfPosEmIds"] != null && Session["OutOfPosEmIds"].ToString() != string.Empty)
					{
                       
						hdEmpId.Value = Session["OutOfPosEmIds"].ToString();
					}
				}
				
				// Decides whether the pay-effective-date column exists. AddTitleControl,
				// BuildChildControls and PutData all branch on it, so header and row cells stay
				// aligned.
				IsAutoSynPa = BaseInfo.IsSystemProfileSetTrue("SynEmployeeRetireToPay");
			}
							
			if(IsInOutOfPosManagement)
			{
				// On postbacks the source parameter is not read again, so the ViewState flag is
				// what keeps the out-of-position bill id.
				billID = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";
			}
			// Permission codes are looked up for whichever bill id is active on this request.
			RangesCode = WebUtils.GetPermissionCodeString(new Guid(billID));	
			
			// Must run before BuildChildControls and before the save handler, because both consult
			// hasFiredList.
			hasFiredList = HasFired();		
			
			//第1步建立题头
	        AddTitleControl();
			
			//第2步 根据Session中的数据重建Table控件
			BuildChildControls();
		}
		#endregion
		
		/// <summary>
		/// 查询已经存在的离退休用户
		/// </summary>
		/// <returns></returns>
        private List<string> HasFired()
        {
            // One entry per row returned; duplicate ids can appear when an employee has several
            // dates, which is harmless for the Contains checks.
            List<string> list = new List<string>();

            DataTable dt;
            // UNION merges the four process tables and removes only exact duplicate (id, date)
            // pairs. Each branch keeps only rows with IsValidStatus = 0.
            string sql = @"Select Em_id, DimissionDate From Wf_biz_DimissionInfo where IsValidStatus = 0
									union select em_id, FireDate as DimissionDate from wf_biz_fireinfo  where IsValidStatus = 0
									union select em_id, RetireDate as DimissionDate from wf_biz_retireinfo where IsValidStatus = 0
                                    union select em_id, InUnActivatedServiceDate as DimissionDate from wf_biz_InUnActivatedServiceInfo
                                    where isValidStatus = 0";

            // Runs without parameters because the statement has no inputs.
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[0]);

            foreach (DataRow row in dt.Rows)
            {
                // Ids are upper-cased here, and callers upper-case the candidate id, so the
                // comparison ignores the letter case of the GUID text.
                list.Add(row["Em_id"].ToString().ToUpper());
            }
            return list;
        }
		#region 建立题头控件
		/// <summary>
		/// Builds the single header row. The column order must match the cells BuildChildControls
		/// adds for each employee, including the optional pay-date column.
		/// </summary>
		private void AddTitleControl()
		{
			//建立TableRow
			TableRow tr = new TableRow();

			tr.CssClass = "DataListTitle";
			tr.Height = new Unit("28px");
			
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("姓名","009019027988");
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("组织单元","009019027990");
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("职位","009019027989");
			tc.Wrap = false;			
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);

			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("职称","009019028216");
			tc.Wrap = false;			
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("入司日期","009019029169");
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);

			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("入职日期","009019031877");
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			// Columns marked required here get a RequiredFieldValidator in each row, except fire
			// date, which always has a default value.
			tc.Text = HRResource.GetResource("辞退类别","009019031964") + "<font color=blue>" + HRResource.GetResource("(必填)","009019031493") + "</font>";
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("辞退日期","009019031958") + "<font color=blue>" + HRResource.GetResource("(必填)","009019031493") + "</font>";
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);

            // Present only when the system profile enables pay synchronization; the row cell is
            // gated on the same flag.
            if (IsAutoSynPa)
            {
                tc = new TableCell();
                tc.BorderWidth = new Unit("1px");
                tc.Wrap = false;
                tc.Text = HRResource.GetResource("同步工资生效日期", "009019052346");
                tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                tr.Cells.Add(tc);
            }
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("辞退原因","009019031959") + "<font color=blue>" + HRResource.GetResource("(必填)","009019031493") + "</font>";
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("辞退后管理部门","009019031969") + "<font color=blue>" + HRResource.GetResource("(必填)","009019031493") + "</font>";
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = HRResource.GetResource("备注","009019027873");
			tc.Wrap = false;
			tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tr.Cells.Add(tc);
			
			//将创建行添加到控件集合中
			mytable.Rows.Add(tr);
		}
		#endregion
		
		#region 建立子控件
		/// <summary>
		/// 重建子控件
		/// </summary>
		protected void BuildChildControls()
		{	
			//建立TableRow
			TableRow tr = new TableRow();		
					
			//建立TableCell
			TableCell tc = new TableCell();
			
			// Comma-joined names of employees that were skipped, used in the warning shown at the
			// end.
			string falseEmp = "";            
			// With an empty id list no rows are built and hdEmpId stays empty.
			if(hdEmpId.Value != string.Empty)
			{
				string ids = hdEmpId.Value;
				// Saved before filtering; the loop below overwrites it with the filtered list.
				this.ViewState["hdEmpList"] = hdEmpId.Value;
				
				string[] empIDs = ids.Split(',');
				
				string cultureName = base.CultureName;
				
				string selectedEmpId = string.Empty;
				
				// Example: ids "a,b,c" where b is already in a fire process. This builds rows for
				// a and c, leaves hdEmpId as "a,c", and names b in the warning.
				for(int i=0;i<empIDs.Length;i++)
				{
					bool hasFired = false;
					Employee temp = Employee.GetEmployee(new Guid(empIDs[i]));
					// An id with no employee record, or one being transferred, is skipped. An
					// already-processed id is skipped too.
					if (temp == null || Employee.IsTransfering(temp.ID))
					{
						hasFired = true;
					}
					else if(hasFiredList.Contains(empIDs[i].ToUpper()))
					{
						hasFired = true;
					}
						
					if(!hasFired)
					{
					    string unit = temp.OrgUnitName;
					    // Supplies the enter-company and enter-position dates shown in this row.
					    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo ewi = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(temp.ID);
						Position pt = temp.PrimaryPosition;
						// This raw id text is used in the hidden-field and image IDs, while the
						// text boxes use temp.ID.ToString(). PutData rebuilds every ID from the
						// raw text, so the prefixes on both sides must stay in sync.
						string employeeId = empIDs[i];
					
							
						//每新加1行，也将创建的控件初始化一下
						tr = new TableRow();
						
						//将职员ID加入到其属性
						tr.Attributes.Add("itemid",employeeId);
						
						//姓名						
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						tc.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
						// The name is HTML-encoded; the other text cells are written as they are.
						tc.Text = Server.HtmlEncode(temp.Name);
						tc.Wrap = false;
						tr.Cells.Add(tc);
						tc = null;		
				
						//职能组	
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						tc.Text = unit;
						tc.Wrap = false;				
						tr.Cells.Add(tc);
						tc = null;

						//职位
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						tc.Text = pt.Name;
						tc.Wrap = false;
						tr.Cells.Add(tc);
						tc = null;

						//职称
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						// The title stays empty when the employee has no speciality record.
						Speciality.EmployeeSpeciality temEmployeeSpeciality = Speciality.GetEmployeeSpeciality(temp);
						string specName = "";
						if(temEmployeeSpeciality != null)
						{
							
							string specId = temEmployeeSpeciality.Title.ID.ToString();
							if(specId != null && specId != string.Empty)
							{
								specName = temEmployeeSpeciality.Title.Name;
							}
							
						}
						tc.Wrap=false;
						tc.Text = specName;
						tr.Cells.Add(tc);
						tc = null;

						//入公司日期		
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						tc.Wrap = false;
						tc.Text = ewi.EnterDate.ToShortDateString();
						tr.Cells.Add(tc);
						tc = null;
						
						//入职日期		
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						tc.Wrap = false;
						tc.Text = ewi.InPositionDate.ToShortDateString();
						tr.Cells.Add(tc);
						tc = null;
						
						//辞退类别
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						//SelectKey，用来存储辞退类别的ID
						System.Web.UI.HtmlControls.HtmlInputHidden hdselecttype = new System.Web.UI.HtmlControls.HtmlInputHidden();
						// Hidden field for the chosen fire-type id. PutData sends its value as the
						// id for the fire-type key.
						hdselecttype.ID = "hdselecttype_" + employeeId;
						hdselecttype.Value = "";
						
						tc.Controls.Add(hdselecttype);
						
						TextBox selecttype = new TextBox();
						selecttype.CssClass = "f7textbox";
						selecttype.ID = "txtselecttype" + temp.ID.ToString();
						// The client-side showSelectTypeTree handler is bound to these custom
						// attributes and to the lookup image, all keyed by the employee id.
						selecttype.Attributes.Add("doubleclick","showSelectTypeTree('" + employeeId + "')");
						selecttype.Attributes.Add("onF7click","showSelectTypeTree('" + employeeId + "')");
						tc.Controls.Add(selecttype);
						
						Image imgselecttype = new Image();
						imgselecttype.Attributes.Add("onclick","showSelectTypeTree('" + employeeId + "')");
						imgselecttype.Style.Add("CURSOR","hand");
						imgselecttype.Height = new Unit("18px");
						imgselecttype.Width = new Unit("18px");
						imgselecttype.ImageUrl = "../images/lookup.gif";
						imgselecttype.ID = "selecttype_IMG_" + employeeId;
						imgselecttype.ImageAlign = System.Web.UI.WebControls.ImageAlign.AbsMiddle;
						tc.Controls.Add(imgselecttype);
						
						RequiredFieldValidator reqtest;
						reqtest = new RequiredFieldValidator();
						// Blocks a client-side submit while the fire-type text box is empty.
						reqtest.ControlToValidate = selecttype.ID;
						reqtest.ErrorMessage = "*";
						tc.Wrap = false;
						tc.Controls.Add(reqtest);
						tr.Cells.Add(tc);
						tc = null;
						
						
						//辞退日期
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						System.Web.UI.HtmlControls.HtmlInputHidden hdDate = new System.Web.UI.HtmlControls.HtmlInputHidden();
						hdDate.ID = "hdDate_" + employeeId;
						// Defaults to today in the server culture's short date format; PutData
						// parses it back with DateTime.Parse under the same culture.
						hdDate.Value = DateTime.Today.ToShortDateString();
						tc.Controls.Add(hdDate);
						
						Literal ltCalendar = new Literal();
						string calendarID = "FireDate_" + employeeId;
						// The date picker is written as raw markup, not as a server control. The
						// server reads only the hidden hdDate_ field, which the picker's onchange
						// script is bound to through FireDate_Onchange.
						ltCalendar.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + calendarID + "' value='" + hdDate.Value
							+ "' enabled='true' onchange=\"FireDate_Onchange('" + employeeId + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
						tc.Wrap = false;
						tc.Controls.Add(ltCalendar);
						
						tr.Cells.Add(tc);
						tc = null;


                        // Must stay gated on the same flag as the header cell, or the columns
                        // shift.
                        if (IsAutoSynPa)
                        {
                            //同步调薪日期
                            tc = new TableCell();
                            tc.BorderWidth = new Unit("1px");

                            System.Web.UI.HtmlControls.HtmlInputHidden hdPaDate = new System.Web.UI.HtmlControls.HtmlInputHidden();
                            hdPaDate.ID = "hdPaDate_" + employeeId;
                            // Defaults to today, so even untouched rows carry a pay date that
                            // PutData checks against the fire date.
                            hdPaDate.Value = DateTime.Today.ToShortDateString();
                            tc.Controls.Add(hdPaDate);

                            Literal ltPaDate = new Literal();
                            string PaDateID = "PaDate_" + employeeId;
                            ltPaDate.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + PaDateID + "' value='" + hdPaDate.Value
                                + "' enabled='true' onchange=\"PaDate_Onchange('" + employeeId + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                            tc.Controls.Add(ltPaDate);

                            tr.Cells.Add(tc);
                            tc = null;
                        }
						//辞退原因
						
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						
						System.Web.UI.HtmlControls.HtmlInputHidden hdReason = new System.Web.UI.HtmlControls.HtmlInputHidden();
						// Holds the selected reason id; the Reason text box holds its display
						// text.
						hdReason.ID = "hdReason_" + employeeId;
						hdReason.Value = "";
						tc.Controls.Add(hdReason);

						TextBox reasonTextBox = new TextBox();
						reasonTextBox.CssClass="f7textbox";

						reasonTextBox.ID = "Reason" + temp.ID.ToString();
						reasonTextBox.Attributes.Add("doubleclick","showSelectReasonTree('" + employeeId + "')");
						reasonTextBox.Attributes.Add("onF7click","showSelectReasonTree('" + employeeId + "')");
						tc.Controls.Add(reasonTextBox);

						Image reasonImage = new Image();
						reasonImage.Attributes.Add("onclick","showSelectReasonTree('" + employeeId + "')");
						reasonImage.Style.Add("CURSOR","hand");
						reasonImage.Height = new Unit("18px");
						reasonImage.Width = new Unit("18px");
						reasonImage.ImageUrl = "../images/lookup.gif";
						reasonImage.ID = "Reason_IMG_" + employeeId;
						reasonImage.ImageAlign = System.Web.UI.WebControls.ImageAlign.AbsMiddle;
						tc.Controls.Add(reasonImage);
						
						reqtest = new RequiredFieldValidator();
						reqtest.ControlToValidate = reasonTextBox.ID;
						reqtest.ErrorMessage = "*";
						tc.Wrap = false;
						tc.Controls.Add(reqtest);

						tr.Cells.Add(tc);
						tc = null;
						//辞退后管理部门

						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						//选择部门后ID存储的地方
						System.Web.UI.HtmlControls.HtmlInputHidden hdUnit = new System.Web.UI.HtmlControls.HtmlInputHidden();
						hdUnit.ID = "hdUnit_" + employeeId;
						// Overwritten below with the employee's current unit id.
						hdUnit.Value = "";
						tc.Controls.Add(hdUnit);

						//显示部门的地方
						TextBox selectName = new TextBox();
						selectName.CssClass="f7textbox";
						selectName.ID = "Unit" + temp.ID.ToString();
						// Pre-filled with the current unit name and id, so the required check
						// passes unless the user clears the text.
						selectName.Text = unit;
						hdUnit.Value = temp.OrganizationalUnit.ID.ToString();
						selectName.Attributes.Add("doubleclick","showSelectUnitTree('" + employeeId + "')");
						selectName.Attributes.Add("onF7click","showSelectUnitTree('" + employeeId + "')");
						tc.Controls.Add(selectName);

						Image imgSelectName = new Image();
						imgSelectName.Attributes.Add("onclick","showSelectUnitTree('" + employeeId + "')");
						imgSelectName.Style.Add("CURSOR","hand");
						imgSelectName.Height = new Unit("18px");
						imgSelectName.Width = new Unit("18px");
						imgSelectName.ImageUrl = "../images/lookup.gif";
						imgSelectName.ID = "Unit_IMG_" + employeeId;
						imgSelectName.ImageAlign = System.Web.UI.WebControls.ImageAlign.AbsMiddle;
						
						tc.Controls.Add(imgSelectName);
						
						reqtest = new RequiredFieldValidator();
						reqtest.ControlToValidate = selectName.ID;
						reqtest.ErrorMessage = "*";
						
						tc.Controls.Add(reqtest);

						tr.Cells.Add(tc);
						tc = null;						
						
	
						
						//备注
						tc = new TableCell();
						tc.BorderWidth = new Unit("1px");
						//备注
						TextBox tbDescription = new TextBox();
						tbDescription.CssClass = "kdtext";
						// The remark has no validator and may be left empty.
						tbDescription.ID = "Description_" + employeeId;
						tc.Wrap = false;
						tc.Controls.Add(tbDescription);
						tr.Cells.Add(tc);
						tc = null;
						
						//将行加入控件集合
						mytable.Controls.Add(tr);
						
						// Counts the rows built on this request.
						recordCount++;

						// Built with a leading comma, which Substring(1) strips below.
						selectedEmpId = selectedEmpId + "," + employeeId + "";
					}
					else if (temp != null)
					{
						// Only employees that exist are named; unknown ids are dropped without a
						// message.
						if (falseEmp == "") falseEmp = temp.Name;
						else falseEmp = falseEmp + "," + temp.Name;
					}
					// Runs inside the loop, so hdEmpId and ViewState are rewritten on each pass.
					// The value after the last pass holds only the ids that got rows.
					if (selectedEmpId != string.Empty)
					{
						hdEmpId.Value = selectedEmpId.Substring(1);
					}
					else
					{
						hdEmpId.Value = string.Empty;
					}
					this.ViewState["hdEmpList"] = hdEmpId.Value;
				}
			}
			if(falseEmp != string.Empty)
			{
				string message;
				// The wording of the warning depends on whether the page is in out-of-position
				// mode.
				if(IsInOutOfPosManagement)
				{
					message = string.Format(HRResource.GetResource("所选职员：[{0}]已处于离职或离退休流程中，不能再次提交！"
					                                               ,"009019031961"), falseEmp);
				}
				else
				{
					message = string.Format(HRResource.GetResource("所选职员：[{0}]已处于离职或借调流程中，不能再次提交！"
					                                               ,"009019031960"), falseEmp);
				}
				// A fresh GUID key keeps this script block from colliding with others registered
				// on the same request.
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败！","009019030052"), message));
			}
		}
		#endregion
		
		#region 事件响应处理
		/// <summary>
		/// 创建按钮点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbCreate_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// 删除按钮点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbDelete_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// 提交按钮点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbSave_click(object sender, System.EventArgs e)
		{
			// By the time this handler runs, Page_Load has already filtered hdEmpId and built the
			// matching rows. Index i therefore lines up with the rows, and PutData splits the same
			// value with the same index, so hdEmpId must not change until the loop ends.
			string ids = hdEmpId.Value;
					
			string[] empIDs = ids.Split(',');
			
			string selectedEmpId = "";
			for(int i = 0;i < empIDs.Length;i++)
			{
				bool hasFired = false;
				
				// Re-checks against the list loaded on this request in case a process started
				// after the rows were built.
				if(hasFiredList.Contains(empIDs[i].ToUpper()))
				{
					hasFired = true;
				}				
				
				if(!hasFired)
				{
					try
					{
						// A new process data object is created for each employee from the page's
						// ProcessId.
						IProcessData data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());
						
						PutData(i,data);
	
						// False means PutData stopped on a date rule; no submit happens and the id
						// is kept for another attempt.
						if(submit)
						{
							ServiceOperation Operation = new ServiceOperation(data,Service);	
							Operation.Submit();
							//修改历史记录中提交成功
							sb.Append(HRResource.GetResource("提交成功，将在辞退日期正式生效！","009019031962"));
							sb.Append(System.Environment.NewLine.ToString());
						}
						else
						{
							selectedEmpId = selectedEmpId + "," + empIDs[i];
						}
						
						// Restored so a failure on one employee does not block the next.
						submit = true;
					}
					catch(Exception er)
					{
						// Any exception from PutData or Submit keeps the id and appends the
						// message after the name PutData already wrote.
						selectedEmpId = selectedEmpId + "," + empIDs[i];
						///modify history record - to inform commit is failed
						sb.Append(HRResource.GetResource("提交失败！","009019031450"));
						sb.Append(Resources["459894"]);
						sb.Append(er.Message);
						sb.Append(System.Environment.NewLine.ToString());
						
					}	
				}
			}
			
			string inform = sb.ToString();
				
			string messagetitle = HRResource.GetResource("员工辞退对话框！","009019031972");
			string message = HRResource.GetResource("员工辞退结果！","009019031888");
			
			// Submitted ids drop out of the list. Example: "a,b,c" with b failing leaves "b", so
			// the rebuilt table shows only b.
			if(selectedEmpId != string.Empty)
			{
				hdEmpId.Value = selectedEmpId.Substring(1);
			}
			else
			{
				hdEmpId.Value = "";
			}
			// Clears the rows and builds them again from the reduced id list, header first, the
			// same order Page_Load uses.
			mytable.Controls.Clear();
			AddTitleControl();
			BuildChildControls();
			
			// Shows the collected results for every employee in one notice dialog.
			Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
				ShowMessage.ShowMsg("../Public/", "notice", messagetitle, message, inform));
		}
		
		#endregion
		
		/// <summary>
		/// Copies one row into the process data. Each row control is found by its ID prefix plus
		/// the raw id text from hdEmpId. On a fire-date or pay-date failure it clears submit and
		/// returns early, leaving data partly filled, and the caller then skips the submit.
		/// </summary>
		protected override void PutData(int index, IProcessData data)
		{
			string ids = hdEmpId.Value;
					
			string[] empIDs = ids.Split(',');
			Employee temp = Employee.GetEmployee(new Guid(empIDs[index]));
			// The name is written before any checks, so a failure message that follows reads as
			// belonging to this employee.
			sb.Append(HRResource.GetResource("职员","009019031785") + "[");
			sb.Append(temp.Name);
			sb.Append("]");
		
			Position pt = temp.PrimaryPosition;
			// Department data comes from the primary position's unit, not from the unit shown in
			// the row.
			OrganizationalUnit unit = pt.OrganizationalUnit;
			Speciality.EmployeeSpeciality temEmployeeSpeciality = Speciality.GetEmployeeSpeciality(temp);
			string specName = "";
			string esSpeciality = "";
			if(temEmployeeSpeciality != null)
			{
				esSpeciality = temEmployeeSpeciality.Title.ID.ToString();
				if(esSpeciality != null && esSpeciality != string.Empty)
				{
					specName = temEmployeeSpeciality.Title.Name;
				}
				
			}
			
			
			string hdDate = "hdDate_" + empIDs[index];
			// Falls back to the current time only if the hidden value is null.
			DateTime fireDate = System.DateTime.Now;
			System.Web.UI.Control control = mytable.FindControl(hdDate);
			if(((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value != null)
			{
				fireDate =  DateTime.Parse(((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value);
				
				// The fire date may not precede the company entry date or the position entry date.
				// A fire date one day before entry fails here with that message.
				if(fireDate < temp.WorkInfo.EnterDate)
				{
					sb.Append(HRResource.GetResource("提交失败！~辞退日期不能在加入公司日期之前！","009019031967"));
					sb.Append(System.Environment.NewLine.ToString());
					submit = false;
					return;
				}
				
				if(fireDate < temp.WorkInfo.InPositionDate)
				{
					sb.Append(HRResource.GetResource("提交失败！~辞退日期不能在加入职位日期之前！","009019031968"));
					sb.Append(System.Environment.NewLine.ToString());
					submit = false;
					return;
				}
				
				// The date is stored as the text posted from the hidden field, not as the parsed
				// value.
				SetProcessData("辞退日期", ((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value, data);
						
			}
			
			// When sync is off, or the pay-date field is empty, the pay date equals the fire date.
			// A pay date earlier than the fire date is rejected; an equal one passes.
			DateTime syndate;
			if (IsAutoSynPa)
			{
				hdDate = "hdPaDate_" + empIDs[index];
				control = mytable.FindControl(hdDate);
				System.Web.UI.HtmlControls.HtmlInputHidden hiddenPaDate = (System.Web.UI.HtmlControls.HtmlInputHidden)control;
				if (!string.IsNullOrEmpty(hiddenPaDate.Value))
				{
					syndate = DateTime.Parse(hiddenPaDate.Value);
					if (syndate < fireDate)
					{
						sb.Append(HRResource.GetResource("提交失败！~同步工资生效日期必须大于等于辞退日期！", "009019052385"));
						sb.Append(System.Environment.NewLine.ToString());
						submit = false;
						return;
					}
				}
				else
				{
					syndate = fireDate;
				}
			}
			else
			{
				syndate = fireDate;
			}

			// Always written in yyyy-MM-dd form, whatever the culture.
			SetProcessData("同步工资生效日期", syndate.ToString("yyyy-MM-dd"), data);

			// The notice date is today's date at submit time.
			SetProcessData("辞退通知日期", DateTime.Today.ToShortDateString(), data);

			string employeeReason = "Reason" + empIDs[index].ToString();
			control = mytable.FindControl(employeeReason);
			// Each field writes its display text with SetProcessData and its id under the same key
			// with SetProcessDataID.
			if(((TextBox)control).Text != null)
			{
				SetProcessData("辞退原因", ((TextBox)control).Text, data);
			}
			
			string hdReason = "hdReason_" + empIDs[index].ToString();
			control = mytable.FindControl(hdReason);
			if(((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value != null)
			{
				SetProcessDataID("辞退原因", ((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value, data);
			}
			
			string employeeUnit = "Unit" + empIDs[index].ToString();
			control = mytable.FindControl(employeeUnit);
			if(((TextBox)control).Text != null)
			{
				SetProcessData("辞退后管理部门", ((TextBox)control).Text, data);
			}
			
			string hdUnit = "hdUnit_" + empIDs[index].ToString();
			control = mytable.FindControl(hdUnit);
			if(((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value != null)
			{
				SetProcessDataID("辞退后管理部门", ((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value, data);
			}
			
			string employeeDescription = "Description_" + empIDs[index].ToString();
			control = mytable.FindControl(employeeDescription);
			if(((TextBox)control).Text != null)
			{
				SetProcessData("备注", ((TextBox)control).Text, data);	
			}
			
			string employeeFireType= "txtselecttype" + empIDs[index].ToString();
			control = mytable.FindControl(employeeFireType);		
			// The fire type is written without a null check on the text.
			SetProcessData("辞退类别", ((TextBox)control).Text, data);
			
			string hdfiretype = "hdselecttype_" + empIDs[index].ToString();
			control = mytable.FindControl(hdfiretype);
			//SelectKey为得到辞退类别ID的地方
			SetProcessDataID("辞退类别", ((System.Web.UI.HtmlControls.HtmlInputHidden)control).Value, data);
			
			// Fixed facts about the employee, position, department and title follow; they do not
			// depend on row input.
			SetProcessData("辞退对象", temp.Name, data);
			SetProcessDataID("辞退对象", temp.ID.ToString(), data);			
			
			SetProcessData("职位", pt.Name, data);
			SetProcessDataID("职位", pt.ID.ToString(), data);
			
			SetProcessData("部门", unit.Name, data);
			SetProcessDataID("部门", unit.ID.ToString(), data);
			
			SetProcessData("职称", specName, data);
			// When the employee has no speciality, both the title name and its id are empty
			// strings.
			SetProcessDataID("职称", esSpeciality, data);
			
			if(IsInOutOfPosManagement)
			{
				// Marks the process as coming from out-of-position management only in that mode.
				data.SetTempValue("来源类型", "outofposition");
			}
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, wiring Page_Load and the three button
		/// handlers before the page lifecycle continues.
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

			this.lbCreate.Click += new EventHandler(lbCreate_Click);
			this.lbDelete.Click += new EventHandler(lbDelete_Click);
			this.lbSave.Click += new EventHandler(lbSave_click);
		}	 
		#endregion
	}
}
