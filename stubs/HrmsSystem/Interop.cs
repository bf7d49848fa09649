// Stand-in part of the COM middleware HrmsSystem: its objects are managed classes here and hold no
// COM reference, so releasing one has nothing to release. The program releases them with
// Marshal.ReleaseComObject; HrmsSystemAliases.cs (through HrmsSystem.props) points that name here.
namespace HrmsSystem.Interop
{
    public static class Marshal
    {
        /// <summary>Releases a real COM object; a managed stand-in has no reference count (0).</summary>
        public static int ReleaseComObject(object o)
        {
            if (System.Runtime.InteropServices.Marshal.IsComObject(o))
            {
                return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
            return 0;
        }
    }
}
