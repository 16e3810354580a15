/*
 * Runs an external program for COM callers by joining a folder and file name into one path,
 * starting it with the given argument string and blocking until it exits.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;

namespace Vallevan.Proxies
{
    [ComVisible(true),
    Guid("6C152493-4E6F-445b-AF1C-38CD24CF2251")]
    public interface IExeProxy
    {
        bool Execute(string exeName, string exePath, string parameters); // exe name, exe path and params
    }

    [ComVisible(true)]
    [Guid("69EB9631-1C95-4efe-8701-CC5C7AB6C1A6")]
    public class ExecutableProxy: IExeProxy
    {
        public ExecutableProxy()
        {
        }

        public bool Execute(string exeName, string exePath, string parameters)
        {
            string executableFullPath = Path.Combine(exePath, exeName);

            Process process = Process.Start(executableFullPath, parameters);

            // The result does not depend on the process's exit code.
            process.WaitForExit();

            return true; // OK
        }
    }
}
