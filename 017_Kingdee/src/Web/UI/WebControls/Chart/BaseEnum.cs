using System.Drawing;
using System.Drawing.Drawing2D;

namespace Kingdee.Web.UI.WebControls.Chart
{
    /// <summary>
    /// 渐变的方式
    /// </summary>
    public enum ChangeMode : long
    {
        //线性渐变方式(Horizontal-水平,Vertical-垂直)
        Horizontal_FromBottom,
        Horizontal_FromTop,
        Horizontal_FromCenter,
        Horizontal_FromBorder,

        Vertical_FromRight,
        Vertical_FromLeft,
        Vertical_FromCenter,
        Vertical_FromBorder,

        //放射状(AngleRadiate-角状放射,CenterRadiate-中心放射)
        AngleRadiate_FromTopLeft,
        AngleRadiate_FromTopRight,
        AngleRadiate_FromBottomLeft,
        AngleRadiate_FromBottomRight,

        CenterRadiate,
        CenterRadiate_Reverse,
        CenterRadiate_3D,
        CenterRadiate_3D_Reverse
    }
    /// <summary>
    /// 笔刷类型
    /// </summary>
    public enum BrushType : long
    {
        SolidBrush,
        LinearGradientBrush,
        PathGradientBrush,
        HatchBrush,
        TextureBrush
    }
    /// <summary>
    /// 文本项的位置信息
    /// </summary>
    public enum Position : long
    {
        Left,        //左对齐
        Center,      //居中对齐
        Right,       //右对齐
        Top,         //上对齐
        Middle,      //中对齐
        Bottom,      //下对齐
    }
    /// <summary>
    /// 轴线朝向
    /// </summary>
    public enum Direction : long
    {
        Left,  
        Right,
        Top,
        Bottom
    }


    /// <summary>
    /// 图形类型
    /// </summary>
    public enum ChartType : long
    {
        Cube, Cube_Pile, Cube_Pile_Per, Cube_3D, Cube_Pile_3D, Cube_Pile_Per_3D, Cube_Layer_3D,
        Bar, Bar_Pile, Bar_Pile_Per, Bar_3D, Bar_Pile_3D, Bar_Pile_Per_3D,
        BreakLine, BreakLine_Pile, BreakLine_Pile_Per, BreakLine_Point, BreakLine_Point_Pile, BreakLine_Point_Pile_Per, BreakLine_3D,
        Area, Area_Pile, Area_Pile_Per, Area_3D, Area_Pile_3D, Area_Pile_Per_3D,
        Pie, Pie_3D, Pie_Split, Pie_Split_3D,
        Splot, Splot_Curve, Splot_Curve_Point, Splot_BreakLine, Splot_BreakLine_Point,
        Column, Column_Pile, Column_Pile_Per, Column_Bar, Column_Bar_Pile, Column_Bar_Pile_Per, Column_Layer_3D,
        Taper, Taper_Pile, Taper_Pile_Per, Taper_Bar, Taper_Bar_Pile, Taper_Bar_Pile_Per, Taper_Layer_3D,
        Pyramid, Pyramid_Pile, Pyramid_Pile_Per, Pyramid_Bar, Pyramid_Bar_Pile, Pyramid_Bar_Pile_Per, Pyramid_Layer_3D
    }
    /// <summary>
    /// 文字大小
    /// </summary>
    public struct CommentSize
    {
        public float Height;       //文字高度
        public float Width;        //文字宽度
        public float Linage;       //文字行数
        public StringFormat SFormat; //输出格式(对于一行完整输出的输出情况,输出格式参数起始无影响,它只对那些可能有多行的情况起起作用)
        public int PerLine;          //每行的个数
        public int TCount;          //总共的个数
    }
}
