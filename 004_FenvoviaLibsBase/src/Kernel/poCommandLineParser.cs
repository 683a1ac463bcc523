/*
 * Splits a raw command-line string into a command name and a list of classified arguments. Parse
 * has CommandLineToArgs split the text with the Windows shell32 CommandLineToArgvW function. It
 * takes the first token as Command and turns each later token into a poCommandLineParserArg of
 * kind Option or Argument. Empty input yields Command "[None]" with no arguments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poCommandLineParserArg
    {
        /// <summary>
        /// poCommandLineParserArgument
        /// </summary>
        public string Value { get; set; }
        public char Option { get; set; }
        public poCommandLineParserArgKind Kind { get; set; }
        public poCommandLineParserArg()
        {
        }
    }
    /// <summary>
    /// poCommandLineParserResult
    /// </summary>
    public class poCommandLineParserResult
    {
        public string Command { get; set; }
        public poCommandLineParserArg[] Args { get; internal set; }
        public poCommandLineParserResult()
        {
        }
    }
    public class poCommandLineParser
    {
        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        /// <summary>
        /// The constructor is private, so the parser is used only through its static Parse method.
        /// </summary>
        private poCommandLineParser()
        {
        }

        /// <summary>
        /// Arugment processor
        /// </summary>
        /// <param name="cmdLine"></param>
        /// <returns></returns>
        static private string[] CommandLineToArgs(string cmdLine)
        {
            // Null or empty text returns an empty array without calling into shell32.
            if (string.IsNullOrEmpty(cmdLine))
                return new string[] { };
            int argCount;
            IntPtr argv = CommandLineToArgvW(cmdLine, out argCount);

            // A zero pointer means the split failed, and Win32Exception picks up the error code
            // kept because the import sets SetLastError.
            if (argv == IntPtr.Zero)
                throw new Win32Exception();

            try
            {
                string[] args = new string[argCount];
                for (int i = 0; i < args.Length; i++)
                {
                    // argv points to argCount consecutive pointers, so entry i sits at byte offset
                    // i times the pointer size.
                    var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
                    args[i] = Marshal.PtrToStringUni(p);
                }
                return args;
            }
            finally
            {
                // This runs in finally, so the native block is released even if reading a string
                // throws.
                Marshal.FreeHGlobal(argv);
            }
        }
        /// <summary>
        /// Arugment parser
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        static public poCommandLineParserResult Parse(string text)
        {
            List<poCommandLineParserArg> args = new List<poCommandLineParserArg>();
            string[] parts = CommandLineToArgs(text);
            if (parts.Length == 0)
                return new poCommandLineParserResult() { Command = "[None]", Args = args.ToArray() };
            // The loop starts at 1 because parts[0] becomes the Command.
            for (int i = 1; i < parts.Length; i++)
            {
                var arg = new poCommandLineParserArg() { Kind = poCommandLineParserArgKind.Argument, Value = parts[i] };
                string token = parts[i];
                // Tokens that start with a dash and are longer than two characters become options,
                // so "-fC:\temp" gives Option 'f' and Value "C:\temp". "-x" stays a plain Argument
                // with Value "-x".
                if (token.StartsWith("-") && token.Length > 2)
                {
                    arg.Kind = poCommandLineParserArgKind.Option;
                    token = token.Remove(0, 1);
                    // The option letter is lower-cased, so "-Fname" and "-fname" both give Option
                    // 'f'.
                    arg.Option = token.ToLower()[0];
                    token = token.Remove(0, 1);
                    arg.Value = token;
                }
                args.Add(arg);
            }

            return new poCommandLineParserResult() { Command = parts[0], Args = args.ToArray() };
        }
    }
}
