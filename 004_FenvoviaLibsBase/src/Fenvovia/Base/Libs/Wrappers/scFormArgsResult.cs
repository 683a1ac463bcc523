/*
 * Holds a Boolean OK flag together with a poFormArgs instance. Both are plain read-write
 * properties with no checks, so Args may be null whatever OK holds.
 */
namespace Fenvovia.Libs.Base.Script.Wrappers
{
    public class scFormArgsResult
    {
        private bool m_bOK;
        private Interfaces.poFormArgs m_FormArgs;

        public bool OK
        {
            get
            {
                return this.m_bOK;
            }

            set
            {
                this.m_bOK = value;
            }
        }


        public Fenvovia.Libs.Base.Interfaces.poFormArgs Args
        {
            get
            {
                return m_FormArgs;
            }

            set
            {
                m_FormArgs = value;
            }
        }
    }
}
