namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	/// <summary>
	/// Content control that shows a red border and an icon while ErrorText is not empty.
	/// </summary>
	[TemplatePart(Name = ErrorBorderElement, Type = typeof(Border))]
	[TemplatePart(Name = ErrorIconElement, Type = typeof(Image))]
	public class ErrorPanel : ContentControl
	{
		private const string ErrorBorderElement = "ErrorBorder";
		private const string ErrorIconElement = "ErrorIcon";

		public ErrorPanel()
		{
			DefaultStyleKey = typeof(ErrorPanel);
		}

		#region Visual Properties

		private Border ErrorBorder { get; set; }

		private Image ErrorIcon { get; set; }

		#endregion

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Template parts may be missing, so both may be null and are checked before use.
			ErrorBorder = GetTemplateChild(ErrorBorderElement) as Border;
			ErrorIcon = GetTemplateChild(ErrorIconElement) as Image;
			if (ErrorIcon != null && _iconDock.HasValue)
			{
				DockPanel.SetDock(ErrorIcon, _iconDock.Value);
			}

			SetErrorState();
		}

		#region ErrorText

		public string ErrorText
		{
			get { return (string)GetValue(ErrorTextProperty); }
			// The change callback refreshes the error state, so a value set by a binding, a style or
			// SetValue shows too.
			set { SetValue(ErrorTextProperty, value); }
		}

		public static readonly DependencyProperty ErrorTextProperty =
			DependencyProperty.Register("ErrorText", typeof(string), typeof(ErrorPanel),
				new PropertyMetadata(null, (dependencyObject, e) => ((ErrorPanel)dependencyObject).SetErrorState()));

		private void SetErrorState()
		{
			if (string.IsNullOrEmpty(ErrorText))
			{
				if (ErrorIcon != null)
				{
					ErrorIcon.Visibility = Visibility.Collapsed;
				}

				if (ErrorBorder != null)
				{
					ErrorBorder.BorderBrush = Brushes.Transparent;
				}
			}
			else
			{
				if (ErrorIcon != null)
				{
					ErrorIcon.Visibility = Visibility.Visible;
				}
				if (ErrorBorder != null)
				{
					ErrorBorder.BorderBrush = Brushes.Red;
				}
			}
		}

		#endregion

		#region IconDock

		private Dock? _iconDock;

		public Dock IconDock
		{
			// A dock set before the template is applied, or with no icon part, is kept and passed to
			// the icon part when it comes; until then the default template's Right is read.
			get { return ErrorIcon != null ? DockPanel.GetDock(ErrorIcon) : _iconDock ?? Dock.Right; }
			set
			{
				_iconDock = value;
				if (ErrorIcon != null)
				{
					DockPanel.SetDock(ErrorIcon, value);
				}
			}
		}

		#endregion

		#region ShowingError

		public bool ShowingError
		{
			get { return !string.IsNullOrEmpty(ErrorText); }
		}

		#endregion
	}
}
