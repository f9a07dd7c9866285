// Stands in for what Android or iOS hand Xamarin.Forms besides the platform services: the system
// resources (ISystemResourcesProvider, none here) and the screen (Device.Info).
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    internal class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    internal class PhoneDeviceInfo : DeviceInfo
    {
        public const double Density = 2.0;

        public PhoneDeviceInfo(int width, int height)
        {
            ScaledScreenSize = new Size(width, height);
            PixelScreenSize = new Size(width * Density, height * Density);
            CurrentOrientation = height >= width ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
        }

        public override Size ScaledScreenSize { get; }

        public override Size PixelScreenSize { get; }

        public override double ScalingFactor => Density;
    }
}
