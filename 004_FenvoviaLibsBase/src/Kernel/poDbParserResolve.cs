using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Query argument to be resolved by the parser
    /// </summary>
    public class poDbParserResolve
    {
        public string Type { get; set; }
        public string Command { get; set; }
        public object Value { get; set; }
        public bool Handled { get; set; }
        public poDbParserResolve()
        {
        }
    }
}
