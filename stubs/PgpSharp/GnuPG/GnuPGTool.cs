// Stand-in for the PgpSharp library (not served by any package registry): runs gpg in batch mode.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace PgpSharp.GnuPG
{
    public static class GnuPGConfig
    {
        static string _gnuPGExePath = FindOnPath();

        /// <summary>
        /// Full path of gpg; by default the one found on the PATH, null when there is none.
        /// </summary>
        public static string GnuPGExePath
        {
            get { return _gnuPGExePath; }
            set { _gnuPGExePath = value; }
        }

        static string FindOnPath()
        {
            var name = Path.DirectorySeparatorChar == '\\' ? "gpg.exe" : "gpg";
            var folders = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator);
            return folders.Where(f => f.Length > 0)
                .Select(f => Path.Combine(f, name))
                .FirstOrDefault(File.Exists);
        }
    }

    public class GnuPGTool : IPgpTool
    {
        public void ProcessData(FileDataInput input)
        {
            if (GnuPGConfig.GnuPGExePath == null)
            {
                throw new PgpException("GnuPG was not found.");
            }

            var arguments = "--batch --yes --no-tty ";
            string passphrase = null;
            if (input.Operation == DataOperation.Encrypt)
            {
                if (input.AlwaysTrustPublicKey)
                {
                    arguments += "--trust-model always ";
                }
                arguments += $"--recipient {Quote(input.Recipient)} --output {Quote(input.OutputFile)} --encrypt {Quote(input.InputFile)}";
            }
            else
            {
                passphrase = ToPlainText(input.Passphrase);
                arguments += $"--pinentry-mode loopback --passphrase-fd 0 --output {Quote(input.OutputFile)} --decrypt {Quote(input.InputFile)}";
            }

            var startInfo = new ProcessStartInfo(GnuPGConfig.GnuPGExePath, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (var gpg = Process.Start(startInfo))
            {
                if (passphrase != null)
                {
                    gpg.StandardInput.WriteLine(passphrase);
                }
                gpg.StandardInput.Close();
                var output = gpg.StandardOutput.ReadToEndAsync();
                var error = gpg.StandardError.ReadToEnd();
                gpg.WaitForExit();
                output.Wait();

                if (gpg.ExitCode != 0)
                {
                    throw new PgpException(error.Trim());
                }
            }
        }

        /// <summary>
        /// Quotes one argument; gpg is not a .NET program, so on Unix the backslashes the callers
        /// put in paths become slashes.
        /// </summary>
        static string Quote(string value)
        {
            value = value ?? "";
            if (Path.DirectorySeparatorChar == '/')
            {
                value = value.Replace('\\', '/');
            }
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        static string ToPlainText(SecureString secure)
        {
            if (secure == null)
            {
                return "";
            }
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
