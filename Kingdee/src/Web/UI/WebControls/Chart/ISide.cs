/*
 * A chart side that can draw itself and exposes its centre point and a settable angle.
 */
using System.Drawing;

namespace Kingdee.Web.UI.WebControls.Chart
{
    interface ISide
    {   
        void Draw(Graphics g);
        PointF CenterPoint { get; }
        float Angle { get; set; }
    }
}
