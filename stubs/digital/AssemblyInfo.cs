// Stand-in for the version resource of the native recognition engine digital-x64.dll:
// DigitalDocument.DigitalVersion reads the file version of <assembly dir>/digital-x64.dll.
using System.Reflection;

[assembly: AssemblyTitle("Calnenia.Digital engine (stand-in)")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
