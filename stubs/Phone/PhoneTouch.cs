// Part of the phone stand-in: its touch screen. It lists what a page shows (visible texts, buttons,
// entries, pickers, images that take a tap, list rows, charts and drawings) and does what a finger
// does on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microcharts.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Phone
{
    public static class PhoneTouch
    {
        // Every visible element of the roots that shows something or takes a touch, in screen order.
        public static List<Element> Items(params Element[] roots)
        {
            var items = new List<Element>();
            foreach (Element root in roots)
            {
                Collect(root, items);
            }
            return items;
        }

        private static void Collect(Element element, List<Element> items)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            if (element is ListView list)
            {
                for (int i = 0; i < list.TemplatedItems.Count; i++)
                {
                    items.Add(list.TemplatedItems[i]);
                }
                return;
            }
            if (element is Label || element is Button || element is InputView || element is Picker ||
                element is DatePicker || element is TimePicker || element is WebView || element is ChartView ||
                element is SKCanvasView || Taps(element).Any())
            {
                items.Add(element);
            }
            if (element is Button || element.GetType().GetProperty("IsChecked") != null)
            {
                return;
            }
            foreach (Element child in element.LogicalChildren)
            {
                Collect(child, items);
            }
        }

        // One line for what the element shows.
        public static string Describe(Element element)
        {
            switch (element)
            {
                case Cell cell:
                    return "row: " + string.Join(" | ", Items(cell is ViewCell viewCell ? viewCell.View : (Element)cell).Select(Describe));
                case ChartView chart:
                    // Each bar's label and value; "green" where the page marks a met goal.
                    return "chart: " + string.Join(" | ", (chart.Chart?.Entries ?? new List<Microcharts.Entry>()).Select(bar =>
                        bar.Label + " " + bar.ValueLabel + (bar.Color == SKColor.Parse("#008000") ? " green" : "")));
                case SKCanvasView canvas:
                    return "drawing: " + SaveDrawing(canvas);
                case WebView web:
                    return "page: " + Regex.Replace((web.Source as HtmlWebViewSource)?.Html ?? "", "<[^>]*>", " ").Trim();
                case Picker picker:
                    return $"picker '{picker.Title}': {picker.SelectedItem}";
                case DatePicker date:
                    return "date: " + date.Date.ToString("yyyy-MM-dd");
                case TimePicker time:
                    return "time: " + time.Time;
                case InputView input:
                    string placeholder = (input as Entry)?.Placeholder;
                    return $"entry '{placeholder}': {input.Text}";
            }
            object text = element.GetType().GetProperty("Text")?.GetValue(element);
            object isChecked = element.GetType().GetProperty("IsChecked")?.GetValue(element);
            string name = element is Label ? "" : element.GetType().Name.ToLowerInvariant() + ": ";
            string source = element is Image image ? image.Source?.ToString() : null;
            return name + (text ?? source ?? element.StyleId) + (isChecked is bool b ? (b ? " [x]" : " [ ]") : "");
        }

        // The canvas's last drawing as a PNG file in the temp folder; its path. A canvas not
        // painted yet is painted now, as a phone paints a view when it first shows it.
        private static string SaveDrawing(SKCanvasView canvas)
        {
            if (canvas.LastSurface == null)
            {
                canvas.InvalidateSurface();
            }
            string path = Path.Combine(Path.GetTempPath(), "phone-" + (canvas.StyleId ?? "canvas") + ".png");
            using (SKImage image = canvas.LastSurface.Snapshot())
            using (SKData png = image.Encode(SKEncodedImageFormat.Png, 100))
            using (FileStream file = File.Create(path))
            {
                png.SaveTo(file);
            }
            return path;
        }

        // A finger's tap: a button is clicked, a list row tapped, anything else gets its tap
        // gestures, or those of the nearest parent that has some.
        public static void Tap(Element element)
        {
            if (element is Button button)
            {
                ((IButtonController)button).SendClicked();
                return;
            }
            if (element is Cell cell && cell.Parent is ListView list)
            {
                list.NotifyRowTapped(list.TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext), cell);
                return;
            }
            Element target = element;
            while (target != null && !Taps(target).Any())
            {
                target = target.Parent;
            }
            foreach (TapGestureRecognizer tap in Taps(target).ToList())
            {
                tap.SendTapped((View)target);
            }
        }

        // Typing into an entry, or choosing a picker's item (its index), a date or a time.
        public static void Enter(Element element, string value)
        {
            switch (element)
            {
                case InputView input:
                    input.Text = value;
                    break;
                case Picker picker:
                    picker.SelectedIndex = int.Parse(value);
                    break;
                case DatePicker date:
                    date.Date = DateTime.Parse(value);
                    break;
                case TimePicker time:
                    time.Time = TimeSpan.Parse(value);
                    break;
            }
        }

        private static IEnumerable<TapGestureRecognizer> Taps(Element element)
        {
            return (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>() ?? Enumerable.Empty<TapGestureRecognizer>();
        }
    }
}
