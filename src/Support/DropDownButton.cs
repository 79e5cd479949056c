using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BelneLia.Visualisation.Controls.Support
{
    /// <summary>
    /// A button that shows its Content; a click opens a drop-down under it showing DropDownContent,
    /// and a second click, or a click elsewhere, closes it.
    /// </summary>
    [TemplatePart(Name = PopupElement, Type = typeof(Popup))]
    public class DropDownButton : ContentControl
    {
        internal const string PopupElement = "PART_Popup";

        public DropDownButton()
        {
            DefaultStyleKey = typeof(DropDownButton);
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(DropDownButton), null);

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _popup = GetTemplateChild(PopupElement) as Popup;
        }

        /// <summary>
        /// The popup's IsOpen is bound two way to the toggle that opens it, so the toggle is
        /// released too.
        /// </summary>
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
