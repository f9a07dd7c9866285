// Stand-in for the Plugin.InputKit package (not served by any registry here): a check box with a
// text. Tapping it toggles IsChecked, and every change of IsChecked raises CheckChanged.
using System;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : CheckableView
    {
        public CheckBox() : base(box => box.IsChecked = !box.IsChecked)
        {
        }

        public event EventHandler CheckChanged;

        public enum CheckType
        {
            Box,
            Check,
            Cross,
            Star
        }

        public Color BorderColor { get; set; }

        public CheckType Type { get; set; }

        protected override void OnCheckedChanged()
        {
            CheckChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    // What the check box and the radio button share: a text, its look, and IsChecked, which a tap
    // changes; OnCheckedChanged runs on every real change.
    public abstract class CheckableView : StackLayout
    {
        private bool isChecked;

        protected CheckableView(Action<CheckableView> tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => tapped(this);
            GestureRecognizers.Add(tap);
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnCheckedChanged();
                }
            }
        }

        public string Text { get; set; }

        public Color TextColor { get; set; }

        public double TextFontSize { get; set; } = 14;

        public string FontFamily { get; set; }

        public Color Color { get; set; }

        protected abstract void OnCheckedChanged();
    }
}
