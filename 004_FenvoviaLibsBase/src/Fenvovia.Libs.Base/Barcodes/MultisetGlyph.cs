namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Base class of the glyphs that stand for a different character in each character set of the symbology
    /// (Code128Glyph), so that no single character identifies them
    /// </summary>
    public abstract class MultisetGlyph : Glyph
    {
        /// <summary>
        /// Construct a MultisetGlyph
        /// </summary>
        protected MultisetGlyph()
            : base(char.MinValue)
        {
        }
    }
}
