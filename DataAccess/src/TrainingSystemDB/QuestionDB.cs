using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Question：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class QuestionDBInfo : ItemDB
	{
		public Guid GetPaperID(Guid id)
		{
			return GetGuid("TR_Question", id, "PaperID");
		}

		public short GetNumber(Guid id)
		{
			return GetShort("TR_Question", id, "Number");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_Question", id, "Content");
		}

		public string GetAnswer(Guid id)
		{
			return GetString("TR_Question", id, "Answer");
		}

		public short GetPoint(Guid id)
		{
			return GetShort("TR_Question", id, "Point");
		}

		/// <summary>试卷的试题，按题号。</summary>
		public DataTable GetQuestionList(Guid paperid)
		{
			return Select("SELECT ID FROM TR_Question WHERE PaperID = ? ORDER BY Number", paperid);
		}

		/// <summary>试卷中题号不小于 number 的试题。</summary>
		public DataTable GetMaxNums(Guid paperid, short number)
		{
			return Select("SELECT ID FROM TR_Question WHERE PaperID = ? AND Number >= ? ORDER BY Number", paperid, number);
		}
	}

	/// <summary>
	/// 更新 TR_Question：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class QuestionDBUpdate : ItemDB
	{
		public void SetContent(Guid id, string value)
		{
			SetValue("TR_Question", id, "Content", value);
		}

		public void SetAnswer(Guid id, string value)
		{
			SetValue("TR_Question", id, "Answer", value);
		}

		public void SetPoint(Guid id, short value)
		{
			SetValue("TR_Question", id, "Point", value);
		}

		public void SetNumber(Guid id, short value)
		{
			SetValue("TR_Question", id, "Number", value);
		}

		public void DeleteQuestion(Guid id)
		{
			Delete("TR_Question", id);
		}

		public Guid AddQuestion(Guid paperid)
		{
			return Insert("TR_Question", "PaperID", paperid, "Number", (short)0, "Point", (short)0);
		}

		public void CopyQuestion(Guid paperid, short number, string content, string answer, int point)
		{
			Insert("TR_Question", "PaperID", paperid, "Number", number, "Content", content, "Answer", answer, "Point", (short)point);
		}
	}
}
