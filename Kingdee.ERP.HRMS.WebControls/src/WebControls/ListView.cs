/*
 * Declares an empty ListView class with only a parameterless constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace WebControls
{
    public class ListView
    {
        public ListView()
        {
        }
    }
    
}
