// Stand-in for the COM message sender K3PDMMessage, which cannot be had here: plain stand-in,
// called members only. No message server is reached.
namespace K3PDMMessage
{
    public class clsMessageClass
    {
        public void SendMessage(string propString, string title, string message, int msgType, string guid) { }
    }
}
