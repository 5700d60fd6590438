// Stand-in for the phone itself, a text screen: it launches the app's MainLauncher activity as
// Android's launcher does, prints the page in front after each step and takes one typed tap a line
// from standard input. The phone's storage is the folder of the setting PHONE_STORAGE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Gms.Ads;
using Android.Media;
using Android.OS;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    public static class Program
    {
        const string Help = "commands: tap TEXT|N, row N, image N, type TEXT, tab N, back, ok, cancel, network off|on, quit";
        static int s_opened;

        public static void Main()
        {
            var app = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .Select(f => Assembly.LoadFrom(f))
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Android"));
            Launcher.Launch(app);
            Console.WriteLine(Settle());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var command = line.Trim();
                if (command.Length == 0 || command.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + command);
                if (command == "quit")
                    return;
                try
                {
                    if (!Do(command))
                    {
                        Console.WriteLine("(the app closes)");
                        return;
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is InvalidCastException)
                {
                    Console.WriteLine("(nothing to do: " + e.Message + ")");
                }
                Console.WriteLine(Settle());
            }
        }

        /// <summary>Carries out one command; false when the app closes.</summary>
        static bool Do(string command)
        {
            var word = command.Split(' ')[0];
            var rest = command.Substring(word.Length).Trim();
            switch (word)
            {
                case "tap": Tap(rest); break;
                case "row": Screen.TapRow(int.Parse(rest)); break;
                case "image": Screen.TapImage(int.Parse(rest)); break;
                case "type": Screen.Type(rest); break;
                case "tab": Screen.SelectTab(int.Parse(rest)); break;
                case "back": return Screen.Back();
                case "ok": Screen.Answer(true); break;
                case "cancel": Screen.Answer(false); break;
                case "network": CrossConnectivity.Current.IsConnected = rest == "on"; break;
                default: throw new ArgumentException(Help);
            }
            return true;
        }

        /// <summary>Taps the button or toolbar item with this text, or else the button of this number.</summary>
        static void Tap(string text)
        {
            var named = Looper.MainLooper.Run(() => Screen.Front.ToolbarItems.Any(t => t.Text == text) || Screen.Visible<Button>().Any(b => b.Text == text));
            if (!named && int.TryParse(text, out var number))
                text = Looper.MainLooper.Run(() => Screen.Visible<Button>().ElementAt(number - 1).Text);
            Screen.Tap(text);
        }

        /// <summary>Waits until the screen stops changing, then returns it.</summary>
        static string Settle()
        {
            string screen = null;
            var deadline = DateTime.UtcNow.AddSeconds(20);
            for (int same = 0; same < 5 && DateTime.UtcNow < deadline; Thread.Sleep(100))
            {
                var now = Looper.MainLooper.Run(Draw);
                same = now == screen ? same + 1 : 0;
                screen = now;
            }
            var opened = Looper.MainLooper.Run(() => Screen.OpenedUris.Skip(s_opened).ToList());
            s_opened += opened.Count;
            return string.Concat(new[] { screen }.Concat(opened.Select(uri => Environment.NewLine + "opens " + uri)));
        }

        static string Draw()
        {
            var lines = new List<string>();
            var page = Screen.Front;
            if (page == null)
                return "(starting)";
            lines.Add("=== " + page.Title + " ===");
            if (page is TabbedPage tabbed)
                lines.Add("tabs: " + string.Join(" ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            if (page.ToolbarItems.Count > 0)
                lines.Add("toolbar: " + string.Join(" | ", page.ToolbarItems.Select(t => t.Text)));
            int rows = 0, images = 0;
            Walk(page, lines, null, ref rows, ref images);
            if (MediaPlayer.Playing != null)
                lines.Add("speaker plays " + MediaPlayer.Playing);
            foreach (var alert in Screen.Alerts.Take(1))
                lines.Add("ALERT " + alert.Title + ": " + alert.Message + "  [" + (alert.Accept ?? "ok") + "] (ok)" + (alert.Accept == null ? "" : "  [" + alert.Cancel + "] (cancel)"));
            return string.Join(Environment.NewLine, lines);
        }

        static void Walk(Element element, List<string> lines, List<string> row, ref int rows, ref int images)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is Cell)
            {
                var cell = new List<string>();
                foreach (var child in Screen.Children(element))
                    Walk(child, lines, cell, ref rows, ref images);
                lines.Add("row " + ++rows + ": " + string.Join(" | ", cell));
                return;
            }
            var text = Text(element, ref images);
            if (!string.IsNullOrWhiteSpace(text))
                (row ?? lines).Add(text.Trim());
            foreach (var child in Screen.Children(element))
                Walk(child, lines, row, ref rows, ref images);
        }

        static string Text(Element element, ref int images)
        {
            switch (element)
            {
                case Label label: return label.Text;
                case Entry entry: return "entry: " + entry.Text + "_";
                case Button button: return "[" + button.Text + "]";
                case ActivityIndicator indicator: return indicator.IsRunning ? "(loading...)" : null;
                case Image image when Screen.IsTappable(image): return "(image " + ++images + ")";
                default:
                    return (Screen.RendererOf(element)?.NativeView as AdView)?.Request != null ? "(banner: ad requested, no ad shown)" : null;
            }
        }
    }
}
