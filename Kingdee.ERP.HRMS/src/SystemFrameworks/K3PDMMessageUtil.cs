/*
 * Forwards a titled message with its type and GUID string to a COM message component, creating a
 * fresh instance for each send.
 */
using System;

namespace Kingdee.ERP.HRMS.SystemFrameworks {

	public class K3PDMMessageUtil {
		public K3PDMMessageUtil() {
		}
		
		public static void SendMessage(String propString, String strTitle, String strMessage, Int32 msgType, string sGuid) {
			K3PDMMessage.clsMessageClass msg = new K3PDMMessage.clsMessageClass();
			msg.SendMessage(propString, strTitle, strMessage, msgType, sGuid);
		}
	}
}
