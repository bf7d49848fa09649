/*
 * Business objects for position descriptions. PositionDescExtraReq wraps one extra-requirement
 * row, read once from a DataRow, and passes creation, updates, deletion, listing and reordering to
 * PositionDescExtraReqDB. PositionDescEditor manages who may edit which positions' descriptions.
 * Its static methods return DataTables from PositionDescEditorDB, and its instance methods turn
 * those tables into Employee or Position collections, one object per ID. GetDeleteEditors and
 * GetDeletePositions build two-column ID/name tables from comma-separated ID strings, looking up
 * each name through Employee or Position.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class PositionDescExtraReq
	{
		/// <summary>
		/// Loaded once in the constructor and never written again by this class, so values read
		/// after an update or reorder are still those from the original row.
		/// </summary>
		private Guid m_id;
		private int m_importance;
		private int m_order;
		private string m_title;
		private string m_desc;
		public PositionDescExtraReq(DataRow dataRow)
		{
			int count = dataRow.Table.Columns.Count;
			DbUtils.GetValue(dataRow, "ID", out m_id);
			DbUtils.GetValue(dataRow, "Title", out m_title);
			DbUtils.GetValue(dataRow, "Importance", out m_importance);
			DbUtils.GetValue(dataRow, "Description", out m_desc);
			// ListOrder is the only column read with a default, 0; the other four are read without
			// one.
			DbUtils.GetValue(dataRow, "ListOrder", out m_order, 0);
		}

		/// <summary>
		/// Returns null when PositionDescExtraReqDB.GetData finds no row for the ID, so callers
		/// must check before use.
		/// </summary>
		public static PositionDescExtraReq GetInstance(Guid id)
		{
			DataRow dataRow = PositionDescExtraReqDB.GetData(id);
			if(dataRow != null)
			{
				return new PositionDescExtraReq(dataRow);
			}
			return null;
		}

		#region 属性
		public Guid ID
		{
			get{return m_id;}
		}

		public int Order
		{
			get{return m_order;}
			// The setter only writes the new order to the database; m_order keeps the loaded
			// value, so reading Order right after setting it returns the old number.
			set
			{
				PositionDescExtraReqDB.SetOrder(m_id, value);
			}
		}
		public string Description
		{
			get{return m_desc;}
		}
		public string Title
		{
			get{return m_title;}
		}
		public int Importance
		{
			get{return m_importance;}
		}
		#endregion
		#region static methods
		public static bool Exists(Guid id)
		{
			return PositionDescExtraReqDB.Exists(id);
		}
		/// <summary>
		/// 创建一个岗位说明书的附加要求
		/// </summary>
		public static Guid Create(Guid positionDescId, string title, string desc, int important)
		{
			return PositionDescExtraReqDB.Create(positionDescId, title, desc, important);
		}

		public void Drop()
		{
			PositionDescExtraReqDB.Drop(m_id);
		}
		public static void Update(Guid id, Guid positionDescId, string title, string desc, int important)
		{
			PositionDescExtraReqDB.Update(id, positionDescId, title, desc, important);
		}

		/// <summary>
		/// Same as the static Update but with this object's ID; the cached Title, Description and
		/// Importance stay as loaded.
		/// </summary>
		public void Update(Guid positionDescId, string title, string desc, int important)
		{
			PositionDescExtraReqDB.Update(m_id, positionDescId, title, desc, important);
		}

		/// <summary>
		/// Reads desc.ID, so a null desc throws NullReferenceException before any query runs.
		/// </summary>
		public static PositionDescExtraReqCollection List(PositionDescription desc)
		{
			DataTable dt = PositionDescExtraReqDB.List(desc.ID);
			return new PositionDescExtraReqCollection(dt);
		}

		public static PositionDescExtraReqCollection List()
		{
            DataTable dt = PositionDescExtraReqDB.List();
			return new PositionDescExtraReqCollection(dt);

		}

		/// <summary>
		/// Sends both arrays in one PositionDescExtraReqDBUpdate call, unlike the Order setter,
		/// which writes a single ID through PositionDescExtraReqDB.
		/// </summary>
		public static void SetOrder(Guid[] ids, int[] orders)
		{
			PositionDescExtraReqDBUpdate dbo = new PositionDescExtraReqDBUpdate();
			dbo.SetOrder(ids, orders);
		}
		#endregion
	}


	/// <summary>
	/// Holds no state, so every instance gives the same results from its instance methods.
	/// </summary>
	public class PositionDescEditor
	{
		public PositionDescEditor()
		{

		}
		/// <summary>
		/// Turns a comma-separated list of employee GUIDs into an EM_ID/EmployeeName table, one row
		/// per entry in input order. A null argument gives an empty table with no columns. An empty
		/// string still splits into one empty entry, which new Guid rejects with FormatException,
		/// as it does any malformed entry. Example: two GUIDs joined by a comma give two rows, each
		/// holding the GUID text and that employee's name.
		/// </summary>
		public static DataTable GetDeleteEditors(string EmpIDs)
		{
			string s =EmpIDs;
			string[] sArray=null;
			DataRow dr;
			DataTable data;
			if(EmpIDs!=null)
			{
				sArray = s.Split(',');
			}

			data=new DataTable();
			if(sArray!=null && sArray.Length!=0)
			{
				data.Columns.Add(new DataColumn("EM_ID", typeof(string)));
				data.Columns.Add(new DataColumn("EmployeeName", typeof(string)));

				for(int i=0;i<sArray.Length;i++)
				{
					string a=sArray[i];
					// Each entry builds an Employee object only to read its Name.
					Employee e =new Employee(new Guid(a));
					string name=e.Name;
					dr= data.NewRow();
					dr[0]=a;
					dr[1]=name;
					data.Rows.Add(dr);
				}
			}
			return data;
		}


		/// <summary>
		/// 返回一个数据表，存放要删除岗位编制人权限的记录，此数据表的数据结构
		/// 与方法GetEditedPositionDescs 返回的数据表数据结构是一致的。
		/// </summary>
		/// <param name="PositionIDs">岗位ID,存放在strings中以逗号来分隔每个岗位的ID</param>
		public static DataTable GetDeletePositions(string PositionIDs)
		{
			// Mirrors GetDeleteEditors with PositionID/PositionName columns and names read from
			// Position; the same null, empty and malformed-entry cases apply.
			string s =PositionIDs;
			string[] sArray=null;
			DataRow dr;
			DataTable data;
			if(PositionIDs!=null)
			{
				sArray = s.Split(',');
			}

			data=new DataTable();
			if(sArray!=null && sArray.Length!=0)
			{
				data.Columns.Add(new DataColumn("PositionID", typeof(string)));
				data.Columns.Add(new DataColumn("PositionName", typeof(string)));

				for(int i=0;i<sArray.Length;i++)
				{
					string a=sArray[i];
					Position p = new Position(new Guid(a));
					string name=p.Name;
					dr= data.NewRow();
					dr[0]=a;
					dr[1]=name;
					data.Rows.Add(dr);
				}
			}
			return data;
		}



		/// <summary>
		/// 取得所有岗位编制人
		/// </summary>
		public static DataTable GetAllEditors()
		{
			return PositionDescEditorDB.GetAllEditorsDB();
		}
		public static DataTable GetEditorsByRangeCode(string rangeCode)
		{
			return PositionDescEditorDB.GetEditorsByRangeCode(rangeCode);
		}

		/// <summary>
		/// 取得指定岗位具有查看此岗位的权限名称及ID信息
		/// </summary>
		/// <param name="PositionID">岗位ID</param>
		/// <returns>员工姓名及编号</returns>
		public static DataTable GetPositionDescEditors(Guid PositionID)
		{
			return PositionDescEditorDB.GetPositionDescEditorDB(PositionID);
		}

		/// <summary>
		/// 得到已授权编辑指定某员工岗位编制信息
		/// </summary>
		/// <param name="EmpID">员工ID,GUID</param>
		/// <returns>岗位列表</returns>
		public static DataTable GetEditedPositionDescs(Guid EmpID)
		{
			return PositionDescEditorDB.GetEditedPositionDescDB(EmpID);
		}

		/// <summary>
		/// 判断员工是否在授权编辑的记录中
		/// </summary>
		/// <param name="EmpID">员工号</param>
		/// <returns>存在（true）或不存在(false)</returns>
		public static bool  ExistsEditor(Guid EmpID)
		{
			return PositionDescEditorDB.ExistsEditorDB(EmpID);
		}

		/// <summary>
		/// 得到某员工对某岗位有无编辑权限
		/// </summary>
		/// <param name="EmpID">员工ID</param>
		/// <param name="PositionID">岗位ID</param>
		/// <returns>有（true）或（false）</returns>
		public static bool  ExistsEditPosition(Guid EmpID,Guid PositionID)
		{
			return PositionDescEditorDB.ExistsEditPositionDB(EmpID,PositionID);
		}

		/// <summary>
		/// 返回某个岗位的编制人员集合
		/// </summary>
		/// <param name="PositionID">岗位ID</param>
		/// <returns>人员集合</returns>
		public EmployeeCollection Editors(Guid PositionID)
		{
			// Builds one Employee per row of GetPositionDescEditors by parsing the EditorID
			// column's text as a GUID; text that is not a GUID throws FormatException.
			EmployeeCollection emp=new EmployeeCollection();
			Employee e;
			DataTable emps=GetPositionDescEditors(PositionID);
			for(int i=0;i<emps.Rows.Count;i++)
			{
				if(emps.Rows[i]["EditorID"] != null)
				{
					Guid ID=new Guid(emps.Rows[i]["EditorID"].ToString());
					e = new Employee(ID);
					emp.Add(e);
				}
			}
			return emp;
		}


		/// <summary>
		/// 取得创建者可编辑的员工的集合
		/// </summary>
		/// <returns>员工集合</returns>
		public EmployeeCollection AllEditors()
		{
			// Same EditorID-to-Employee pattern as Editors, applied to every row GetAllEditors
			// returns.
			EmployeeCollection emps = new EmployeeCollection();
			Employee emp;
			DataTable empDT= GetAllEditors();
			for(int i=0;i<empDT.Rows.Count;i++)
			{
				if(empDT.Rows[i]["EditorID"] != null)
				{
					Guid ID=new Guid(empDT.Rows[i]["EditorID"].ToString());
					emp = new Employee(ID);
					emps.Add(emp);
				}
			}
			return emps;
		}

		/// <summary>
		/// 得到已授权编辑指定某员工岗位编制信息
		/// </summary>
		/// <param name="EmpID">员工ID,GUID</param>
		/// <returns>岗位列表</returns>
		public PositionCollection EditPositions(Guid EmpID)
		{
			// Same pattern with Position objects, parsing the PositionID column of
			// GetEditedPositionDescs.
			PositionCollection emp=new PositionCollection();
			Position e;
			DataTable emps=GetEditedPositionDescs(EmpID);
			for(int i=0;i<emps.Rows.Count;i++)
			{
				if(emps.Rows[i]["PositionID"] != null)
				{
					Guid ID=new Guid(emps.Rows[i]["PositionID"].ToString());
					e = new Position(ID);
					emp.Add(e);
				}
			}
			return emp;
		}

		/// <summary>
		/// 创建编辑人员信息
		/// </summary>
		/// <param name="EmpID">人员ID</param>
		public void Create(Guid EmpID)
		{
			PositionDescEditorDB.Create(EmpID);
		}

		public void Create(Guid EmpID, Guid PositionID)
		{
			PositionDescEditorDB.Create(EmpID, PositionID);
		}
		/// <summary>
		/// 删除编制人员
		/// </summary>
		/// <param name="EmpID">员工ID</param>
		public void DropEditor(Guid EmpID)
		{
			PositionDescEditorDB.DropEditor(EmpID);
		}

		/// <summary>
		/// 删除编制了信息中人员信息
		/// </summary>
		/// <param name="EmpID">员工ID</param>
		/// <param name="PositionID">岗位ID</param>
		public void DropEditPosition(Guid EmpID, Guid PositionID)
		{
			PositionDescEditorDB.DropEditPosition(EmpID, PositionID);
		}
		/// <summary>
		/// 更新编制信息自身的属性
		/// </summary>
		/// <param name="EmpID">员工ID</param>
		/// <param name="PositionID">岗位ID</param>
		public void Update(Guid EmpID, Guid PositionID)
		{
			PositionDescEditorDB.Update(EmpID, PositionID);
		}

	}

}
