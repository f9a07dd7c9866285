// Stand-in for the Plugin.InputKit package (not served by any registry here): a radio button with
// a text. Checking it (by a tap or by setting IsChecked to true) counts as a click: it raises
// Clicked and Checked and unchecks the other radio buttons of its RadioButtonGroupView.
using System;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButton : CheckableView
    {
        public RadioButton() : base(button => button.IsChecked = true)
        {
        }

        public event EventHandler Clicked;

        public event EventHandler Checked;

        public Color CircleColor { get; set; }

        // Unchecking raises nothing.
        protected override void OnCheckedChanged()
        {
            if (!IsChecked)
            {
                return;
            }
            for (var element = Parent; element != null; element = element.Parent)
            {
                if (element is RadioButtonGroupView group)
                {
                    group.UncheckOthers(this);
                    break;
                }
            }
            Clicked?.Invoke(this, EventArgs.Empty);
            Checked?.Invoke(this, EventArgs.Empty);
        }
    }
}
