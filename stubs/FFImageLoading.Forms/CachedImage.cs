// Stand-in for the FFImageLoading.Forms package (not served by any registry here): an image view
// that holds its source, placeholder, aspect and transformations.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        // Bindable, since the pages' item templates bind it.
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null);

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public ImageSource LoadingPlaceholder { get; set; }

        public Aspect Aspect { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }
}
