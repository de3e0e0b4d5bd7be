/*
 * Entry point of the 64-bit detection tool. It first restricts native DLL loading to System32,
 * then requires an administrator token and a 64-bit process, exiting with a console message if any
 * of these fails. It then hooks assembly resolution to an x86 subfolder, parses the positional
 * arguments (mode, data URI, OEM name) and hands off to the verbose or JSON output mode.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using DSAArcDetect64.Output;

namespace DSAArcDetect64
{
    class Program
    {
        /// <summary>
        /// With this flag, SetDefaultDllDirectories limits the process's default DLL search path to
        /// the System32 directory.
        /// </summary>
        const int LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800;
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool SetDefaultDllDirectories(int directoryFlags);
        static void Main(string[] args)
        {
            Win32Exception w32ex = null;
            // Protect application against DLL injection attacks.
            if (!SetDefaultDllDirectories(LOAD_LIBRARY_SEARCH_SYSTEM32))
            {
                // The exception picks up the last Win32 error, but here it serves only as a
                // failure flag.
                w32ex = new Win32Exception();
            }

            if (w32ex is not null)
            {
                Console.WriteLine("Exiting since system DLL integrity cannot be enforced.");
                return;
            }

            var administrator = false;
            using (var identity = WindowsIdentity.GetCurrent())
            {
                var principal = new WindowsPrincipal(identity);
                administrator = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            if (!administrator)
            {
                Console.WriteLine("Please run as Administrator.");
                return;
            }
            if (!Environment.Is64BitProcess)
            {
                Console.WriteLine("Not running as a 64-bit process.");
                return;
            }

            // Load x86 assemblies with the file name same as the class name (must exist under the x86 folder.)
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

            Uri dataUri = null;
            if (args?.Length > 1)
            {
                try
                {
                    // An invalid URI prints a message and leaves dataUri null; detection still
                    // goes on.
                    dataUri = new Uri(args[1]);
                }
                catch
                {
                    Console.WriteLine(args[1] + " is not a valid URI.");
                }
            }

            string oemName = null;
            // The OEM name is the third argument, so a second argument must be present to pass it.
            if (args?.Length > 2)
            {
                oemName = args[2];
            }

            // Mode names compare case-insensitively, so "JSON" or "Verbose" also work.
            if (args?.Length > 0 && String.Compare(args[0], "verbose", true) == 0)
            {
                var verboseOutput = new VerboseOutput(dataUri, oemName);
                verboseOutput.RunDetection();
            }
            else if (args?.Length > 0 && String.Compare(args[0], "json", true) == 0)
            {
                var jsonOutput = new JsonOutput(dataUri, oemName);
                jsonOutput.RunDetection();
            }
            else
            {
                Console.WriteLine("Usage [verbose|json] [data uri]");
            }
        }

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var x86Dir = Path.Combine(baseDir, "x86");

            // Only the simple name is kept, so "Foo, Culture=neutral" resolves to x86\Foo.dll
            // under the executable folder. Returning null leaves the load to fail as usual.
            var assemblyName = new AssemblyName(args.Name).Name + ".dll";
            var assemblyPath = Path.Combine(x86Dir, assemblyName);

            if (File.Exists(assemblyPath))
            {
                return Assembly.LoadFrom(assemblyPath);
            }

            return null;
        }
    }
}
