/*
 * Runs an external program with no window and captured output, waits for it to exit, and reports
 * by exit code either a success message with standard output or a failure message with standard
 * error.
 */
using static FifaJiekaByToken.Util.LogHelper;
using System.Diagnostics;
using System.Threading.Tasks;

public class ShellCommandRunner
{
    public static string RunCommand(string fileName, string arguments)
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = fileName,
            Arguments = arguments,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false, // Required to redirect output
            CreateNoWindow = true // Prevent command window from showing
        };

        using (var process = new Process())
        {
            process.StartInfo = startInfo;
            process.Start();

            // Read the output (stdout and stderr)
            Task<string> errorTask = process.StandardError.ReadToEndAsync();
            // Standard error is drained asynchronously while standard output is read here, so a
            // child that fills the stderr pipe cannot stall while this thread waits on stdout.
            string output = process.StandardOutput.ReadToEnd();
            // Blocks until standard error reaches end of stream.
            string error = errorTask.Result;

            // Wait for the process to exit
            process.WaitForExit();

            // If the process was successful, return the output
            if (process.ExitCode == 0)
            {
                return "Command executed successfully.\nOutput:\n" + output;
            }
            else
            {
                // On a nonzero exit, standard output is discarded and only standard error is
                // returned.
                return "Command execution failed.\nError:\n" + error;
            }
        }
    }
}
