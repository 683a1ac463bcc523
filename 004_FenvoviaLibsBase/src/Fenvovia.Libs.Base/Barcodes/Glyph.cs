namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Base class of all barcode glyphs: a character of the barcode
    /// </summary>
    public abstract class Glyph : IGlyph
    {
        /// <summary>
        /// Character that identifies this glyph
        /// </summary>
        private char character;

        /// <summary>
        /// Construct a Glyph
        /// </summary>
        /// <param name="character">Character that identifies this glyph</param>
        protected Glyph(char character)
        {
            this.character = character;
        }

        /// <summary>
        /// Exposes the character Read Only
        /// </summary>
        public char Character
        {
            get
            {
                return character;
            }
        }
    }
}
