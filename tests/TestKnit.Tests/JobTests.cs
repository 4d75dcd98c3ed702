/*
 * Drives the Android app end to end through TestPhone, one test per user job: each reads the text
 * screen and sends taps, typing, picks, alert answers and back presses. A test may pass rows to
 * Insert, or set a TestBilling as CrossInAppBilling.Current between constructing the phone and
 * calling Start. It then checks the screen, the SQLite database opened through Db(), and the lines
 * written to Out and Err. Passing the Home of an earlier phone starts a new phone on that phone's
 * saved state. One test replaces the process-wide INativeFeatures registration and puts the
 * Android one back in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using SQLite;
using TestKnit.Interfaces;
using TestKnit.Models;
using Xamarin.Forms;
using Xunit;

namespace TestKnit.Tests
{
    /// <summary>
    /// One test a job, each from the start as MainActivity joins the app.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The cases cover each display form: below a thousand the count shows as it is, 1500 shows
        /// as 1.5k and two million as 2m. The trailing newline makes target 1 hold exactly that
        /// text.
        /// </summary>
        [Theory]
        [InlineData(0, "0")]
        [InlineData(999, "999")]
        [InlineData(1500, "1.5k")]
        [InlineData(2000000, "2m")]
        public void Start_ShowsTheProjectListWithTheLifetimeTotal(int rows, string shown)
        {
            using var phone = new TestPhone().Insert(new MainStatRowCount { RowCount = rows }).Start();
            var screen = phone.Screen;
            // The header comes from Phone.Screen: the page type, then the requested theme, which
            // is Light on a fresh start.
            Assert.StartsWith("== MainPage | theme Light ==", screen);
            Assert.Contains($"1. {shown}\n", screen);
            Assert.Contains("(tap) Current", screen);
            Assert.Contains("[ad smart banner] ca-app-pub-0000000000000000/0000000000", screen);
            // Err collects analytics events; a user with no purchase is logged as NeverPurchased.
            Assert.Contains("[analytics] InAppBillingNonPremium InAppBillingNonPremium=NeverPurchased", phone.Err.ToString());
            // Starting the app must have registered each platform service with DependencyService.
            Assert.NotNull(DependencyService.Get<IAppBilling>());
            Assert.NotNull(DependencyService.Get<INativeFeatures>());
            Assert.NotNull(DependencyService.Get<IFirebaseAnalyticsService>());
            Assert.NotNull(DependencyService.Get<IFacebookAnalytics>());
        }

        [Fact]
        public void AddProject_SavesItsDetails_RefusesAnEmptyName_AndStopsFreeUsersAtTwo()
        {
            using var phone = new TestPhone().Start();
            // Saving with no name raises the Caution alert and saves nothing. The alert has to be
            // answered first, because WithTarget refuses every target command while a popup is
            // open.
            phone.Tap("[<F0415>]").Tap("(tap) SAVE");
            Assert.Contains("-- alert: Caution!", phone.Screen);
            // Empty entries are found by their placeholders, since Phone.Screen shows an empty
            // Entry as its placeholder in parentheses.
            phone.Answer("Ok").Type("(Ex. Scarf)", "Scarf").Type("(Ex. 8 US)", "4mm")
                .Type("(Ex. Cascade 220 Superwash)", "Merino").Type("(Ex. 8842)", "42").Toggle("Count time").Tap("(tap) SAVE");
            Assert.Contains("(tap) Scarf", phone.Screen);

            using (var conn = phone.Db())
            {
                var saved = conn.Table<KnitProject>().Single();
                // The tuple checks every saved field at once; .Value on the two nullable flags
                // also makes the test fail if either was stored as null.
                Assert.Equal(("Scarf", "4mm", "Merino", "42", true, false, false), (saved.ProjectName, saved.NeedleSize, saved.YarnDetails, saved.DyeLot, saved.StopwatchVisible.Value, saved.SecondCounterVisible.Value, saved.HasMultiParts));
            }

            // With Scarf and Hat saved, a third add by a free user shows the buy-Pro panel on
            // MainPage instead of the editor.
            phone.AddProject("Hat").Tap("[<F0415>]");
            var screen = phone.Screen;
            Assert.StartsWith("== MainPage", screen);
            Assert.Contains("Support Knit Counter and Buy Pro", screen);
            Assert.Contains("[analytics] UserSawBuyPopUp", phone.Err.ToString());
        }

        [Fact]
        public void EditProject_AsksBeforeLeavingUnsaved_AndDeleteRemovesItsPartsAndCounters()
        {
            using var phone = new TestPhone().Start();
            phone.AddProject("Scarf").Tap("(tap) Scarf").Tap("[<F0415>]").Command("back");
            phone.Tap("[<F01D8>]").Type("entry: Scarf", "Shawl").Tap("[<F004D>]");
            // Leaving after a rename without saving raises the Are you sure? alert; Cancel keeps
            // the page open, so SAVE can still be tapped.
            Assert.Contains("-- alert: Are you sure?", phone.Screen);
            phone.Answer("Cancel").Tap("(tap) SAVE");
            Assert.Contains("(tap) Shawl", phone.Screen);

            // The three table checks after the confirmed delete show that parts and counters go
            // with the project, not just the project row.
            phone.Tap("[<F01D8>]").Tap("(tap) <F0A7A> | Delete").Answer("Yes");
            Assert.DoesNotContain("(tap) Shawl", phone.Screen);
            using var conn = phone.Db();
            Assert.Empty(conn.Table<KnitProject>().ToList());
            Assert.Empty(conn.Table<KnitSubProject>().ToList());
            Assert.Empty(conn.Table<KnitRowCount>().ToList());
        }

        [Fact]
        public void PinProject_PutsItFirst_AndUnpinPutsItBack()
        {
            using var phone = new TestPhone().Start();
            phone.AddProject("Older").AddProject("Newer");
            // IndexOf compares positions on screen: by default the newer project is listed first.
            Assert.True(phone.Screen.IndexOf("(tap) Newer") < phone.Screen.IndexOf("(tap) Older"));
            phone.Do("tap", "[<F0931>]", next: 3);
            // After pinning, Older is listed first; tapping the first pin button again restores
            // the newest-first order.
            Assert.True(phone.Screen.IndexOf("(tap) Older") < phone.Screen.IndexOf("(tap) Newer"));
            phone.Tap("[<F0931>]");
            Assert.True(phone.Screen.IndexOf("(tap) Newer") < phone.Screen.IndexOf("(tap) Older"));
        }

        [Fact]
        public void FinishedTab_IsProOnly_AndShowsFinishedProjectsToPro()
        {
            using (var free = new TestPhone().Start())
            {
                // For a free user, Finished opens the buy-Pro panel instead of a list.
                free.Tap("(tap) Finished");
                Assert.Contains("Support Knit Counter and Buy Pro", free.Screen);
                // Closing the panel and picking item 1 in the new project's picker is refused as
                // well: the picker stays on current and the panel shows again.
                free.Tap("[<F0159>]").Tap("[<F0415>]").Do("pick", "picker:", "1");
                Assert.Contains("picker: current", free.Screen);
                Assert.Contains("Support Knit Counter and Buy Pro", free.Screen);
            }

            using var pro = new TestPhone();
            // Set before Start, so the app sees Pro from its first screen, as the missing ad
            // banner confirms.
            CrossInAppBilling.Current = new TestBilling { OwnsPro = true };
            pro.Start().Tap("[<F0415>]").Type("(Ex. Scarf)", "Done scarf").Do("pick", "picker:", "1").Tap("(tap) SAVE");
            // A project saved with the finished choice leaves the Current list and appears only
            // under Finished.
            Assert.DoesNotContain("(tap) Done scarf", pro.Screen);
            Assert.DoesNotContain("[ad", pro.Screen);
            pro.Tap("(tap) Finished");
            Assert.Contains("(tap) Done scarf", pro.Screen);
        }

        [Fact]
        public void RowCounter_CountsAndKeepsCountNotesAndStopwatch()
        {
            using var phone = new TestPhone().Start();
            phone.AddProject("Scarf", stopwatch: true, secondCounter: true).Tap("(tap) Scarf");
            phone.Tap("[<F0415>]").Tap("[<F0415>]").Tap("[<F0415>]").Tap("[<F0374>]");
            // The four taps must leave the main counter at 2 rows.
            Assert.Contains("2 rows", phone.Screen);
            phone.Do("tap", "[Reset]", next: 3);
            Assert.Contains("8. 1\n", phone.Screen);
            phone.Tap("[<F040A>]").Type("editor:", "cable at row 12").Tap("[<F004D>]");
            Assert.Contains("1. 3\n", phone.Screen);

            using (var conn = phone.Db())
            {
                var counter = conn.Table<KnitRowCount>().Single();
                Assert.True(counter.IsTimerActive);
                // While the timer is active, moving the stored stop time an hour back makes the
                // reopened page show about one hour. The asserted prefix 01:00:0 accepts 01:00:00
                // through 01:00:09, so a few seconds of test time do no harm.
                counter.DateStopwatchStop = DateTime.Now.AddHours(-1).ToString("o");
                conn.Update(counter);
            }
            // Reopening the project shows what is stored: counts, note and the edited timer.
            phone.Tap("(tap) Scarf");
            var screen = phone.Screen;
            Assert.Contains("2 rows", screen);
            Assert.Contains("8. 1\n", screen);
            Assert.Contains("editor: cable at row 12", screen);
            Assert.Contains("01:00:0", screen);
            Assert.Contains("[<F03E4>]", screen);

            // Reset on the main counter asks first; after Yes it reads 0 rows.
            phone.Tap("[Reset]").Answer("Yes");
            Assert.Contains("0 rows", phone.Screen);
        }

        [Fact]
        public void Parts_AreListedAddedEditedDeletedAndCountedOnTheirOwn()
        {
            using var phone = new TestPhone().Start();
            phone.AddProject("Socks", parts: true);
            Assert.Contains("0 part", phone.Screen);
            phone.Tap("(tap) Socks").Tap("(tap) Add a part").Type("(The Scarf)", "Left").Tap("(tap) SAVE");
            phone.Tap("(tap) Add a part").Type("(The Scarf)", "Right").Tap("(tap) SAVE");
            phone.Tap("(tap) Left").Tap("[<F0415>]").Tap("[<F0415>]").Tap("[<F004D>]");
            var screen = phone.Screen;
            // Phone.Walk joins a tappable view's label texts with " | ", so each part's name and
            // row count form one target.
            Assert.Contains("(tap) Left | 2 rows", screen);
            Assert.Contains("(tap) Right | 0 row", screen);

            // A free user is refused a third part and shown the buy-Pro panel.
            phone.Tap("(tap) Add a part");
            Assert.Contains("Support Knit Counter and Buy Pro", phone.Screen);
            phone.Tap("[<F0159>]").Do("tap", "[<F01D8>]", next: 0).Type("entry: Right", "Right sock").Tap("(tap) SAVE");
            Assert.Contains("(tap) Right sock | 0 row", phone.Screen);
            phone.Tap("[<F01D8>]").Tap("Delete Part").Answer("Yes");
            Assert.DoesNotContain("Right sock", phone.Screen);
            using var conn = phone.Db();
            // Only Left remains in KnitSubProject after Right sock is deleted.
            Assert.Equal(new[] { "Left" }, conn.Table<KnitSubProject>().ToList().Select(p => p.PartName));

            phone.Tap("[<F004D>]");
            Assert.StartsWith("== MainPage", phone.Screen);
            // Back on MainPage finishes the activity, which IsClosed reads from IsFinished.
            phone.Command("back");
            Assert.True(phone.Phone.IsClosed);
        }

        [Fact]
        public void Stats_AreLockedForFreeUsers_AndShowTodaysRowsToPro()
        {
            using (var free = new TestPhone().Start())
            {
                free.Tap("[<F035C>]").Tap("menu: Project Stats");
                var screen = free.Screen;
                // A free user sees fourteen locked rows, each ending with the buy prompt.
                Assert.Equal(14, screen.Split('\n').Count(l => l.EndsWith("(tap) <F033E> Buy a major app project")));
                free.Tap("(tap) <F033E>");
                Assert.Contains("Support Knit Counter and Buy Pro", free.Screen);
            }

            using var pro = new TestPhone().Insert(new RowStats { RowCount = 7, DateYear = DateTime.Now.Year, DateMonth = DateTime.Now.Month, DateDay = DateTime.Now.Day });
            CrossInAppBilling.Current = new TestBilling { OwnsPro = true };
            pro.Start().Tap("[<F035C>]").Tap("menu: Project Stats");
            var lines = pro.Screen.Split('\n');
            // Pro sees fourteen tappable rows in the weekly view, not counting the Weekly and
            // Monthly toggles, and twelve after switching to Monthly.
            Assert.Equal(14, lines.Count(l => l.Contains("(tap) ") && !l.Contains("Weekly") && !l.Contains("Monthly")));
            // The first row sits two lines below the Weekly toggle. Substring(3) drops the "n. "
            // prefix that Phone adds, which holds only while that row's target number has one
            // digit.
            Assert.Equal("TODAY", lines.SkipWhile(l => !l.EndsWith("Weekly")).Skip(2).First().Substring(3), ignoreCase: true);
            Assert.Contains("(tap) 7", pro.Screen);
            pro.Tap("(tap) Monthly");
            Assert.Equal(12, pro.Screen.Split('\n').Count(l => l.Contains("(tap) ") && !l.Contains("Weekly") && !l.Contains("Monthly")));
        }

        [Theory]
        [InlineData("en-US", "Maple Row Wool", "https://shops.example/us/")]
        [InlineData("de-AT", "Alpenmasche", "https://shops.example/de/")]
        [InlineData("fr-FR", "Southern Cross Knits", "https://shops.example/row/")]
        public void ShopList_FollowsTheRegion_ReloadsOnPick_AndOpensAShop(string culture, string firstShop, string address)
        {
            using var phone = new TestPhone(culture).Start();
            phone.Tap("[<F035C>]").Do("tap", "menu: ", next: 2);
            // Each culture's shop list starts at target 3 with a different first shop.
            Assert.Contains($"3. (tap) {firstShop}", phone.Screen);
            phone.Tap($"(tap) {firstShop}");
            // Opening a shop shows up as a [browser] line on Out.
            Assert.Contains($"[browser] {address}", phone.Out.ToString());
            // Picking region 0 reloads the list, which then starts with the en-US shop whatever
            // the phone's culture.
            phone.Do("pick", "picker:", "0");
            Assert.Contains("3. (tap) Maple Row Wool", phone.Screen);
        }

        [Fact]
        public void Settings_DarkModeIsAppliedAndKept_AndDeleteAllDataAsksFirst()
        {
            string home;
            using (var phone = new TestPhone().Start())
            {
                // Home is kept so that a second phone can start on the same saved state.
                home = phone.Home;
                phone.AddProject("Scarf").Tap("(tap) Scarf").Tap("[<F0415>]").Tap("[<F004D>]");
                phone.Tap("[<F035C>]").Do("tap", "menu: ", next: 3).Toggle("Dark Mode");
                Assert.Contains("theme Dark", phone.Screen);
                // Answering No keeps the data, which is checked by going back to the project list.
                phone.Tap("[Delete all data]").Answer("No").Tap("[<F035C>]").Tap("menu: ");
                Assert.Contains("(tap) Scarf", phone.Screen);
            }

            using var again = new TestPhone(home: home).Start();
            // Dark mode survives the restart, both in the header theme and in the settings switch.
            Assert.Contains("theme Dark", again.Screen);
            again.Tap("[<F035C>]").Do("tap", "menu: ", next: 3);
            Assert.Contains("switch: on", again.Screen);
            again.Tap("[Delete all data]").Answer("Yes").Tap("[<F035C>]").Tap("menu: ");
            Assert.DoesNotContain("(tap) Scarf", again.Screen);
            // After Yes the lifetime total at target 1 is back to 0.
            Assert.Contains("1. 0\n", again.Screen);
        }

        [Fact]
        public void Menu_SwitchesPagesAndOpensItsLinks()
        {
            using var phone = new TestPhone().Start();
            phone.Tap("[<F035C>]");
            Assert.Equal(new[] { "Knit Counter", "Project Stats", "Shoplist", "Settings" },
                phone.Screen.Split('\n').Where(l => l.Contains(". menu: ")).Select(l => l.Substring(l.IndexOf("menu: ") + 6)));
            // Each link button writes one line to Out, in tap order.
            phone.Tap("[Instagram]").Tap("[More Apps]").Tap("[Share the App]").Tap("[Rate the App]");
            Assert.Equal(
                "[browser] https://www.instagram.com/example_rowcounter/\n" +
                "[browser] https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID\n" +
                "[share] Sharing about Knit Counter: https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID\n" +
                "[browser] market://details?id=YOUR_ANDROID_APP_ID\n", phone.Out.ToString());
            phone.Tap("menu: Settings");
            Assert.StartsWith("== SettingsPage", phone.Screen);
            // Back from a page chosen in the menu closes the app rather than returning to
            // MainPage.
            phone.Command("back");
            Assert.True(phone.Phone.IsClosed);
        }

        [Fact]
        public void RatingPrompt_ComesOnceFourStartsAreCounted_AndNoNeverAsksAgain()
        {
            string home = null;
            // The first four starts on one home never show the rating sheet; the fifth does.
            for (int start = 1; start <= 4; start++)
            {
                using var phone = new TestPhone(home: home).Start();
                home = phone.Home;
                Assert.DoesNotContain("-- sheet", phone.Screen);
            }
            using (var phone = new TestPhone(home: home).Start())
            {
                Assert.Contains("-- sheet: Would you like to send a revew to the Play Store? | answers: Yes / No / Close", phone.Screen);
                // No leads to a Thank you alert, Close dismisses it, and the No choice is logged.
                phone.Answer("No");
                Assert.Contains("-- alert: Thank you |", phone.Screen);
                phone.Answer("Close");
                Assert.Contains("[analytics] RattingPopUp_No", phone.Err.ToString());
            }
            // After No, the sheet stays away on later starts.
            using (var phone = new TestPhone(home: home).Start())
                Assert.DoesNotContain("-- sheet", phone.Screen);
        }

        /// <summary>
        /// Gives store links that are not links at all.
        /// </summary>
        class NoStoreLinks : INativeFeatures
        {
            public string GetStoreLink() => "no store";
            public string GetAppReviewLink() => "no store";
            public string GetDeveloperPageLink() => "no store";
        }

        [Fact]
        public void RatingLinks_ThatThePhoneCannotOpen_LeaveTheAppRunning()
        {
            // The registration is process-wide, so finally puts the Android NativeFeatures back
            // for the other tests.
            DependencyService.RegisterSingleton<INativeFeatures>(new NoStoreLinks());
            try
            {
                using var phone = new TestPhone().Insert(new UsageDetails { UsageCount = 0 }).Start();
                // With this usage row the rating prompt is open at start. Yes and then Sure!
                // follow the unusable link, and the app must still be on MainPage afterwards.
                phone.Answer("Yes").Answer("Sure!");
                Assert.StartsWith("== MainPage", phone.Screen);
                phone.Tap("[<F035C>]").Tap("[Rate the App]");
                Assert.StartsWith("== MainPage", phone.Screen);
            }
            finally
            {
                DependencyService.Register<INativeFeatures, TestKnit.Droid.Classes.NativeFeatures>();
            }
        }

        [Fact]
        public void PurchasePanel_ShowsTheUnpaidAnswer_AndSendsAPurchaseExceptionToTheDatabase()
        {
            using (var phone = new TestPhone().Start())
            {
                // With billing left as TestPhone sets it, the purchase does not go through: the
                // panel keeps its thanks text and buy button, and logs PurchaseFails.
                phone.Tap("[Buy a major app project]").Tap("[BUY PRO 5,99€]");
                var screen = phone.Screen;
                Assert.Contains("Wow thanks! Please enjoy all the Knit Counter App has to offer", screen);
                Assert.Contains("[BUY PRO 5,99€]", screen);
                Assert.Contains("[analytics] PurchaseFailedOrCanceled PurchaseFailedOrCanceled=PurchaseFails", phone.Err.ToString());
            }

            using var listener = new HttpListener();
            // Spreads test processes over ports 5000 to 5999; for example, process id 4321 gives
            // port 5321.
            var port = 5000 + Environment.ProcessId % 1000;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Takes exactly one request, keeps its method, path and body, and answers with a JSON
            // name in the shape a Firebase push returns.
            var received = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
                var body = (context.Request.HttpMethod, context.Request.Url.AbsolutePath, await reader.ReadToEndAsync());
                context.Response.Close(Encoding.UTF8.GetBytes("{\"name\":\"-key\"}"), false);
                return body;
            });

            using var failing = new TestPhone();
            CrossInAppBilling.Current = new TestBilling { PurchaseThrows = new InAppBillingPurchaseException("The store refused the purchase") };
            failing.Start();
            // Pointed at the local listener after Start and before the purchase, so the error
            // report for the thrown exception goes there.
            Constants.FirebaseDdb = $"http://127.0.0.1:{port}/";
            failing.Tap("[Buy a major app project]").Tap("[BUY PRO 5,99€]");
            // Waits up to ten seconds for the report. It must be a POST to PurchaseErrors.json
            // that carries the exception message and the purchasing step.
            Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
            var (method, path, json) = received.Result;
            Assert.Equal(("POST", "/PurchaseErrors.json"), (method, path));
            Assert.Contains("\"Message\":\"The store refused the purchase\"", json);
            Assert.Contains("\"PurchaseError\":\"purchasing\"", json);
        }

        [Theory]
        [InlineData("de-DE", "Stricke / Häkle ich gerade", "Gesamtfortschitt")]
        [InlineData("fr-FR", "Statistiques", "Rangs au total")]
        public void Texts_FollowThePhonesLanguage(string culture, string currentTab, string totalCaption)
        {
            // The culture given to TestPhone sets the app's texts; on MainPage the total caption
            // is target 2, right after the total at target 1.
            using var phone = new TestPhone(culture).Start();
            Assert.Contains($"(tap) {currentTab}", phone.Screen);
            Assert.Contains($"2. {totalCaption}", phone.Screen);
        }
    }
}
