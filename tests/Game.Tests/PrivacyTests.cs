using System;
using System.Collections.Generic;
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
        static int _status;
        static string _page;

        // Serves _page with _status on a free local port, where the privacy page's host is pointed, while run runs.
        static void Serve(string page, Action run)
        {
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
                    HttpListenerContext c = http.GetContext();
                    c.Response.StatusCode = _status;
                    c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(_page));
                    c.Response.Close();
                }
            });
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
            PlayerPrefs.SetInt(UIPrivacyDialog.PREFERENCES_KEY, 1);
            BootScene.Build();
            var codes = new List<Code>();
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
                Assert.Equal(new[] { Code.PrivacyUpdated }, codes);
                Assert.Equal("01.02.2024", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
                var dialog = UIManager.Instance.GetPrivacyDialogController();
                int calls = 0;
                dialog.RequestUserAgreement(() => calls++);
                Kit.Wait(1);
                Assert.NotNull(GameObject.Find("UpdatedNotification"));
                Assert.Null(GameObject.Find("LocalPolicy"));
                Kit.Tap(GameObject.Find("Agree"));
                Kit.Wait(1);
                dialog.RequestUserAgreement(() => calls++);
                Assert.Equal(2, calls);
                Assert.Empty(UIManager.Instance.GetOpenDialogs());

                Check();
                Assert.Equal(Code.PrivacyNotChanged, codes[1]);
                Assert.Equal(0, PlayerPrefs.GetInt(UIPrivacyDialog.PREFERENCES_UPDATED_KEY));
            });
        }

        [Fact]
        public void PageWithoutTheDateOr404OrNoServerKeepTheStoredDate()
        {
            Serve("<html><p>Privacy</p></html>", () =>
            {
                var codes = Boot();
                _status = 404;
                Check();
                UnityWebRequest.hostOverrides["privacy.example"] = "http://127.0.0.1:1/";
                Check();
                Assert.Equal(new[] { Code.VersionNotFound, Code.NetworkError, Code.NetworkError }, codes);
                Assert.Equal("25.05.2018", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
                Assert.Equal(0, PlayerPrefs.GetInt(UIPrivacyDialog.PREFERENCES_UPDATED_KEY));
                Assert.Throws<Exception>(() => Sync().OnResponse(null));
            });
        }
    }
}
