/*
 * Draws the slanted Z axis and spaces numbered markers along it. The slant comes from GetAngle,
 * measured from the vertical, and Width projects the axis length onto the horizontal with the sine
 * of that angle.
 */
using System.Drawing;
using System;

namespace Kingdee.Web.UI.WebControls.Chart
{
    public class AxisZ :Axis
    {

        public AxisZ(PointF sPoint, PointF ePoint):base(sPoint,ePoint)
        {
        }

        public AxisZ(float x1, float y1, float x2, float y2)
            : base(x1, y1, x2, y2)
        { }

        #region 成员变量
        internal float Length
        {
            get
            {
                return this._maxlen;
            }
        }

        internal float Width
        {
            get
            {
                double p = this.GetAngle();
                float js = (float)Math.Sin(p) * this._maxlen;
                return js;
            }
        }

        /// <summary>
        /// Unlike AxisY, the spacing is stored here rather than derived from the length.
        /// </summary>
        internal override float Dis
        {
            get
            {
                return this._dis;
            }
            set
            {
                this._dis = value;
            }
        }
        #endregion

        #region 绘制
        internal override void Draw(Graphics g)
        {
            g.DrawLine(this.PenStyle, this._x1, this._y1, this._x2, this._y2);
            this.DrawPart(g);
        }

        private void DrawPart(Graphics g)
        {
            // Splits the slant into MaxNumber equal segments, with a tick at the end of each and
            // none at the start point. Each tick gets a 4-pixel upward mark and, when there is
            // more than one, a label S1, S2 and so on. Example: length 100 and MaxNumber 4 put
            // ticks every 25 pixels.
            this.Points = new PointF[(int)(this.MaxNumber)];
            float PartOneLen = (float)(this.Length / this.MaxNumber);
            double angle = this.GetAngle();
            for (int i = 1; i <= this.MaxNumber; i++)
            {
                float len = PartOneLen * i;
                float xlen = (float)Math.Sin(angle) * len;
                float ylen = (float)Math.Cos(angle) * len;
                float x = this._x1 + xlen;
                float y = this._y1 - ylen;
                this.Points[i - 1] = new PointF(x, y);
                g.DrawLine(this.PenStyle, x, y, x, y - 4);
                if (this.MaxNumber > 1)
                {
                    g.DrawString("S" + i.ToString(), this.FontStyle
                        , new SolidBrush(this.FontColor), x + 10, y - this.FontStyle.Height/2);
                }
            }
        }

        private double GetAngle()
        {
            // Angle from the vertical via atan(dx/dy). A horizontal axis divides by zero to
            // infinity, which gives a right angle.
            double angle = 0;
            double yheight = Math.Abs(this._y2 - this._y1);
            double xwidth = Math.Abs(this._x2 - this._x1);
            angle = Math.Atan(xwidth / yheight);
            return angle;
        }
        #endregion
    }
}
