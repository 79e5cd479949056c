/*
 * A radio button with an ImageSource dependency property, styled by the theme style keyed to its
 * own type.
 */
namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	public class ImageRadioButton : RadioButton
	{
		public ImageRadioButton()
		{
			DefaultStyleKey = typeof(ImageRadioButton);
		}

		#region ImageSource
		public ImageSource ImageSource
		{
			get { return (ImageSource)GetValue(ImageSourceProperty); }
			set { SetValue(ImageSourceProperty, value); }
		}

		/// <summary>
		/// Registered with no metadata, so the default is null and changes run no callback.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty =
			DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageRadioButton), null);
		#endregion
	}
}
