namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Abstract base class to all checksums
    /// </summary>
    public abstract class Checksum
    {
        /// <summary>
        /// Get the checksum
        /// </summary>
        /// <param name="text">The text not compresed to calculate the checksum</param>
        /// <returns>A glyph ready to print</returns>
        public virtual Glyph[] GetChecksum(string text)
        {
            // Composite output is off by default; a subclass overriding only the two-argument
            // overload still gets this default.
            return GetChecksum(text, false);
        }

        /// <summary>
        /// Get the checksum
        /// </summary>
        /// <param name="text">The text not compresed to calculate the checksum</param>
        /// <returns>A glyph ready to print</returns>
        public virtual Glyph[] GetChecksum(string text, bool allowComposite)
        {
            // The base result is an empty array, never null, so a checksum that adds nothing
            // appends no glyphs.
            return new Glyph[0];
        }
    }

    /// <summary>
    /// Abstract base class to all checksums in which the glyphs can be gotten directly
    /// from constants.
    /// </summary>
    /// <typeparam name="T">GlyphFactory of any type, it keep the factory for later use to get the glyphs</typeparam>
    public abstract class FactoryChecksum<T> : Checksum
        where T : GlyphFactory
    {
        /// <summary>
        /// The Glyph Factory
        /// </summary>
        private T factory;

        /// <summary>
        /// Base Contructor
        /// </summary>
        /// <param name="factory">The Glyph Factory</param>
        protected FactoryChecksum(T factory)
        {
            // The factory is not null-checked; a null here only surfaces when a derived class uses
            // Factory.
            this.factory = factory;
        }

        /// <summary>
        /// Expose the glyph factory to the derived class.
        /// </summary>
        public T Factory
        {
            get
            {
                return factory;
            }
        }
    }
}
