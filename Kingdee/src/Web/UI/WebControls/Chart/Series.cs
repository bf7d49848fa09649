using System;
using System.Drawing;

namespace Kingdee.Web.UI.WebControls.Chart
{
	#region 元数据类
	/// <summary>
	/// Series 系列类：一行数据。Sharp2D.InitSeries 按行建立（名称、类型、笔、序号、笔刷），
	/// 各 Init 方法把每个种类的 Entity 放进 Entities，Draw 逐个绘制。
	/// </summary>
	public class Series
	{
		private string _name;
		/// <summary>
		/// 系列名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private ChartType _ctype;
		/// <summary>
		/// 系列的图形类型
		/// </summary>
		public ChartType CType
		{
			get { return _ctype; }
			set { _ctype = value; }
		}

		private Pen _penstyle = new Pen(Color.Black, 1);
		/// <summary>
		/// 画笔风格
		/// </summary>
		public Pen PenStyle
		{
			get { return _penstyle; }
			set { _penstyle = value; }
		}

		private int _index;
		/// <summary>
		/// 系列序号（数据行）
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		private KDBrush _nbrush = new KDBrush(BrushType.LinearGradientBrush, Color.Orange, Color.White);
		/// <summary>
		/// 系列笔刷
		/// </summary>
		public KDBrush NBrush
		{
			get { return _nbrush; }
			set { _nbrush = value; }
		}

		private double _fmax;
		/// <summary>
		/// 最大值
		/// </summary>
		public double Max
		{
			get { return _fmax; }
			set { _fmax = value; }
		}

		private double _fmin;
		/// <summary>
		/// 最小值
		/// </summary>
		public double Min
		{
			get { return _fmin; }
			set { _fmin = value; }
		}

		private double _totalcount;
		/// <summary>
		/// 各值绝对值之和（饼图按它分角度）
		/// </summary>
		public double TotalCount
		{
			get { return _totalcount; }
			set { _totalcount = value; }
		}

		private bool _is3d;
		/// <summary>
		/// 是否3d
		/// </summary>
		public bool Is3D
		{
			get { return _is3d; }
			set { _is3d = value; }
		}

		private Entity[] _entities;
		/// <summary>
		/// 系列的实体，每个种类一个
		/// </summary>
		public Entity[] Entities
		{
			get { return _entities; }
			set { _entities = value; }
		}

		/// <summary>
		/// 缺省构造函数
		/// </summary>
		public Series()
		{
		}

		/// <summary>
		/// 绘制
		/// </summary>
		public void Draw(Graphics g)
		{
			for (int i = 0; i < _entities.Length; i++)
			{
				_entities[i].Draw(g);
			}
		}
	}
	#endregion
}
