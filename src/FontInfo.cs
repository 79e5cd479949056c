/*
 * Describes a font by name, size in device-independent units and OpenType weight, and yields a
 * System.Drawing Font for it. A font passed to the constructor is stored as given and never
 * disposed here. Otherwise WinFormFont builds a font on first read and marks it as owned, and
 * Dispose releases it.
 */
using System;
using System.Drawing;
using System.Windows;
using FontStyle = System.Drawing.FontStyle;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    public class FontInfo : IDisposable
    {
        private string _name;
        private float _size;
        private int _weight;
        private Font _winFormFont;
        /// <summary>
        /// True only when WinFormFont created the font itself; this decides whether Dispose may
        /// release it.
        /// </summary>
        private bool _ownsFont;
        private bool _disposed;

        public string Name
        {
            get { return this._name; }
        }

        public float Size
        {
            get { return this._size; }
        }

        public int Weight
        {
            get { return this._weight; }
        }

        public FontInfo(string name, float size, int weight)
        {
            this._name = name;
            this._size = size;
            this._weight = weight;
        }

        public FontInfo(Font font)
        {
            this._winFormFont = font;
            this._name = font.Name;
            // Size is kept in device-independent units, as WinFormFont reads it, so points are scaled by 96/72.
            this._size = font.SizeInPoints * 96.0f / 72.0f;
            // Only the Bold flag is read: bold maps to weight 700 and anything else to Medium,
            // which is 500.
            this._weight = (font.Style & FontStyle.Bold) == FontStyle.Bold ? FontWeights.Bold.ToOpenTypeWeight() : FontWeights.Medium.ToOpenTypeWeight();
        }

        public FontInfo(string name, float size, FontStyle style)
        {
            this._name = name;
            // The size is stored as given with no point conversion, so it should already be in
            // device-independent units.
            this._size = size;
            this._weight = (style & FontStyle.Bold) == FontStyle.Bold ? FontWeights.Bold.ToOpenTypeWeight() : FontWeights.Medium.ToOpenTypeWeight();
        }

        public Font WinFormFont
        {
            get
            {
                if (this._winFormFont == null)
                {
                    this._ownsFont = true;
                    // Converts back to points and turns weights above SemiBold (600) into Bold.
                    // For example, size 16 with weight 700 gives a 12-point bold font, while
                    // weight 500 gives a regular one.
                    this._winFormFont = new Font(_name, _size * 72.0f / 96.0f, _weight > FontWeights.SemiBold.ToOpenTypeWeight() ? FontStyle.Bold : FontStyle.Regular);
                }
                return this._winFormFont;
            }
        }

        ~FontInfo()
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
                if (disposing)
                {
                    if (this._winFormFont != null)
                    {
                        if (this._ownsFont)
                        {
                            this._winFormFont.Dispose();
                        }
                        this._winFormFont = null;
                    }
                }
                this._disposed = true;
            }
        }
        #endregion
    }

}
