/*
 * Draws one chart element, such as a box bar, cylinder, pyramid, cone, scatter or stock marker, or
 * a pie slice, onto a GDI+ Graphics surface. The caller first sets the geometry (Width, Height,
 * ZValue, MaxWidth/MaxHeight, Position, angles, Zero, Offset, DY) and flags (Is3D, IsBar, HasTop,
 * Data sign), then calls Draw, which picks a shape method from EntityType. Box and pyramid shapes
 * queue Polygon faces in _polys and paint them through DrawPolygons, which gives each face
 * Position as its origin. Cylinder, cone and pie shapes build their primitives and draw them at
 * once, in an order chosen so that nearer faces cover farther ones.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Kingdee.Web.UI.WebControls.Chart
{
	public class Entity
	{
		//定义图形变量
		private ChartType _entitytype;	//具体图形类型
		private bool _is3d;				//是否3D图形
		private bool _isbar;			//是否柱图
		private int _index;				//系列序列值
		private double _data;			//图形成份数据
		private float _height;			//图形高度
		private float _width;			//图形宽度
		private float _zvalue;			//图形厚度			
		private int _si;
		/// <summary>
		/// Backs MaxWidth; DrawPyramid and DrawTaper put the apex at MaxWidth/2, so the shape is
		/// centred in this slot width.
		/// </summary>
		private float _maxw;
		/// <summary>
		/// Backs MaxHeight; in bar (horizontal) mode the pyramid and cone apex sits at x =
		/// MaxHeight.
		/// </summary>
		private float _maxh;
		/// <summary>
		/// Slice start angle in degrees for DrawPie, where 0 points up and angles grow clockwise;
		/// DrawPie subtracts 90 to convert to GDI+ angles, which start on the +x axis.
		/// </summary>
		private float _sa;
		private float _ea;
		/// <summary>
		/// Distance the pie slice is pushed out from the centre along its middle angle.
		/// </summary>
		private float _offset;
		/// <summary>
		/// Depth basis for the 3D pie: the side wall is a quarter of this value tall.
		/// </summary>
		private float _dy;
		private bool _showinfo;
		private float _x;
		private float _y;
		/// <summary>
		/// Origin of the element on the chart; it is handed as Zero to every primitive, so the
		/// vertices built below are local to this point.
		/// </summary>
		private PointF _pos = new PointF(0.0f,0.0f);
		private string _info = "";
		/// <summary>
		/// Centre of the pie that the slice belongs to, read only by DrawPie.
		/// </summary>
		private PointF _zero = new PointF(0.0f,0.0f);

		//图形对象集合
		private ArrayList _lines = new ArrayList();
		/// <summary>
		/// Faces queued by DrawCube and DrawPyramid; DrawPolygons paints them in insertion order,
		/// so each later face covers the earlier ones where they overlap.
		/// </summary>
		private ArrayList _polys = new ArrayList();
		private ArrayList _pies = new ArrayList();
		private ArrayList _ellipses = new ArrayList();
		private ArrayList _curves = new ArrayList();
		private float PI = 3.1415925f;

		/// <summary>
		/// For negative Data, true paints the hidden end with a black brush and false paints it
		/// with PriBrush plus an arc outline.
		/// </summary>
		private bool _hastop = true;
		public Pen PenStyle = new Pen(Color.Black,9);
		public KDBrush ForeBrush=new KDBrush(BrushType.LinearGradientBrush,Color.Red);
		public DataFlag DFlag = new DataFlag();
		/// <summary>
		/// Fill and pen source for the end cap of negative cylinders and cones when HasTop is
		/// false.
		/// </summary>
		internal KDBrush PriBrush = new KDBrush(BrushType.LinearGradientBrush,Color.Aqua);
		internal Pen PriPen = new Pen(Color.Black,1);
		internal CommentSize CSize=new CommentSize();

		public Entity()
		{	
			//构造函数
		}

		#region 基本属性 Start
		internal float DY
		{
			get{return _dy;}
			set{_dy = value;}
		}
		internal float X
		{
			get{return _x;}
			set{_x = value;}
		}
		internal float Y
		{
			get{return _y;}
			set{_y = value;}
		}
		internal bool HasTop
		{
			get{return _hastop;}
			set{_hastop = value;}
		}
		/// <summary>
		/// bar 属性
		/// </summary>
		internal bool IsBar
		{
			get{return _isbar;}
			set{_isbar = value;}
		}

		internal float MaxWidth
		{
			get{return _maxw;}
			set{_maxw = value;}
		}
		
		
		internal float MaxHeight
		{
			get{return _maxh;}
			set{_maxh = value;}
		}

		/// <summary>
		/// 系列顺序
		/// </summary>
		internal int SeriesIndex
		{
			get{return _si;}
			set{_si = value;}
		}
		/// <summary>
		/// 图形类型
		/// </summary>
		internal ChartType EntityType
		{
			get{return _entitytype;}
			set{_entitytype = value;}
		}

		/// <summary>
		/// 是否3D图形
		/// </summary>
		internal bool Is3D
		{
			get{return _is3d;}
			set{_is3d = value;}
		}

		/// <summary>
		/// 图形在各系列的位置
		/// </summary>
		internal int Index
		{
			get{return _index;}
			set{_index = value;}
		}
		/// <summary>
		/// 图形表达的数据
		/// </summary>
		internal double Data
		{
			get{return _data;}
			set{_data = value;}
		}
		/// <summary>
		/// 图形的高度
		/// </summary>
		internal float Height
		{
			get{return _height;}
			set{_height = value;}
		}
		/// <summary>
		/// 图形的宽度
		/// </summary>
		internal float Width
		{
			get{return _width;}
			set{_width = value;}
		}
		/// <summary>
		/// 图形的厚度
		/// </summary>
		internal float ZValue
		{
			get{return _zvalue;}
			set{_zvalue = value;}
		}
		/// <summary>
		/// 图形在图表中的绘制坐标
		/// </summary>
		internal PointF Position
		{
			get{return _pos;}
			set{_pos = value;}
		}

		internal string Info
		{
			get{return _info;}
			set{_info = value;}
		}

		public bool ShowInfo
		{
			get{return _showinfo;}
			set{_showinfo = value;}
		}

		internal float StartAngle
		{
			get{return _sa;}
			set{_sa = value;}
		}

		internal float EndAngle
		{
			get{return _ea;}
			set{_ea = value;}
		}
		internal PointF Zero
		{
			get{return _zero;}
			set{_zero = value;}
		}

		///<summary>
		/// 图形的Apex（塔尖）的偏离比例
		/// </summary>
		public float Offset
		{
			get{return _offset;}
			set{_offset = value;}
		}
	
		#endregion end

		#region 画图 START

		/// <summary>
		/// 图形绘制的统一入口
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		internal void Draw(System.Drawing.Graphics g)
		{
			// Only forwards to pDraw.
			pDraw(g);
		}

		/// <summary>
		/// 判断EntityType的类型，进而调用不同的方法绘制图形
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void pDraw(System.Drawing.Graphics g)
		{
			// Types not listed here are drawn by their name's shape in the default branch.
			switch (EntityType)
			{
					//柱状图 BarChart
				case ChartType.AdvancedBarChart:
				case ChartType.AnchorBarChart:
				case ChartType.AnchorFloatedBarChart:
				case ChartType.FloatedBarChart:
				case ChartType.NoDirectionBarChart:	
				case ChartType.NoDirectionFloatedBarChart:	
					this.DrawCube(g);
					return;
					//圆柱图	CylinderChart
				case ChartType.AdvancedCylinderChart:
				case ChartType.FloatedCylinderChart:
				case ChartType.AnchorCylinderChart:	
				case ChartType.AnchorFloatedCylinderChart:	
				case ChartType.NoDirectionCylinderChart:	
				case ChartType.NoDirectionFloatedCylinderChart:	
					this.DrawColumn(g);
					return;
					//棱锥图	PyramidChart
				case ChartType.AdvancedPyramidChart:
				case ChartType.FloatedPyramidChart:
				case ChartType.AnchorPyramidChart:	
				case ChartType.AnchorFloatedPyramidChart:	
				case ChartType.NoDirectionPyramidChart:	
				case ChartType.NoDirectionFloatedPyramidChart:	
					this.DrawPyramid(g);
					return;	
					//圆窄图	TaperSegmentChart
				case ChartType.AdvancedTaperSegmentChart:
				case ChartType.FloatedTaperSegmentChart:
				case ChartType.AnchorTaperSegmentChart:	
				case ChartType.AnchorFloatedTaperSegmentChart:	
				case ChartType.NoDirectionTaperSegmentChart:	
				case ChartType.NoDirectionFloatedTaperSegmentChart:	
					this.DrawTaper(g);
					return;

					//区域图	AreaChart
				case ChartType.Area2DChart:
				case ChartType.AreaStackChart:	
				case ChartType.AreaPctStackChart:	
				case ChartType.LinearAreaChart:	
				case ChartType.LinearAreaStackChart:	
				case ChartType.LinearAreaPctStackChart:	
					this.DrawArea(g);
					return;
					//突变统计图
					//水位高低线图 BreakChart
			case ChartType.BreakChart:	
				case ChartType.RangeBreakChart:	
				case ChartType.LiquideBreakChart:	
				case ChartType.LiquideBreakPointChart:	
				case ChartType.BreakPointChart:	
				case ChartType.BreakMultiChart:	
				case ChartType.LiquideBreakStackChart:	
					this.DrawBreak(g);
					return;
					//2.6 散点图 ScatterPlotChart
				case ChartType.ScatterplotPointChart:	
				case ChartType.ScatterplotChart:	
				case ChartType.ScatterplotMultiChart:	
				case ChartType.ScatterplotLineChart:	
				case ChartType.ScatterplotMultiPointChart:	
					// True makes DrawSplot draw a marker icon at Position; the false cases below
					// draw nothing in this class.
					this.DrawSplot(g,true);
					return;
				case ChartType.ScatterplotNoPointChart:	
				case ChartType.ScatterplotNoPointMultiChart:	
					this.DrawSplot(g,false);
					return;
				// HLC and VHLC stock types get a marker icon while OHLC types do not.
				case ChartType.StockHLC:	
				case ChartType.StockHLCStick:	
				case ChartType.StockHLCPoint:	
					this.DrawSplot(g,true);
					return;
				case ChartType.StockOHLC:	
				case ChartType.StockOHLCStick:	
				case ChartType.StockOHLCPoint:	
					this.DrawSplot(g,false);
					return;
				case ChartType.StockVHLC:	
				case ChartType.StockVHLCStick:	
				case ChartType.StockVHLCPoint:	
					this.DrawSplot(g,true);
					return;

					//2.1 饼图 PieChart
				case ChartType.PieChart:			//常规饼图
				case ChartType.BoutPieChart:		//常规组合饼图
				case ChartType.Bout1PieChart:		//环形饼图
				case ChartType.Bout2PieChart:		//环形组合饼图
					this.DrawPie(g);
					return;	
				default:
					// Sharp2D sets EntityType to its layout names (Column_/Bar_ box, Cylinder_,
					// Pyramid_, Taper_, BreakLine_, Splot_, Pie), which the cases above do not
					// list; they are drawn by the same shape methods. Area types draw nothing here,
					// as DrawArea does: Sharp2D fills the area itself.
					string n=EntityType.ToString();
					if(n.StartsWith("Column") || n.StartsWith("Bar"))
						this.DrawCube(g);
					else if(n.StartsWith("Cylinder"))
						this.DrawColumn(g);
					else if(n.StartsWith("Pyramid"))
						this.DrawPyramid(g);
					else if(n.StartsWith("Taper"))
						this.DrawTaper(g);
					else if(n.StartsWith("BreakLine"))
						this.DrawBreak(g);
					else if(n.StartsWith("Splot"))
						this.DrawSplot(g,n.IndexOf("Point")!=-1);
					else if(n.StartsWith("Pie"))
						this.DrawPie(g);
					return;
			}
		}
		
		/// <summary>
		/// 图形类别—立方体
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawCube(System.Drawing.Graphics g)
		{
			//正值 A---->
			//负值 ------A
			PointF A;	
			//以上 L---->
			//以下 ------L
			PointF L;	
			PointF B;

			// Horizontal shift of the front face, nonzero only for very thick 3D boxes.
			float ox=0.0f;

			//立方体各顶点的状态
			PointF A1 = new PointF(0.0f,0.0f);
			// 2D rectangle in local coordinates, with its top-left corner at the origin; bar mode
			// below swaps the roles of Width and Height so the box lies along the x axis.
			PointF B1 = new PointF(0.0f,Height);
			PointF C1 = new PointF(Width,Height);
			PointF D1 = new PointF(Width,0.0f);

			if(this.IsBar) 
			{
				B1 = new PointF(0,Width);
				C1 = new PointF(Height,Width);
				D1 = new PointF(Height,0);
			}

			Polygon pg;

			//如果是2d
			if(!this.Is3D)
			{
				pg = new Polygon(ForeBrush,PenStyle,B1,C1,D1,A1);
				AddPolygon(pg);

				this.Position = new PointF(_pos.X ,_pos.Y);
			}
			else
			{
				//3D状态
				//计算影响厚度的2个变量
				float xx = ZValue/2*(float)Math.Cos(PI/4);
				float qq = _width * 3 / 2;

				//重新计算厚度的控制变量
				if(ZValue > qq*2)
				{
					xx = xx /2;
					ox = xx *3/2 ;
				}

				//重新定义坐标
				A1= new PointF(ox,xx);
				B1 = new PointF(ox,xx+_height);
				C1 = new PointF(ox+qq,_height+xx);
				D1 = new PointF(ox+qq,xx);

				A = new PointF(ox+xx,0);
				L = new PointF((float)(A.X + qq),0);
				B = new PointF((float)(A.X + qq),_height);
				
				if(Data<0)
				{
					// For a negative value the bar grows downward, so A moves to the back bottom
					// corner, where the dark hidden end is built from A and B.
					A = new PointF(ox+xx,this._height);
				}
				if(this.IsBar)
				{
					A1 = new PointF(0,xx);
					B1 = new PointF(0,xx+qq);
					C1 = new PointF(_height,xx+qq);
					D1 = new PointF(_height,xx);

					A=new PointF(xx,0);
					L=new PointF(xx+_height,0);
					B=new PointF(xx+_height,qq);
			
					if(Data<0)
					{
						B = new PointF(xx,qq);
					}
				}
				// Front face first, so that the top and side faces queued after it are painted
				// over its edges.
				pg = new Polygon(ForeBrush,PenStyle,A1,B1,C1,D1);
				AddPolygon(pg);
				
				if(!this.IsBar)
				{
					//若为负值,底部图形下面绘制一个颜色加深的封闭块
					//这样做是为了解决 颜色透明问题
					if(Data>=0)
					{
						// Top face: parallelogram from the front top edge (A1, D1) up to the back
						// top edge (A, L).
						pg = new Polygon(ForeBrush,PenStyle,A,L,D1,A1);
						AddPolygon(pg);
					}
					else
					if(Data<0&&this.HasTop)
					{
						KDBrush brush = new KDBrush(BrushType.LinearGradientBrush,Color.Black);
						// Dark bottom face, visible on a downward bar when HasTop is set.
						pg = new Polygon(brush,PenStyle,A,B,C1,B1);
						AddPolygon(pg);
					}
					// Right side face joining the front right edge (D1, C1) to the back right edge
					// (L, B).
					pg = new Polygon(ForeBrush,PenStyle,C1,B,L,D1);
					AddPolygon(pg);
				}
				else
				{
					//若为负值,底部图形下面绘制一个颜色加深的封闭块
					//这样做是为了解决 颜色透明问题
					if(Data>=0)
					{
						// For bars the far end is the right face; for negatives the dark face is
						// the left end, since the bar extends leftward.
						pg = new Polygon(ForeBrush,PenStyle,C1,B,L,D1);
						AddPolygon(pg);
					}
					else
						if(Data<0&&this.HasTop)
					{
						KDBrush brush = new KDBrush(BrushType.LinearGradientBrush,Color.Black);
						pg = new Polygon(brush,PenStyle,A1,B1,B,A);
						AddPolygon(pg);
					}
					pg = new Polygon(ForeBrush,PenStyle,A1,A,L,D1);
					AddPolygon(pg);
				}
				this.Position = new PointF(_pos.X ,_pos.Y);
				
			}
			// Paints the queued faces in the order added: front, then top or end, then side.
			DrawPolygons(g);
		}

		/// <summary>
		/// 图形类别—圆柱体
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawColumn(System.Drawing.Graphics g)
		{
			float ox=0.0f;
			float yy=0.0f;

			//计算影响厚度的2个变量
			float xx = this.ZValue*2/3*(float)Math.Cos((float)(PI/4));
			float qq = this._width *5/3;

			//重新计算厚度的控制变量
			if(ZValue>qq*2)
			{
				xx = xx /2;
				ox = xx *3/2 ;
			}
			// yy and ox are the vertical and horizontal extents of a diameter of length qq tilted
			// by PI/24 (7.5 degrees); for qq 20, yy ≈ 2.61 and ox ≈ 19.83.
			yy = (float)Math.Sin((float)(PI/24)) * qq;
			ox = (float)Math.Cos((float)(PI/24)) * qq;

			PointF A1 = new PointF(0f,0f);
			// A and B are the ends of the tilted top diameter, C and D the same ends moved down by
			// _height, and O and O1 their midpoints, used as the centres of the top and bottom
			// ellipses.
			PointF A = new PointF(0f,yy);
			PointF B = new PointF(ox,0f);
			PointF C = new PointF(0f,yy+_height);
			PointF D = new PointF(ox,_height);
			PointF O = new PointF(ox/2,yy/2);
			PointF O1 = new PointF(ox/2,yy/2+_height);

			if(this.IsBar) 
			{	
				// Bar mode mirrors the points so the cylinder lies along the x axis, with the
				// ellipses' axes swapped below.
				A = new PointF(yy,ox);
				C = new PointF(yy+_height,ox);
				D = new PointF(_height,0f);
				B = new PointF(0f,0f);
				O = new PointF(yy/2+_height,ox/2);
				O1 = new PointF(yy/2,ox/2);
			}

			this.Position = new PointF(_pos.X ,_pos.Y);

			Ellipse eli = new Ellipse(this.ForeBrush,this.PenStyle,O.X,O.Y,qq,xx);
			Ellipse eli1 = new Ellipse(this.ForeBrush,this.PenStyle,O1.X,O1.Y,qq,xx);
			if(this.IsBar) 
			{
				eli = new Ellipse(this.ForeBrush,this.PenStyle,O.X,O.Y,xx,qq);
				eli1= new Ellipse(this.ForeBrush,this.PenStyle,O1.X,O1.Y,xx,qq);
			}
			// Rotated by -7.5 to match the PI/24 tilt of the diameter, so the ellipses meet the
			// side edges l1 and l2.
			eli.Angle = -7.5f;
			eli.Zero = this.Position;	
			eli1.Angle = -7.5f;	
			eli1.Zero = this.Position;

			Polygon pg = new Polygon(this.ForeBrush,this.PenStyle,A,B,D,C);;
			pg.IsDraw = false;
			pg.Zero = this.Position;
			Line l1 = new Line(A,C);
			Line l2 = new Line(B,D);
			l1.PenStyle = this.PenStyle;
			l2.PenStyle = this.PenStyle;
			l1.Zero = this.Position;
			l2.Zero = this.Position;

				// Positive values draw the bottom ellipse, then the body, then the top ellipse
				// over it; negative values draw the ellipse at O first and finish with the far
				// cap.
				if(Data>=0)
				{
					eli1.Draw(g);
					pg.Draw(g);
					eli.Draw(g);
					l1.Draw(g);
					l2.Draw(g);
					return;
				}
				else
				{	
					eli.Draw(g);
					pg.Draw(g);
					if(HasTop)
					{
						// With HasTop the far cap is painted black.
						eli1.ForeBrush = new KDBrush(BrushType.LinearGradientBrush,Color.Black);
						eli1.Draw(g);
					}
					else
					{
						// Without HasTop the cap takes PriBrush; each call here appends another
						// segment to PriBrush.GPath before its NBrush is read for the cap pen.
						eli1.ForeBrush = this.PriBrush;
						eli1.IsDraw = false;
						PriBrush.GPath.AddLine(0,0,1,1);
						eli1.PenStyle = new Pen(PriBrush.NBrush,this.PriPen.Width);
						eli1.Draw(g);
						// Outline arc across the cap from 0 to 180; in bar mode its size is
						// swapped and it covers 90 to 180.
						Arc arc = new Arc(this.PriPen,O1.X,O1.Y,qq,xx,0f,180f);
						if(IsBar)
						{
							arc.Width = xx;
							arc.Height = qq;
							arc.StartAngle = 90;
							arc.EndAngle = 180;
						}
						arc.Angle = -7.5f;
						arc.Zero = this.Position;
						arc.Draw(g);
					}
					l1.Draw(g);
					l2.Draw(g);
				}	
	}
		/// <summary>
		/// 图形绘制—棱锥体
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawPyramid(System.Drawing.Graphics g)
		{
			float ox=0;
			// qq is the base width; yx is the back-corner depth, scaled by this pyramid's share of
			// MaxWidth; e.g. Width 20, MaxWidth 40, ZValue 20 give qq = 30 and yx ≈ 3.54.
			float qq = _width*3/2;
			float xx = this.ZValue/2;
			float yx = ((float)Width/(float)MaxWidth) * xx *(float)Math.Cos((PI/4));

			//重新计算厚度的控制变量
			if(ZValue>qq && (EntityType.ToString().IndexOf("Layer") !=-1))
			{
				yx = yx /3;
				ox = yx *3/2 ;
			}
			// Rise of the left base corner from the 7.5 degree tilt; qq 30 gives yy ≈ 3.95.
			float yy = qq*(float)Math.Tan((PI/24));

			PointF A1 = new PointF(ox,0);
			// A is the apex centred in the slot, B and C the front base corners, and D the back
			// corner offset by yx up and right.
			PointF A = new PointF(MaxWidth/2,0);
			PointF B = new PointF(A.X-qq/2,_height-yy);
			PointF C = new PointF(A.X+qq/2,_height);
			PointF D = new PointF(C.X+yx,C.Y-yx);

			if(this.IsBar) 
			{
				// Bar mode puts the apex at x = MaxHeight and the base Height to its left.
				A = new PointF(MaxHeight ,MaxWidth /2);
				B = new PointF(A.X - Height +yy,A.Y-qq/2);
				C = new PointF(A.X-Height , A.Y + qq/2);
				D = new PointF(B.X+yx,B.Y-yy);
			}
			// Front face ABC and side face ACD (ABD for bars), queued in that order so the side
			// face is painted over the front face's edge.
			Polygon p= new Polygon(ForeBrush,PenStyle,A,B,C);
			Polygon q= new Polygon(ForeBrush,PenStyle,A,C,D);
			if(this.IsBar) 
			{
				q = new Polygon(ForeBrush,PenStyle,A,B,D);
			}
			AddPolygon(p);
			AddPolygon(q);

			if(Data<0 && this.HasTop)
			{
				KDBrush brush = new KDBrush(BrushType.LinearGradientBrush,Color.Black);
				// Dark base triangle for downward pyramids when HasTop is set.
				Polygon w = new Polygon(brush,PenStyle,B,C,D);
				AddPolygon(w);
			}
			if(this.EntityType.ToString().IndexOf("Layer")==-1)
			this.Position = new PointF(_pos.X ,_pos.Y);
			DrawPolygons(g);
		}
		private void DrawTaper(System.Drawing.Graphics g)
		{
			float ox=0.0f;
			float yy=0.0f;

			//计算影响厚度的2个变量
			float xx = this.ZValue*2/3*(float)Math.Cos((float)(PI/4));
			float qq = this._width *5/3;

			//重新计算厚度的控制变量
			if(ZValue>qq*2)
			{
				xx = xx /2;
				ox = xx *3/2 ;
			}
			yy = (float)Math.Sin((float)(PI/24)) * qq;
			ox = (float)Math.Cos((float)(PI/24)) * qq;

			// Cone with apex A, base edge ends B and C, and base centre D, where the base ellipse
			// is drawn.
			PointF A = new PointF(this.MaxWidth/2,yy/2);
			PointF B = new PointF(A.X-ox/2,yy+_height);
			PointF C = new PointF(A.X+ox/2,_height);
			PointF D = new PointF(MaxWidth/2,yy/2+_height);	

			if(this.IsBar) 
			{	
				// Bar mode points the apex right at x = MaxHeight with the base Height to its
				// left.
				A = new PointF(MaxHeight, this.MaxWidth/2);
				B = new PointF(A.X - Height,A.Y-qq/2);
				C = new PointF(A.X - Height,A.Y+qq/2);
				D = new PointF(A.X - Height,A.Y);
			}

			this.Position = new PointF(_pos.X ,_pos.Y);
			Ellipse eli = new Ellipse(this.ForeBrush,this.PenStyle,D.X,D.Y,qq,xx);
			if(Data<0)
			{
				eli = new Ellipse(this.ForeBrush,this.PenStyle,D.X,D.Y,qq,xx);
			}
			if(this.IsBar) 
			{
				eli = new Ellipse(this.ForeBrush,this.PenStyle,D.X,D.Y,xx,qq);
			}

			eli.Angle = -7.5f;
			eli.Zero = this.Position;
			Polygon p= new Polygon(this.ForeBrush,this.PenStyle,A,B,C);
			p.IsDraw = false;
			p.Zero = this.Position;
			Line l1 = new Line(C,A);
			Line l2 = new Line(B,A);
			l1.PenStyle = this.PenStyle;
			l2.PenStyle = this.PenStyle;
			l1.Zero = this.Position;
			l2.Zero = this.Position;

			// Positive values draw the base ellipse under the triangle; negative values draw the
			// triangle first so the base cap lands on top of it.
			if(Data>=0)
			{
				eli.Draw(g);
				p.Draw(g);
				l1.Draw(g);
				l2.Draw(g);
				return;
			}
			else
			{
				p.Draw(g);
				if(HasTop)
				{
					eli.ForeBrush = new KDBrush(BrushType.LinearGradientBrush,Color.Black);
					eli.Draw(g);
				}
				else
				{
					// As in DrawColumn, each call appends a segment to PriBrush.GPath before
					// NBrush is read for the cap pen.
					eli.ForeBrush = this.PriBrush;
					PriBrush.GPath.AddLine(0,0,1,1);
					eli.PenStyle = new Pen(PriBrush.NBrush,this.PriPen.Width);
					eli.IsDraw = false;
					eli.Draw(g);
					// Outline arc of the cap, 0 to 180, or 90 to 180 with swapped axes for bars.
					Arc arc = new Arc(this.PriPen,D.X,D.Y,qq,xx,0f,180f);
					if(IsBar)
					{
						arc.Width = xx;
						arc.Height = qq;
						arc.StartAngle = 90;
						arc.EndAngle = 180;
					}
					arc.Angle = -7.5f;
					arc.Zero = this.Position;
					arc.Draw(g);	
				}
				l1.Draw(g);
				l2.Draw(g);				
			}
		}

		/// <summary>
		/// 图形绘制—区域
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawArea(System.Drawing.Graphics g)
		{
			
		}

		/// <summary>
		/// 图形绘制—突变统计图
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawBreak(System.Drawing.Graphics g)
		{
			// Only break types whose name contains "Point" draw anything here: a marker icon at
			// Position chosen by Index and EntityType.
			if(this.EntityType.ToString().IndexOf("Point")!=-1)
			{
				PointF pos = Position;
				Font font = new Font("黑体",12);
				Pen pen = new Pen(Color.Black , 1);
				UseTool.DrawIcon(g , pos, Index , font , pen , this.EntityType ,this.ForeBrush, false);
			}
		}

		/// <summary>
		/// 图形绘制—散点
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawSplot(System.Drawing.Graphics g,bool wp)
		{
			// wp selects whether a marker icon is drawn at Position; with wp false nothing is
			// painted.
			if(wp)
			{
				PointF pos = Position;

				Font font = new Font("黑体",12);
				Pen pen = new Pen(Color.Black , 1);
				UseTool.DrawIcon(g , pos, Index , font , pen , this.EntityType ,this.ForeBrush, false);
			}
		}
		/// <summary>
		/// 图形绘制扇形
		/// </summary>
		/// <param name="g">Graphics object to draw on.绘制图形</param>
		private void DrawPie(System.Drawing.Graphics g)
		{
			float cx,cy,ma,mh,w,h,sa,da;
			PointF center=Zero;
			cx = center.X;
			cy = center.Y;
			// 偏移量 计算
			ma = StartAngle + (EndAngle-StartAngle)/2;
			cx = cx + Offset * (float)Math.Sin(ma*PI/180);
			cy = cy - Offset * (float)Math.Cos(ma*PI/180);
			if(Is3D)
			{
				// The side wall is mh = DY/4 tall, and h is the centre of the lower ellipse that
				// forms the wall's bottom.
				mh = _dy/4;
				h = cy+mh;
				Pie pie1=new Pie(ForeBrush,PenStyle,cx,h,Width,Height,StartAngle-90,EndAngle-90);
				sa = StartAngle;
				da = EndAngle;
				// 范围规划
				if(StartAngle < -90 && EndAngle >= -90) da = -90;
				else if (StartAngle < 90 && EndAngle > 270) {sa = 90 ; da = 270;}
				else if (StartAngle < 90 && EndAngle > 90)   sa = 90;
				else if (StartAngle < 270 && EndAngle > 270) da = 270;
				// 绘制侧边
				GraphicsPath gp = new GraphicsPath();
				// Wall outline: top arc forward from sa to da, lower arc back from da to sa, then
				// a line closing the path to its first point.
				gp.AddArc(cx - Width / 2,cy -Height / 2,Width,Height,sa-90,da-sa);
				gp.AddArc(cx - Width / 2,h -Height / 2,Width,Height,da-90,sa-da);
				gp.AddLine(gp.PathPoints[0],gp.PathPoints[gp.PointCount-1]);
				// 绘制的两个边路径
				GraphicsPath g1=new GraphicsPath();
				// Arc of the whole slice, used only to get its first and last edge points p0 and
				// pl.
				g1.AddArc(cx - Width / 2,cy -Height / 2,Width,Height,StartAngle-90,EndAngle-StartAngle);
				PointF p0=g1.PathPoints[0],pl=g1.PathPoints[g1.PointCount-1];
				//绘制的两个边
				PointF o=new PointF(cx,cy),o1=new PointF(cx,cy+mh),
					p1=new PointF(p0.X,p0.Y+mh),pl1=new PointF(pl.X,pl.Y+mh);
				// Flat radial walls joining the centre and each edge point to the same points
				// lowered by mh.
				Polygon polysl=new Polygon(ForeBrush,PenStyle,o,o1,p1,p0);
				Polygon plysr=new Polygon(ForeBrush,PenStyle,o,o1,pl1,pl);
				//绘制侧边
				ForeBrush.GPath.AddPath(gp,true);
				Brush gb=ForeBrush.NBrush;
				// Draw order depends on where the slice sits, so the walls that face the viewer
				// are painted last; a slice lying wholly below 0 degrees matches no branch and
				// gets no walls.
				if(EndAngle >= 0 && EndAngle <= 180 && StartAngle >= 0)
				{
					polysl.Draw(g);
					g.FillPath(gb,gp);
					g.DrawPath(PenStyle,gp);
					plysr.Draw(g);
				}
				else if(EndAngle > 180 && StartAngle <= 180)
				{
					polysl.Draw(g);
					plysr.Draw(g);
					g.FillPath(gb,gp);
					g.DrawPath(PenStyle,gp);
				}
				else if(StartAngle > 180)
				{
					plysr.Draw(g);
					g.FillPath(gb,gp);
					g.DrawPath(PenStyle,gp);
					polysl.Draw(g);
				}
				else if(StartAngle < 0 && EndAngle >= 0 )
				{
					g.FillPath(gb,gp);
					g.DrawPath(PenStyle,gp);
					plysr.Draw(g);
					polysl.Draw(g);
				}
			}
			// Top face at the exploded centre, drawn last in 3D so it covers the upper edge of the
			// walls; in 2D it is the only shape.
			Pie pie=new Pie(ForeBrush,PenStyle,cx,cy,Width,Height,StartAngle-90,EndAngle-90);
			pie.Draw(g);
		}
		#endregion end

		#region 添加图形对象 START
		/// <summary>
		/// Queue helpers: each appends one primitive to its list for the matching Draw* loop.
		/// </summary>
		private void AddLine(Line line)
		{
			_lines.Add(line);
		}

		private void AddPolygon(Polygon poly)
		{
			_polys.Add(poly);
		}

		private void AddPie(Pie pie)
		{
			_pies.Add(pie);
		}

		private void AddEllipse(Ellipse ell)
		{
			_ellipses.Add(ell);
		}

		private void AddCurve(Curve cur)
		{
			_curves.Add(cur);
		}
		#endregion end

		#region 绘制图形 START
		/// <summary>
		/// Draws each queued line in order, leaving its Zero as it was set.
		/// </summary>
		private void DrawLines(System.Drawing.Graphics g)
		{
			if(_lines.Count>0)
			{
				for(int i=0;i<_lines.Count;i++)
				{
					((Line)_lines[i]).Draw(g);
				}
			}
		}

		/// <summary>
		/// Stamps every queued polygon with the current Position before drawing, so faces built in
		/// local coordinates land at the element's place even if Position changed after queuing.
		/// </summary>
		private void DrawPolygons(System.Drawing.Graphics g)
		{
			if(_polys.Count>0)
			{
				for(int i=0;i<_polys.Count;i++)
				{
					((Polygon)_polys[i]).Zero = this.Position;
					((Polygon)_polys[i]).Draw(g);
				}
			}
		}
		
		/// <summary>
		/// Draws queued pies in order without setting their origin.
		/// </summary>
		private void DrawPies(System.Drawing.Graphics g)
		{
			if(_pies.Count>0)
			{
				for(int i=0;i<_pies.Count;i++)
				{
					((Pie)_pies[i]).Draw(g);
				}
			}
		}

		/// <summary>
		/// Draws queued ellipses in order without setting their origin.
		/// </summary>
		private void DrawEllipses(System.Drawing.Graphics g)
		{
			if(_ellipses.Count>0)
			{
				for(int i=0;i<_ellipses.Count;i++)
				{
					((Ellipse)_ellipses[i]).Draw(g);
				}
			}
		}
		/// <summary>
		/// Draws queued curves in order without setting their origin.
		/// </summary>
		private void DrawCurves(System.Drawing.Graphics g)
		{
			if(_curves.Count>0)
			{
				for(int i=0;i<_curves.Count;i++)
				{
					((Curve)_curves[i]).Draw(g);
				}
			}
		}
		#endregion end

		//以上为绘制方法




	}
}
