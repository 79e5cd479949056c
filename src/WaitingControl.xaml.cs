/*
 * Busy indicator that draws a ring of small circles on AnimationCanvas and spins them with a
 * storyboard while there is text to show. The text is the caption followed by the pending
 * messages, each stored under the tag object that AddMessage returns. Each change to the caption
 * or the messages calls Rebuild, which rewrites WorkingMessage and sets Active from whether the
 * text is empty. Active in turn shows and resumes, or hides and pauses, the animation, and lifts
 * the control above its siblings in a Panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;


namespace BelneLia.Visualisation.Controls.Dialogs
{
    public partial class WaitingControl : UserControl, IWaitingControl
    {
        public WaitingControl()
        {
            InitializeComponent();

            Color startColour = (Color)Resources["AspenGoldColour"];
            Color endColour = (Color)Resources["AspenGreenColour"];

            // Both values are the canvas half-width less half a circle, because Canvas.SetLeft
            // places top-left corners. With a Width of 40 they are 17.5, so lefts range from 0 to
            // 35 and each circle stays inside the canvas. Width must be set explicitly, since an
            // unset Width is NaN.
            double radius = AnimationCanvas.Width / 2 - _circleSize / 2.0;
            double centre = AnimationCanvas.Width / 2 - _circleSize / 2.0;

            double step = 2 * Math.PI / _number;
            // At i = 7 the weights are 7 and 7 out of 14, giving the halfway blend.
            for (int i = 0; i < _number; i++)
            {
                // The weights total _number - 1 and are divided by it, so index 0 is all green and
                // the last index all gold.
                Ellipse circle = new Ellipse()
                {
                    Height = _circleSize,
                    Width = _circleSize,
                    Stroke = new SolidColorBrush(Color.FromArgb(
                        (byte)((startColour.A * i + endColour.A * (_number - 1 - i)) / (_number - 1)),
                        (byte)((startColour.R * i + endColour.R * (_number - 1 - i)) / (_number - 1)),
                        (byte)((startColour.G * i + endColour.G * (_number - 1 - i)) / (_number - 1)),
                        (byte)((startColour.B * i + endColour.B * (_number - 1 - i)) / (_number - 1))))
                };
                // Index 0 sits at the left-most point; since screen y grows downward, later
                // indices run counter-clockwise, 24 degrees apart for 15 circles.
                Canvas.SetLeft(circle, centre - radius * Math.Cos(i * step));
                Canvas.SetTop(circle, centre + radius * Math.Sin(i * step));

                AnimationCanvas.Children.Add(circle);
            }

            // The storyboard starts running at once while _active is true; Active later pauses or
            // resumes it. Begin() has no element to look a target name up in, so the animation is
            // given its target itself.
            Storyboard.SetTarget(RotationStoryboard.Children[0], Rotation);
            RotationStoryboard.Begin();
        }

        /// <summary>
        /// The XAML compiler makes no field for a name inside Resources, so the storyboard is read
        /// by its key.
        /// </summary>
        private Storyboard RotationStoryboard
        {
            get { return (Storyboard)AnimationCanvas.Resources["RotationStoryboard"]; }
        }

        /// <summary>
        /// Must stay at least 2, because the colour blend divides by _number - 1.
        /// </summary>
        private readonly int _number = 15;
        private readonly int _circleSize = 5;

        #region IWaitingControl Members

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;

                Rebuild();
            }
        }
        private string _caption;

        /// <summary>
        /// A fresh object keys each call, so two identical message strings are still held and
        /// removed separately.
        /// </summary>
        public object AddMessage(string message)
        {
            object tag = new object();

            lock (_syncLock)
            {
                _pending.Add(tag, message);
            }

            Rebuild();

            return tag;
        }

        /// <summary>
        /// A null tag drops every message; an unknown tag changes nothing, yet the text is rebuilt
        /// either way.
        /// </summary>
        public void RemoveMessage(object tag)
        {
            lock (_syncLock)
            {
                if (tag == null)
                {
                    _pending.Clear();
                }
                else
                {
                    _pending.Remove(tag);
                }
            }

            Rebuild();
        }

        public void Clear()
        {
            RemoveMessage(null);

            Caption = null;
        }

        private void Rebuild()
        {
            // A null caption gives an empty builder, so the text starts with the first message.
            StringBuilder builder = new StringBuilder(_caption);

            lock (_syncLock)
            {
                // CRLF is added only once text exists, so caption "Loading" with messages "A" and
                // "B" gives three lines, the messages in dictionary enumeration order.
                foreach(string message in _pending.Values)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append("\r\n");
                    }

                    builder.Append(message);
                }
            }

            WorkingMessage.Text = builder.ToString();

            Active = builder.Length > 0;
        }

        private Dictionary<object, string> _pending = new Dictionary<object, string>();
        private object _syncLock = new object();

        public bool Active
        {
            get { return _active; }
            set
            {
                if (_active != value)
                {
                    _active = value;

                    if (_active)
                    {
                        Visibility = System.Windows.Visibility.Visible;
                        RotationStoryboard.Resume();

                        Panel parent = Parent as Panel;
                        if (parent != null)
                        {
                            // If siblings have z-indices 0 and 3, this control gets 4; if there
                            // are no siblings, or all are negative, its z-index is left alone.
                            int maxZ = -1;

                            foreach (object child in parent.Children)
                            {
                                if (child != this)
                                {
                                    maxZ = Math.Max(maxZ, Panel.GetZIndex(child as UIElement));
                                }
                            }

                            if (maxZ >= 0)
                            {
                                Panel.SetZIndex(this, maxZ + 1);
                            }
                        }
                    }
                    else
                    {
                        // Hidden keeps the control's layout space, so surrounding elements do not
                        // move.
                        Visibility = System.Windows.Visibility.Hidden;
                        RotationStoryboard.Pause();
                    }
                }
            }
        }
        /// <summary>
        /// Starts true to match the storyboard begun in the constructor, so the first Rebuild with
        /// empty text is a real change that hides the control and pauses the animation.
        /// </summary>
        private bool _active = true;

        #endregion
    }
}
