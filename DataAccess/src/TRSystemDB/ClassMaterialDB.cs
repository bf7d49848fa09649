using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 课程的教材（HR_TR_ClassMaterial：ID, ClassID, MaterialID）。
	/// </summary>
	public class ClassMaterialDB : BaseDB
	{
		private static ClassMaterialDB s_instance;

		private ClassMaterialDB() : base("HR_TR_ClassMaterial")
		{
		}

		public static ClassMaterialDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ClassMaterialDB();
				return s_instance;
			}
		}

		/// <summary>使用该教材的课程（ID 为课程 ID, Name, Code）。</summary>
		public static DataTable GetListByMaterial(string materialId)
		{
			return Select(@"SELECT HR_TR_TrainClass.ID, HR_TR_TrainClass.Name, HR_TR_TrainClass.Code FROM HR_TR_ClassMaterial
					INNER JOIN HR_TR_TrainClass ON HR_TR_TrainClass.ID = HR_TR_ClassMaterial.ClassID WHERE HR_TR_ClassMaterial.MaterialID = ?
					ORDER BY HR_TR_TrainClass.Code", G("MaterialID", materialId));
		}

		/// <summary>课程的教材（ID 为教材 ID, Name）。</summary>
		public static DataTable GetMaterialListByClass(string classId)
		{
			return Select(@"SELECT HR_TR_TrainMaterial.ID, HR_TR_TrainMaterial.Name, HR_TR_TrainMaterial.Brief FROM HR_TR_ClassMaterial
					INNER JOIN HR_TR_TrainMaterial ON HR_TR_TrainMaterial.ID = HR_TR_ClassMaterial.MaterialID WHERE HR_TR_ClassMaterial.ClassID = ?
					ORDER BY HR_TR_TrainMaterial.Name", G("ClassID", classId));
		}

		/// <summary>课程各教材的附件（不含文件内容）。</summary>
		public static DataTable GetAttachFilesListByClass(string classId)
		{
			return Select(@"SELECT F.ID, F.Name, F.FileName, F.ContentType, F.FileSize, F.MaterialID, F.UploadDate FROM HR_TR_ClassMaterial CM
					INNER JOIN HR_TR_AttachmentFile F ON F.MaterialID = CM.MaterialID WHERE CM.ClassID = ? ORDER BY F.Name", G("ClassID", classId));
		}

		public static void DeleteMaterialByClass(string classId)
		{
			Run("DELETE FROM HR_TR_ClassMaterial WHERE ClassID = ?", G("ClassID", classId));
		}

		public static void DeleteClassByMaterial(string materialId)
		{
			Run("DELETE FROM HR_TR_ClassMaterial WHERE MaterialID = ?", G("MaterialID", materialId));
		}
	}
}
