// Stand-in for Aspose.Imaging, a paid library that is not used here: only the members that
// Program.cs calls, loading an SVG and saving it as a PNG through Svg.Skia and SkiaSharp.
using SkiaSharp;
using Svg.Skia;
using System;
using System.IO;

namespace Aspose.Imaging
{
    public class Image : IDisposable
    {
        private SKSvg svg = new SKSvg();

        public static Image Load(String path)
        {
            Image image = new Image();
            if (image.svg.Load(path) == null)
                throw new InvalidDataException("Not a readable SVG: " + path);
            return image;
        }

        public void Save(String path, ImageOptions.PngOptions options)
        {
            // SVG units are 96 per inch.
            float scaleX = options.ResolutionSettings.HorizontalResolution / 96;
            float scaleY = options.ResolutionSettings.VerticalResolution / 96;
            using (FileStream stream = File.Create(path))
            {
                if (!svg.Save(stream, SKColors.Empty, SKEncodedImageFormat.Png, 100, scaleX, scaleY))
                    throw new IOException("Could not save " + path);
            }
        }

        public void Dispose()
        {
            svg.Dispose();
        }
    }
}

namespace Aspose.Imaging.ImageOptions
{
    public class PngOptions
    {
        public ResolutionSetting ResolutionSettings { get; } = new ResolutionSetting();
    }

    public class ResolutionSetting
    {
        public float HorizontalResolution { get; set; }
        public float VerticalResolution { get; set; }
    }
}
