/*
 * Checks that ImageHelper decodes PNG bytes into an image with the right size and format, and
 * returns null for null input. Also checks that it finds an encoder by MIME type, or null for an
 * unknown one.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

public class ImageHelperTests
{
    [Fact]
    public void LoadImageReadsPngBytes()
    {
        MemoryStream png = new MemoryStream();
        // A blank 4 by 3 bitmap saved as PNG in memory provides the input bytes.
        new Bitmap(4, 3).Save(png, ImageFormat.Png);

        Image image = ImageHelper.LoadImage(png.ToArray());
        Assert.Equal(ImageFormat.Png, ImageHelper.GetImageFormat(image));
        Assert.Equal(new Size(4, 3), image.Size);
        Assert.Null(ImageHelper.LoadImage(null));
    }

    [Fact]
    public void FindEncoderMatchesMimeType()
    {
        Assert.Equal("image/png", ImageHelper.FindEncoder("image/png").MimeType);
        Assert.Null(ImageHelper.FindEncoder("image/x-unknown"));
    }
}
