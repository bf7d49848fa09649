using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.FileSystemDB
{
	/// <summary>
	/// 文件夹（HRMS_Directories：ID, Name, ParentID；根文件夹的 ParentID 为 NULL）。
	/// </summary>
	public class DirectoryDB
	{
		private DirectoryDB()
		{
		}

		/// <summary>
		/// 父文件夹下指定名称的子文件夹ID，没有时为 Guid.Empty。
		/// </summary>
		public static Guid GetDirectoryID(Guid parentID, string name)
		{
			object o = DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Directories WHERE ParentID = ? AND Name = ?",
				DbUtils.MakeGuidInParam("ParentID", parentID),
				DbUtils.MakeNVarCharInParam("Name", name, 255));
			return DbUtils.GetGuidValue(o);
		}

		public static bool DirectoryExist(Guid parentID, string name)
		{
			return GetDirectoryID(parentID, name) != Guid.Empty;
		}

		/// <summary>
		/// 子文件夹：ID, Name, ParentID（第一列为ID）。
		/// </summary>
		public static DataTable GetSubDirectorys(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT ID, Name, ParentID FROM HRMS_Directories WHERE ParentID = ? ORDER BY Name", out dataTable,
				DbUtils.MakeGuidInParam("ParentID", id));
			return dataTable;
		}

		/// <summary>
		/// 文件夹中的文件：ID, Name, DirectoryID, RealPath。
		/// </summary>
		public static DataTable GetFiles(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT ID, Name, DirectoryID, RealPath FROM HRMS_Files WHERE DirectoryID = ? ORDER BY Name", out dataTable,
				DbUtils.MakeGuidInParam("DirectoryID", id));
			return dataTable;
		}

		public static Guid NewDirectory(string name, Guid parentID)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_Directories (ID, Name, ParentID) VALUES (?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Name", name, 255),
				DbUtils.MakeGuidInParam("ParentID", parentID));
			return id;
		}

		public static Guid GetRootDirectoryID()
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Directories WHERE ParentID IS NULL"));
		}

		public static bool IsRootDirectory(Guid id)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Directories WHERE ID = ? AND ParentID IS NULL",
				DbUtils.MakeGuidInParam("ID", id));
			return DbUtils.GetInt32Value(o) > 0;
		}

		public static string GetDirectoryName(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HRMS_Directories WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		public static void SetDirectoryName(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE HRMS_Directories SET Name = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 255),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public static Guid GetParentID(Guid id)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ParentID FROM HRMS_Directories WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		public static void SetDirectoryParentID(Guid id, Guid parentID)
		{
			DbUtils.RunCommand("UPDATE HRMS_Directories SET ParentID = ? WHERE ID = ?",
				DbUtils.MakeGuidInParam("ParentID", parentID),
				DbUtils.MakeGuidInParam("ID", id));
		}
	}

	/// <summary>
	/// 文件（HRMS_Files：ID, Name, DirectoryID, RealPath）。
	/// </summary>
	public class FileDB
	{
		private FileDB()
		{
		}

		public static Guid NewFile(Guid directoryID, string name, string realPath)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_Files (ID, Name, DirectoryID, RealPath) VALUES (?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Name", name, 255),
				DbUtils.MakeGuidInParam("DirectoryID", directoryID),
				DbUtils.MakeNVarCharInParam("RealPath", realPath, 500));
			return id;
		}

		public static void DropFile(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_Files WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		public static Guid GetParentID(Guid id)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT DirectoryID FROM HRMS_Files WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		public static void SetParentID(Guid id, Guid directoryID)
		{
			DbUtils.RunCommand("UPDATE HRMS_Files SET DirectoryID = ? WHERE ID = ?",
				DbUtils.MakeGuidInParam("DirectoryID", directoryID),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public static string GetFileRealPath(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT RealPath FROM HRMS_Files WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		public static void SetFileRealPath(Guid id, string realPath)
		{
			DbUtils.RunCommand("UPDATE HRMS_Files SET RealPath = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("RealPath", realPath, 500),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public static string GetFileName(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HRMS_Files WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		public static void SetFileName(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE HRMS_Files SET Name = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 255),
				DbUtils.MakeGuidInParam("ID", id));
		}
	}
}
