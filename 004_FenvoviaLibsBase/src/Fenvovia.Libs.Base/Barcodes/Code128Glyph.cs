using System;

namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Represent a single barcode character as a series o bars or spaces
    /// </summary>
    public class Code128Glyph : MultisetGlyph
    {
        /// <summary>
        /// The special Glyphs FNC1, FNC2...FNC4
        /// </summary>
        private Code128SpecialGlyph[] specialGlyph;

        /// <summary>
        /// Get the special glyph sorted by set
        /// </summary>
        /// <param name="set"></param>
        /// <returns></returns>
        public Code128SpecialGlyph GetSpecialBySet(int set)
        {
            // Valid sets are zero through Length minus one; anything else throws
            // ArgumentOutOfRangeException carrying the rejected value.
            if (set < 0 || set >= specialGlyph.Length)
            {
                throw new ArgumentOutOfRangeException("set", set, "set out of range.");
            }
            return specialGlyph[set];
        }
    }
}
