/*
 * Holds four optional characters, each null until assigned, with no logic of its own.
 */
namespace Fenvovia.Libs.Base.Helpers
{
    public class poMaskRegExSymbols
    {
        public char? Number { get; set; }
        public char? Letter { get; set; }
        public char? Alphanumeric { get; set; }
        public char? Seperator { get; set; }
    }
}
