/*
 * Drives the row-counter screen for one part of a project. OnAppearing loads or creates the
 * KnitRowCount record and shows the main count, second counter, notes and stopwatch;
 * OnDisappearing writes the notes and stopwatch state back. The button handlers change a count,
 * save through the API at once and refresh the labels. Between visits the stopwatch lives only as
 * a stored elapsed value, a running flag and a stop time, which RestoreStopwatch turns back into a
 * StopwatchPlus. Exceptions caught on load, save or row update go to analytics.
 */
using System;
using System.Globalization;
using TestKnit.Helpers;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RowCountPage : ContentPage
    {
        private const string PlayGlyph = "\U000F040A";
        private const string PauseGlyph = "\U000F03E4";

        private readonly IKnitRowCountAPI _knitRowCountAPI;
        private readonly IFirebaseAnalyticsService _firebaseService;
        private readonly PremiumHelper _premiumHelper;
        private readonly int _mainProjectId;
        private readonly int _subProjectId;
        /// <summary>
        /// Set in OnAppearing from the database; every handler and OnDisappearing read and change
        /// this one record.
        /// </summary>
        private KnitRowCount _rowCount;
        private StopwatchPlus _stopwatch = new StopwatchPlus();
        /// <summary>
        /// True from appearing until disappearing; the one-second stopwatch timer stops itself once
        /// this turns false.
        /// </summary>
        private bool _isShown;

        public RowCountPage(int mainProjectId, int subProjectId, string projectName, string partName)
        {
            InitializeComponent();
            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            _knitRowCountAPI = new KnitRowCountAPI();
            _premiumHelper = new PremiumHelper();
            _mainProjectId = mainProjectId;
            _subProjectId = subProjectId;
            PageTitle.Text = projectName;
            // A single-part project has no part name to show.
            PartTitle.Text = partName;
            PartTitle.IsVisible = partName != null;
        }

        protected override async void OnAppearing()
        {
            _isShown = true;
            try
            {
                _rowCount = _knitRowCountAPI.GetOrCreateRowCountForProject(_mainProjectId, _subProjectId);
                Notes.Text = _rowCount.UserComment;
                SecondCounterContainer.IsVisible = _rowCount.SecondCounterVisible;
                StopwatchContainer.IsVisible = _rowCount.StopwatchVisible;
                ShowCounts();
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_RowCountAppearing1, ex.Message);
            }

            // A separate try keeps a stopwatch failure from undoing the counts already shown. If
            // the first block failed, _rowCount may be null, and that failure is logged here under
            // the second event.
            try
            {
                RestoreStopwatch();
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_RowCountAppearing2, ex.Message);
            }

            // Checked after the loads, so the counts show before the premium lookup finishes; ads
            // are shown only to users who are not premium.
            if (!await _premiumHelper.IsUserPremium())
            {
                AdsContainer.IsVisible = true;
            }
        }

        protected override void OnDisappearing()
        {
            _isShown = false;
            try
            {
                // The stopwatch value and the time of leaving let the next visit carry on where
                // this one stopped, counting the time away too when the timer was running.
                _rowCount.IsTimerActive = _stopwatch.IsRunning;
                // The "c" format, such as 01:02:03 or 1.02:03:04.5000000, is the one
                // RestoreStopwatch reads back with ParseExact.
                _rowCount.LastStopwatchValue = _stopwatch.Elapsed.ToString("c", CultureInfo.InvariantCulture);
                // The round-trip "o" format keeps the local offset, so RestoreStopwatch's
                // RoundtripKind parse gives back a local time to subtract from DateTime.Now.
                _rowCount.DateStopwatchStop = DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
                _rowCount.UserComment = Notes.Text;
                _knitRowCountAPI.UpdateRowCountInDB(_rowCount);
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_OnDisappearingRowCount, ex.Message);
            }
        }

        private void RestoreStopwatch()
        {
            // A fresh stopwatch is made on each visit, and the saved value goes in through Add
            // rather than by running.
            _stopwatch = new StopwatchPlus();
            if (!string.IsNullOrEmpty(_rowCount.LastStopwatchValue))
            {
                _stopwatch.Add(TimeSpan.ParseExact(_rowCount.LastStopwatchValue, "c", CultureInfo.InvariantCulture));
            }
            // Time away counts only when the timer was running on leaving. Saved 00:10:00, left
            // running and back five minutes later gives Add(10 min) then Add(5 min), and the
            // stopwatch starts again. Left paused, only the 10 minutes are added.
            if (_rowCount.IsTimerActive && !string.IsNullOrEmpty(_rowCount.DateStopwatchStop))
            {
                var stoppedAt = DateTime.Parse(_rowCount.DateStopwatchStop, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                _stopwatch.Add(DateTime.Now - stoppedAt);
                StartStopwatch();
            }
            ShowStopwatch();
        }

        private void ShowCounts()
        {
            // With a count of 12 the label reads "12 " followed by the unit text.
            RowCountLabel.Text = $"{_rowCount.CurrentRowCount} {AppResources.RCUnitLabel}";
            SecondCountLabel.Text = _rowCount.SecondCount.ToString();
        }

        private void ShowStopwatch()
        {
            // hh shows only the hours part below a day, so 25 hours reads 01:00:00.
            StopwatchLabel.Text = _stopwatch.Elapsed.ToString(@"hh\:mm\:ss");
            StopwatchButton.Text = _stopwatch.IsRunning ? PauseGlyph : PlayGlyph;
        }

        private void StartStopwatch()
        {
            _stopwatch.Start();
            // Device.StartTimer repeats the callback while it returns true, so ticks end after the
            // page hides or the stopwatch pauses; the label refreshes once a second.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                ShowStopwatch();
                return _isShown && _stopwatch.IsRunning;
            });
        }

        private void UpdateRows(int rowsToAdd)
        {
            try
            {
                // The in-memory count changes first and stays changed if saving fails. No lower
                // bound is checked, so pressing down at 0 with a nudge of 1 gives -1.
                _rowCount.CurrentRowCount += rowsToAdd;
                _knitRowCountAPI.UpdateRowCountAndRowCountStats(_rowCount, rowsToAdd);
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_UpdatingMainRowCountStat, ex.Message);
            }
            ShowCounts();
        }

        /// <summary>
        /// RowNudge sets the step of each press, and down uses its negative.
        /// </summary>
        private void Button_RowsUp(object sender, EventArgs e) => UpdateRows(_rowCount.RowNudge);

        private void Button_RowsDown(object sender, EventArgs e) => UpdateRows(-_rowCount.RowNudge);

        private void UpdateSecondCount(int countToAdd)
        {
            // Unlike UpdateRows, this saves only the record, with no stats delta and no catch.
            _rowCount.SecondCount += countToAdd;
            _knitRowCountAPI.UpdateRowCountInDB(_rowCount);
            ShowCounts();
        }

        private void Button_SecondCountUp(object sender, EventArgs e) => UpdateSecondCount(1);

        private void Button_SecondCountDown(object sender, EventArgs e) => UpdateSecondCount(-1);

        private void Button_StartStopStopwatch(object sender, EventArgs e)
        {
            if (_stopwatch.IsRunning)
            {
                _stopwatch.Stop();
            }
            else
            {
                StartStopwatch();
            }
            ShowStopwatch();
        }

        private async void Button_ResetRows(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.RCResetRows, AppResources.YesWord, AppResources.NoWord))
            {
                _rowCount.CurrentRowCount = 0;
                _knitRowCountAPI.UpdateRowCountInDB(_rowCount);
                ShowCounts();
            }
        }

        private async void Button_ResetSecondCount(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.RCResetSecondCounter, AppResources.YesWord, AppResources.NoWord))
            {
                _rowCount.SecondCount = 0;
                _knitRowCountAPI.UpdateRowCountInDB(_rowCount);
                ShowCounts();
            }
        }

        private async void Button_ResetStopwatch(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.RCResetTimer, AppResources.YesWord, AppResources.NoWord))
            {
                _stopwatch.Stop();
                _stopwatch = new StopwatchPlus();
                // Clearing IsTimerActive and LastStopwatchValue makes the next RestoreStopwatch
                // start from zero, paused; DateStopwatchStop is then ignored.
                _rowCount.IsTimerActive = false;
                _rowCount.LastStopwatchValue = null;
                _knitRowCountAPI.UpdateRowCountInDB(_rowCount);
                ShowStopwatch();
            }
        }

        private async void Button_NavigationBack(object sender, EventArgs e)
        {
            // Popping the page raises OnDisappearing, which saves the notes and stopwatch state.
            await Navigation.PopAsync();
        }
    }
}
