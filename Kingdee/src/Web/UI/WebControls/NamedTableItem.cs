/*
 * Declares a table item whose Render writes nothing to the output writer.
 */
using System.Web.UI;
using Microsoft.Web.UI.WebControls;
using System.Web.UI.WebControls;

namespace Kingdee.Web.UI.WebControls
{
    public class NamedTableItem
    {
        public void Render(HtmlTextWriter output)
        {

        }
    }
}
