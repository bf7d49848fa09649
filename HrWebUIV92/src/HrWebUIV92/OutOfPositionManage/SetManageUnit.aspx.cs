/*
 * Assigns a management unit to a set of employees who are out of position and logs every change.
 * On the first request, query values are copied into a hidden field (the pipe-separated employee
 * IDs) and into ViewState (type list, range code and in-unit flag). In in-unit mode, the employee
 * list is replaced by all employees of the given unit. The grid rebinds on every load, pulling its
 * rows through GetDatasource from the hidden field. lbSave_Click saves either the whole selection
 * at once, in in-unit mode, or each pipe-separated group with its own type code, then rebinds the
 * grid.
 */
#region

using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition;
using Kingdee.ERP.HRMS.Common;
using Kingdee.K3.HR.Common.Log;
using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.OutOfPositionManage
{
	public class SetManageUnit : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyFrame1;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.LinkButton lbFresh;
		protected KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDeptNameNotNull;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIDs;
		protected System.Web.UI.WebControls.TextBox txtDeptName;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region "属性定义"

		protected string RangesCode
		{
			get
			{
				if (ViewState["RangesCode"] != null)
				{
					return ViewState["RangesCode"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["RangesCode"] = value; }
		}

		/// <summary>
		/// A pipe-separated list of type codes that matches, by index, the pipe-separated groups in
		/// hdSelectedIDs.
		/// </summary>
		protected string Type
		{
			get
			{
				if (ViewState["Type"] != null)
				{
					return ViewState["Type"].ToString();
				}
				return string.Empty;
			}
			set { ViewState["Type"] = value; }
		}

		/// <summary>
		/// Falls back to the text of Guid.Empty when no unit code has been stored.
		/// </summary>
		protected string UnitCode
		{
			get
			{
				if (ViewState["UnitCode"] != null)
				{
					return ViewState["UnitCode"].ToString();
				}
				return Guid.Empty.ToString();
			}
			set { ViewState["UnitCode"] = value; }
		}

		/// <summary>
		/// Reads false until a value is stored, so only the "inunit" parameter turns on whole-unit
		/// saving.
		/// </summary>
		private Boolean IsInUnit
		{
			get { return ViewState["IsInUnit"] != null && Boolean.Parse(ViewState["IsInUnit"].ToString()); }
			set { ViewState["IsInUnit"] = value; }
		}

		#endregion

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			PrepareResources(typeof (SetManageUnit));
			MyFrame1.text = HRResource.GetResource("管理部门设置", "009019029273");
			// Column headers are set on every request, before the grid binds.
			Init_KdGridHeader();
			if (!IsPostBack)
			{
				if (Page.Request["em_ids"] != null && Page.Request["em_ids"].ToString() != string.Empty)
				{
					hdSelectedIDs.Value = Page.Request["em_ids"].ToString();
				}

				if (Page.Request["type"] != null && Page.Request["type"].ToString() != string.Empty)
				{
					Type = Page.Request["type"].ToString();
				}

				if (Page.Request["rangecode"] != null && Page.Request["rangecode"].ToString() != string.Empty)
				{
					RangesCode = Page.Request["rangecode"].ToString();
				}

				// The parameter is compared after trimming and lowercasing, so "InUnit" also
				// matches.
				if (Page.Request["parameter"] != null && Page.Request["parameter"].ToString() != string.Empty &&
					Page.Request["parameter"].ToString().ToLower().Trim() == "inunit")
				{
					IsInUnit = true;
					if (Page.Request["UnitId"] != null && Page.Request["UnitId"].ToString() != string.Empty)
					{
						var unitId = Page.Request["UnitId"].ToString();
						// A UnitId equal to Guid.Empty leaves the em_ids selection unchanged.
						if (unitId != Guid.Empty.ToString())
						{
							Guid unitIdReal = new Guid(Page.Request["UnitId"].ToString());
							UnitCode =
								Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetCode(unitIdReal);
							// In in-unit mode, the unit's full employee list replaces any em_ids
							// value copied earlier.
							hdSelectedIDs.Value = GetEmpByUnitCode(UnitCode);
						}
					}
				}
			}

			// Binding on every load, postbacks included, makes the grid reflect the current value
			// of the hidden field.
			dgItemList.DataBind();
		}

		private void Init_KdGridHeader()
		{
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009019027896");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("现管理部门", "009019029354");
		}

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			var dgTemp = (KDGrid) sender;
			DataTable dt = GetDatasource();
			// Sorting by unit code is turned on only when there are rows to sort.
			if (dt != null && dt.Rows.Count > 0)
			{
				//只要查询的结果不等于0条记录，就自动排序
				dgItemList.AutoSort = true;
				dgItemList.Columns[2].SortExpression = "UnitCode";
			}
			if (dt != null)
			{
				try
				{
					dgTemp.DataSource = dt;
				}
				catch (Exception)
				{
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
			// Each row is keyed by its EM_ID column.
			dgTemp.DataKeyField = "EM_ID";
		}

		/// <summary>
		/// 获取人员所属部门的全称
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			DataTable dt;
			var OutOfPositionManageUnit = new OutOfPositionManageUnit();
			//判断是否有选人
			if (hdSelectedIDs.Value == string.Empty || hdSelectedIDs.Value == "|")
			{
				// With no selection, the Guid.Empty text is queried as the only ID.
				dt = OutOfPositionManageUnit.GetCurUnitFromIDS(Guid.Empty.ToString());
			}
			else
			{
				// Pipes become commas and one leading comma is dropped; for example, "|a|b"
				// becomes ",a,b" and then "a,b".
				string sTemp = hdSelectedIDs.Value.Replace("|", ",");
				if (sTemp.Substring(0, 1) == ",")
				{
					sTemp = sTemp.Substring(1);
				}
				dt = OutOfPositionManageUnit.GetCurUnitFromIDS(sTemp);
			}
			if (dt == null)
			{
				// A null table from the query is turned into an exception instead of an empty
				// grid.
				throw new Exception("help");
			}

			return dt;
		}

		/// <summary>
		/// 根据部门编码获取部门下人员的ID
		/// </summary>
		/// <returns></returns>
		private String GetEmpByUnitCode(String unitCode)
		{
			var dt
				= OutOfPositionManageUnit.GetAllEmpByUnitCode(unitCode);
			if (dt != null && dt.Rows.Count > 0)
			{
				string sRet = "";
				// Joins the EM_ID values with commas, so rows A, B and C give "A,B,C".
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					if (sRet != "")
					{
						sRet += ",";
					}
					if (i == 0)
						sRet = dt.Rows[i]["EM_ID"].ToString();
					else
						sRet += dt.Rows[i]["EM_ID"].ToString();
				}
				return sRet;
			}
			// With no employees, it returns the Guid.Empty text, which GetDatasource then queries
			// like any other ID.
			return Guid.Empty.ToString();
		}

		protected void lbSave_Click(object sender, EventArgs e)
		{
			/*====保存数据====*/
			if (IsInUnit)
			{
				if (hdSelectedIDs.Value != string.Empty)
				{
					// The whole selection string, separators included, is passed in one call along
					// with the chosen unit.
					OutOfPositionManageUnit.SetManageUnitForEmps(hdSelectedIDs.Value, new Guid(hdUnitId.Value));
					// Splitting on both separators yields every employee ID for logging, and empty
					// pieces are skipped.
					string[] EmpIds = hdSelectedIDs.Value.Split('|', ',');
					for (Int32 i = 0; i < EmpIds.Length; i++)
					{
						//修改职员：张三(00001),重新入职
						if (EmpIds[i] != String.Empty)
						{
							var empId = new Guid(EmpIds[i]);
							var emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(empId);
							LogProxy.Info("HRC00007", String.Format(HRResource.GetResource("修改职员：{0}({1}),重新入职", "009019054758"), emp.Name, emp.Code));
						}
					}
				}
			}
			else
			{
				// Each pipe-separated group is saved separately with the type code at the same
				// index in Types.
				string[] emps = hdSelectedIDs.Value.Split('|');
				string[] Types = Type.Split('|');
				bool saveFailed = false;
				var unit =
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(hdUnitId.Value));
				for (int i = 0; i < emps.Length; i++)
				{
					if (emps[i] != string.Empty)
					{
						try
						{
							OutOfPositionManageUnit.SetManageUnitForEmps(emps[i], new Guid(hdUnitId.Value), Types[i]);

							//修改不在职职员：张三(00001)，挂靠部门：管理部
							string[] EmpIds = emps[i].Split(',');
							for (Int32 j = 0; j < EmpIds.Length; j++)
							{
								if (!String.IsNullOrEmpty(EmpIds[j]))
								{
									var empId = new Guid(EmpIds[j]);
									var emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(empId);

									String message = "";
									String eventNo = "";
									// Each type code picks its own event number and message
									// template; any other code logs an empty event number and
									// message.
									switch (Types[i])
									{
										case "1":
											eventNo = "HRC00011";
											message = String.Format(HRResource.GetResource("修改不在职职员：{0}({1})，挂靠部门：{2}", "009019054759"), emp.Name, emp.Code, unit.FullName);
											break;
										case "4":
											eventNo = "HRC00012";
											message = String.Format(HRResource.GetResource("修改离退休职员：{0}({1})，管理部门：{2}", "009019054761"), emp.Name, emp.Code, unit.FullName);
											break;
										case "2":
										case "3":
											eventNo = "HRC00013";
											message = String.Format(HRResource.GetResource("修改离职职员：{0}({1})，管理部门：{2}", "009019054760"), emp.Name, emp.Code, unit.FullName);
											break;
									}
									LogProxy.Info(eventNo, message);
								}
							}
						}
						catch (Exception ex)
						{
							// A failed group is logged as a warning and clears the script.
							// saveFailed stays true, so later groups that succeed do not restore
							// the return flag.
							LogProxy.Warn(ex.Message, ex);
							saveFailed = true;
							ltscript.Text = string.Empty;
						}
						if (!saveFailed)
						{
							// Set only while no group has failed so far, so the dialog reports
							// success only when every group before it was saved.
							ltscript.Text = "pageReturnValue=true;";
						}
					}
				}
			}
			// Rebinding shows each employee's unit after the save.
			dgItemList.DataBind();
		}

		/// <summary>
		/// Does nothing itself; the postback alone makes Page_Load rebind the grid.
		/// </summary>
		protected void lbFresh_Click(object sender, EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码

		private void InitializeComponent()
		{
			Load += Page_Load;
			dgItemList.GetDataSource += dgItemList_GetDataSource;
			lbSave.Click += lbSave_Click;
			lbFresh.Click += lbFresh_Click;
		}

		#endregion
	}
}
