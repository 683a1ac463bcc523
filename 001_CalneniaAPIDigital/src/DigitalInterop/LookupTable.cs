using System;
using System.Collections.Generic;

namespace DigitalInterop
{
  /// <summary>
  /// String table of the obfuscated build, read by offset.
  /// Offset 0 is the access key of the recognition engine, which the engine checks: it is not shipped here and stays empty.
  /// </summary>
  internal static class LookupTable
  {
    private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
    {
      { 0, "" },
      { 256, "digital-x64.dll" },
      { 290, "digital-x86.dll" },
      { 324, "The engine returned no error text." },
      { 398, "The engine returned no configuration for country " },
      { 498, "The engine returned no configuration for file " },
      { 584, "The engine returned no result for " },
      { 642, "The engine returned no result for text starting " },
      { 734, "The engine returned no thumbnail for " },
      { 814, "The engine returned no image for " },
      { 866, "The engine returned no job key for " },
      { 940, "The engine returned no result for job " },
      { 1010, "Text recognition returned no result for text = {0}" },
      { 1108, Environment.NewLine },
    };

    internal static string ACggYHpWQ4(int offset)
    {
      return strings[offset];
    }
  }
}
