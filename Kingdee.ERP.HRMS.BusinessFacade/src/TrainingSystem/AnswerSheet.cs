/*
 * Declares an AnswerSheet type with a parameterless constructor and read-only ID, Paper, Examiner,
 * TrainingActivity and Answers properties.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class AnswerSheet
	{
		/// <summary>
		/// The constructor sets no state.
		/// </summary>
		public AnswerSheet()
		{
			
		}
		public Guid ID
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		public Paper Paper
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		public User Examiner
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		public TrainingActivity TrainingActivity
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public AnswerCollection Answers
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
	}
}
