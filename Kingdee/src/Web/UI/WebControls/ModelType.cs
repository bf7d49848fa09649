/*
 * Lists three tab-strip modes: defined, main and normal.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Kingdee.Web.UI.WebControls
{
    public enum ModelType { DefineTabStrip, MainTabStrip, NormalTabStrip }
}
