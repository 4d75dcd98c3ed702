using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Plugin.InAppBilling;
using SQLite;
using TestKnit.Device;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestKnit.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone as a new process would: a fresh home (so a fresh
    /// database), the app's static state as at process start, an unpaid store, and the phone's
    /// language, region and theme as given.
    /// </summary>
    public sealed class TestPhone : IDisposable
    {
        public readonly StringWriter Out = new StringWriter();
        public readonly StringWriter Err = new StringWriter();
        readonly TextWriter _out = Console.Out, _err = Console.Error;

        public Phone Phone { get; private set; }
        public string Home { get; }

        public TestPhone(string culture = "en-US", string home = null)
        {
            Home = home ?? Directory.CreateTempSubdirectory("testknit").FullName;
            Environment.SetEnvironmentVariable("HOME", Home);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
            CultureInfo.CurrentCulture.ClearCachedData();
            CrossInAppBilling.IsSupported = true;
            CrossInAppBilling.Current = new UnpaidBilling();
            AndroidPlatformServices.PhoneTheme = Xamarin.Forms.OSAppTheme.Light;
            Console.SetOut(Out);
            Console.SetError(Err);
        }

        /// <summary>
        /// The app's static fields as they stand when its classes are first loaded.
        /// </summary>
        static readonly Lazy<(FieldInfo, object)[]> InitialStatics = new Lazy<(FieldInfo, object)[]>(() =>
            typeof(App).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t =>
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                })
                .Where(f => !f.IsInitOnly && !f.IsLiteral)
                .Select(f => (f, f.GetValue(null))).ToArray());

        public string DbPath => Path.Combine(Home, "Documents", Constants.DbName);

        public SQLiteConnection Db() => new SQLiteConnection(DbPath, true);

        /// <summary>
        /// Puts rows into the phone's database, before or after the start.
        /// </summary>
        public TestPhone Insert<T>(params T[] rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DbPath));
            using var conn = Db();
            conn.CreateTable<T>();
            conn.InsertAll(rows);
            return this;
        }

        /// <summary>
        /// A new process: the app's statics start over, then MainActivity is launched.
        /// </summary>
        public TestPhone Start()
        {
            foreach (var (field, value) in InitialStatics.Value)
                field.SetValue(null, value);
            Phone = Phone.Launch();
            return this;
        }

        public string Screen => Phone.Screen();

        /// <summary>
        /// Runs a command on the first element whose line holds the text, e.g. Do("tap", "SAVE").
        /// </summary>
        public TestPhone Do(string verb, string text, string argument = null, int next = 0)
        {
            var line = Screen.Split('\n').FirstOrDefault(l => char.IsDigit(l.FirstOrDefault()) && l.Substring(l.IndexOf(". ") + 2).Contains(text));
            Assert.True(line != null, $"no '{text}' on the screen:\n{Screen}");
            var error = Phone.Do($"{verb} {int.Parse(line.Substring(0, line.IndexOf('.'))) + next} {argument}".TrimEnd());
            Assert.True(error == null, error);
            return this;
        }

        public TestPhone Tap(string text) => Do("tap", text);

        public TestPhone Type(string field, string text) => Do("type", field, text);

        /// <summary>
        /// Flips the switch that stands after its label.
        /// </summary>
        public TestPhone Toggle(string label) => Do("toggle", label, next: 1);

        /// <summary>
        /// Adds a project from the list with the + button, as a user would.
        /// </summary>
        public TestPhone AddProject(string name, bool parts = false, bool stopwatch = false, bool secondCounter = false)
        {
            Tap("[<F0415>]").Type("(Ex. Scarf)", name);
            if (parts) Toggle("Parts");
            if (stopwatch) Toggle("Count time");
            if (secondCounter) Toggle("Second Counter");
            return Tap("(tap) SAVE");
        }

        public TestPhone Answer(string text)
        {
            var error = Phone.Do("answer " + text);
            Assert.True(error == null, $"{error}\n{Screen}");
            return this;
        }

        public TestPhone Command(string command)
        {
            var error = Phone.Do(command);
            Assert.True(error == null, error);
            return this;
        }

        public void Dispose()
        {
            Console.SetOut(_out);
            Console.SetError(_err);
        }
    }
}
