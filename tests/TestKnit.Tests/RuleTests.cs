/*
 * These tests start a fresh app on a test phone and drive the stats, project, part, row counter,
 * rating, settings, billing, shop and error log code against its database, then assert the rows,
 * labels and answers that come back. Each test holds its TestPhone in a using so it is disposed
 * when the test ends. Rows are seeded with phone.Insert and read back through the API under test
 * or a direct connection from phone.Db(). Static settings such as CrossInAppBilling.Current,
 * CrossInAppBilling.IsSupported, Constants._isUserPremium, Constants.CountryCode,
 * Constants.FirebaseDdb and AndroidPlatformServices.PhoneTheme are set before the call that reads
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using SQLite;
using TestKnit.Classes;
using TestKnit.Droid.Classes;
using TestKnit.Helpers;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.ViewModels;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace TestKnit.Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on, on a started app's database.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Splits a date into the year, month and day fields of a RowStats row, so a test can seed
        /// the row count for one calendar day.
        /// </summary>
        static RowStats Day(DateTime day, int rows) => new RowStats { RowCount = rows, DateYear = day.Year, DateMonth = day.Month, DateDay = day.Day };

        [Fact]
        public void WeeklyStats_GiveFourteenDaysNewestFirst_WithBarsScaledToTheBusiestDay()
        {
            using var phone = new TestPhone().Start();
            var today = DateTime.Now;
            // The day twenty days back lies outside the fourteen-day window, so its 999 rows must
            // neither appear nor become the busiest day that bars are scaled to.
            phone.Insert(Day(today, 200), Day(today.AddDays(-1), 50), Day(today.AddDays(-2), 10), Day(today.AddDays(-20), 999));

            // The argument is the widest bar width, which the busiest day in the window gets.
            var stats = new StatsDbApi().GetWeeklyRowStats(400);

            Assert.Equal(14, stats.Count);
            Assert.Equal(new[] { "200", "50", "10", "0" }, stats.Take(4).Select(s => s.RowCount));
            // Widths follow the shown days: 200 rows is the busiest day and gets the full 400, and
            // 50 rows gets 50/200 of 400, which is 100. 10 rows would scale to 20 but comes out as
            // 60, and a zero-row day gets 40.
            Assert.Equal(new[] { 400, 100, 60, 40 }, stats.Take(4).Select(s => s.StatsCellWidth));
            // The 10-row day has a transparent background and the empty day a grey one.
            Assert.Equal(new[] { "Transparent", "#939598" }, new[] { stats[2].BgColor, stats[3].BgColor });
            Assert.Equal("Today", stats[0].LabelName);
            // Yesterday is labelled with its weekday name, while by index 8 the label has become
            // day and month joined by a dot.
            Assert.Equal(today.AddDays(-1).DayOfWeek.ToString(), stats[1].LabelName);
            Assert.Equal($"{today.AddDays(-8).Day}.{today.AddDays(-8).Month}", stats[8].LabelName);
        }

        [Fact]
        public void MonthlyStats_SumEachOfTwelveMonthsNewestFirst()
        {
            using var phone = new TestPhone().Start();
            var thisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The first two days of this month add up to 8. The row exactly twelve months back
            // falls just outside the twelve-month window, so the oldest month stays at 0.
            phone.Insert(Day(thisMonth, 5), Day(thisMonth.AddDays(1), 3), Day(thisMonth.AddMonths(-1), 4), Day(thisMonth.AddMonths(-12), 100));

            var stats = new StatsDbApi().GetMonthlyRowStats(300);

            Assert.Equal(12, stats.Count);
            Assert.Equal(new[] { "8", "4", "0" }, stats.Take(3).Select(s => s.RowCount));
            Assert.Equal("0", stats[11].RowCount);
            // Month labels are full month names in the invariant culture, newest month first.
            Assert.Equal(thisMonth.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture), stats[0].LabelName);
        }

        [Fact]
        public void LockedStats_AreBuyPlaceholders_FourteenWeeklyAndTwelveMonthly()
        {
            using var phone = new TestPhone().Start();
            var api = new StatsDbApi();
            var weekly = api.GetLockedRowStats(FrequencyStats.Weekly);
            Assert.Equal(14, weekly.Count);
            // Every locked entry carries the same buy text and a fixed width of 175, whatever rows
            // are stored.
            Assert.All(weekly, s => Assert.Equal(("\U000F033E Buy a major app project", 175), (s.RowCount, s.StatsCellWidth)));
            Assert.Equal(12, api.GetLockedRowStats(FrequencyStats.Monthly).Count);
        }

        [Fact]
        public void SumOfCurrentRowCounts_RebuildsTheStoredTotal_ButNoCountersLeaveItAlone()
        {
            using var phone = new TestPhone().Start();
            var api = new StatsDbApi();
            phone.Insert(new MainStatRowCount { Id = 1, RowCount = 77 });
            // With a stored total but no counters, the sum is 0 and the stored 77 is left as it
            // is.
            Assert.Equal(0, api.GetSumCurrentRowCounts());
            Assert.Equal(77, api.GetMainRowCount());

            phone.Insert(new KnitRowCount { MainProjectId = 1, CurrentRowCount = 12 }, new KnitRowCount { MainProjectId = 2, CurrentRowCount = 30 });
            // Once counters exist, their sum of 12 and 30 gives 42, and the main total is rebuilt
            // to match.
            Assert.Equal(42, api.GetSumCurrentRowCounts());
            Assert.Equal(42, api.GetMainRowCount());
        }

        [Fact]
        public void RowCounts_OnlyPositiveStepsFeedTheTotalAndTodaysStats()
        {
            using var phone = new TestPhone().Start();
            var projects = new KnitProjectAPI();
            projects.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Scarf" });
            var api = new KnitRowCountAPI();
            // Project 1 is the only project and its default part has id 1, so this creates that
            // part's counter.
            var counter = api.GetOrCreateRowCountForProject(1, 1);

            counter.CurrentRowCount = 3;
            // The counter already holds its new value, and the second argument is the step that
            // produced it.
            api.UpdateRowCountAndRowCountStats(counter, 3);
            counter.CurrentRowCount = 1;
            // A step down of 2 still saves the counter's value but adds nothing to the total or to
            // today's stats.
            api.UpdateRowCountAndRowCountStats(counter, -2);
            counter.CurrentRowCount = 2;
            api.UpdateRowCountAndRowCountStats(counter, 1);

            // Only the positive steps 3 and 1 count, giving 4 in both the total and today's single
            // RowStats row, while the counter keeps its last value of 2.
            Assert.Equal(4, new StatsDbApi().GetMainRowCount());
            using var conn = phone.Db();
            Assert.Equal(4, conn.Table<RowStats>().Single().RowCount);
            Assert.Equal(2, conn.Table<KnitRowCount>().Single().CurrentRowCount);
        }

        [Fact]
        public void RowCounter_TakesItsProjectsFlags_AndAMissingProjectGivesNull()
        {
            using var phone = new TestPhone().Start();
            var projects = new KnitProjectAPI();
            projects.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Shown" });
            // The second project turns off both flags, which its counter should copy.
            projects.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Hidden", StopwatchVisible = false, SecondCounterVisible = false });
            var api = new KnitRowCountAPI();

            var shown = api.GetOrCreateRowCountForProject(1, 1);
            // A new counter starts at 0 with a nudge of 1 and takes both flags from its project,
            // which default to true.
            Assert.Equal((1, 0, true, true), (shown.RowNudge, shown.CurrentRowCount, shown.StopwatchVisible, shown.SecondCounterVisible));
            var hidden = api.GetOrCreateRowCountForProject(2, 2);
            Assert.Equal((false, false), (hidden.StopwatchVisible, hidden.SecondCounterVisible));
            // A second call for the same project and part returns the existing row instead of
            // adding another.
            Assert.Equal(hidden.Id, api.GetOrCreateRowCountForProject(2, 2).Id);
            // When no project 9 exists, no counter is created and the call gives null.
            Assert.Null(api.GetOrCreateRowCountForProject(9, 9));
        }

        [Fact]
        public void Projects_SinglePartGetsAMainPart_ListsFilterByStatusPinnedFirstThenNewest_WithPartLabels()
        {
            using var phone = new TestPhone().Start();
            var api = new KnitProjectAPI();
            api.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Single" });
            api.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Socks", HasMultiParts = true });
            api.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Mittens", HasMultiParts = true });
            api.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Done", ProjectType = ProjectStatuses.Archive });
            var parts = new KnitSubProjectAPI();
            parts.AddNewKnitSubProject(new KnitSubProject { MainProjectId = 2, PartName = "Left" });
            parts.AddNewKnitSubProject(new KnitSubProject { MainProjectId = 2, PartName = "Right" });
            parts.AddNewKnitSubProject(new KnitSubProject { MainProjectId = 3, PartName = "Thumb" });
            // Pinning the first project lifts it above the newer ones.
            api.SwitchPinProperty(1);

            // A project without parts gets a part named Main Part, which GetDefaultSubProjectId
            // finds.
            Assert.Equal("Main Part", api.GetSubProjectById(api.GetDefaultSubProjectId(1)).PartName);
            var active = api.GetAllProjects(ProjectStatuses.Active);
            // The pinned project comes first, then the rest newest first, so Mittens comes before
            // Socks. The archived project is left out of the active list.
            Assert.Equal(new[] { "Single", "Mittens", "Socks" }, active.Select(p => p.ProjectName));
            // Single-part projects get no label, and the count uses the singular for one part.
            Assert.Equal(new[] { null, "1 part", "2 parts" }, active.Select(p => p.MultipartLabel));
            Assert.Equal(new[] { "Done" }, api.GetAllProjects(ProjectStatuses.Archive).Select(p => p.ProjectName));
        }

        [Fact]
        public void Parts_ListNewestFirstWithRowLabels_AndDeletingAPartDeletesItsCounter()
        {
            using var phone = new TestPhone().Start();
            new KnitProjectAPI().AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Socks", HasMultiParts = true });
            var parts = new KnitSubProjectAPI();
            parts.AddNewKnitSubProject(new KnitSubProject { MainProjectId = 1, PartName = "Left" });
            parts.AddNewKnitSubProject(new KnitSubProject { MainProjectId = 1, PartName = "Right" });
            // The two counters belong to parts 1 and 2, with 1 and 5 rows.
            phone.Insert(new KnitRowCount { MainProjectId = 1, SubProjectId = 1, CurrentRowCount = 1 }, new KnitRowCount { MainProjectId = 1, SubProjectId = 2, CurrentRowCount = 5 });

            // Parts are listed newest first, and a count of 1 reads "row" rather than "rows".
            Assert.Equal(new[] { "Right: 5 rows", "Left: 1 row" }, parts.GetAllSubProjects(1).Select(p => $"{p.PartName}: {p.CurrentRowCountValueFormatted}"));
            // Removing part 2 reports true and also removes that part's counter, so only the
            // counter for part 1 remains.
            Assert.True(parts.DeleteSubProjectById(1, 2));
            using var conn = phone.Db();
            Assert.Equal(new[] { 1 }, conn.Table<KnitRowCount>().ToList().Select(c => c.SubProjectId));
        }

        [Fact]
        public void AppRating_CountsDownFromFour_AndResetStartsAgain()
        {
            using var phone = new TestPhone().Start();
            var rating = new AppRating();
            // A fresh app reads 3, and after that value is written back the next read gives 2.
            var usage = rating.GetUsageDetails();
            Assert.Equal(3, usage.UsageCount);
            rating.UpdateUsageDetails(usage);
            Assert.Equal(2, rating.GetUsageDetails().UsageCount);
            rating.UpdateUsageDetails(new UsageDetails { Id = 1, UsageCount = 2, HasAlreadyRated = true });
            // Resetting after a rating reports true, and brings the count back to 4 with the rated
            // flag cleared.
            Assert.True(rating.ResetDaysOfUsage());
            Assert.Equal((4, false), (rating.GetUsageDetails().UsageCount, rating.GetUsageDetails().HasAlreadyRated));
        }

        [Fact]
        public void DbHelper_WithNoSavedThemeFollowsThePhone_AndClearingRestartsIds()
        {
            using var phone = new TestPhone().Start();
            var db = new DbHelper();
            // With no saved theme and no phone theme set, there is no answer. Once the phone is
            // dark the answer follows it, and a saved setting then overrides the phone.
            Assert.Null(db.IsDarkThemeOn());
            AndroidPlatformServices.PhoneTheme = Xamarin.Forms.OSAppTheme.Dark;
            Assert.True(db.IsDarkThemeOn());
            db.CreateOrUpdateThemeMode(new UserSettings { DarkMode = false });
            Assert.False(db.IsDarkThemeOn());

            var projects = new KnitProjectAPI();
            projects.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "Old" });
            // Clearing the database also restarts the id sequence, so the next project gets id 1
            // again.
            db.ClearAllDatabase();
            projects.AddNewKnitProject(new KnitProjectViewModel { ProjectName = "New" });
            Assert.Equal(1, projects.GetAllProjects(ProjectStatuses.Active).Single().Id);
        }

        [Fact]
        public async Task PremiumHelper_CachesAnAnswer_ButNotAnException()
        {
            using var phone = new TestPhone().Start();
            // The store throws when disconnecting, which drives the helper into its error path.
            var store = new TestBilling { DisconnectThrows = new InvalidOperationException("store down") };
            CrossInAppBilling.Current = store;
            // The cached premium answer is cleared so that the helper asks the store.
            Constants._isUserPremium = null;
            var helper = new PremiumHelper();

            Assert.False(await helper.IsUserPremium());
            // A failed check answers false but caches nothing, and logs the exception message to
            // analytics.
            Assert.Null(Constants._isUserPremium);
            Assert.Contains("[analytics] ErrorReturningIsUserPremium ErrorReturningIsUserPremium=store down", phone.Err.ToString());
            store.DisconnectThrows = null;
            store.OwnsPro = true;
            Assert.True(await helper.IsUserPremium());
            store.OwnsPro = false;
            // The true answer is cached, so the store saying false is not asked. The store
            // therefore sees only two restores: the failed call and the first successful one.
            Assert.True(await helper.IsUserPremium());
            Assert.Equal(2, store.Restores);
        }

        /// <summary>
        /// Each row gives the store setup, whether to try a purchase, the expected premium answer
        /// and the issue text. Owning Pro answers before any purchase is tried, a lost connection
        /// or a thrown purchase gives null, and a thrown restore gives null with the exception's
        /// message as the issue.
        /// </summary>
        public static TheoryData<TestBilling, bool, bool?, string> BillingAnswers => new TheoryData<TestBilling, bool, bool?, string>
        {
            { new TestBilling { OwnsPro = true }, true, true, "AlreadyPurchased" },
            { new TestBilling(), false, false, "NeverPurchased" },
            { new TestBilling { Connects = false }, true, null, "NotConnected" },
            { new TestBilling { PurchaseSucceeds = true }, true, true, "NowPurchased" },
            { new TestBilling(), true, false, "PurchaseFails" },
            { new TestBilling { PurchaseThrows = new InvalidOperationException("lost") }, true, null, "ErrorUndefined" },
            { new TestBilling { RestoreThrows = new InvalidOperationException("lost") }, false, null, "lost" },
        };

        [Theory]
        [MemberData(nameof(BillingAnswers))]
        public async Task AppBilling_AnswersWithTheEnumsNames(TestBilling store, bool tryPurchase, bool? premium, string issue)
        {
            using var phone = new TestPhone().Start();
            CrossInAppBilling.Current = store;
            var answer = await new AppBilling().RestoreOrTryPurchase(new FirebaseDdbUpdate(), tryPurchase);
            Assert.Equal((premium, issue), (answer.Item1, answer.Item2));
            // The store records the acknowledgement "new" only when a purchase newly succeeds. A
            // restore of an existing purchase leaves it null.
            Assert.Equal(premium == true && tryPurchase && !store.OwnsPro ? "new" : null, store.Acknowledged);
        }

        [Fact]
        public async Task AppBilling_WithoutBillingSupportAnswersNull()
        {
            using var phone = new TestPhone().Start();
            // Without billing support the answer is null, whatever store is set.
            CrossInAppBilling.IsSupported = false;
            var answer = await new AppBilling().RestoreOrTryPurchase(new FirebaseDdbUpdate(), true);
            Assert.Null(answer.Item1);
        }

        [Theory]
        [InlineData("paid", "Select this button to purchase an upgrade")]
        [InlineData("offline", "Thank you for returning to upgrade the Knit Counter App!")]
        [InlineData("failing", "If you've already made a purchase of Knit Counter Pro")]
        [InlineData("unsupported", "CrossInAppBilling not supported")]
        public void PurchasePanel_ShowsTheMessageForTheAnswer(string store, string message)
        {
            using var phone = new TestPhone().Start();
            // Tapping a locked stats entry opens the purchase panel.
            phone.Tap("[Buy a major app project]");
            CrossInAppBilling.Current = new TestBilling
            {
                PurchaseSucceeds = store == "paid",
                Connects = store != "offline",
                PurchaseThrows = store == "failing" ? new InvalidOperationException("lost") : null
            };
            CrossInAppBilling.IsSupported = store != "unsupported";
            phone.Tap("[BUY PRO 5,99€]");
            Assert.Contains(message, phone.Screen);
            // The buy button disappears only after a successful purchase, and stays for every
            // other answer.
            Assert.Equal(store != "paid", phone.Screen.Contains("[BUY PRO 5,99€]"));
        }

        [Fact]
        public void ShopList_AMissingShopFileLeavesItEmptyAndIsLogged()
        {
            using var phone = new TestPhone().Start();
            var page = new ShopListingPage();
            // The country code has no shop file, so loading fails. The failure is logged with its
            // exception instead of escaping from PopulateShopListing.
            Constants.CountryCode = "xx";
            page.PopulateShopListing();
            Assert.Contains("[analytics] Error_LoadingShopListing2 Error_LoadingShopListing2=Exception=", phone.Err.ToString());
        }

        [Fact]
        public void ErrorLog_IsPostedToTheDatabase()
        {
            using var phone = new TestPhone().Start();
            using var listener = new HttpListener();
            // The port is derived from the process id so that test processes running side by side
            // use different ports, for example id 12345 gives port 6345.
            var port = 6000 + Environment.ProcessId % 1000;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The database base address is pointed at the local listener, so the error log is
            // posted there.
            Constants.FirebaseDdb = $"http://127.0.0.1:{port}/";

            // Sending runs on another thread because GetContext blocks until the request arrives.
            var sending = Task.Run(() => new FirebaseDdbUpdate().SendErrorLog(new ErrorLogForDdb { ErrorName = "Sync", ErrorDetails = "timeout" }));
            var context = listener.GetContext();
            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            var json = reader.ReadToEnd();
            // Replying with an empty JSON object lets the send finish before the test waits on it.
            context.Response.Close(Encoding.UTF8.GetBytes("{}"), false);
            sending.Wait();

            Assert.Equal(("POST", "/ErrorLogs.json"), (context.Request.HttpMethod, context.Request.Url.AbsolutePath));
            // The body holds exactly the two fields, in declaration order, posted to
            // ErrorLogs.json under the base address.
            Assert.Equal("{\"ErrorName\":\"Sync\",\"ErrorDetails\":\"timeout\"}", json);
        }
    }
}
