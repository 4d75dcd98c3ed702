// Stand-in for the phone and its screen: it launches the app's MainLauncher activity as Android
// does, runs the app on one main thread, shows the current screen as text and passes typed
// commands to it as touches, typing and the back button.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace TestKnit.Device
{
    public class Phone
    {
        readonly List<object> _targets = new List<object>();
        Looper _looper;

        public FormsAppCompatActivity Activity { get; private set; }

        public bool IsClosed => Activity.IsFinished;

        /// <summary>
        /// Starts the app as Android does: the activity marked MainLauncher is created and its
        /// OnCreate called, on the thread that becomes the main thread.
        /// </summary>
        public static Phone Launch()
        {
            var phone = new Phone { _looper = Looper.Prepare() };
            var launcher = typeof(TestKnit.Droid.MainActivity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            phone.Activity = (FormsAppCompatActivity)System.Activator.CreateInstance(launcher);
            phone.Activity.PerformCreate(null);
            phone.Settle();
            return phone;
        }

        /// <summary>
        /// Lets the work started so far finish; work that waits on the user stays waiting.
        /// </summary>
        public void Settle()
        {
            do
            {
                _looper.RunUntilIdle(() => FormsAppCompatActivity.Popups.Count > 0);
            } while (Activity.ShowCurrentPage());
        }

        public string Screen()
        {
            _targets.Clear();
            var shell = Activity.Application.MainPage as Shell;
            var page = Activity.CurrentPage;
            var sb = new StringBuilder();
            sb.AppendLine($"== {page?.GetType().Name} | theme {Application.Current.RequestedTheme} ==");
            if (shell != null && shell.FlyoutIsPresented)
            {
                sb.AppendLine("-- menu --");
                foreach (var item in ((IShellController)shell).GenerateFlyoutGrouping().SelectMany(g => g))
                    Add(sb, item, "menu: " + ((BaseShellItem)item).Title);
                if (shell.FlyoutFooter is Element footer) Walk(sb, footer, false);
            }
            else if (page != null)
            {
                Walk(sb, page, false);
            }
            foreach (var popup in FormsAppCompatActivity.Popups)
            {
                if (popup is AlertArguments alert)
                    sb.AppendLine($"-- alert: {alert.Title} | {alert.Message} | answers: {string.Join(" / ", new[] { alert.Accept, alert.Cancel }.Where(a => a != null))}");
                else if (popup is ActionSheetArguments sheet)
                    sb.AppendLine($"-- sheet: {sheet.Title} | answers: {string.Join(" / ", sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(a => a != null))}");
            }
            return sb.ToString();
        }

        void Add(StringBuilder sb, object target, string text)
        {
            _targets.Add(target);
            sb.AppendLine($"{_targets.Count}. {Glyphs(text)}");
        }

        static bool IsTappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        void Walk(StringBuilder sb, Element element, bool insideTappable)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            if (element is View view)
            {
                var renderer = FormsAppCompatActivity.GetRenderer(view);
                if (renderer != null)
                {
                    Add(sb, view, renderer.View?.ToString() ?? "");
                    return;
                }
                switch (view)
                {
                    case Label label when !insideTappable || IsTappable(label):
                        Add(sb, label, IsTappable(label) ? $"(tap) {label.Text}" : label.Text);
                        return;
                    case Label _:
                        return;
                    case Button button:
                        Add(sb, button, $"[{button.Text}]{(button.IsEnabled ? "" : " (disabled)")}");
                        return;
                    case InputView input when input is Entry || input is Editor:
                        var placeholder = input is Entry e ? e.Placeholder : ((Editor)input).Placeholder;
                        Add(sb, input, $"{input.GetType().Name.ToLowerInvariant()}: " +
                            (string.IsNullOrEmpty(input.Text) ? $"({placeholder})" : input.Text));
                        return;
                    case Switch toggle:
                        Add(sb, toggle, $"switch: {(toggle.IsToggled ? "on" : "off")}");
                        return;
                    case Picker picker:
                        var items = string.Join(" | ", picker.Items.Select((item, i) => $"{i}: {item}"));
                        Add(sb, picker, $"picker: {(picker.SelectedIndex < 0 ? $"({picker.Title})" : picker.SelectedItem)} {{{items}}}");
                        return;
                }
                if (IsTappable(view) && !insideTappable)
                {
                    var texts = Descendants(view).OfType<Label>().Where(l => l.IsVisible && !string.IsNullOrEmpty(l.Text)).Select(l => l.Text);
                    Add(sb, view, "(tap) " + string.Join(" | ", texts));
                    insideTappable = true;
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(sb, child, insideTappable);
        }

        static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Icon-font glyphs (private use code points) show as their code, e.g. &lt;F0415&gt;.
        /// </summary>
        static string Glyphs(string text)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < (text ?? "").Length; i++)
            {
                int cp = char.ConvertToUtf32(text, i);
                if (char.IsHighSurrogate(text[i])) i++;
                if ((cp >= 0xE000 && cp <= 0xF8FF) || cp >= 0xF0000) sb.Append($"<{cp:X4}>");
                else sb.Append(char.ConvertFromUtf32(cp));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Carries out one typed command; returns what went wrong, or null.
        /// </summary>
        public string Do(string command)
        {
            var parts = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            // The type command sets Text in one assignment, so TextChanged fires once with the
            // whole string, whereas typing on an Android keyboard changes Text, and raises the
            // event, a character at a time.
            var error = parts[0] switch
            {
                "tap" => WithTarget(parts, Tap),
                "type" => WithTarget(parts, t => t is InputView input ? Set(() => input.Text = parts.Length > 2 ? parts[2] : "") : "not a text field"),
                "toggle" => WithTarget(parts, t => t is Switch s ? Set(() => s.IsToggled = !s.IsToggled) : "not a switch"),
                "pick" => WithTarget(parts, t => t is Picker p && parts.Length > 2 && int.TryParse(parts[2], out var k) && k >= 0 && k < p.Items.Count
                    ? Set(() => p.SelectedIndex = k) : "not a picker item"),
                "answer" => Answer(string.Join(" ", parts.Skip(1))),
                "back" => Back(),
                _ => $"unknown command: {parts[0]}"
            };
            if (error == null) Settle();
            return error;
        }

        static string Set(Action action)
        {
            action();
            return null;
        }

        string WithTarget(string[] parts, Func<object, string> act)
        {
            if (FormsAppCompatActivity.Popups.Count > 0) return "an alert is open: answer it first";
            if (parts.Length < 2 || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out var n) || n < 1 || n > _targets.Count)
                return "no such element";
            return act(_targets[n - 1]);
        }

        string Tap(object target)
        {
            var shell = (Shell)Activity.Application.MainPage;
            switch (target)
            {
                case BaseShellItem item:
                    ((IShellController)shell).OnFlyoutItemSelected(item);
                    shell.FlyoutIsPresented = false;
                    return null;
                // Only SendClicked is called here, so Pressed and Released never fire, unlike a
                // touch on a real Android button, which raises both around Clicked.
                case Button button:
                    if (!button.IsEnabled) return "the button is disabled";
                    ((IButtonController)button).SendClicked();
                    return null;
                // Every tap recognizer fires on one tap command whatever its NumberOfTapsRequired,
                // whereas on a device a recognizer that needs two taps ignores a single touch.
                case View view when IsTappable(view):
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    return null;
                default:
                    return "nothing to tap there";
            }
        }

        string Answer(string text)
        {
            if (FormsAppCompatActivity.Popups.Count == 0) return "no alert is open";
            var popup = FormsAppCompatActivity.Popups[0];
            if (popup is AlertArguments alert && (text == alert.Accept || text == alert.Cancel))
                alert.SetResult(text == alert.Accept);
            else if (popup is ActionSheetArguments sheet && sheet.Buttons.Append(sheet.Cancel).Append(sheet.Destruction).Contains(text))
                sheet.SetResult(text);
            else
                return $"no such answer: {text}";
            FormsAppCompatActivity.Popups.RemoveAt(0);
            return null;
        }

        /// <summary>
        /// Android's back button: it closes an open alert or sheet first.
        /// </summary>
        string Back()
        {
            if (FormsAppCompatActivity.Popups.Count > 0)
            {
                var popup = FormsAppCompatActivity.Popups[0];
                FormsAppCompatActivity.Popups.RemoveAt(0);
                if (popup is AlertArguments alert) alert.SetResult(false);
                else ((ActionSheetArguments)popup).SetResult(null);
            }
            else
            {
                Activity.OnBackPressed();
            }
            return null;
        }
    }
}
