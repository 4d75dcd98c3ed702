// Stand-in for Android's own APIs (Mono.Android, Play Services Ads, Firebase Analytics,
// CurrentActivity): only the members the Droid files call. Analytics events print one line each
// on stderr; an ad view shows its unit id once it has loaded an ad.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void PutString(string key, string value) => _values[key] = value;

        public override string ToString() => string.Join(" ", _values.Select(v => $"{v.Key}={v.Value}"));
    }

    /// <summary>
    /// The main thread's message queue: everything the app does runs here, one message at a time.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        int _pendingOperations;

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; private set; }

        /// <summary>
        /// Makes the calling thread the main thread.
        /// </summary>
        public static Looper Prepare()
        {
            MainLooper = new Looper { Thread = Thread.CurrentThread };
            SetSynchronizationContext(MainLooper);
            return MainLooper;
        }

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref _pendingOperations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _pendingOperations);

        /// <summary>
        /// Runs messages until the queue is empty and no started work is still running, or until
        /// waitingForUser says the remaining work waits for the user.
        /// </summary>
        public void RunUntilIdle(Func<bool> waitingForUser)
        {
            while (true)
            {
                if (_queue.TryTake(out var action, 20))
                {
                    action();
                    continue;
                }
                if (Volatile.Read(ref _pendingOperations) <= 0 || waitingForUser()) return;
            }
        }
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// What the system calls to start the activity.
        /// </summary>
        public void PerformCreate(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// The ids in Resource.Designer.cs are final here: there is no library to renumber them.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }
    }

    public class ViewGroup
    {
        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }
            public int Height { get; }
        }
    }
}

namespace Android.Widget
{
    public class LinearLayout
    {
        public class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        readonly string _name;

        AdSize(string name) => _name = name;

        public override string ToString() => _name;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>
    /// A banner with no ad network behind it: it shows its unit id once an ad is requested.
    /// </summary>
    public class AdView : Android.Views.View
    {
        AdRequest _request;

        public AdView(Android.Content.Context context) : base(context)
        {
        }

        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }

        public void LoadAd(AdRequest request) => _request = request;

        public override string ToString() => _request == null ? "[ad] (no ad)" : $"[ad {AdSize}] {AdUnitId}";
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Android.Content.Context context) => Instance;

        public string UserId { get; private set; }

        public void SetUserId(string userId) => UserId = userId;

        public void LogEvent(string name, Android.OS.Bundle parameters) =>
            Console.Error.WriteLine($"[analytics] {name} {parameters}".TrimEnd());
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Android.App.Activity Activity { get; private set; }

        public Android.Content.Context AppContext => Activity;

        public void Init(Android.App.Activity activity, Android.OS.Bundle bundle) => Activity = activity;
    }
}
