// A plain stand-in for the Facebook SDK, not the real thing: no sign-in and no network. It keeps
// the events it got and the delegates it was given, so that a test can read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; set; }
        public static HideUnityDelegate OnHideUnity;
        public static int Activations;
        public static readonly List<(string name, Dictionary<string, object> parameters)> Events = new List<(string, Dictionary<string, object>)>();

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            OnHideUnity = onHideUnity;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Activations++;

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Events.Add((logEvent, parameters));
    }

    public static class AppEventName
    {
        public const string CompletedTutorial = "fb_mobile_tutorial_completion";
    }

    public static class AppEventParameterName
    {
        public const string ContentID = "fb_content_id";
        public const string Description = "fb_description";
        public const string Success = "fb_success";
    }

    /// <summary>Read from FacebookSettings.txt beside the build: one "label TAB id" line per index.</summary>
    public static class FacebookSettings
    {
        static readonly string[][] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "FacebookSettings.txt"))
            .Select(l => l.Split('\t')).ToArray();
        public static List<string> AppLabels => lines.Select(l => l[0]).ToList();
        public static List<string> AppIds => lines.Select(l => l.Length > 1 ? l[1] : "").ToList();
    }
}
