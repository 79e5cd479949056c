/*
 * Holds one ARGB colour as four bytes and hands it out as System.Drawing and WPF colours. It also
 * supplies a SolidBrush, a Pen and a WPF SolidColorBrush, each built on first read and then
 * cached. Changing any channel through its setter calls Clear, which disposes the cached GDI+
 * brush and pen and drops the WPF brush, so the next read rebuilds them from the new bytes.
 * Dispose runs the same Clear once.
 */
using System;
using System.Drawing;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    public class ColourInfo : IDisposable
    {
        private byte _a;
        private byte _r;
        private byte _g;
        private byte _b;
        private bool _disposed;
        /// <summary>
        /// Cached GDI+ objects owned by this instance. Clear disposes them, so a Brush or Pen taken
        /// earlier cannot be used after a channel change or Dispose; callers should read the
        /// property again instead of keeping it.
        /// </summary>
        private Brush _winFormBrush;
        private Pen _pen;
        private System.Windows.Media.Brush _wpfBrush;

        public ColourInfo(byte a, byte r, byte g, byte b)
        {
            this._a = a;
            this._r = r;
            this._g = g;
            this._b = b;
        }

        /// <summary>
        /// Alpha 255 makes the colour fully opaque.
        /// </summary>
        public ColourInfo(byte r, byte g, byte b)
            : this(255, r, g, b)
        {
        }

        public ColourInfo(Color color)
            : this(color.A, color.R, color.G, color.B)
        {
        }

        public ColourInfo(System.Windows.Media.Color color)
            : this(color.A, color.R, color.G, color.B)
        {
        }

        ~ColourInfo()
        {
            Dispose(false);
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
                // On the finalizer path disposing is false and Clear is skipped, leaving the GDI+
                // brush and pen to their own finalizers.
                if (disposing)
                {
                    this.Clear();
                }
                this._disposed = true;
            }
        }
        #endregion

        public void Clear()
        {
            if (this._winFormBrush != null)
            {
                this._winFormBrush.Dispose();
                this._winFormBrush = null;
            }
            if (this._pen != null)
            {
                this._pen.Dispose();
                this._pen = null;
            }
            // The WPF brush holds nothing that needs disposing here, so it is only dropped to
            // force a rebuild on the next read.
            this._wpfBrush = null;
        }

        public byte A
        {
            get { return _a; }
            set
            {
                // Writing the value already held keeps the caches; for example, setting A from 128
                // to 128 leaves the brush and pen as they are.
                if (this._a != value)
                {
                    this._a = value;
                    this.Clear();
                }
            }
        }

        public byte R
        {
            get { return _r; }
            set
            {
                if (this._r != value)
                {
                    this._r = value;
                    this.Clear();
                }
            }
        }

        public byte G
        {
            get { return _g; }
            set
            {
                if (this._g != value)
                {
                    this._g = value;
                    this.Clear();
                }
            }
        }

        public byte B
        {
            get { return _b; }
            set
            {
                if (this._b != value)
                {
                    this._b = value;
                    this.Clear();
                }
            }
        }

        public System.Drawing.Color WinFormColour
        {
            get { return System.Drawing.Color.FromArgb(_a, _r, _g, _b); }
        }

        public System.Windows.Media.Color WpfColour
        {
            get
            {
                return System.Windows.Media.Color.FromArgb(_a, _r, _g, _b);
            }
        }

        public Brush WinFormBrush
        {
            get
            {
                if (this._winFormBrush == null)
                {
                    // Built from the bytes current at first read and kept until Clear runs.
                    this._winFormBrush = new SolidBrush(this.WinFormColour);
                }
                return this._winFormBrush;
            }
        }

        public System.Windows.Media.Brush WpfBrush
        {
            get { 
            if(_wpfBrush==null)
            {
                _wpfBrush=new System.Windows.Media.SolidColorBrush(this.WpfColour);
            }
                return _wpfBrush;
            }
        }

        public Pen Pen
        {
            get
            {
                if (this._pen == null)
                {
                    this._pen = new Pen(this.WinFormColour);
                }
                return this._pen;
            }
        }
    }
}
