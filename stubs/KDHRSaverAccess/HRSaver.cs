// Stand-in for the COM component KDHRSaverAccess (not available off Windows): a plain HRSaver
// that keeps the login info for the life of this process, the way the COM server keeps it
// between the objects made from it.
namespace KDHRSaverAccess
{
    public interface HRSaver
    {
        string loginInfo { get; set; }
    }

    public class HRSaverClass : HRSaver
    {
        private static string savedLoginInfo;

        public string loginInfo
        {
            get { return savedLoginInfo; }
            set { savedLoginInfo = value; }
        }
    }
}
