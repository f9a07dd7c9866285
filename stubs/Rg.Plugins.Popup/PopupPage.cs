// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): a page shown over
// the current page through PopupNavigation.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}
