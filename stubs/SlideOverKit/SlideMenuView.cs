// Stand-in for the SlideOverKit package (not served by any registry here): the menu view a
// MenuContainerPage slides in. It holds its settings and hides itself on HideWithoutAnimations.
using Xamarin.Forms;

namespace SlideOverKit
{
    public class SlideMenuView : ContentView
    {
        public static readonly BindableProperty IsFullScreenProperty =
            BindableProperty.Create(nameof(IsFullScreen), typeof(bool), typeof(SlideMenuView), false);

        public static readonly BindableProperty MenuOrientationsProperty =
            BindableProperty.Create(nameof(MenuOrientations), typeof(MenuOrientation), typeof(SlideMenuView), MenuOrientation.LeftToRight);

        public static readonly BindableProperty BackgroundViewColorProperty =
            BindableProperty.Create(nameof(BackgroundViewColor), typeof(Color), typeof(SlideMenuView), Color.Default);

        public bool IsFullScreen
        {
            get => (bool)GetValue(IsFullScreenProperty);
            set => SetValue(IsFullScreenProperty, value);
        }

        public MenuOrientation MenuOrientations
        {
            get => (MenuOrientation)GetValue(MenuOrientationsProperty);
            set => SetValue(MenuOrientationsProperty, value);
        }

        public Color BackgroundViewColor
        {
            get => (Color)GetValue(BackgroundViewColorProperty);
            set => SetValue(BackgroundViewColorProperty, value);
        }

        // There is no animation here, so hiding is immediate.
        public void HideWithoutAnimations()
        {
            IsVisible = false;
        }
    }
}
