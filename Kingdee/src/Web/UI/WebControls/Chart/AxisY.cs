/*
 * Lays out and draws the value axis of a chart, vertical by default and horizontal when IsBar is
 * set. One of CalculateData, CalculateDataF or CalculatePerData has to run before Draw, Zero, ZCD,
 * FCD or Dis are read. Those methods set the tick count iPartNum, the step inrnum, the count
 * negPart of steps below zero and the first label MinNumber. GetInc turns the value range and a
 * tick count into a rounded step, using GetNum, GetDBase, GetLen and RoundNum to read the leading
 * digits and their power of ten. DrawPart then places iPartNum + 1 labels outward from the start
 * point.
 */
#region 使用的命名空间
using System;

using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Windows.Forms;

using Kingdee.Web;
using Microsoft.Web.UI.WebControls;
#endregion

namespace Kingdee.Web.UI.WebControls.Chart
{
    public class AxisY : Axis
    {

        public AxisY(PointF sPoint, PointF ePoint)
            : base(sPoint, ePoint)
        {
        }

        public AxisY(float x1, float y1, float x2, float y2)
            : base(x1, y1, x2, y2)
        {
        }

        #region 成员变量
        /// <summary>
        /// Percent mode: Max and Min report 100 and 0, and every tick label gets a % suffix.
        /// </summary>
        private bool _isper = false;

        /// <summary>
        /// Backing field for NeedAdd. When it is set on a non-bar axis, the Calculate methods add
        /// one more step if the top tick would equal MaxNumber exactly.
        /// </summary>
        private bool _add = false;

        /// <summary>
        /// Backing field for UseSub. When it is set and labels are not drawn on the opposite side,
        /// DrawPart writes each label a second time beside XEnd.
        /// </summary>
        private bool _usesub = false;

        /// <summary>
        /// Number of steps that lie below zero. The Calculate methods change it only when MinNumber
        /// is negative; otherwise it keeps its earlier value.
        /// </summary>
        private int negPart = 0;

        /// <summary>
        /// Read by the Calculate methods as the data minimum, then overwritten with the value of
        /// the first tick. CalculateData and CalculateDataF always overwrite it; CalculatePerData
        /// does so only when it is negative. DrawPart uses it as the label at the start point.
        /// </summary>
        private double _minnum = 0;

        /// <summary>
        /// Fraction of the percent range lying below zero. CalculatePerData multiplies it by 100
        /// and rounds up, so 0.3 becomes 30 percent points.
        /// </summary>
        private float _permax = 0f;

        /// <summary>
        /// Values of the top and bottom ticks, written only by CalculateData and CalculateDataF.
        /// </summary>
        private double _max = 0;

        private double _min = 0;

        /// <summary>
        /// Overwritten on each read of Zero rather than holding a setting.
        /// </summary>
        private PointF _zero = new PointF(0, 0);
        /// <summary>
        /// Far end used for duplicate labels: its X for a vertical axis, its Y for a bar axis.
        /// </summary>
        private PointF _xend = new PointF(0, 0);

        internal int PartNum
        {
            get
            {
                return this.iPartNum;
            }
        }

        internal PointF XEnd
        {
            get
            {
                return this._xend;
            }
            set
            {
                this._xend = value;
            }
        }

        internal bool UseSub
        {
            get
            {
                return this._usesub;
            }
            set
            {
                this._usesub = value;
            }
        }

        internal bool NeedAdd
        {
            get
            {
                return this._add;
            }
            set
            {
                this._add = value;
            }
        }

        internal int NegPart
        {
            get
            {
                return this.negPart;
            }
        }

        /// <summary>
        /// Pixel length of the part above zero; FCD gives the part below it. With _maxlen 300,
        /// iPartNum 6 and negPart 2, each step is 50, so ZCD is 200 and FCD is 100.
        /// </summary>
        internal float ZCD
        {
            get
            {
                float PartOneLen = _maxlen / this.iPartNum;
                return (float)(this.iPartNum - this.negPart) * PartOneLen;
            }
        }

        internal float FCD
        {
            get
            {
                float PartOneLen = _maxlen / this.iPartNum;
                return (float)(this.negPart) * PartOneLen;
            }
        }

        internal float PerMax
        {
            get
            {
                return this._permax;
            }
            set
            {
                this._permax = value;
            }
        }

        /// <summary>
        /// Pixel position of value zero, moved from the start point by negPart steps. It moves up
        /// for a vertical axis, since screen y shrinks upward, or right for a bar axis. With _y1
        /// 400, step 50 and negPart 2, y is 300.
        /// </summary>
        internal PointF Zero
        {
            get
            {
                float d = _maxlen / this.iPartNum;
                float x = this._x1;
                float y = this._y1 - ((float)(negPart) * d);
                if (this.IsBar)
                {
                    x = this._x1 + ((float)(negPart) * d);
                    y = this._y1;
                }
                this._zero = new PointF(x, y);
                return this._zero;
            }
        }

        internal bool IsPer
        {
            get
            {
                return this._isper;
            }
            set
            {
                this._isper = value;
            }
        }

        /// <summary>
        /// 返回坐标轴的高度
        /// </summary>
        internal float Height
        {
            get
            {
                return this._maxlen;
            }
        }

        /// <summary>
        /// 返回递增数量
        /// </summary>
        internal double IncreaseNum
        {
            get
            {
                return this.inrnum;
            }
        }

        internal double MinNumber
        {
            get
            {
                return this._minnum;
            }
            set
            {
                this._minnum = value;
            }
        }

        /// <summary>
        /// Percent mode reports a fixed 0 to 100; otherwise the values stored by CalculateData or
        /// CalculateDataF are returned.
        /// </summary>
        internal double Max
        {
            get
            {
                if (this.IsPer) return 100;
                return this._max;
            }
        }

        internal double Min
        {
            get
            {
                if (this.IsPer) return 0;
                return this._min;
            }
        }

        /// <summary>
        /// Rough label width: the digits of _maxnum times two thirds of the font height, in integer
        /// arithmetic. For example, 3 digits at height 12 give 3*12*2/3 = 24.
        /// </summary>
        internal float NumWidth
        {
            get
            {
                float maxlen = 0;
                maxlen = this._maxnum.ToString().Length * this.FontStyle.Height * 2 / 3;
                return maxlen;
            }
        }

        /// <summary>
        /// Pixel distance between neighbouring ticks: the axis length split into iPartNum equal
        /// steps.
        /// </summary>
        internal override float Dis
        {
            get
            {
                return this._maxlen / this.iPartNum;
            }
        }

        #endregion

        #region 绘制
        /// <summary>
        /// Draws the axis line, then the labels; the tick positions are stored in Points as the
        /// labels are placed.
        /// </summary>
        internal override void Draw(System.Drawing.Graphics g)
        {
            g.DrawLine(this.PenStyle, this._x1, this._y1, this._x2, this._y2);
            this.DrawPart(g);
        }

        private void DrawPart(System.Drawing.Graphics g)
        {
            // Points is reallocated on each draw with one entry per tick, including the one at the
            // start point, hence iPartNum + 1.
            float PartOneLen = _maxlen / this.iPartNum;
            this.Points = new PointF[this.iPartNum + 1];

            if (!this.IsBar)
            {
                for (int i = 0; i <= this.iPartNum; i++)
                {
                    // Screen y decreases upward, so tick i sits i steps above the start point, and
                    // its label is MinNumber plus i steps.
                    float y = this._y1 - PartOneLen * i;
                    double number = this._minnum + this.inrnum * i;
                    string tickLabel = number.ToString();
                    if (this.IsPer)
                    {
                        tickLabel = tickLabel + "%";
                    }
                    this.Points[i] = new PointF(this._x1, y);
                    int xspace = (int)UseTool.GetStrSpace(tickLabel, this.FontStyle);
                    int yspace = this.FontStyle.Height;
                    if (!this._drawopp)
                    {
                        // Right-aligns the label 2 pixels left of the axis, centred on the tick by
                        // half the font height; the opposite-side case starts it 2 pixels right of
                        // the axis instead.
                        g.DrawString(tickLabel, this.FontStyle, new SolidBrush(this.FontColor), new PointF((this._x1 - 2 - xspace), y - yspace / 2));
                    }
                    else
                    {
                        g.DrawString(tickLabel, this.FontStyle, new SolidBrush(this.FontColor), new PointF((this._x1 + 2), y - yspace / 2));
                    }
                    if (UseSub && !_drawopp)
                    {
                        g.DrawString(tickLabel.ToString(), this.FontStyle, new SolidBrush(this.FontColor), this._xend.X + 2, y - yspace / 2);
                    }
                }
            }

            else
            {
                for (int i = 0; i <= this.iPartNum; i++)
                {
                    // Bar layout: ticks run right from the start point, and labels are centred
                    // under each tick, or above the axis when drawn on the opposite side.
                    float x = this._x1 + PartOneLen * i;
                    this.Points[i] = new PointF(x, this._y1);
                    double number = this._minnum + this.inrnum * i;
                    string tickLabel = number.ToString();
                    if (this.IsPer)
                    {
                        tickLabel = tickLabel + "%";
                    }
                    int xspace = (int)UseTool.GetStrSpace(tickLabel, this.FontStyle);
                    int yspace = this.FontStyle.Height;
                    if (!this._drawopp)
                    {
                        g.DrawString(tickLabel, this.FontStyle, new SolidBrush(this.FontColor), new PointF((x - xspace / 2), this._y1 + 2));
                    }
                    else
                    {
                        g.DrawString(tickLabel, this.FontStyle, new SolidBrush(this.FontColor), new PointF((x - xspace / 2), this._y1 - 2 - yspace));
                    }
                    if (this._usesub && !this._drawopp)
                    {
                        g.DrawString(tickLabel, this.FontStyle, new SolidBrush(this.FontColor), new PointF(x - xspace / 2, this._xend.Y - 2 - yspace));
                    }

                }
            }

        }
        #endregion

        /// <summary>
        /// Chooses percent ticks: one label per three font heights of axis length, snapped down to
        /// 10, 5, 2 or 1 steps so that 100 divides evenly into steps of 10, 20, 50 or 100. With a
        /// negative minimum, steps below zero are added to cover PerMax. Example: length 300 and
        /// font 12 give ceil(300/36) = 9, snapped to 5 steps of 20. PerMax 0.3 gives 30, which
        /// needs 2 more steps; 7 fits within 9, so iPartNum is 7, negPart is 2 and MinNumber is
        /// -40.
        /// </summary>
        internal void CalculatePerData()
        {
            float len = this._maxlen;
            float font = this.FontStyle.Height;
            int fcount = (int)Math.Ceiling((double)(len / (font * 3)));
            if (fcount >= 10)
            {
                fcount = 10;
            }
            else if (fcount >= 5 && fcount < 10)
            {
                fcount = 5;
            }
            else if (fcount >= 2 && fcount < 5)
            {
                fcount = 2;
            }
            else if (fcount < 2)
            {
                fcount = 1;
            }
            this.iPartNum = fcount;
            this.inrnum = 100 / fcount;
            this._maxnum = 100;
            if (this._minnum < 0)
            {
                float mnn = (float)Math.Ceiling(this._permax * 100);
                int mcont = (int)Math.Ceiling(mnn / this.inrnum);
                // When the total would not fit, only the positive steps drop to the next coarser
                // count. If fcount is already 1, no case matches and the total is kept.
                if (mcont + fcount > (int)Math.Ceiling(len / (font * 3)))
                {
                    switch (fcount)
                    {
                        case 10:
                            fcount = 5;
                            break;
                        case 5:
                            fcount = 2;
                            break;
                        case 2:
                            fcount = 1;
                            break;
                    }
                    this.inrnum = 100 / fcount;
                    mcont = (int)Math.Ceiling(mnn / this.inrnum);
                }
                this.iPartNum = fcount + mcont;
                this.negPart = mcont;
                this.inrnum = 100 / fcount;
                this.MinNumber = -1 * this.negPart * this.inrnum;
            }
        }

        /// <summary>
        /// Works out the step from the room for labels, then the tick count from the step. After
        /// GetInc picks a step for fcount ticks, one tick fewer is tried and kept when it gives the
        /// same step. Example: length 300, font 12 and range 0 to 100 give 9 ticks and res 11.1, so
        /// the step is 20. Eight ticks give res 12.5, also step 20, so 8 steps are kept and the top
        /// becomes 160.
        /// </summary>
        internal void CalculateData()
        {
            //以最大空间来判断绘制的坐标轴数量
            float len = this._maxlen;
            float font = this.FontStyle.Height;
            int fcount = (int)Math.Ceiling((double)(len / (font * 3)));
            //已增量来计算最两端的坐标数
            double inr = GetInc(fcount);
            if (fcount > 1)
            {
                fcount--;
                double pInc = GetInc(fcount);
                if (pInc != inr)
                {
                    fcount++;
                }
            }
            // With a negative minimum, the count becomes the steps needed below zero plus those
            // above it, each rounded up.
            if (this._minnum < 0)
            {
                this.negPart = (int)Math.Ceiling((this._minnum * -1) / inr);
                int posPart = (int)Math.Ceiling((double)(this._maxnum / inr));
                int nfcount = this.negPart + posPart;
                fcount = nfcount;
            }
            // Adds one step when the top tick would sit exactly on MaxNumber, leaving a step of
            // room above it.
            if (this.NeedAdd)
            {
                if (!this.IsBar)
                {
                    #region 不用Bar的时候
                    if ((fcount - this.negPart) * inr == this.MaxNumber)
                    {
                        fcount++;
                    }
                    #endregion
                }
            }
            this.inrnum = inr;
            this.iPartNum = fcount;
            // The top and bottom values follow from the counts: the steps above zero times the
            // step, and minus negPart steps.
            this._max = (fcount - this.negPart) * inr;
            this._min = (-1 * this.negPart) * inr;
            this.MinNumber = this._min;
        }

        /// <summary>
        /// Same as CalculateData, but the caller's tick count n is taken as it is, without fitting
        /// it to the axis length. A negative minimum still replaces n with the steps needed below
        /// plus above zero.
        /// </summary>
        internal void CalculateDataF(int n)
        {
            double inr = GetInc(n);
            if (this._minnum < 0)
            {
                this.negPart = (int)Math.Ceiling((this._minnum * -1) / inr);
                int posPart = (int)Math.Ceiling((double)(this._maxnum / inr));
                int nfcount = this.negPart + posPart;
                n = nfcount;
            }
            if (this.NeedAdd)
            {
                if (!this.IsBar)
                {
                    #region 不用Bar的时候
                    if ((n - this.negPart) * inr == this.MaxNumber)
                    {
                        n ++;
                    }
                    #endregion
                }
            }
            this.inrnum = inr;
            this.iPartNum = n;
            this._max = (n - this.negPart) * inr;
            this._min = (-1 * this.negPart) * inr;
            this.MinNumber = this._min;
        }

        /// <summary>
        ///计算出Y轴上每一步骤实现的递增数量是多少N
        ///RES = 最大数 / 绘制数
        ///递增量计算：RES / 10的N - 1 次方 （一共N位数的N应该是大于0的整数）
        ///eg : 最高刻度的数字为100  ， BaseNum : N = 3
        ///而最大递增量的大小为10 ： 10 = 10 * (10的M次方) - X
        ///分别为1,2,5结果X只有可能为1
        ///整数部分 = ( 0.1 * 10的（N - 1）次方) * 10
        ///( 10的（N - 1）次方 )这部分是求每个数字位是什么数 （第N - 1 ）位上的数字
        ///</summary>
        /// <param name="n">绘制的Y轴上的坐标个数</param>
        private double GetInc(int n)
        {
            // Divides the range (max, or max minus a negative min) by n to get the raw step res,
            // then rounds it by its leading digit ResL1 and place value DBase. A leading 3 or 4
            // goes to 5, and 6 to 9 go to 10. A leading 1 or 5 is kept only if res is exact,
            // otherwise 2 or 10. A leading 2 is kept at a multiple of 2 DBase; otherwise the
            // second digit picks 2.5 below 5 and 5 above. Example: res 25 has digits 2 and 5, and
            // 25 % 5 is 0, so the step is 25. A leading 0, which GetNum returns on failure, leaves
            // 0.
            double max = this._maxnum;
            double returnInc = 0;
            double res = max / n;
            if (this._minnum < 0)
            {
                max = this._maxnum - this._minnum;
                res = max / n;
            }
            int ResL1 = GetNum(res, 1);
            double DBase = GetDBase(res);
            int ResL2 = GetNum(res, 2);
            if (ResL1 > 5)
            {
                returnInc = 10 * DBase;
            }
            if (ResL1 > 2 && ResL1 < 5)
            {
                returnInc = 5 * DBase;
            }
            if (ResL1 == 1 && (res % DBase) != 0)
            {
                returnInc = 2 * DBase;
            }
            else if (ResL1 == 1 && (res % DBase) == 0)
            {
                returnInc = res;
            }
            if (ResL1 == 2 && (res % (2 * DBase)) != 0)
            {
                if (ResL2 > 5)
                {
                    returnInc = 5 * DBase;
                }
                else if (ResL2 < 5)
                {
                    returnInc = 2.5 * DBase;
                }
                if (ResL2 == 5 && (res % (0.5 * DBase)) == 0)
                {
                    returnInc = res;
                }
                else if (ResL2 == 5 && (res % (0.5 * DBase)) != 0)
                {
                    returnInc = 5 * DBase;
                }
            }
            else if (ResL1 == 2 && (res % (2 * DBase)) == 0)
            {
                returnInc = res;
            }
            if (ResL1 == 5 && (res % (5 * DBase)) != 0)
            {
                returnInc = 10 * DBase;
            }
            else if (ResL1 == 5 && (res % (5 * DBase)) == 0)
            {
                returnInc = res;
            }
            return returnInc;
        }

        /// <summary>
        /// 返回一个数字的长度
        /// </summary>
        private int GetLen(double d)
        {
            // Counts the digits before the decimal point in the default string form, so 250.7
            // gives 3. For exponent form, such as 1.5E+20, it returns the exponent plus one, 21.
            int llen = 0;
            string pd = d.ToString();
            string pd2 = pd;
            llen = pd2.Length;
            if (pd.IndexOf("E") != -1)
            {
                pd2 = pd.Split("E".ToCharArray())[1];
                pd2 = pd2.Split("+".ToCharArray())[1];
                llen = int.Parse(pd2) + 1;
            }
            else if (pd.IndexOf(".") != -1)
            {
                pd2 = pd.Split(".".ToCharArray())[0];
                llen = pd2.Length;
            }
            return llen;
        }

        /// <summary>
        /// 获取一个数在排第几位的up方法
        /// </summary>
        /// <param name="d">传递的数字</param>
        /// <param name="pos">第几位</param>
        /// <returns>指定pos的数字</returns>
        private static int GetNum(double d, int pos)
        {
            // pos is 1-based, and the decimal point is dropped before indexing, so 12.5 with pos 2
            // reads the 2 of 125. Any failure, such as pos past the last digit, is swallowed and
            // gives 0.
            int returnNum = 0;
            pos--;
            try
            {
                string pd = d.ToString();
                if (d > 1)
                {
                    pd = pd.Replace(".", "");
                }
                else
                {
                    // For values up to 1, the leading zeros are dropped, so 0.25 gives digits 2
                    // and 5.
                    pd = pd.Replace(".", "");
                    pd = pd.TrimStart('0');
                }
                returnNum = int.Parse(pd.Substring(pos, 1));
            }
            catch
            {
            }
            return returnNum;
        }

        /// <summary>
        /// 获取一个数字的基数位
        /// </summary>
        private double GetDBase(double d)
        {
            // Place value of the leading digit. For d of 1 or more it is 10 to the digit count
            // minus one, so 250 gives 100. Below 1, the zeros after the point are counted, so 0.03
            // gives 0.1 squared, about 0.01. The float 0.1f makes small results approximate, and d
            // of 0 or less skips the loop and gives 0.1.
            double basenum = 1;
            if (d >= 1)
            {
                int basepos = GetLen(d);
                basenum = RoundNum(10, (basepos - 1));
            }
            else
            {
                int basepos = 0;
                double a = d;
                while (d > 0)
                {
                    a = a * 10;
                    if ((int)a > 0)
                    {
                        break;
                    }
                    else
                    {
                        basepos++;
                    }
                }
                basenum = RoundNum(0.1f, basepos + 1);
            }
            return basenum;
        }

        /// <summary>
        /// 获取一个整数的倍数
        /// </summary>
        /// <param name="seed">五入数的基数</param>
        /// <param name="times">倍数</param>
        /// <returns>五入数</returns>
        private double RoundNum(double seed, int times)
        {
            // Raises seed to the power times by repeated multiplication; times of 0 or less gives
            // 1.
            double returnNum = 1;
            if (times > 0)
            {
                for (int i = 0; i < times; i++)
                {
                    returnNum = returnNum * seed;
                }
            }
            return returnNum;
        }

    }
}
