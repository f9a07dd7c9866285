// Stand-in for the SkiaSharp.Views.Forms package (not served by any registry here): conversion
// of a Xamarin.Forms colour to a SkiaSharp colour.
using System;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Xamarin.Forms.Color color)
        {
            return new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));
        }

        // Xamarin.Forms components run from 0 to 1; Color.Default has -1, which becomes 0.
        private static byte ToByte(double component)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, component)) * 255);
        }
    }
}
