using System;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessRules.Library
{
	/// <summary>
	/// 人力与财务集成功能的维护：系统功能（PUB_MyK3_FunctionsInfo）与用户桌面上的功能（PUB_MyK3_FunctionsInfo_Child）。
	/// </summary>
	public class MyK3FunctionRuleService
	{
		public void InsertFunction(int functionID, int subSystemID, string fName, string fCode, int fLevel,
			int fParentID, string fDefaultIcon, string fUrl, string fDesc)
		{
			DbUtils.RunCommand(@"INSERT INTO PUB_MyK3_FunctionsInfo (FFunctionID, FSubSystem, FName, FCode, FLevel, FParentID, FDefaultIcon, FUrl, FDesc)
				VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeInt32InParam("FFunctionID", functionID),
				DbUtils.MakeInt32InParam("FSubSystem", subSystemID),
				DbUtils.MakeNVarCharInParam("FName", fName, 255),
				DbUtils.MakeNVarCharInParam("FCode", fCode, 255),
				DbUtils.MakeInt32InParam("FLevel", fLevel),
				DbUtils.MakeInt32InParam("FParentID", fParentID),
				DbUtils.MakeNVarCharInParam("FDefaultIcon", fDefaultIcon, 255),
				DbUtils.MakeNVarCharInParam("FUrl", fUrl, 500),
				DbUtils.MakeNVarCharInParam("FDesc", fDesc, 500));
		}

		/// <summary>删除系统功能及各用户桌面上的它</summary>
		public void DeleteFunction(int functionID)
		{
			DbUtils.RunCommand("DELETE FROM PUB_MyK3_FunctionsInfo_Child WHERE FFunctionID = ? AND FUserDefined = 0",
				DbUtils.MakeInt32InParam("FFunctionID", functionID));
			DbUtils.RunCommand("DELETE FROM PUB_MyK3_FunctionsInfo WHERE FFunctionID = ?",
				DbUtils.MakeInt32InParam("FFunctionID", functionID));
		}

		/// <summary>把功能放到用户桌面的格子（行、列）上，返回新项的ID</summary>
		public Guid InsertSelectedFunction(Guid userID, int fFunctionID, string fName, string fCode, string fIcon, string fUrl,
			int fUserDefined, int fRow, int fCol)
		{
			Guid itemID = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO PUB_MyK3_FunctionsInfo_Child (FItemID, FUserID, FFunctionID, FName, FCode, FIcon, FUrl, FUserDefined, FRow, FCol)
				VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("FItemID", itemID),
				DbUtils.MakeGuidInParam("FUserID", userID),
				DbUtils.MakeInt32InParam("FFunctionID", fFunctionID),
				DbUtils.MakeNVarCharInParam("FName", fName, 255),
				DbUtils.MakeNVarCharInParam("FCode", fCode, 255),
				DbUtils.MakeNVarCharInParam("FIcon", fIcon, 255),
				DbUtils.MakeNVarCharInParam("FUrl", fUrl, 500),
				DbUtils.MakeInt32InParam("FUserDefined", fUserDefined),
				DbUtils.MakeInt32InParam("FRow", fRow),
				DbUtils.MakeInt32InParam("FCol", fCol));
			return itemID;
		}

		public void SetFunctionPosition(Guid fItemID, int fRow, int fCol)
		{
			DbUtils.RunCommand("UPDATE PUB_MyK3_FunctionsInfo_Child SET FRow = ?, FCol = ? WHERE FItemID = ?",
				DbUtils.MakeInt32InParam("FRow", fRow),
				DbUtils.MakeInt32InParam("FCol", fCol),
				DbUtils.MakeGuidInParam("FItemID", fItemID));
		}

		public void DeleteUserFunction(Guid fItemID)
		{
			DbUtils.RunCommand("DELETE FROM PUB_MyK3_FunctionsInfo_Child WHERE FItemID = ?",
				DbUtils.MakeGuidInParam("FItemID", fItemID));
		}

		public void UpdateUserFunction(Guid fItemID, string fName, string fCode, string fIcon, string fUrl)
		{
			DbUtils.RunCommand("UPDATE PUB_MyK3_FunctionsInfo_Child SET FName = ?, FCode = ?, FIcon = ?, FUrl = ? WHERE FItemID = ?",
				DbUtils.MakeNVarCharInParam("FName", fName, 255),
				DbUtils.MakeNVarCharInParam("FCode", fCode, 255),
				DbUtils.MakeNVarCharInParam("FIcon", fIcon, 255),
				DbUtils.MakeNVarCharInParam("FUrl", fUrl, 500),
				DbUtils.MakeGuidInParam("FItemID", fItemID));
		}
	}
}
