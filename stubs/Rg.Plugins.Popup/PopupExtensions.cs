// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): the
// Rg.Plugins.Popup.Extensions namespace, which the app imports but takes nothing from, so it
// holds one empty type.
namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
    }
}
