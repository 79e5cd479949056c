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

		public Dock IconDock
		{
			// Reads the dock of the icon part, which is only set once the template is applied.
			get { return DockPanel.GetDock(ErrorIcon); }
			set { DockPanel.SetDock(ErrorIcon, value); }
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
