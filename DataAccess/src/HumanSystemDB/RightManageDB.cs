using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 权限的查询。权限（HRMS_Permissions：ID、Name、ParentID、RightCode）授予岗位（HRMS_PositionRight：PositionID、RightID、
	/// FEnableDefaultRange）及其管理范围（HRMS_PositionRight_Range：PositionID、RightID、Range 单元编码），或经权限组
	/// （HRMS_RightGroup：ID、Name、Description、GroupClass；HRMS_RightGroup_Right、HRMS_RightGroup_Position）授予；
	/// 集团用户的权限以用户ID代替岗位ID记在同样的表中。
	/// </summary>
	public class RightManageDBInfo : RowDB
	{
		public RightManageDBInfo()
		{
		}

		private static Guid G(string id)
		{
			return new Guid(id);
		}

		/// <summary>岗位经哪些权限组得到这一权限（ID、Name）</summary>
		public DataTable GetGroupList(string pID, string rID)
		{
			return Select(@"SELECT A.ID, A.Name FROM HRMS_RightGroup A
					INNER JOIN HRMS_RightGroup_Position B ON B.GroupID = A.ID INNER JOIN HRMS_RightGroup_Right C ON C.GroupID = A.ID
					WHERE B.PositionID = ? AND C.RightID = ?", P("PositionID", G(pID)), P("RightID", G(rID)));
		}

		/// <summary>岗位某权限是否启用默认范围（FEnableDefaultRange）</summary>
		public DataTable GetPositionRightDefaultRange(Guid positionID, Guid rightID)
		{
			return Select("SELECT FEnableDefaultRange FROM HRMS_PositionRight WHERE PositionID = ? AND RightID = ?",
				P("PositionID", positionID), P("RightID", rightID));
		}

		/// <summary>把权限及其所有下级权限（ID、Name、ParentID）加到 dt</summary>
		public void GetRelateRights(ref DataTable dt, Guid rightID)
		{
			DataTable rights = Select(@"WITH RECURSIVE sub(ID) AS (SELECT ID FROM HRMS_Permissions WHERE ID = ?
					UNION SELECT P.ID FROM HRMS_Permissions P INNER JOIN sub S ON P.ParentID = S.ID)
					SELECT P.ID, P.Name, P.ParentID FROM HRMS_Permissions P INNER JOIN sub S ON S.ID = P.ID", P("ID", rightID));
			Merge(ref dt, rights);
		}

		/// <summary>把岗位所有的、属于该权限或其下级的权限（ID、Name、ParentID）加到 dt</summary>
		public void GetRelateRights(ref DataTable dt, Guid positionID, Guid rightID)
		{
			DataTable rights = Select(@"WITH RECURSIVE sub(ID) AS (SELECT ID FROM HRMS_Permissions WHERE ID = ?
					UNION SELECT P.ID FROM HRMS_Permissions P INNER JOIN sub S ON P.ParentID = S.ID)
					SELECT P.ID, P.Name, P.ParentID FROM HRMS_Permissions P INNER JOIN sub S ON S.ID = P.ID
					INNER JOIN HRMS_PositionRight R ON R.RightID = P.ID WHERE R.PositionID = ?", P("ID", rightID), P("PositionID", positionID));
			Merge(ref dt, rights);
		}

		private static void Merge(ref DataTable dt, DataTable rows)
		{
			if (dt == null)
			{
				dt = rows;
				return;
			}
			dt.Merge(rows, false, MissingSchemaAction.Add);
		}

		/// <summary>所有可授予集团用户的权限（ID、Name、ParentID）</summary>
		public DataTable GetCCUserAllRights()
		{
			return Select("SELECT ID, Name, ParentID FROM HRMS_Permissions WHERE IsCCRight = 1 ORDER BY RightCode");
		}

		/// <summary>集团用户的权限（ID、Name、ParentID）</summary>
		public DataTable GetCCUserRightsDataTable(Guid ccUserID)
		{
			return Select(@"SELECT D.ID, D.Name, D.ParentID FROM HRMS_PositionRight A INNER JOIN HRMS_Permissions D ON D.ID = A.RightID
					WHERE A.PositionID = ? ORDER BY D.RightCode", P("PositionID", ccUserID));
		}

		/// <summary>集团用户各权限的范围（RightID、Range）</summary>
		public DataTable GetCCUserRightRange(Guid ccUserID)
		{
			return Select("SELECT RightID, Range FROM HRMS_PositionRight_Range WHERE PositionID = ?", P("PositionID", ccUserID));
		}

		/// <summary>集团用户某权限的范围（Range）</summary>
		public DataTable GetCCUserRangesOfAll(Guid ccUserID, Guid rID)
		{
			return Select("SELECT Range FROM HRMS_PositionRight_Range WHERE PositionID = ? AND RightID = ?", P("PositionID", ccUserID), P("RightID", rID));
		}

		/// <summary>集团用户没有的报表权限（ID、Name）</summary>
		public DataTable GetCCUserNoReportPermissions(Guid ccUserID)
		{
			return Select(@"SELECT D.ID, D.Name FROM HRMS_Permissions D WHERE D.IsReport = 1
					AND D.ID NOT IN (SELECT RightID FROM HRMS_PositionRight WHERE PositionID = ?)", P("PositionID", ccUserID));
		}
	}

	/// <summary>
	/// 权限的授予与收回（表见 RightManageDBInfo）。
	/// </summary>
	public class RightManageDBUpdate : RowDB
	{
		public RightManageDBUpdate()
		{
		}

		private static Guid G(string id)
		{
			return new Guid(id);
		}

		/// <summary>授予岗位一项权限（已有时不重复）</summary>
		public void AddRight(string pID, string rID)
		{
			if (Count("SELECT COUNT(*) FROM HRMS_PositionRight WHERE PositionID = ? AND RightID = ?", P("PositionID", G(pID)), P("RightID", G(rID))) == 0)
				DbUtils.RunCommand("INSERT INTO HRMS_PositionRight (PositionID, RightID, FEnableDefaultRange) VALUES (?, ?, 1)", P("PositionID", G(pID)), P("RightID", G(rID)));
		}

		/// <summary>授予集团用户一项权限</summary>
		public void AddCCUserRight(string ccUserID, string rID)
		{
			AddRight(ccUserID, rID);
		}

		/// <summary>收回岗位（或集团用户）的一项权限及其范围</summary>
		public void DeletePositionRight(string pID, string rID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_PositionRight WHERE PositionID = ? AND RightID = ?", P("PositionID", G(pID)), P("RightID", G(rID)));
			DeleteRange(pID, rID);
		}

		public void DeleteRange(string pID, string rID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_PositionRight_Range WHERE PositionID = ? AND RightID = ?", P("PositionID", G(pID)), P("RightID", G(rID)));
		}

		/// <summary>岗位某权限的范围（组织单元 ID）</summary>
		public void SetRange(string pID, string rID, string range)
		{
			DeleteRange(pID, rID);
			DbUtils.RunCommand("INSERT INTO HRMS_PositionRight_Range (PositionID, RightID, Range) VALUES (?, ?, ?)", P("PositionID", G(pID)), P("RightID", G(rID)), P("Range", G(range)));
		}

		/// <summary>岗位某权限是否启用默认范围（"1"/"0"）</summary>
		public void SetDefaultRangeStatus(Guid positionID, Guid rightID, string status)
		{
			DbUtils.RunCommand("UPDATE HRMS_PositionRight SET FEnableDefaultRange = ? WHERE PositionID = ? AND RightID = ?",
				P("FEnableDefaultRange", status == "1" ? 1 : 0), P("PositionID", positionID), P("RightID", rightID));
		}

		/// <summary>
		/// 岗位离开权限组：组的权限直接授予岗位（不再经组），岗位从组中移出。
		/// </summary>
		public void DeleteAndCopyGroupPosition(string groupID, string pID)
		{
			DataTable rights = Select("SELECT RightID FROM HRMS_RightGroup_Right WHERE GroupID = ?", P("GroupID", G(groupID)));
			foreach (DataRow row in rights.Rows)
				AddRight(pID, row["RightID"].ToString());
			DeleteGroupPosition(groupID, pID);
		}

		public void DeleteGroupPosition(string groupID, string pID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Position WHERE GroupID = ? AND PositionID = ?", P("GroupID", G(groupID)), P("PositionID", G(pID)));
		}

		public void DeleteGroupRight(string groupID, string rID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Right WHERE GroupID = ? AND RightID = ?", P("GroupID", G(groupID)), P("RightID", G(rID)));
		}

		/// <summary>删除权限组及其权限与岗位</summary>
		public void DeleteRightGroup(string groupID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Right WHERE GroupID = ?", P("GroupID", G(groupID)));
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Position WHERE GroupID = ?", P("GroupID", G(groupID)));
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup WHERE ID = ?", P("ID", G(groupID)));
		}

		/// <summary>复制权限组（权限与岗位一起），返回新组ID</summary>
		public Guid CopyGroup(Guid oldID, string name, string description, int groupClass)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_RightGroup (ID, Name, Description, GroupClass) VALUES (?, ?, ?, ?)",
				P("ID", id), P("Name", name), P("Description", description), P("GroupClass", groupClass));
			DbUtils.RunCommand("INSERT INTO HRMS_RightGroup_Right (GroupID, RightID) SELECT ?, RightID FROM HRMS_RightGroup_Right WHERE GroupID = ?", P("New", id), P("Old", oldID));
			DbUtils.RunCommand("INSERT INTO HRMS_RightGroup_Position (GroupID, PositionID) SELECT ?, PositionID FROM HRMS_RightGroup_Position WHERE GroupID = ?", P("New", id), P("Old", oldID));
			return id;
		}

		/// <summary>权限组的岗位改为 pIDs</summary>
		public void SetPositions(Guid groupID, string[] pIDs)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Position WHERE GroupID = ?", P("GroupID", groupID));
			foreach (string pID in pIDs)
			{
				if (pID != null && pID.Length > 0)
					DbUtils.RunCommand("INSERT INTO HRMS_RightGroup_Position (GroupID, PositionID) VALUES (?, ?)", P("GroupID", groupID), P("PositionID", G(pID)));
			}
		}

		/// <summary>权限组的岗位改为 pIDs，并把组的权限（rights）授予这些岗位</summary>
		public void SetPositions(Guid groupID, string[] pIDs, ArrayList rights)
		{
			SetPositions(groupID, pIDs);
			foreach (string pID in pIDs)
			{
				if (pID == null || pID.Length == 0)
					continue;
				foreach (Guid rightID in rights)
					AddRight(pID, rightID.ToString());
			}
		}

		/// <summary>权限组的权限改为 rIDs</summary>
		public void SetRights(Guid groupID, string[] rIDs)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Right WHERE GroupID = ?", P("GroupID", groupID));
			foreach (string rID in rIDs)
			{
				if (rID != null && rID.Length > 0)
					DbUtils.RunCommand("INSERT INTO HRMS_RightGroup_Right (GroupID, RightID) VALUES (?, ?)", P("GroupID", groupID), P("RightID", G(rID)));
			}
		}

		/// <summary>权限组的权限改为 rIDs，并授予组的岗位（positions）</summary>
		public void SetRights(Guid groupID, string[] rIDs, ArrayList positions)
		{
			SetRights(groupID, rIDs);
			foreach (Guid positionID in positions)
			{
				foreach (string rID in rIDs)
				{
					if (rID != null && rID.Length > 0)
						AddRight(positionID.ToString(), rID);
				}
			}
		}

		/// <summary>
		/// 新建管理员用户（IsAdmin = 1），其管理范围为单元 range（HRMS_SysManage），返回用户ID；口令由调用方设置。
		/// </summary>
		public Guid AddAdministrator(string account, Guid range, string description)
		{
			Guid userID = new Kingdee.ERP.HRMS.Security.UserRule().CreateUser(account, null, account, description, 1);
			if (userID == Guid.Empty)
				throw new DataAccessExcepiton(account);
			DbUtils.RunCommand("INSERT INTO HRMS_SysManage (UserID, UnitID) VALUES (?, ?)", P("UserID", userID), P("UnitID", range));
			return userID;
		}
	}
}
