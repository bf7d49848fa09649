/*
 * Confirmation dialog that adds, removes or permanently deletes a set of duties on a position. The
 * query parameters Mode, PositionID and DutyID (comma-separated GUIDs) are checked both on first
 * load and when the confirm button is clicked. First load writes a title for the mode and a
 * numbered list of the duties' serial numbers. Confirming applies the mode to each duty ID in turn
 * and then emits script that sets m_dictReturn and closes the window.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage 
{
	/// <summary>
	///	PositionDescDutyRef 的摘要说明。
	/// </summary>
	public class PositionDescDutyRef : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;

		/// <summary>
		/// A parameter that is absent or an empty string counts as missing; the localized text is
		/// passed to the exception.
		/// </summary>
		private void Assert(string paramName, string message)
		{
			if ( Request[paramName] == null || Request[paramName] == string.Empty )
			{
				throw new ArgumentNullException(message);
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(PositionDescDutyRef));

			Assert("Mode", HRResource.GetResource("参数Mode不应该为空!", "009019030423"));
			Assert("PositionID", HRResource.GetResource("参数PositionID不应该为空!", "009019030430"));
			Assert("DutyID", HRResource.GetResource("参数DutyID不应该为空!", "009019030431"));
			if ( !Page.IsPostBack )
			{
				// new Guid throws a FormatException if PositionID is not a valid GUID string.
				Position pos = new Position(new Guid(Request["PositionID"]));
				if ( Request["Mode"] == "Del" )
				{
					ltTitle.Text = HRResource.GetResource("确定要从职位", "009019030424") + "<b>" + pos.Name + "</b>" + HRResource.GetResource("中删除下列工作职责吗?", "009019030425");
				}
				else if ( Request["Mode"] == "Add" )
				{
					ltTitle.Text = HRResource.GetResource("确定要向职位", "009019030426") + "<b>" + pos.Name + "</b>" + HRResource.GetResource("中添加下列工作职责吗?", "009019030427");
				}
				else if ( Request["Mode"] == "Drop" )
				{
					ltTitle.Text = HRResource.GetResource("确定要从职位", "009019030424") + "<b>" + pos.Name + "</b>" + HRResource.GetResource("中永久删除下列工作职责吗?", "009019030428");
				}
				else
				{
					throw new ArgumentNullException(HRResource.GetResource("参数Mode的类型不匹配!", "009019030429"));
				}
				// Blank entries are skipped, but numbering still uses the split index. For
				// example, "a,,b" lists a as 1 and b as 3.
				string[] items = Request.Params["DutyID"].Split(',');
				ltDeleteItemInfo.Text = string.Empty;
				for(int i=0;i<items.Length;i++)
				{
					if ( items[i].Trim() != string.Empty )
					{
						PositionDescDuty newduty = PositionDescDuty.GetInstance(new Guid(items[i]));
						ltDeleteItemInfo.Text += ((i+1) + " : " +  newduty.SerialNo + "<br>"); 
					}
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
			imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		

		#region 瑩杻剿栳

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			Assert("Mode", HRResource.GetResource("参数Mode不应该为空!", "009019030423"));
			Assert("PositionID", HRResource.GetResource("参数PositionID不应该为空!", "009019030430"));
			Assert("DutyID", HRResource.GetResource("参数DutyID不应该为空!", "009019030431"));

			// Each duty ID is handled in order; unknown Mode values throw only once a non-blank ID
			// is reached.
			string[] ids = Request.Params["DutyID"].Split(',');
			Position pos = new Position(new Guid(Request["PositionID"]));
			for (int i = 0; i < ids.Length; i++)
			{
				if ( ids[i].Trim() != string.Empty )
				{
					if ( Request["Mode"] == "Del" )
					{
					}
					else if ( Request["Mode"] == "Add" )
					{
						PositionDescDuty duty = PositionDescDuty.GetInstance(new Guid(ids[i]));
						// A duty is copied only when it belongs to a different position
						// description. The copy keeps its serial number and description, and its
						// weight is set to 0.
						if(pos.Description.ID != duty.PositionDescriptionID)
						{
							PositionDescDuty.CreateEx(pos.Description.ID,duty.SerialNo,duty.Description,0);
						}
					}
					else if ( Request["Mode"] == "Drop" )
					{
						// The first duty rejected by CanDel stops the loop. Duties dropped earlier
						// stay dropped. The alert script still sets m_dictReturn and closes the
						// window, and WindowClose is skipped.
						if ( CanDel(new Guid(ids[i])) )
							PositionDescDuty.Drop(new Guid(ids[i]));
						else
						{
							ltscript.Text = "alert('" +  HRResource.GetResource(" 存在直接引用该职责的目标正在考核中,职责不能删除! ", "009019030432")
								+ "');m_dictReturn = true;window.close();";
							return;
						}
					}
					else
					{
						throw new ArgumentNullException(HRResource.GetResource("参数Mode的类型不匹配!", "009019030429"));
					}
				}
			}

			WindowClose();
		}
		public bool CanDel(Guid dutyID)
		{
			// Any AP_Objective row for this duty with IsAppraisal = 0 whose period has status 1 or
			// 2 blocks deletion. The left join means an objective with no matching period is not
			// counted.
			string sql = @"SELECT count(*)  FROM AP_Objective A left join AP_Periods B ON A.periodID=B.ID 
                         WHERE IsAppraisal = 0 AND (B.status = 1 OR B.status = 2) AND A.DutyID = '" + dutyID.ToString()+"'";
			object objTableCount=DbUtils.RunScalarCommand(sql);
			if (DbUtils.GetInt32Value(objTableCount) > 0)
			{
				return false;
			}
			return true;
		}

        public bool CheckTotalWeight(Position pos,float weight)
        {
            // Adds the weights of the position's existing duties to the proposed weight and
            // accepts a total up to 100. For example, 40 + 50 + 15 = 105 returns false, while 40 +
            // 50 + 10 = 100 returns true.
            PositionDescDutyCollection sum = pos.Description.Duties;

            float v = 0;
            foreach (PositionDescDuty item in sum)
            {
                v += item.Weight;
            }
            v += weight;
            if(v > 100)
            {
                return false;
            }

            return true;
        }

		private void WindowClose()
		{
			// The script only runs because it is written into the ltscript literal on the rendered
			// page.
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
		#endregion

	}
}
