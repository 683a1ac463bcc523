/*
 * Derives from MemoryStream without adding behavior; each constructor only forwards to the
 * matching base constructor.
 */
using System.ComponentModel;
using System.IO;

namespace Fenvovia.Libs.Base.Helpers.IO
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poMemoryStream : MemoryStream
    {
        public poMemoryStream() : base()
        {
        }

        public poMemoryStream(byte[] buffer) : base(buffer)
        {
        }
    }
}
