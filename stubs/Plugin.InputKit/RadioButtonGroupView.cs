// Stand-in for the Plugin.InputKit package (not served by any registry here): the layout that
// makes the radio buttons inside it one group, of which at most one is checked.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButtonGroupView : StackLayout
    {
        // Unchecks every radio button of this group except the one given. Radio buttons inside a
        // nested group belong to that group instead.
        internal void UncheckOthers(RadioButton checkedButton)
        {
            foreach (var button in ButtonsOf(this))
            {
                if (button != checkedButton)
                {
                    button.IsChecked = false;
                }
            }
        }

        private static IEnumerable<RadioButton> ButtonsOf(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is RadioButton button)
                {
                    yield return button;
                }
                else if (!(child is RadioButtonGroupView))
                {
                    foreach (var inner in ButtonsOf(child))
                    {
                        yield return inner;
                    }
                }
            }
        }
    }
}
