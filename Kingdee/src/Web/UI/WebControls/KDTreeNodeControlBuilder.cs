/*
 * Tells the ASP.NET page parser that nested tags whose names end in kdtreenode, in any letter
 * case, become KDTreeNode objects.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Web;

namespace Kingdee.Web.UI.WebControls
{
    public class KDTreeNodeControlBuilder : ControlBuilder
    {
        public override Type GetChildControlType(string tagName, IDictionary attribs)
        {
            if(tagName.ToLower().EndsWith("kdtreenode"))
            {
                return typeof(KDTreeNode);
            }

            return null;
        }
        /// <summary>
        /// The empty body discards literal text between child tags.
        /// </summary>
        public override void AppendLiteralString(string s)
        {
        }
    }
}
