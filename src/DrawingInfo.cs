/*
 * Groups an optional font with a foreground and a background colour and takes ownership of them,
 * so Dispose and the setters dispose what they hold. The single-colour constructors put one
 * ColourInfo in both slots. The code tracks that sharing so the object is disposed only once and
 * is not disposed while the other slot still uses it. Any field may be null, since the
 * parameterless and partial constructors leave some slots unset.
 */
using System;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    public class DrawingInfo : IDisposable
    {
        private FontInfo _font;
        private ColourInfo _foreground;
        private ColourInfo _background;
        private bool _disposed;

        ~DrawingInfo()
        {
            Dispose(false);
        }

        public DrawingInfo()
        {
        }

        public DrawingInfo(FontInfo font)
        {
            this._font = font;
        }

        /// <summary>
        /// Both slots refer to the same object, not copies; the disposal logic below relies on this
        /// reference equality.
        /// </summary>
        public DrawingInfo(ColourInfo colour)
        {
            this._foreground = colour;
            this._background = colour;
        }

        public DrawingInfo(ColourInfo foreground, ColourInfo background)
        {
            this._foreground = foreground;
            this._background = background;
        }

        public DrawingInfo(FontInfo font, ColourInfo colour)
        {
            this._font = font;
            this._foreground = colour;
            this._background = colour;
        }
        
        public DrawingInfo(FontInfo font, ColourInfo foreground, ColourInfo background)
        {
            this._font = font;
            this._foreground = foreground;
            this._background = background;
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    if(this._font!=null)
                    {
                        this._font.Dispose();
                        this._font=null;
                    }
                    if (this._foreground != null)
                    {
                        // For a shared colour, clearing background first stops the next block from
                        // disposing the same object a second time.
                        if (this._foreground == _background)
                        {
                            this._background = null;
                        }
                        this._foreground.Dispose();
                        this._foreground = null;
                    }
                    if (this._background != null)
                    {
                        this._background.Dispose();
                        this._background = null;
                    }
                }
                this._disposed = true;
            }
        }
        #endregion

        public FontInfo Font
        {
            get { return _font; }
            set 
            {
                // The old font is disposed when it is replaced, so a FontInfo replaced through
                // this setter must not be used elsewhere afterwards.
                if (this._font != value)
                {
                    if (this._font != null)
                    {
                        this._font.Dispose();
                    }
                    this._font = value;
                }
            }
        }

        public ColourInfo Foreground
        {
            get { return _foreground; }
            set 
            {
                if (this._foreground != value)
                {
                    // An old foreground that is also the background stays alive, because the
                    // background slot still refers to it.
                    if (this._foreground != null && this._foreground!= this._background)
                    {
                        this._foreground.Dispose();
                    }
                    this._foreground = value;
                }
            }
        }
        public ColourInfo Background
        {
            get { return _background; }
            set 
            {
                if (this._background != value)
                {
                    // Compares the two current slots before the swap; if they hold the same object
                    // it is kept, since the foreground still uses it.
                    if (this._background != null && this._foreground != this._background)
                    {
                        this._background.Dispose();
                    }
                    this._background = value;
                }
            }
        }
    }
}
