// Stand-in for the message-centre types of the maker's K3 platform library (Kingdee.K3.PUBLIC.COMMON.MessageCenter):
// the message that the HR facade (part 011, MessageSystem/Message.cs) hands to the portal's message web service.
// Plain data carriers with only the members the facade sets; the portal itself is not part of this tree.
using System.Collections.Generic;

namespace Kingdee.K3.PUBLIC.COMMON.MessageCenter
{
    /// <summary>Kind of a portal message.</summary>
    public enum MsgType
    {
        Message = 0,
        Task = 1,
        Alert = 2,
        Notice = 3,
        OfAffairs = 4
    }

    /// <summary>Importance of a portal message.</summary>
    public enum Important
    {
        General = 0,
        Important = 1,
        Urgent = 2
    }

    /// <summary>A name/value pair handed with a task file.</summary>
    public class PartProfile
    {
        public string sName;
        public string sValue;

        public PartProfile()
        {
        }

        public PartProfile(string name, string value)
        {
            sName = name;
            sValue = value;
        }
    }

    /// <summary>Where the portal opens a task: account, company, portal address and interface names.</summary>
    public class MessageTask
    {
        public string sAcctID;
        public string sCompanyName;
        public string sPortalAddr;
        public string sSysType;
        public string sInterfaceName;
        public string sSettingInterfaceName;
        public List<PartProfile> oPartProfile;
    }

    /// <summary>A portal message.</summary>
    public class Message
    {
        public string sendUser;
        public List<string> receiveUsers;
        public string msgName;
        public string msgContent;
        public object attachment;
        public MessageTask taskFile;
        public Important important;
        public MsgType msgType;
        public string sCompanyName;
        public string sSystemName;
    }
}
