// Stand-in for the SlideOverKit package (not served by any registry here): a page that holds a
// slide menu as its child, so the menu's Navigation is the page's, and shows or hides it.
using Xamarin.Forms;

namespace SlideOverKit
{
    public class MenuContainerPage : ContentPage
    {
        private SlideMenuView slideMenu;

        public SlideMenuView SlideMenu
        {
            get => slideMenu;
            set
            {
                if (slideMenu == value)
                {
                    return;
                }
                if (slideMenu != null && slideMenu.Parent == this)
                {
                    slideMenu.Parent = null;
                }
                slideMenu = value;
                if (slideMenu != null)
                {
                    // A menu starts closed; making the page its parent gives the menu the page's
                    // navigation, resources and binding context.
                    slideMenu.IsVisible = false;
                    slideMenu.Parent = this;
                }
                OnPropertyChanged();
            }
        }

        public void ShowMenu()
        {
            if (slideMenu != null)
            {
                slideMenu.IsVisible = true;
            }
        }

        public void HideMenu()
        {
            if (slideMenu != null)
            {
                slideMenu.IsVisible = false;
            }
        }
    }
}
