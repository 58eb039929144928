/*
 * Runs the built application as a separate Mono process and steers its windows from outside with
 * the xdotool command, so the test sees only window titles and can only click. WaitForWindow polls
 * for a window by exact title and returns its id, or "" after about a minute. ClickButton clicks
 * inside the window found for a button's text, and the test checks that Retry brings back the
 * connect prompt and that Cancel ends the app.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace SuperSync.Tests
{
    public class StartTests
    {
        static string Xdotool(string args)
        {
            // stdout is read to the end before WaitForExit, so a full output pipe cannot stall the
            // child process.
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = xdotool.StandardOutput.ReadToEnd().Trim();
            xdotool.WaitForExit();
            return output;
        }

        static string WaitForWindow(string title, string notId)
        {
            // Up to 600 tries, 100 ms apart (about a minute), before giving up with "".
            for (int i = 0; i < 600; i++)
            {
                // The title is anchored with ^ and $ and placed into the pattern as is; only the
                // first id in the output is used.
                string id = Xdotool("search --name \"^" + title + "$\"").Split('\n')[0];
                // Skipping notId lets a caller wait for a new window that has the same title as
                // one already seen.
                if (id != "" && id != notId)
                {
                    return id;
                }
                Thread.Sleep(100);
            }
            return "";
        }

        static void ClickButton(string text)
        {
            // Clicks 5 pixels in from the top-left corner of the window that matches the text.
            Xdotool("mousemove --window " + WaitForWindow(text, null) + " 5 5 click 1");
        }

        [Fact]
        public void WithoutSubscriptionOrInternetTheStartAsksToConnectAndCancelEndsTheApp()
        {
            string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(SyncForm).Assembly.Location + "\"") { UseShellExecute = false };
            // Pointing XDG_DATA_HOME at a new empty folder means the app finds no data saved there
            // earlier.
            start.EnvironmentVariables["XDG_DATA_HOME"] = home;
            Process app = Process.Start(start);
            try
            {
                Assert.NotEqual("", WaitForWindow("SuperSync", null));
                string prompt = WaitForWindow("Connect to Internet", null);
                Assert.NotEqual("", prompt);
                ClickButton("Retry");
                // After Retry, a prompt with the same title but a different id must appear.
                Assert.NotEqual("", WaitForWindow("Connect to Internet", prompt));
                ClickButton("Cancel");
                Assert.True(app.WaitForExit(30000));
                // Cancel must end the app within 30 seconds with exit code 0.
                Assert.Equal(0, app.ExitCode);
            }
            finally
            {
                // Kills the app if it is still running, for example after a failed assertion.
                if (!app.HasExited)
                {
                    app.Kill();
                }
            }
        }
    }
}
