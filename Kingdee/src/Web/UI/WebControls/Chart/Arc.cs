/*
 * Describes an arc by its centre point, size and two angles, and draws it through the ISide Draw
 * method. Draw first remaps the centre with UseTool.AbsoluteP against Zero and stores the result
 * back in X and Y. It then rotates the Graphics by Angle about that centre and draws the arc in a
 * box centred on it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Kingdee.Web.UI.WebControls.Chart
{
	public class Arc:ISide
	{
		private float _angle;//角度
		private float _width=10;
		private float _height=10;
		public Pen PenStyle=new Pen(Color.Black,1);
		public PointF Zero=new PointF(0,0);
		private float _x;
		private float _y;
		private float _endangle;
		private float _startangle;
		public Arc(float x,float y,float width,float height,float startangle,float endangle)
		{
			this._x=x;
			this._y=y;
			this._width=width;
			this._height=height;
			this._startangle=startangle;
			this._endangle=endangle;
		}
		public Arc(Pen np,float x,float y,float width,float height,float startangle,float endangle):this(x,y,width,height,startangle,endangle)
		{
			this.PenStyle=np;
		}

		public float X
		{
			set{this._x=value;}
			get{return _x;}
		}
		public float Y
		{
			set{this._y=value;}
			get{return _y;}
		}
		public float Width
		{
			set{this._width=value;}
			get{return _width;}
		}
		public float Height
		{
			set{this._height=value;}
			get{return _height;}
		}
		public float Angle
		{
			set{this._angle=value;}
			get{return _angle;}
		}
		public float StartAngle
		{
			set{this._startangle=value;}
			get{return _startangle;}
		}
		public float EndAngle
		{
			set{this._endangle=value;}
			get{return _endangle;}
		}
		public PointF CenterPoint
		{
			get
			{
				return new PointF(_x,_y);
			}
		}

		#region ISide 成员
		public void Draw(System.Drawing.Graphics g)
		{
			ParseNewPoints();
			Matrix old=new Matrix();
			old.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			// The rotation replaces any transform already on g and stays set after Draw returns.
			g.Transform=old;
			// EndAngle is passed as DrawArc's sweep argument, so it is measured from StartAngle.
			// The box corner is the centre less half the size: centre (50,40) with size 20×10
			// gives corner (40,35).
			g.DrawArc(PenStyle,_x-_width/2,_y-_height/2,_width,_height,this._startangle,_endangle);

		}
		#endregion
		private void ParseNewPoints()
		{
			PointF center=new PointF(_x,_y);
			PointF np=UseTool.AbsoluteP(Zero,center);
			// X and Y are overwritten, so each Draw feeds the previously mapped point back into
			// AbsoluteP.
			this.X=np.X;
			this.Y=np.Y;

		}
	}
}
