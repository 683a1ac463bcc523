namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Represent a Barcode character as a series of bars
    /// </summary>
    public class BinaryPitchGlyph : BarGlyph, IBinaryPitchGlyph
    {
        /// <summary>
        /// The encoding for the widths of the bars (1 bar width, 2 bar width, etc)
        /// </summary>
        private short widthEncoding;

        /// <summary>
        /// Construct a BinaryPitchGlyph
        /// </summary>
        /// <param name="character">Character that identifies this glyph</param>
        /// <param name="bitEncoding">The encoding of the bars</param>
        /// <param name="widthEncoding">The encoding of the widths of the bars</param>
        public BinaryPitchGlyph(char character, short bitEncoding, short widthEncoding)
            : base(character, bitEncoding)
        {
            // The bar pattern goes to the base; only the width pattern is kept here. Neither value
            // is checked, and neither changes after construction.
            this.widthEncoding = widthEncoding;
        }

        /// <summary>
        /// Exposes the widthEncoding Read Only
        /// </summary>
        public short WidthEncoding
        {
            get
            {
                return widthEncoding;
            }
        }
    }
}
