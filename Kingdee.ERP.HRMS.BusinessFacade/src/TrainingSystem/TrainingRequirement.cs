/*
 * Training-requirement type that holds only an id. Each property getter and the static factory
 * throw an Exception, so no data can be read through this class.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class TrainingRequirement
	{
		private Guid m_id;
		/// <summary>
		/// Private, so instances can come only from inside the class. Its one factory throws.
		/// </summary>
		private TrainingRequirement(Guid id)
		{
			this.m_id=id;
		}
		#region 关联属性
		public TrainingRequirementActivityCollection TrainingRequirementActivitys
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public float Budget
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public int TotalHours
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public Object Department
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public DateTime AcceptTime
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		#endregion 关联属性

		#region Get/对象工厂
		public static TrainingRequirement GetTrainingRequirement(Guid id)
		{
			throw new Exception("To be supplied");
		}
		#endregion Get/对象工厂
	}
}
