using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bridenex.Tests
{
    /// <summary>
    /// The app launched as Android's launcher does, on a phone whose storage is a new folder, or the
    /// folder of an earlier launch.
    /// </summary>
    public sealed class LaunchedApp
    {
        public LaunchedApp(string storage = null)
        {
            Storage = storage ?? Directory.CreateTempSubdirectory("mboss-phone").FullName;
            Environment.SetEnvironmentVariable("PHONE_STORAGE", Storage);
            CrossConnectivity.Current.IsConnected = true;
            Launcher.Launch(new[] { Assembly.Load("Bridenex.MBoss.Droid") });
        }

        public string Storage { get; }

        public T Run<T>(Func<T> func) => Looper.MainLooper.Run(func);

        public void WaitFor(Func<bool> condition) => Looper.MainLooper.WaitUntil(condition);

        public Page Front => Run(() => Screen.Front);

        public void WaitForPage<T>() where T : Page => WaitFor(() => Screen.Front is T);

        public List<string> Labels() => Run(() => Screen.Visible<Label>().Select(l => l.Text).ToList());

        public List<string> Buttons() => Run(() => Screen.Visible<Button>().Select(b => b.Text).ToList());

        /// <summary>Waits for an alert and returns its title, message and buttons.</summary>
        public (string Title, string Message, string Accept, string Cancel) Alert()
        {
            WaitFor(() => Screen.Alerts.Count > 0);
            return Run(() => (Screen.Alerts[0].Title, Screen.Alerts[0].Message, Screen.Alerts[0].Accept, Screen.Alerts[0].Cancel));
        }

        public IDictionary<string, object> Properties => Run(() => Application.Current.Properties);
    }
}
