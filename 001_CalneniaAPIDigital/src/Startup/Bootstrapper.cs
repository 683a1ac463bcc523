namespace Startup
{
  /// <summary>
  /// Start-up call of the obfuscated build; nothing to prepare in this one.
  /// </summary>
  internal static class Bootstrapper
  {
    internal static void Warmup()
    {
    }
  }
}
