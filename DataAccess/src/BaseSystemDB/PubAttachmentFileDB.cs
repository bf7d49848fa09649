using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystemDB
{
	/// <summary>
	/// 公共附件（HR_Pub_AttachmentFile：FID, FName, FFileName, FContent, FContentType, FFileSize, FUploadDate,
	/// FSourceID（所属单据）, FType（附件类别，如 AppGuideAttachment））。
	/// </summary>
	public class PubAttachmentFileDB : EntityDB
	{
		private static PubAttachmentFileDB s_instance;

		private PubAttachmentFileDB() : base("HR_Pub_AttachmentFile", "FID")
		{
		}

		public static PubAttachmentFileDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PubAttachmentFileDB();
				return s_instance;
			}
		}

		/// <summary>单据的附件（不含内容）：FID, FName, FFileName, FContentType, FFileSize, FUploadDate, FSourceID, FType, EM_ID, FCreatorName（上传职员的姓名）；type 为 "ALL" 时不分类别。</summary>
		public static DataTable GetListBySourceId(string type, Guid sourceId)
		{
			DataTable table;
			// FCreatorName：上传职员（EM_ID）的姓名
			const string columns = "SELECT FID, FName, FFileName, FContentType, FFileSize, FUploadDate, FSourceID, FType, EM_ID, (SELECT Name FROM HM_Employees E WHERE E.EM_ID = HR_Pub_AttachmentFile.EM_ID) AS FCreatorName FROM HR_Pub_AttachmentFile WHERE FSourceID = ?";
			if (type == "ALL")
				DbUtils.RunSelectCommand(columns + " ORDER BY FUploadDate", out table, DbUtils.MakeGuidInParam("FSourceID", sourceId));
			else
				DbUtils.RunSelectCommand(columns + " AND FType = ? ORDER BY FUploadDate", out table, DbUtils.MakeGuidInParam("FSourceID", sourceId),
					DbUtils.MakeNVarCharInParam("FType", type ?? string.Empty, 100));
			return table;
		}
	}
}
