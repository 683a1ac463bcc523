namespace Fenvovia.Libs.Base.Barcodes
{
    /// <summary>
    /// Base class of the factories that give the glyphs of a symbology (see FactoryChecksum)
    /// </summary>
    public abstract class GlyphFactory
    {
    }
}
