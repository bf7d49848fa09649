namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Summary description for MessageSenderAttachment.
	/// </summary>
	public class MessageSenderAttachment
	{
		/// <summary>
		/// No members; creating one does nothing.
		/// </summary>
		public MessageSenderAttachment()
		{
		}
	}
}
