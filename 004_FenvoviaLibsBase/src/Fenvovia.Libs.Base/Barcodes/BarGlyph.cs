namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Class that represents a Simple Bar Glyph
    /// </summary>
    public class BarGlyph : Glyph, IBarGlyph
    {
        /// <summary>
        /// The encoding for the bars (1 bar with, 2 bar with, etc)
        /// </summary>
        private short bitEncoding;

        /// <summary>
        /// Construct a BarGlyph
        /// </summary>
        /// <param name="character">Character that identifies this glyph</param>
        /// <param name="bitEncoding">The encoding of the bars</param>
        public BarGlyph(char character, short bitEncoding)
            : base(character)
        {
            // Stored as given with no range check; the field is set only here, so the value is
            // fixed for the glyph's lifetime.
            this.bitEncoding = bitEncoding;
        }

        /// <summary>
        /// Exposes the bitEncoding Read Only
        /// </summary>
        public short BitEncoding
        {
            get
            {
                return bitEncoding;
            }
        }
    }
}
