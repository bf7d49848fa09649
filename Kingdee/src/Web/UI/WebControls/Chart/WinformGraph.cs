/*
 * Draws chart shapes and series markers with GDI+. UseTool supplies static helpers for distance,
 * marker glyphs, palette colours, offsetting, text measurement and line intersection. Polygon,
 * Ellipse, Pie, Line and Curve each implement ISide with a Draw method. Except for Curve, Draw
 * first adds the Zero offset into the stored coordinates, then sets g.Transform to a rotation by
 * Angle about CenterPoint, and finally records the shape in ForeBrush.GPath (where a brush exists)
 * and fills and/or outlines it. Because the offset result is written back into the fields, the
 * coordinate properties report absolute positions after Draw.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.Design;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace Kingdee.Web.UI.WebControls.Chart
{
	public class UseTool
	{
		public UseTool()
		{
		}

		/// <summary>
		/// Returns the Euclidean distance between the two points; for example (0,0) and (3,4) give
		/// sqrt(9+16)=5.
		/// </summary>
		static internal float TDistance(PointF p1,PointF p2)
		{
			float a=(p1.X-p2.X)*(p1.X-p2.X);
			float b=(p1.Y-p2.Y)*(p1.Y-p2.Y);
			
			float c=(float)Math.Sqrt(a+b);
			return c;
		}

		/// <summary>
		/// Draws a series marker at p. The index picks one of seven glyphs, and the chart type's
		/// name decides whether that glyph is drawn as text or only used to size a filled, outlined
		/// box.
		/// </summary>
		static internal void DrawIcon(Graphics g,PointF p,int index,Font f,Pen pe,ChartType ct, KDBrush b,bool flag)
		{
			// Example: index 9 gives 2, so "▲" is chosen; a negative index gives a negative
			// remainder, matches no case, and keeps the default "■".
			int tmpindex=index%7;
			string tmpstr="■";
			switch(tmpindex)
			{
				case 0:
					tmpstr="■";
					break;
				case 1:
					tmpstr="◆";
					break;
				case 2:
					tmpstr="▲";
					break;
				case 3:
					tmpstr="※";
					break;
				case 4:
					tmpstr="*";
					break;
				case 5:
					tmpstr="|";
					break;
				case 6:
					tmpstr="★";
					break;
			}

			// The else-if below tests the exact complement of this condition, so exactly one
			// branch runs for every chart type.
			if(ct.ToString().IndexOf("Splot")==-1 && ct.ToString().IndexOf("Break")==-1)
			{
				Font tf=new Font(f.FontFamily,f.Size/2);
				float th=tf.Height;
				float tw=GetStrSpace(tmpstr,tf);
				// The box is centred on p and sized from the glyph at half the font size; the
				// float-to-int casts truncate, so the box may be up to a pixel smaller. This
				// branch adds to GPath without resetting it, so rectangles accumulate across
				// calls.
				Rectangle tr=new Rectangle((int)(p.X-tw/2),(int)(p.Y-th/2),(int)tw,(int)th);
				b.GPath.AddRectangle(tr);
				g.FillRectangle(b.NBrush,tr);
				g.DrawRectangle(pe,tr);
			}
			else if(ct.ToString().IndexOf("Splot")!=-1 || ct.ToString().IndexOf("Break")!=-1)
			{
				Font tf=new Font(f.FontFamily,f.Size*0.6f);
				float th=tf.Height;
				float tw=GetStrSpace(tmpstr,tf);
				// The glyph's top edge sits 0.4 of its height above p, so p falls slightly above
				// the glyph's vertical middle; the optional line drawn when flag is set runs
				// through p across the glyph's width.
				PointF tp=new PointF(p.X-tw/2,p.Y-th*0.4f);

				RectangleF tr=new RectangleF(tp.X,tp.Y,tw,th);
				b.GPath.Reset();
				b.GPath.AddRectangle(tr);
				g.DrawString(tmpstr,tf,b.NBrush,tp);
				if(flag)
				{
					g.DrawLine(new Pen(b.NBrush,1),p.X-tw/2,p.Y,p.X+tw/2,p.Y);
				}
			}
		}

		/// <summary>
		/// Cycles through an eight-colour palette by index; index 10 gives 10%8=2, i.e.
		/// (192,192,255). A negative index yields a negative remainder and the array access throws
		/// IndexOutOfRangeException.
		/// </summary>
		static internal Color ColorIndex(int index)
		{
			Color tmpcolor=Color.FromArgb(255,128,0);
			Color[] tmparr={Color.FromArgb(255,128,0),Color.FromArgb(0,128,192),Color.FromArgb(192,192,255),Color.FromArgb(64,128,128),
							   Color.FromArgb(255,128,192),Color.FromArgb(255,255,0),Color.FromArgb(0,0,255),Color.FromArgb(255,128,128)};
			int tmpindex=index%8;
			tmpcolor=tmparr[tmpindex];
			return tmpcolor;
		}

		/// <summary>
		/// Converts a position relative to p_Zero into an absolute one by adding the two; (10,20)
		/// plus (5,5) gives (15,25).
		/// </summary>
		static internal PointF AbsoluteP(PointF p_Zero,PointF p_Rela)
		{
			PointF p=new PointF(0,0);
			float x=p_Zero.X+p_Rela.X;
			float y=p_Zero.Y+p_Rela.Y;
			p=new PointF(x,y);
			return p;
		}

		/// <summary>
		/// Measures the string's rendered width using a Graphics taken from a throwaway 10x10
		/// bitmap, so no real drawing surface is needed.
		/// </summary>
		static internal float GetStrSpace(string strM,Font strF)
		{
			Bitmap b=new Bitmap(10,10);
			Graphics g=Graphics.FromImage(b);
			float width=g.MeasureString(strM,strF).Width;
			g.Dispose();
			return width;
		}

		/// <summary>
		/// Measures text laid out inside szf with the given StringFormat and packs the size, the
		/// number of lines used and the number of characters that fitted into a CommentSize.
		/// PerLine is always set to 6.
		/// </summary>
		static internal CommentSize GetCS(string strM,Font strF,SizeF szf,StringFormat sf)
		{
			CommentSize tmpArgs=new CommentSize();
			Bitmap b=new Bitmap(10,10);
			Graphics g=Graphics.FromImage(b);
			int charr,linars;

			SizeF szft=g.MeasureString(strM,strF,szf,sf,out charr,out linars);
			tmpArgs.Height=szft.Height;
			tmpArgs.Width=szft.Width;
			tmpArgs.Linage=linars;
			tmpArgs.SFormat=sf;
			tmpArgs.PerLine=6;
			tmpArgs.TCount=charr;
			g.Dispose();

			return tmpArgs;
		}

		/// <summary>
		/// Returns the point where the line through p1 and p2 reaches the height yvalue, solving y
		/// = p1.Y + k(x - p1.X) for x. Example: p1 (0,0), p2 (2,4), so k=2; yvalue 2 gives
		/// x=(2+0-0)/2=1, i.e. (1,2). When the points share X or share Y, the float divisions give
		/// infinity or NaN instead of throwing.
		/// </summary>
		static internal PointF InterPoint(PointF p1,PointF p2,float yvalue)
		{
			PointF retP=new PointF(0,0);
			float tmpK=(p2.Y-p1.Y)/(p2.X-p1.X);
			float tmpX=(yvalue+tmpK*p1.X-p1.Y)/tmpK;
			retP=new PointF(tmpX,yvalue);
			return retP;
		}

	}

	/// <summary>
	/// Polygon copies the caller's points, so later changes to that array do not affect it.
	/// </summary>
	internal class Polygon:ISide
	{
		private float _angle;
		private PointF[] _points;
		private bool _isdraw=true;

		public Pen PenStyle=new Pen(Color.Black,1f);
		public KDBrush ForeBrush=new KDBrush(BrushType.SolidBrush,Color.Red);
		public PointF Zero=new PointF(0,0);
		public Polygon(params PointF[] points)
		{
			_points=new PointF[points.Length];
			for(int i=0;i<points.Length;i++)
			{
				_points[i]=points[i];
			}
		}

		public Polygon(KDBrush nb,Pen np,params PointF[] points):this(points)
		{
			ForeBrush=nb;
			PenStyle=np;
		}

		public bool IsDraw
		{
			set
			{
				_isdraw=value;
			}
			get
			{
				return _isdraw;
			}
		}

		public float Angle
		{
			set
			{
				_angle=value;
			}
			get
			{
				return _angle;
			}
		}

		/// <summary>
		/// Takes the midpoint of the points' bounding box, but the extents start at 0, so the box
		/// always includes the origin. Points (10,10) and (20,30) keep Small at 0 and give a centre
		/// of (10,15).
		/// </summary>
		public PointF CenterPoint
		{
			get
			{
				float BigX=0,BigY=0,SmallX=0,SmallY=0;
				for(int i=0;i<_points.Length;i++)
				{
					if(_points[i].X>BigX)
					{BigX=_points[i].X;}
					if(_points[i].Y>BigY)
					{BigY=_points[i].Y;}
					if(_points[i].X<SmallX)
					{SmallX=_points[i].X;}
					if(_points[i].Y<SmallY)
					{SmallY=_points[i].Y;}
				}
				float newX=SmallX+(BigX-SmallX)/2;
				float newY=SmallY+(BigY-SmallY)/2;

				return new PointF(newX,newY);
			}
		}
		public void Draw(System.Drawing.Graphics g)
		{
			// The offset is applied before CenterPoint is read, so the rotation pivot is computed
			// from the shifted points.
			ParseNewPoints();

			Matrix mx=new Matrix();
			mx.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			// Assigning Transform replaces any transform already set on g, and it stays in effect
			// after Draw returns.
			g.Transform=mx;

			ForeBrush.GPath.Reset();
			ForeBrush.GPath.AddPolygon(_points);

			g.FillPolygon(ForeBrush.NBrush,_points);

			// IsDraw only controls the outline; the fill is always painted.
			if(_isdraw)
			{
			g.DrawPolygon(PenStyle,_points);
			}
		}

		private void ParseNewPoints()
		{
			for(int i=0;i<_points.Length;i++)
			{
				_points[i]=UseTool.AbsoluteP(Zero,_points[i]);
			}
		}

	
	}

	/// <summary>
	/// X and Y are the centre of the ellipse, not its corner; Draw derives the bounding rectangle
	/// by subtracting half the width and height.
	/// </summary>
	public class Ellipse:ISide
	{
		private float _angle;
		private float _x,_y;
		private float _width=10,_height=10;
		private bool _isdraw=true;

		public Pen PenStyle=new Pen(Color.Black,1f);
		public KDBrush ForeBrush=new KDBrush(BrushType.SolidBrush,Color.Red);
		public PointF Zero=new PointF(0,0);
		public Ellipse(float x,float y,float width,float height)
		{
			_x=x;
			_y=y;
			_width=width;
			_height=height;
		}
		
		public Ellipse(KDBrush nb,Pen np,float x,float y,float width,float height):this(x,y,width,height)
		{
			ForeBrush=nb;
			PenStyle=np;
		}

		public float X
		{
			get
			{
				return _x;
			}
			set
			{
				_x=value;
			}
		}
		public float Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y=value;
			}
		}
		public float Width
		{
			set
			{
				_width=value;
			}
			get
			{
				return _width;
			}
		}
		public float Height
		{
			set
			{
				_height=value;
			}
			get
			{
				return _height;
			}
		}

		public float Angle
		{
			set
			{
				_angle=value;
			}
			get
			{
				return _angle;
			}
		}

		public PointF CenterPoint
		{
			get
			{
				return new PointF(_x,_y);
			}
		}

		public bool IsDraw
		{
			set
			{
				_isdraw=value;
			}
			get
			{
				return _isdraw;
			}
		}

		public void Draw(System.Drawing.Graphics g)
		{
			ParseNewPoints();

			Matrix mx=new Matrix();
			mx.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			g.Transform=mx;
			ForeBrush.GPath.Reset();
			// Example: centre (50,40) with size 20x10 gives a bounding rectangle at (40,35)
			// measuring 20x10.
			ForeBrush.GPath.AddEllipse(_x-_width/2,_y-_height/2,_width,_height);
			g.FillEllipse(ForeBrush.NBrush,_x-_width/2,_y-_height/2,_width,_height);
			
			if(_isdraw)
			{
				g.DrawEllipse(PenStyle,_x-_width/2,_y-_height/2,_width,_height);
			}
		}
		private void ParseNewPoints()
		{
			PointF newp=new PointF(_x,_y);
			PointF Absolutep=UseTool.AbsoluteP(Zero,newp);
			X=Absolutep.X;
			Y=Absolutep.Y;
		}
	}

	/// <summary>
	/// A pie slice centred on X,Y. The angles are in degrees and, as in GDI+, are measured
	/// clockwise from the positive x axis; the slice is always outlined, since Pie has no IsDraw
	/// switch.
	/// </summary>
	public class Pie:ISide
	{
		private float _angle;
		private float _x,_y;
		private float _endangle,_startangle;
		private float _width=10,_height=10;
		public Pen PenStyle=new Pen(Color.Black,1f);
		public KDBrush ForeBrush=new KDBrush(BrushType.SolidBrush,Color.Red);
		public PointF Zero=new PointF(0,0);
		public Pie(float x,float y,float width,float height,float startangle,float endangle)
		{
			_x=x;
			_y=y;
			_width=width;
			_height=height;
			_startangle=startangle;
			_endangle=endangle;
		}
		

		public Pie(KDBrush nb,Pen np,float x,float y,float width,float height,float startangle,float endangle):this(x,y,width,height,startangle,endangle)
		{
			ForeBrush=nb;
			PenStyle=np;
		}
 
		public float X
		{
			get
			{
				return _x;
			}
			set
			{
				_x=value;
			}
		}
		public float Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y=value;
			}
		}
		public float Width
		{
			set
			{
				_width=value;
			}
			get
			{
				return _width;
			}
		}
		public float Height
		{
			set
			{
				_height=value;
			}
			get
			{
				return _height;
			}
		}
		public float Angle
		{
			set
			{
				_angle=value;
			}
			get
			{
				return _angle;
			}
		}

		public float StartAngle
		{
			set
			{
				_startangle=value;
			}
			get
			{
				return _startangle;
			}
		}

		public float EndAngle
		{
			set
			{
				_endangle=value;
			}
			get
			{
				return _endangle;
			}
		}

		public PointF CenterPoint
		{
			get
			{
				return new PointF(_x,_y);
			}
		}
		public void Draw(System.Drawing.Graphics g)
		{
			ParseNewPoints();

			Matrix mx=new Matrix();
			mx.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			g.Transform=mx;
			ForeBrush.GPath.Reset();
			// GDI+ takes a start angle and a sweep, so the sweep is EndAngle minus StartAngle;
			// start 30 and end 120 give a 90-degree slice.
			ForeBrush.GPath.AddPie(_x-_width/2,_y-_height/2,_width,_height,_startangle,_endangle-_startangle);

			g.FillPie(ForeBrush.NBrush,_x-_width/2,_y-_height/2,_width,_height,_startangle,_endangle-_startangle);
			g.DrawPie(PenStyle,_x-_width/2,_y-_height/2,_width,_height,_startangle,_endangle-_startangle);
		}
		
		private void ParseNewPoints()
		{
			PointF newp=new PointF(_x,_y);
			PointF Absolutep=UseTool.AbsoluteP(Zero,newp);
			X=Absolutep.X;
			Y=Absolutep.Y;
		}
	}

	/// <summary>
	/// A straight segment drawn only with PenStyle; its rotation pivot is the segment's midpoint.
	/// </summary>
	public class Line:ISide
	{
		private float _x1,_x2,_y1,_y2;
		private float _angle;
		public Pen PenStyle=new Pen(Color.Black,1f);
		public PointF Zero=new PointF(0,0);

		public Line(PointF p1,PointF p2)
		{
			_x1=p1.X;
			_y1=p1.Y;
			_x2=p2.X;
			_y2=p2.Y;
		}
		public Line(float x1,float y1,float x2,float y2)
		{
			_x1=x1;
			_x2=x2;
			_y1=y1;
			_y2=y2;
		}

		public Line(Pen np,float x1,float y1,float x2,float y2):this(x1,y1,x2,y2)
		{
			PenStyle=np;
		}
		public float X1
		{
			set{_x1=value;}
			get{return _x1;}
		}
		public float Y1
		{
			set{_y1=value;}
			get{return _y1;}
		}
		public float X2
		{
			set{_x2=value;}
			get{return _x2;}
		}
		public float Y2
		{
			set{_y2=value;}
			get{return _y2;}
		}
		public float Angle
		{
			set{_angle=value;}
			get{return _angle;}
		}
		public PointF CenterPoint
		{
			get{return new PointF(_x1+(_x2-_x1)/2,_y1+(_y2-_y1)/2);}
		}
		public void Draw(System.Drawing.Graphics g)
		{
			ParseNewPoints();
			Matrix mx=new Matrix();
			mx.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			g.Transform=mx;
			g.DrawLine(PenStyle,_x1,_y1,_x2,_y2);
		}
		private void ParseNewPoints()
		{
			PointF newp,newp2;
			newp=new PointF(_x1,_y1);
			newp2=new PointF(_x2,_y2);
			
			PointF Absolutep=UseTool.AbsoluteP(Zero,newp);
			PointF Absolutep2=UseTool.AbsoluteP(Zero,newp2);

			_x1=Absolutep.X;
			_y1=Absolutep.Y;

			_x2=Absolutep2.X;
			_y2=Absolutep2.Y;

		}
	}

	/// <summary>
	/// An open cardinal spline drawn through the points with PenStyle; it uses no Zero offset, so
	/// the points are drawn as given.
	/// </summary>
	public class Curve:ISide
	{
		private float _angle;
		private PointF[] _points;
		/// <summary>
		/// Passed to DrawCurve as the tension; in GDI+, 0 draws straight segments and larger values
		/// bend the curve more.
		/// </summary>
		private float _tension=0.8f;

		public Pen PenStyle=new Pen(Color.Black,1f);

		public Curve(params PointF[] points)
		{
			// Fewer than four points are padded to four by repeating the first point: input A,B
			// becomes A,B,A,A. An empty input leaves four (0,0) points, because the loop guard
			// requires at least one point.
			if(points.Length<4)
			{
				_points=new PointF[4];

				for(int i=0;i<points.Length;i++)
				{
					_points[i]=points[i];
				}

				for(int i=3;i>=points.Length && points.Length>0;i--)
				{
					_points[i]=points[0];
				}
			}
			else
			{
				_points=new PointF[points.Length];

				for(int i=0;i<points.Length;i++)
				{
					_points[i]=points[i];
				}	
			}
			
		}

		public Curve(Pen np,params PointF[] points):this(points)
		{
			PenStyle=np;
		}

		public float Angle
		{
			set{_angle=value;}
			get{return _angle;}
		}
		public float Tension
		{
			set{_tension=value;}
			get{return _tension;}
		}

		/// <summary>
		/// The pivot is fixed at (1,1) regardless of the points, so Angle rotates the curve about
		/// that point.
		/// </summary>
		public PointF CenterPoint
		{
			get{return new PointF(1,1);}
		}

		public void Draw(System.Drawing.Graphics g)
		{
			Matrix mx=new Matrix();
			mx.RotateAt(_angle,CenterPoint,MatrixOrder.Append);
			g.Transform=mx;
			g.DrawCurve(PenStyle,_points,_tension);
		}
		
	}
}
