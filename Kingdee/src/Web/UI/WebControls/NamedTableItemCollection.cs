/*
 * The class has only an empty parameterless constructor and no members.
 */
namespace Kingdee.Web.UI.WebControls
{
    public class NamedTableItemCollection
    {
        public NamedTableItemCollection()
        {

        }

    }
}
