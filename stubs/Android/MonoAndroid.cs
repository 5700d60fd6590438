// Stand-in for the Mono.Android types that the Android head uses: the activity and its launcher,
// the attributes and enums of MainActivity, Bundle, Intent, Java's Locale and the MediaPlayer (the
// speaker). No Android runs on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
    }

    public class Intent
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void Create(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }

    /// <summary>
    /// Android's launcher: starts the activity marked MainLauncher on a new main looper.
    /// </summary>
    public static class Launcher
    {
        public static Activity Launch(IEnumerable<Assembly> assemblies)
        {
            var type = assemblies.SelectMany(a => a.GetTypes())
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var looper = Looper.PrepareMainLooper();
            return looper.Run(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Create(null);
                return activity;
            });
        }
    }
}

namespace Android.Media
{
    /// <summary>
    /// The speaker: Prepare fetches the stream and Start plays it; what plays is in Playing.
    /// </summary>
    public class MediaPlayer
    {
        static readonly HttpClient Http = new HttpClient();
        string _source;
        byte[] _stream;

        public static string Playing { get; private set; }

        public bool IsPlaying { get; private set; }

        public void SetDataSource(string path)
        {
            _source = path;
        }

        public void Prepare()
        {
            _stream = Http.GetByteArrayAsync(_source).GetAwaiter().GetResult();
        }

        public void Start()
        {
            if (_stream == null)
                throw new InvalidOperationException("MediaPlayer started before Prepare");
            // Only records the source; no sound plays, and IsPlaying stays true until Stop,
            // whereas Android's player stops on its own at the end of the clip.
            IsPlaying = true;
            Playing = _source;
        }

        public void Stop()
        {
            IsPlaying = false;
            if (Playing == _source)
                Playing = null;
        }

        public void Release()
        {
            Stop();
            _stream = null;
        }
    }
}

namespace Java.Util
{
    public class Locale
    {
        readonly string _name;

        Locale(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Taken from .NET's current culture, not the phone's settings: fr-FR gives fr_FR.
        /// </summary>
        public static Locale Default => new Locale(CultureInfo.CurrentCulture.Name.Replace('-', '_'));

        public override string ToString()
        {
            return _name;
        }
    }
}
