// A short example that does the phone's part and starts the app: the screen size, the app and its
// start. It then prints what the screen shows, numbered, and takes touches from standard input:
//   tap N | type N text | back | show | quit
// Toasts print as they come. The back-end is found through LIFESTYLE_API_URL (README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LifeStyle;
using Phone;
using Rg.Plugins.Popup.Services;
using SlideOverKit;
using Xamarin.Forms;

PhoneDevice.Init(360, 640);
App.ScreenWidth = PhoneDevice.ScreenWidth;
App.ScreenHeight = PhoneDevice.ScreenHeight;
PhoneDevice.Start(new App());

List<Element> items = Show();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Trim().Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "tap":
                PhoneTouch.Tap(items[int.Parse(words[1])]);
                break;
            case "type":
                PhoneTouch.Enter(items[int.Parse(words[1])], words.Length > 2 ? words[2] : "");
                break;
            case "back":
                PhoneDevice.BackButton();
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException)
    {
        Console.WriteLine("tap N | type N text | back | show | quit");
    }
    Thread.Sleep(1500);
    items = Show();
}

// What the screen shows: the top popup, else the page with its slide menu when open.
static List<Element> Show()
{
    Page page = PhoneDevice.CurrentPage;
    var roots = new List<Element> { page };
    if (PopupNavigation.Instance.PopupStack.Count > 0)
        roots = new List<Element> { PopupNavigation.Instance.PopupStack.Last() };
    else if (page is MenuContainerPage menuPage && menuPage.SlideMenu?.IsVisible == true)
        roots.Insert(0, menuPage.SlideMenu);
    List<Element> shown = PhoneTouch.Items(roots.ToArray());
    Console.WriteLine($"==== {roots[0].GetType().Name}");
    for (int i = 0; i < shown.Count; i++)
        Console.WriteLine($"[{i}] {PhoneTouch.Describe(shown[i])}");
    return shown;
}
