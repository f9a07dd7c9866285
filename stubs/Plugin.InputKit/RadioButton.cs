// Stand-in for the Plugin.InputKit package (not served by any registry here): a radio button with
// a text. Checking it (by a tap or by setting IsChecked to true) counts as a click: it raises
// Clicked and Checked and unchecks the other radio buttons of its RadioButtonGroupView.
using System;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButton : StackLayout
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false,
                BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButton), null);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RadioButton), Color.Default);

        public static readonly BindableProperty TextFontSizeProperty =
            BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(RadioButton), 14.0);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(RadioButton), null);

        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(RadioButton), Color.Default);

        public static readonly BindableProperty CircleColorProperty =
            BindableProperty.Create(nameof(CircleColor), typeof(Color), typeof(RadioButton), Color.Default);

        public RadioButton()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsChecked = true;
            GestureRecognizers.Add(tap);
        }

        public event EventHandler Clicked;

        public event EventHandler Checked;

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double TextFontSize
        {
            get => (double)GetValue(TextFontSizeProperty);
            set => SetValue(TextFontSizeProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public Color CircleColor
        {
            get => (Color)GetValue(CircleColorProperty);
            set => SetValue(CircleColorProperty, value);
        }

        // Bindable properties call this only when the value really changes; unchecking raises
        // nothing.
        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (RadioButton)bindable;
            if (!(bool)newValue)
            {
                return;
            }
            button.FindGroup()?.UncheckOthers(button);
            button.Clicked?.Invoke(button, EventArgs.Empty);
            button.Checked?.Invoke(button, EventArgs.Empty);
        }

        private RadioButtonGroupView FindGroup()
        {
            for (var element = Parent; element != null; element = element.Parent)
            {
                if (element is RadioButtonGroupView group)
                {
                    return group;
                }
            }
            return null;
        }
    }
}
