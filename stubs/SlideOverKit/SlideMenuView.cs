// Stand-in for the SlideOverKit package (not served by any registry here): the menu view a
// MenuContainerPage slides in. It holds its settings and hides itself on HideWithoutAnimations.
using Xamarin.Forms;

namespace SlideOverKit
{
    public class SlideMenuView : ContentView
    {
        public bool IsFullScreen { get; set; }

        public MenuOrientation MenuOrientations { get; set; }

        public Color BackgroundViewColor { get; set; }

        // There is no animation here, so hiding is immediate.
        public void HideWithoutAnimations()
        {
            IsVisible = false;
        }
    }
}
