using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using Kingdee.Web.UI.WebControls.Chart;
using Xunit;

namespace WebControls.Tests
{
    /// <summary>
    /// The chart engine draws a bar chart of two series to an image, each series in its colour.
    /// </summary>
    public class ChartTests
    {
        [Fact]
        public void BarChartDrawsEachSeriesInItsColourAndLength()
        {
            // Header row of category names, then one row per series with its name first.
            object[,] data =
            {
                { "", "Q1", "Q2", "Q3" },
                { "A", 10.0, 10.0, 10.0 },
                { "B", 40.0, 40.0, 40.0 },
            };
            Chart chart = new Chart(400, 300, ChartType.Bar_Default, ref data);
            chart.InitLegend();
            chart.InitCoordinate();
            chart.InitSharp();
            MemoryStream ms = chart.SaveToMemory(ImageFormat.Png);
            ms.Position = 0;

            using (Bitmap bmp = new Bitmap(ms))
            {
                Assert.Equal(new Size(400, 300), bmp.Size);
                // The engine's first two series colours.
                int first = 0, second = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        int argb = bmp.GetPixel(x, y).ToArgb();
                        if (argb == Color.FromArgb(255, 128, 0).ToArgb()) first++;
                        if (argb == Color.FromArgb(0, 128, 192).ToArgb()) second++;
                    }
                // More than the legend's marker: the bars are drawn; B's bars are four times A's.
                Assert.True(first > 500, "series A drew " + first + " pixels");
                Assert.True(second > 3 * first, "series B drew " + second + " pixels, A " + first);
            }
        }

        private static Size Draw(ChartType type, object[,] data)
        {
            Chart chart = new Chart(400, 300, type, ref data);
            chart.InitLegend();
            chart.InitCoordinate();
            chart.InitSharp();
            MemoryStream ms = chart.SaveToMemory(ImageFormat.Png);
            ms.Position = 0;
            using (Bitmap bmp = new Bitmap(ms))
                return bmp.Size;
        }

        /// <summary>
        /// Data of all zeros, values of a few units (an axis step below 1) and a pie of one category are drawn.
        /// </summary>
        [Fact]
        public void ZeroSmallAndSingleCategoryDataAreDrawn()
        {
            Task<Size> zeros = Task.Run(() => Draw(ChartType.Column_Default, new object[,] { { "", "Q1", "Q2" }, { "A", 0.0, 0.0 }, { "B", 0.0, 0.0 } }));
            Assert.True(zeros.Wait(30000), "a chart of zeros did not finish");
            Assert.Equal(new Size(400, 300), zeros.Result);
            Assert.Equal(new Size(400, 300), Draw(ChartType.Bar_Default, new object[,] { { "", "Q1", "Q2" }, { "A", 5.0, 2.0 }, { "B", 3.0, 1.0 } }));
            Assert.Equal(new Size(400, 300), Draw(ChartType.Pie, new object[,] { { "", "Q1" }, { "A", 5.0 } }));
        }
    }
}
