/*
 * Scales images to fit a bounding box and encodes images as JPEG at full quality. AdjustSize asks
 * GetAdjustSize for a target size that keeps the aspect ratio. It then redraws the source into a
 * new 72-dpi bitmap with high-quality interpolation. GetHighQualityStreamFromImage writes an image
 * into a stream the caller supplies.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Kingdee.K3.HR.ClientCommon.Public {

    /// <summary>图片调整大小公共类</summary>
    public class AdjustImage {

        /// <summary>调整图片大小</summary>
        /// <param name="image">源图片</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>返回调整大小后的图片</returns>
        public static Image AdjustSize(Image image, int width, int height ) {
            // The result never exceeds width by height. An image already inside the box keeps its
            // size, so nothing is enlarged.
            Size size = GetAdjustSize(width, height, image.Width, image.Height);

            // Drawing from a Bitmap copy leaves the caller's image untouched. The copy and the
            // Graphics are disposed below, while the returned bitmap is the caller's to dispose.
            Bitmap srcImage = new Bitmap(image);
            Bitmap destImage = new Bitmap(size.Width, size.Height);
            destImage.SetResolution(72, 72);

            Graphics gc = Graphics.FromImage(destImage);
            gc.InterpolationMode = InterpolationMode.High;
            gc.SmoothingMode = SmoothingMode.HighQuality;
            gc.Clear(Color.Transparent);
            gc.CompositingQuality = CompositingQuality.HighQuality;
            gc.PixelOffsetMode = PixelOffsetMode.HighQuality;

            gc.FillRectangle(new SolidBrush(Color.Red), 0, 0, destImage.Width, destImage.Height);
            Rectangle destRect = new Rectangle(0, 0, destImage.Width, destImage.Height);
            // The whole source rectangle is stretched over the whole destination, so the scale
            // follows the size computed above.
            gc.DrawImage(srcImage, destRect, 0, 0, srcImage.Width, srcImage.Height, GraphicsUnit.Pixel);

            gc.Dispose();
            srcImage.Dispose();

            return destImage;
        }

        /// <summary>获得高质量的流</summary>
        public static T GetHighQualityStreamFromImage<T>(T stream, Image orgImage) where T:Stream
        {
            // 100 is the top of the JPEG quality range.
            EncoderParameters CodecParams = new EncoderParameters(1);
            EncoderParameter Eparam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            CodecParams.Param[0] = Eparam;
            ImageCodecInfo[] SurportedEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo ImageCodecInfo = null;
            // Picks the first installed encoder whose MIME type is image/jpeg.
            foreach (ImageCodecInfo encoderInfo in SurportedEncoders)
            {
                if (encoderInfo.MimeType == "image/jpeg")
                {
                    ImageCodecInfo = encoderInfo;
                    break;
                }
            }
            orgImage.Save(stream, ImageCodecInfo, CodecParams);
            // Returns the same stream, now holding the encoded bytes, so the call can be chained.
            return stream;
        }

        /// <summary>计算图片缩放大小</summary>
        /// <param name="spcWidth">指定缩放宽度大小</param>
        /// <param name="spcHeight">指定缩放高度大小</param>
        /// <param name="orgWidth">原图宽度</param>
        /// <param name="orgHeight">原图高度</param>
        /// <returns>返回缩放大小</returns>
        private static Size GetAdjustSize(int spcWidth, int spcHeight, int orgWidth, int orgHeight) {
            Size size = new Size();

            if (orgWidth <= spcWidth && orgHeight <= spcHeight) {
                size.Width = orgWidth;
                size.Height = orgHeight;
            }
            else {
                //缩放比例. >1: 缩小, =1:大小不变 <1:放大
                float w2 = (float)orgWidth / (float)spcWidth;
                // Each ratio says how many times the original exceeds the box on that axis, and
                // the larger ratio decides which side is pinned to the box.
                float h2 = (float)orgHeight / (float)spcHeight;
                if (w2 > h2) {
                    // Width is the tighter side. Example: 800x600 into 400x400 gives w2 = 2 and h2
                    // = 1.5, so the width is 400 and the height is round(600 / 2) = 300.
                    size.Width = spcWidth;                    
                    size.Height = (int)(w2 >= 1 ? System.Math.Round(orgHeight / w2) : System.Math.Round(orgHeight * w2));
                }
                else if (w2 < h2) {
                    // Height is the tighter side. Example: 300x900 into 400x400 gives w2 = 0.75
                    // and h2 = 2.25, so the height is 400 and the width is round(300 / 2.25) =
                    // 133.
                    size.Height = spcHeight;
                    size.Width = (int)(h2 >= 1 ? System.Math.Round(orgWidth / h2) : System.Math.Round(orgWidth * h2));
                }
                else {
                    // Equal ratios mean the aspect ratio matches the box, so the box size is used
                    // as is.
                    size.Width = spcWidth;
                    size.Height = spcHeight;
                }
            }

            return size;
        }
    }
}
