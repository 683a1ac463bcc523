using System;

namespace EvriVex.Helpers
{
    /// <summary>
    /// Difference of the local clock to the application server's clock (set by acConfig.RegisterGlobalVars).
    /// </summary>
    public static class ServerTime
    {
        public static TimeSpan Offset { get; set; }
    }
}
