/*
 * Holds the Guid primary key of a target object: the constructor records the key passed in, and
 * the ID property reads it back or replaces it, both working on the one _id field.
 */
using System;
using System.Data.SqlClient;
using DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class CheckTarget
	{
		#region 构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
        /// <param name="id">指定的对象主键值</param>
		public CheckTarget(Guid id)
		{
			// Any Guid is accepted here, Guid.Empty included, because no check is made before
			// storing it.
			this._id = id;
		}
		#endregion

		#region 属性

	
		//主键
        private Guid _id;
        /// <summary>
        /// The setter writes the same field the constructor filled, so a later assignment replaces
        /// the constructor's key without validation.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

		//所属人对象
		public Employee Owner
		{
			get{throw new Exception("To be suplied");}
		}

		//开始时间
        public DateTime StartTime
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }
        }

		//结束时间
        public DateTime EndTime
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }
        }

		//考核内容
        public string Content
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }
        }

		//备注
        public string Remark
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }
        }

		//权重
        public short Percent
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }
        }

		
		#endregion	

	}
}
