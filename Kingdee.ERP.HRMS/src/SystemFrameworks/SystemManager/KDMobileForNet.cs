/*
 * Thin wrapper over a COM messaging component for sending and receiving SMS.
 */
using HrmsSystem;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager 
{
	public class KDMobileForNet
	{
		public KDMobileForNet()
		{
			
		}
		public string SmsSendForDotNet(ref string recipients ,ref string content, string constring, bool isNeedReply, string funcNumber)
		{		
			// Any exception from the component is swallowed and reported as an empty string, which
			// callers cannot tell apart from an empty reply.
			try
			{
				HrmsSystem.KDMobileForNetClass kd = new KDMobileForNetClass();
				return kd.SmsSendForDotNet(ref recipients ,ref content,constring, isNeedReply, funcNumber);	
			}
			catch
			{
				return "";
			}
		}	
		public System.Array ReceiveSms(string propStr)
		{
			HrmsSystem.KDMobileForNetClass kd = new KDMobileForNetClass();
			return kd.ReceiveSms(propStr);	
		}
	}
}
