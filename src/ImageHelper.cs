/*
 * Provides static helpers for System.Drawing images: mapping an image's raw format to one of the
 * ImageFormat constants, finding an installed GDI+ encoder by MIME type, and building an Image
 * from a byte array. The methods share no state and can be called in any order, and the
 * constructor does nothing, so no instance is needed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;


    public sealed class ImageHelper
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ImageHelper() { }

        /// <summary>
        /// 取图像格式。
        /// </summary>
        /// <param name="img">待处理图像。</param>
        /// <returns>返回图像格式。</returns>
        public static ImageFormat GetImageFormat(Image img)
        {
            // Each test compares RawFormat with Equals, which compares the format GUID, and
            // returns the shared static ImageFormat property rather than RawFormat itself. Tests
            // run from Jpeg down to Wmf and stop at the first match.
            if (img.RawFormat.Equals(ImageFormat.Jpeg))
            {
                return ImageFormat.Jpeg;
            }
            else
                if (img.RawFormat.Equals(ImageFormat.Bmp))
                {
                    return ImageFormat.Bmp;
                }
                else
                    if (img.RawFormat.Equals(ImageFormat.Png))
                    {
                        return ImageFormat.Png;
                    }
                    else
                        if (img.RawFormat.Equals(ImageFormat.Emf))
                        {
                            return ImageFormat.Emf;
                        }
                        else
                            if (img.RawFormat.Equals(ImageFormat.Exif))
                            {
                                return ImageFormat.Exif;
                            }
                            else
                                if (img.RawFormat.Equals(ImageFormat.Gif))
                                {
                                    return ImageFormat.Gif;
                                }
                                else
                                    if (img.RawFormat.Equals(ImageFormat.Icon))
                                    {
                                        return ImageFormat.Icon;
                                    }
                                    else
                                        if (img.RawFormat.Equals(ImageFormat.MemoryBmp))
                                        {
                                            return ImageFormat.MemoryBmp;
                                        }
                                        else
                                            if (img.RawFormat.Equals(ImageFormat.Tiff))
                                            {
                                                return ImageFormat.Tiff;
                                            }
                                            else
                                                if (img.RawFormat.Equals(ImageFormat.Wmf))
                                                {
                                                    return ImageFormat.Wmf;
                                                }

            // Any format outside these ten falls through to null, so callers must check the
            // result; a null img throws as soon as RawFormat is read.
            return null;
        }


        /// <summary>
        /// 获得图像类型所对应的编码信息
        /// </summary>
        /// <param name="mimeType">图像格式</param>
        /// <returns>图像编码信息</returns>
        public static ImageCodecInfo FindEncoder(string mimeType)
        {
            // Encoders are scanned in the order GDI+ reports them, and the first whose MIME type
            // matches case-insensitively under the invariant culture wins; for example "IMAGE/PNG"
            // matches "image/png". When nothing matches, including a format that has only a
            // decoder, the result is null.
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ici in encoders)
            {
                if (string.Compare(ici.MimeType, mimeType, true, CultureInfo.InvariantCulture) == 0)
                {
                    return ici;
                }
            }
            return null;
        }


        /// <summary>
        /// 将字节流转化为图像。
        /// </summary>
        public static Image LoadImage(byte[] buffer)
        {
            if (buffer == null)
            {
                return null;
            }

            // The stream wraps the caller's array, so the bytes are not copied. The stream is not
            // disposed here, and an Image built from a stream needs that stream to stay open for
            // as long as the image is used.
            MemoryStream ms = new MemoryStream(buffer, 0, buffer.Length);
            ms.Write(buffer, 0, buffer.Length);
            Image image = Image.FromStream(ms, true);
            return image;
        }
    }
