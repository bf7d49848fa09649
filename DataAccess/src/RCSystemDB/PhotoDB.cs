using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>
	/// 应聘者照片（REC_Photo：FID, FEntryID（应聘者）, FType（1 证件照）, FData, FFileName, FPhotoType（内容类型）, FCreateDate）。
	/// </summary>
	public class PhotoDB : EntityDB
	{
		private static PhotoDB s_instance;

		private PhotoDB() : base("REC_Photo", "FID")
		{
		}

		public static PhotoDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PhotoDB();
				return s_instance;
			}
		}

		/// <summary>应聘者的照片（不含内容）：FID, FEntryID, FType, FFileName, FPhotoType, FCreateDate。</summary>
		public static DataTable GetInfoByApplicantID(Guid applicantId)
		{
			return RCSql.Select("SELECT FID, FEntryID, FType, FFileName, FPhotoType, FCreateDate FROM REC_Photo WHERE FEntryID = ? ORDER BY FCreateDate",
				RCSql.G("FEntryID", applicantId));
		}
	}
}
