/*
 * Holds an attachment's Guid, given once at construction and read back through ID, while its other
 * members read no stored state.
 */
using System;
using System.Resources;
using System.Data.SqlTypes;

using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 附件，或附件的快捷方式
	/// </summary>
	public class Attachment
	{
		/// <summary>
		/// Set only in the constructor, so an instance's identifier never changes after creation.
		/// </summary>
		System.Guid _id;
		public Attachment(System.Guid id)
		{
			_id = id;
		}

		public System.Guid ID
		{
			get
			{
				return _id;
			}
		}

		public IFolderItem Parent
		{
			get
			{
				throw new Exception("To be suplied");
			}
		}


		public File File
		{
			get
			{
				throw new Exception("To be suplied");
			}
		}

		public void Drop()
		{
			throw new Exception("To be suplied");
		}
	}
}
