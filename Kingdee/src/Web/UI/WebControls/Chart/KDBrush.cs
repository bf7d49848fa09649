/*
 * Holds the settings for one fill (brush kind, two colours, a path, hatch style, gradient mode and
 * image) and turns them into a new System.Drawing brush each time NBrush is read. GetNewBrush
 * picks the kind from BType. The path-based kinds take their bounds from GPath, so GPath must hold
 * the shape to fill before NBrush is read for them. Which ends FillColor and ToColor land on
 * depends on CMode.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Kingdee.Web.UI.WebControls.Chart
{
	public class KDBrush
	{
		private BrushType _bt;
		private Color _fcolor=Color.Red;
		private Color _tcolor=Color.White;
		private GraphicsPath _gp=new GraphicsPath();
		private HatchStyle _hstyle=HatchStyle.Cross;
		private ChangeMode _cm=ChangeMode.Vertical_FromLeft;
		private Image _img;
		public KDBrush(BrushType bt,Color fcolor)
		{
			this._bt=bt;
			this._fcolor=fcolor;
		}
		public KDBrush(BrushType bt,Color fcolor,Color tColor):this(bt,fcolor)
		{
			this._tcolor=tColor;
		}
		public BrushType BType
		{
			set{_bt=value;}
			get{return _bt;}
		}
		public Color FillColor
		{
			set{_fcolor=value;}
			get{return _fcolor;}
		}
		public Color ToColor
		{
			set{_tcolor=value;}
			get{return _tcolor;}
		}
		public GraphicsPath GPath
		{
			set{_gp=value;}
			get{return _gp;}
		}
		public HatchStyle HStyle
		{
			set{_hstyle=value;}
			get{return _hstyle;}
		}
		public ChangeMode CMode
		{
			set{_cm=value;}
			get{return _cm;}
		}
		public Image FromImage
		{
			set{_img=value;}
			get{return _img;}
		}
		/// <summary>
		/// Keeps only the last brush handed out; NBrush builds a fresh one on every read rather
		/// than reusing this.
		/// </summary>
		private Brush reb;
		public Brush NBrush
		{
			get{
				reb=GetNewBrush();
				return reb;}
		}

		private Brush GetNewBrush()
		{
			// Starts as a solid FillColor brush, so a BrushType value with no case below still
			// yields a plain fill.
			Brush rb=new SolidBrush(_fcolor);

			switch(_bt)
			{
				case BrushType.SolidBrush:
					rb=new SolidBrush(_fcolor);
					break;
				case BrushType.ChangeBrush:
					rb=GetChangeBrush();
					break;
				case BrushType.PathGradientBrush:  //扇形
					rb=GetPGBrush();
					break;
				case BrushType.HatchBrush:
					// The hatch lines use FillColor as foreground and ToColor as background.
					rb=new HatchBrush(_hstyle,_fcolor,_tcolor);
					break;
				case BrushType.TextureBrush:
					// The texture is placed in the bounds of the path-gradient brush built from
					// GPath, so both GPath and FromImage must be set.
					PathGradientBrush pg=GetPGBrush();
					RectangleF pgf=pg.Rectangle;
					rb=new TextureBrush(_img,pgf);
					break;
			}
			return rb;
		}
		/// <summary>
		/// Needs a path with at least one point: the gradient centres on the first point and its
		/// focus scale is taken from the middle point's position within the path bounds.
		/// </summary>
		private PathGradientBrush GetPGBrush()
		{
			PathGradientBrush pg=new PathGradientBrush(_gp);
			pg.CenterPoint=_gp.PathPoints[0];
			pg.CenterColor=this._fcolor;
			pg.SurroundColors=new Color[]{this._tcolor};
			PointF mid=_gp.PathPoints[_gp.PointCount/2];
			RectangleF bounds=pg.Rectangle;
			// Example: a middle point at (30,10) in bounds starting at (0,0) with size 60×40 gives
			// focus scales (0.5,0.25).
			pg.FocusScales=new PointF((mid.X-bounds.X)/bounds.Width,(mid.Y-bounds.Y)/bounds.Height);
			return pg;
			
		}
		private Brush GetChangeBrush()
		{
			Brush nlgb;
			// The path brush is built first in every mode, because its Rectangle gives the GPath
			// bounds that the linear modes also use. nlgb starts as this brush, so modes that only
			// configure pg still return it.
			PathGradientBrush pg=new PathGradientBrush(_gp);
			RectangleF re=pg.Rectangle;
			nlgb=pg;
			PointF leftUp=new PointF(re.X,re.Y);
			PointF rightUp=new PointF(re.X+re.Width,re.Y);
			PointF leftDown=new PointF(re.X,re.Y+re.Height);
			PointF rightDown=new PointF(re.X+re.Width,re.Y+re.Height);
			PointF up=new PointF(re.X+re.Width/2,re.Y);
			PointF left=new PointF(re.X,re.Y+re.Height/2);
			PointF center=new PointF(re.X+re.Width/2,re.Y+re.Height/2);

			switch(this._cm)
			{
				case ChangeMode.Vertical_FromLeft:
					// A vertical LinearGradientBrush runs from its first colour at the top to its
					// second at the bottom, so this mode puts ToColor on top and FillColor below;
					// Vertical_FromTop swaps them.
					nlgb=new LinearGradientBrush(re,this._tcolor,this._fcolor,LinearGradientMode.Vertical);
					break;
				case ChangeMode.Vertical_FromTop:
					nlgb=new LinearGradientBrush(re,this._fcolor,this._tcolor,LinearGradientMode.Vertical);
					break;
				case ChangeMode.Vertical_RoundFromLeft:
					// The centre point is the middle of the left edge; the horizontal round modes
					// below use the middle of the top edge with the focus scales swapped.
					pg.CenterPoint=left;
					pg.CenterColor=this._fcolor;
					pg.FocusScales=new PointF(1,0);
					pg.SurroundColors=new Color[]{this._tcolor};
					nlgb=pg;
					break;
				case ChangeMode.Vertical_RoundFromTop:
					pg.CenterPoint=left;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(1,0);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.Horizontal_FromLeft:
					nlgb=new LinearGradientBrush(re,this._tcolor,this._fcolor,LinearGradientMode.Horizontal);
					break;
				case ChangeMode.Horizontal_FromTop:
					nlgb=new LinearGradientBrush(re,this._fcolor,this._tcolor,LinearGradientMode.Horizontal);
					break;
				case ChangeMode.Horizontal_RoundFromLeft:
					pg.CenterPoint=up;
					pg.CenterColor=this._fcolor;
					pg.FocusScales=new PointF(0,1);
					pg.SurroundColors=new Color[]{this._tcolor};
					nlgb=pg;
					break;
				case ChangeMode.Horizontal_RoundFromTop:
					pg.CenterPoint=up;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,1);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				// The corner and centre modes use focus scales (0,0.01), which shrink the
				// centre-colour focus to a near-point area around the chosen corner or middle.
				case ChangeMode.RoundFromLT:
					pg.CenterPoint=leftUp;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.RoundFromRT:
					pg.CenterPoint=rightUp;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.RoundFromLB:
					pg.CenterPoint=leftDown;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.RoundFromRB:
					pg.CenterPoint=rightDown;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.RoundFromCenter:
					pg.CenterPoint=center;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					break;
				case ChangeMode.RoundOutCenter:
					pg.CenterPoint=center;
					pg.CenterColor=this._fcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._tcolor};
					break;
				case ChangeMode.RoundToCenter:
					pg.CenterPoint=center;
					pg.CenterColor=this._tcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._fcolor};
					// A triangular blend peaking halfway puts CenterColor in a ring midway between
					// the boundary and the centre point, with SurroundColors at both;
					// RoundFormCenter does the same with the colours reversed.
					pg.SetBlendTriangularShape(0.5F);
					pg.WrapMode=WrapMode.TileFlipXY;
					break;
				case ChangeMode.RoundFormCenter:
					pg.CenterPoint=center;
					pg.CenterColor=this._fcolor;
					pg.FocusScales=new PointF(0,0.01F);
					pg.SurroundColors=new Color[]{this._tcolor};
					pg.SetBlendTriangularShape(0.5F);
					pg.WrapMode=WrapMode.TileFlipXY;
					break;
			}
			return nlgb;
		}

	}
}
