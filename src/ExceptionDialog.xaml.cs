namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System;
	using System.Globalization;
	using System.Text;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Interop;

	/// <summary>
	/// Dialog for showing exceptions.
	/// </summary>
	public partial class ExceptionDialog
	{

		/// <summary>
		/// Marker caption that CreateDialog replaces with the UnexpectedError resource.
		/// </summary>
		private const string _unexpected = "{C4C53DF2-F332-4377-942E-98C10A13D320}";

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionDialog"/> class.
		/// </summary>
		public ExceptionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the dialog for a given exception, with default captions.
		/// </summary>
		/// <param name="Parent">The parent WPF form.</param>
		/// <param name="e">The exception to display the information for.</param>
		public static void ShowDlg(Window Parent, Exception e)
		{
			// Uses the exception message as the main text.
			ShowDlg(Parent, _unexpected, e.Message, e);
		}

		/// <summary>
		/// Shows the dialog for a given exception, with default captions.
		/// </summary>
		/// <param name="Parent">The parent form.</param>
		/// <param name="e">The exception to display the information for.</param>
		public static void ShowDlg(System.Windows.Forms.Control Parent, Exception e)
		{
			ShowDlg(Parent, _unexpected, e.Message, e);
		}

		/// <summary>
		/// Shows the dialog for a given exception.
		/// </summary>
		/// <param name="Parent">The parent WPF form.</param>
		/// <param name="caption">Caption for dialog frame.</param>
		/// <param name="text">Text to display in exception text box.</param>
		/// <param name="e">The exception to display the information for.</param>
		public static void ShowDlg(Window Parent, string caption, string text, Exception e)
		{
			var d = CreateDialog(caption, text, e);

			d.Owner = Parent;
			d.ShowDialog();
		}

		/// <summary>
		/// Shows the dialog for a given exception.
		/// </summary>
		/// <param name="Parent">The parent form.</param>
		/// <param name="caption">Caption for dialog frame.</param>
		/// <param name="text">Text to display in exception text box.</param>
		/// <param name="e">The exception to display the information for.</param>
		public static void ShowDlg(System.Windows.Forms.Control Parent, string caption, string text, Exception e)
		{
			var d = CreateDialog(caption, text, e);

			var wih = new WindowInteropHelper(d);
			// Makes the Windows Forms control the owner through its window handle, since WPF Owner
			// takes only a Window.
			wih.Owner = Parent.Handle;
			d.ShowDialog();
		}

		private static ExceptionDialog CreateDialog(string caption, string text, Exception e)
		{
			var d = new ExceptionDialog();

			// Only the exact marker string is swapped for the resource text.
			d.Title = caption == _unexpected ? (string)d.FindResource("UnexpectedError") : caption;
			d.tbExceptionText.Text = text;
			if (e != null)
			{
				d.tbMessage.Text = e.Message;
				d.tbSource.Text = e.Source;
				d.tbStackTrace.Text = e.StackTrace;
				if (e.InnerException != null)
				{
					d._innerException = e.InnerException;
					d.tbInnerExceptionText.Text = e.InnerException.Message;
				}
				else
				{
					// Hides the clickable inner-exception row when there is no inner exception.
					d.spInnerException.Visibility = Visibility.Collapsed;
				}
				d.eDetails.IsExpanded = false;
				d.eDetails.Visibility = Visibility.Visible;
			}
			else
			{
				// Without an exception only the text is shown, with no details section.
				d.eDetails.Visibility = Visibility.Collapsed;
			}
			return d;
		}

		/// <summary>
		/// Shows the dialog for no actual exception, but where you know the error message, type of exception, and stack trace.
		/// </summary>
		/// <param name="Parent">The parent WPF form.</param>
		/// <param name="caption">Caption for dialog.</param>
		/// <param name="text">Text to display in the exception message text box.</param>
		/// <param name="message">Message to display as the exception message.</param>
		/// <param name="source">Type of exception to display as exception type.</param>
		/// <param name="stackTrace">Stack trace to display in stack trace box.</param>
		public static void ShowDlg(Window Parent, string caption, string text, string message, string source, string stackTrace)
		{
			var d = CreateDialog(caption, text, message, source, stackTrace);

			d.Owner = Parent;
			d.ShowDialog();
		}

		/// <summary>
		/// Shows the dialog for no actual exception, but where you know the error message, type of exception, and stack trace.
		/// </summary>
		/// <param name="Parent">The parent form.</param>
		/// <param name="caption">Caption for dialog.</param>
		/// <param name="text">Text to display in the exception message text box.</param>
		/// <param name="message">Message to display as the exception message.</param>
		/// <param name="source">Type of exception to display as exception type.</param>
		/// <param name="stackTrace">Stack trace to display in stack trace box.</param>
		public static void ShowDlg(System.Windows.Forms.Control Parent, string caption, string text, string message, string source, string stackTrace)
		{
			var d = CreateDialog(caption, text, message, source, stackTrace);

			var wih = new WindowInteropHelper(d);
			wih.Owner = Parent.Handle;
			d.ShowDialog();
		}

		private static ExceptionDialog CreateDialog(string caption, string text, string message, string source, string stackTrace)
		{
			// No exception object is kept here, so the inner-exception row stays hidden and Copy
			// adds no inner exceptions.
			return new ExceptionDialog
				{
					Title = caption,
					tbExceptionText = { Text = text },
					tbMessage = { Text = message },
					tbSource = { Text = source },
					tbStackTrace = { Text = stackTrace },
					spInnerException = { Visibility = Visibility.Collapsed },
					eDetails =
						{
							IsExpanded = false,
							Visibility = Visibility.Visible
						},
				};
		}

		#region InnerException Handling
		/// <summary>
		/// The InnerException of the exception.
		/// </summary>
		private Exception _innerException;
		/// <summary>
		/// Whether we should process a left-mouse-click and up sequence as a request to show the inner exception details.
		/// </summary>
		private bool _innerExceptionClick;

		/// <summary>
		/// A click counts only when the button goes down and up on the text without the mouse
		/// leaving it in between.
		/// </summary>
		private void tbInnerException_MouseDown(object sender, MouseButtonEventArgs e)
		{
			_innerExceptionClick = true;
		}

		private void tbInnerException_MouseLeave(object sender, MouseEventArgs e)
		{
			_innerExceptionClick = false;
		}

		private void tbInnerException_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (_innerExceptionClick && _innerException != null)
			{
				// Opens a nested dialog owned by this one for the inner exception, which can in
				// turn open its own inner exception.
				ShowDlg(this, Title, (string)FindResource("InnerExceptionCaption"), _innerException);
			}
			_innerExceptionClick = false;
		}
		#endregion


		private void bOK_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void bCopy_Click(object sender, RoutedEventArgs e)
		{
			var sb = new StringBuilder();
			// Invariant culture keeps the copied text layout independent of the user's culture.
			sb.Append(string.Format(CultureInfo.InvariantCulture, "{0}\r\n\r\nException message: {1}\r\nException source: {2}\r\nStack trace: {3}\r\n",
			                        tbExceptionText.Text,
			                        tbMessage.Text,
			                        tbSource.Text,
			                        tbStackTrace.Text));
			if (_innerException != null)
			{
				CopyInnerException(sb, _innerException);
			}
			Clipboard.SetText(sb.ToString(), TextDataFormat.UnicodeText);
		}

		/// <summary>
		/// Appends each nested inner exception in turn, from outermost to innermost.
		/// </summary>
		private void CopyInnerException(StringBuilder sb, Exception innerException)
		{
			sb.Append(string.Format(CultureInfo.InvariantCulture, "\r\nInner Exception:\r\nException message: {0}\r\nException source: {1}\r\nStack trace: {2}\r\n",
			                        innerException.Message,
			                        innerException.Source,
			                        innerException.StackTrace));
			if (innerException.InnerException != null)
			{
				CopyInnerException(sb, innerException.InnerException);
			}
		}
	}
}
