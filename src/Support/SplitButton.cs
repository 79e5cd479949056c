using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BelneLia.Visualisation.Controls.Support
{
    /// <summary>
    /// A button whose main part clicks as any button does, beside an arrow that opens a drop-down
    /// showing DropDownContent.
    /// </summary>
    [TemplatePart(Name = DropDownButton.PopupElement, Type = typeof(Popup))]
    public class SplitButton : Button
    {
        public SplitButton()
        {
            DefaultStyleKey = typeof(SplitButton);
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public static readonly DependencyProperty DropDownContentProperty =
            DropDownButton.DropDownContentProperty.AddOwner(typeof(SplitButton));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _popup = GetTemplateChild(DropDownButton.PopupElement) as Popup;
            if (_popup != null)
            {
                // A press inside the drop-down bubbles through the popup up to this button, where it
                // would start a click of the main part.
                _popup.MouseLeftButtonDown += (sender, e) => e.Handled = true;
            }
        }

        public void CloseDropDown()
        {
            if (_popup != null)
            {
                _popup.IsOpen = false;
            }
        }

        private Popup _popup;
    }
}
