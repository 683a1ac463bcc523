/*
 * Pairs a touch control message kind with a string-keyed dictionary of message values; the
 * constructor creates an empty dictionary, so Message is non-null until a caller replaces it,
 * possibly with null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Touch
{
    public class poTouchCtrlMessage
    {
        private poTouchCtrlMessageKind _kind;
        private Dictionary<string, object> _message;

        public poTouchCtrlMessage()
        {
            _message = new Dictionary<string, object>();
        }

        public poTouchCtrlMessageKind Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public Dictionary<string, object> Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
