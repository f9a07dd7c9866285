// Stand-in for the SkiaSharp.Views.Forms package (not served by any registry here): a view drawn
// by its PaintSurface handlers. InvalidateSurface gives them a SkiaSharp raster surface of the
// view's size.
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

// The phone stand-in shows the last drawing.
[assembly: InternalsVisibleTo("Phone")]

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        private const int DefaultSize = 300;

        // The last painted surface stays alive until the next paint, so the drawing can still
        // be read after the handlers return.
        private SKSurface surface;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        internal SKSurface LastSurface => surface;

        public void InvalidateSurface()
        {
            var info = new SKImageInfo(PixelSize(Width, WidthRequest), PixelSize(Height, HeightRequest));
            var newSurface = SKSurface.Create(info);
            if (newSurface == null)
            {
                throw new InvalidOperationException("SkiaSharp could not create a " + info.Width + "x" + info.Height + " surface.");
            }
            surface?.Dispose();
            surface = newSurface;
            PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
            surface.Canvas.Flush();
        }

        // Laid out size first, then the requested size, then a default.
        private static int PixelSize(double laidOut, double requested)
        {
            if (laidOut > 0)
            {
                return (int)Math.Ceiling(laidOut);
            }
            if (requested > 0)
            {
                return (int)Math.Ceiling(requested);
            }
            return DefaultSize;
        }
    }
}
