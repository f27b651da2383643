/*
 * Runs the privacy-policy check against a local HTTP server that serves the policy page, both in
 * this process and in the example program started as a separate process. Serve starts the server
 * and points the policy host at it for the length of a test. Boot builds the scene for a player
 * who agreed before and collects every PrivacySync answer; Check adds one more answer. The server
 * reads the static status and page on each request, so a test can change the reply while it runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Example;
using Game.Managers;
using Game.UI.Dialogs;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Code = PrivacySync.ResponseCode;

namespace Game.Tests
{
    public class PrivacyTests
    {
        /// <summary>
        /// Read by the server loop for each request, so setting it mid-test changes the next reply.
        /// </summary>
        static int _status;
        static string _page;

        // Serves _page with _status on a free local port, where the privacy page's host is pointed, while run runs.
        static void Serve(string page, Action run)
        {
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            _status = 200;
            _page = page;
            Task.Run(() =>
            {
                while (http.IsListening)
                {
                    // GetContext blocks until a request arrives; each reply gets the current
                    // status and page and is closed so the client sees it end.
                    HttpListenerContext c = http.GetContext();
                    c.Response.StatusCode = _status;
                    c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(_page));
                    c.Response.Close();
                }
            });
            // The old overrides are restored and the server closed in finally even when run
            // throws, so a test that edits the dictionary, as the last one does, leaves nothing
            // behind.
            var saved = UnityWebRequest.hostOverrides;
            UnityWebRequest.hostOverrides = new Dictionary<string, string> { ["privacy.example"] = url };
            try { run(); }
            finally
            {
                UnityWebRequest.hostOverrides = saved;
                http.Close();
            }
        }

        // Boots a player who agreed before and returns the answers of the boot's privacy check.
        static List<Code> Boot()
        {
            Host.Reset();
            // The earlier agreement is stored before the scene is built, so the boot runs as for a
            // returning player.
            PlayerPrefs.SetInt(UIPrivacyDialog.PREFERENCES_KEY, 1);
            BootScene.Build();
            var codes = new List<Code>();
            // Subscribed right after the build; the wait lets the answer of the boot's own check
            // land in codes.
            Sync().OnResponse(codes.Add);
            Kit.Wait(1);
            return codes;
        }

        static PrivacySync Sync() => GameManager.Instance.GetComponent<PrivacySync>();

        static void Check()
        {
            Sync().Check();
            Kit.Wait(1);
        }

        [Fact]
        public void LaterDateShowsTheUpdatedNoticeOnceAndTheSameDateLaterChangesNothing()
        {
            Serve("<html><p>Last updated: 01.02.2024</p></html>", () =>
            {
                var codes = Boot();
                // The page's date is later than the stored one, so the boot gives one
                // PrivacyUpdated answer and the page's date becomes the stored date.
                Assert.Equal(new[] { Code.PrivacyUpdated }, codes);
                Assert.Equal("01.02.2024", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
                var dialog = UIManager.Instance.GetPrivacyDialogController();
                int calls = 0;
                // The first request shows the updated notice rather than the full policy and calls
                // back after Agree; the second calls back at once without a dialog, so calls
                // reaches 2.
                dialog.RequestUserAgreement(() => calls++);
                Kit.Wait(1);
                Assert.NotNull(GameObject.Find("UpdatedNotification"));
                Assert.Null(GameObject.Find("LocalPolicy"));
                Kit.Tap(GameObject.Find("Agree"));
                Kit.Wait(1);
                dialog.RequestUserAgreement(() => calls++);
                Assert.Equal(2, calls);
                Assert.Empty(UIManager.Instance.GetOpenDialogs());

                // Checking again against the same date answers PrivacyNotChanged and leaves the
                // updated flag at 0.
                Check();
                Assert.Equal(Code.PrivacyNotChanged, codes[1]);
                Assert.Equal(0, PlayerPrefs.GetInt(UIPrivacyDialog.PREFERENCES_UPDATED_KEY));
            });
        }

        // Starts the example program as a player does, types the commands and returns what its screen printed.
        static string Start(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // The child process gets the same host override through its environment, so it reads
            // this test's server.
            start.Environment["UNITY_WEBREQUEST_HOST_OVERRIDE"] = "privacy.example=" + UnityWebRequest.hostOverrides["privacy.example"];
            using Process program = Process.Start(start);
            // Standard error is read in the background so the program cannot stall on a full pipe.
            // Closing standard input ends the command list, and the output is read to the end
            // before waiting for exit.
            program.BeginErrorReadLine();
            program.StandardInput.Write(string.Join("\n", commands) + "\n");
            program.StandardInput.Close();
            string screen = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            return screen;
        }

        [Fact]
        public void SecondStartKeepsAgreementProgressAndSettingsAndShowsTheUpdatedNoticeOnce()
        {
            // Removing the stored preferences makes the first start a fresh install.
            File.Delete(PlayerPrefs.path);
            Serve("<html><p>Last updated: 01.02.2024</p></html>", () =>
            {
                // First run: agree, open the gates, switch to Russian, play level 001 and tap its
                // ring, toggle Sounds in the pause menu, then exit.
                Start("tap Agree", "wait 1", "tap Gates", "wait 1", "tap Lang", "wait 1", "tap Russian", "tap Continue", "wait 1",
                    "tap Play", "wait 1", "tap Gates", "wait 1", "tap Pause", "wait 1", "tap Sounds", "tap Continue", "wait 1",
                    "tap Ring", "wait 1", "tap Exit");

                string second = Start("wait 1", "tap Agree", "wait 1", "tap Gates", "wait 1", "tap Levels", "wait 1", "tap 001", "wait 1",
                    "tap Gates", "wait 1", "tap Pause", "quit");
                // The second run prints one screen per line. It opens on the privacy dialog with
                // only the updated notice, then shows the menu in Russian with level 002 next and
                // 1 of 110 completed. The pause menu still carries the Sounds setting from the
                // first run.
                string[] screens = second.Split('\n');
                Assert.StartsWith("[Menu] dialogs: PrivacyPolicy", screens[0]);
                Assert.Contains("The privacy policy has been updated.", screens[1]);
                Assert.DoesNotContain("Please read the privacy policy", screens[1]);
                Assert.Contains("Уровень 002 | Пройдено: 1/110", screens[1]);
                Assert.Contains("Restart level | Sounds | [x] | Show tutorial", screens[^2]);

                // After agreeing in the second run, a third start opens on the menu with no
                // dialog.
                Assert.StartsWith("[Menu] dialogs: none", Start());
            });
        }

        [Fact]
        public void PageWithoutTheDateOr404OrNoServerKeepTheStoredDate()
        {
            Serve("<html><p>Privacy</p></html>", () =>
            {
                var codes = Boot();
                // The page without a date answered VersionNotFound at boot; a 404 reply counts as
                // a NetworkError.
                _status = 404;
                Check();
                // Points the host at a local address with no server, which is also a NetworkError;
                // Serve's finally undoes this edit.
                UnityWebRequest.hostOverrides["privacy.example"] = "http://127.0.0.1:1/";
                Check();
                Assert.Equal(new[] { Code.VersionNotFound, Code.NetworkError, Code.NetworkError }, codes);
                // None of the failures changes the stored date or sets the updated flag.
                Assert.Equal("25.05.2018", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
                Assert.Equal(0, PlayerPrefs.GetInt(UIPrivacyDialog.PREFERENCES_UPDATED_KEY));
                // A null handler is refused with an exception.
                Assert.Throws<Exception>(() => Sync().OnResponse(null));
            });
        }
    }
}
