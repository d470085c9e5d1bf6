/*
 * The main window's code-behind wires a keyboard hook, a suggestion popup, a local admin server, a
 * sponsor banner carousel, an update check and a tray icon together when the window is
 * constructed. Hook state changes, banner store events and background results all come back onto
 * the UI thread through the Dispatcher before any control is touched. The carousel keeps a list,
 * an index and a transition flag that NextBanner, ShowBanner and TransitionToBanner share, so that
 * one slide animation runs at a time. OnClosed undoes the subscriptions, timers, server, tray icon
 * and hook that the constructor set up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace ZenveFen
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared by the toggle logic, the status timer and the settings window; its IsEnabled and
        /// IsTextMode flags pick which of the three card styles UpdateHookUi paints.
        /// </summary>
        private readonly KeyboardHook _hook;
        /// <summary>
        /// Polls PhotoshopDetector on the UI thread every 500 ms, so StatusTimer_Tick can set
        /// controls without marshalling.
        /// </summary>
        private readonly DispatcherTimer _statusTimer;
        /// <summary>
        /// Drives NextBanner; its interval is re-read from BannerStore whenever the store reports
        /// an update.
        /// </summary>
        private readonly DispatcherTimer _carouselTimer;
        private NotifyIcon? _notifyIcon;

        // Sponsor banner carousel state
        private BannerItem? _currentBanner;
        /// <summary>
        /// Replaced as a whole on each refresh, never edited in place, so the carousel indices
        /// always refer to the latest list.
        /// </summary>
        private List<BannerItem> _activeBanners = new List<BannerItem>();
        /// <summary>
        /// -1 means no banner has been shown yet; RefreshBannersList treats any index outside the
        /// list as a reason to restart at 0.
        /// </summary>
        private int _currentBannerIndex = -1;
        /// <summary>
        /// Set for the 550 ms slide and cleared in the animation's Completed handler, so timer
        /// ticks during a slide are ignored rather than stacking animations.
        /// </summary>
        private bool _isTransitioning = false;
        /// <summary>
        /// Set once an update notice takes the broadcast ribbon, after which banner refreshes leave
        /// the ribbon alone.
        /// </summary>
        private bool _updateShown = false;

        // Pre-cached Accent Brushes for zero-allocation high-performance UI updates
        private static readonly LinearGradientBrush OnBgBrush = new LinearGradientBrush(Color.FromRgb(4, 120, 87), Color.FromRgb(16, 185, 129), new Point(0, 0), new Point(1, 1));
        /// <summary>
        /// The On set styles the card when the hook is enabled and in text mode.
        /// </summary>
        private static readonly SolidColorBrush OnBorderBrush = new SolidColorBrush(Color.FromRgb(52, 211, 153));
        private static readonly SolidColorBrush OnRingBrush = new SolidColorBrush(Color.FromRgb(6, 95, 70));
        private static readonly SolidColorBrush OnPillBg = new SolidColorBrush(Color.FromRgb(6, 78, 59));
        private static readonly SolidColorBrush OnPillBorder = new SolidColorBrush(Color.FromRgb(5, 150, 105));

        /// <summary>
        /// The Shortcuts set styles the card when the hook is enabled but not in text mode.
        /// </summary>
        private static readonly LinearGradientBrush ShortcutsBgBrush = new LinearGradientBrush(Color.FromRgb(3, 105, 161), Color.FromRgb(14, 165, 233), new Point(0, 0), new Point(1, 1));
        private static readonly SolidColorBrush ShortcutsBorderBrush = new SolidColorBrush(Color.FromRgb(56, 189, 248));
        private static readonly SolidColorBrush ShortcutsRingBrush = new SolidColorBrush(Color.FromRgb(7, 89, 133));
        private static readonly SolidColorBrush ShortcutsPillBg = new SolidColorBrush(Color.FromRgb(7, 89, 133));
        private static readonly SolidColorBrush ShortcutsPillBorder = new SolidColorBrush(Color.FromRgb(2, 132, 199));

        /// <summary>
        /// The Off set styles the card when the hook is disabled.
        /// </summary>
        private static readonly SolidColorBrush OffBgBrush = new SolidColorBrush(Color.FromRgb(17, 24, 39));
        private static readonly SolidColorBrush OffBorderBrush = new SolidColorBrush(Color.FromRgb(55, 65, 81));
        private static readonly SolidColorBrush OffRingBrush = new SolidColorBrush(Color.FromRgb(31, 41, 55));
        private static readonly SolidColorBrush OffPillBg = new SolidColorBrush(Color.FromRgb(31, 41, 55));
        private static readonly SolidColorBrush OffPillBorder = new SolidColorBrush(Color.FromRgb(55, 65, 81));
        private static readonly SolidColorBrush OffKnobBrush = new SolidColorBrush(Color.FromRgb(100, 116, 139));

        /// <summary>
        /// Shared by all three card states for the emblem, title and knob.
        /// </summary>
        private static readonly SolidColorBrush WhiteBrush = new SolidColorBrush(Colors.White);
        private static readonly SolidColorBrush ActiveGreenDot = new SolidColorBrush(Color.FromRgb(16, 185, 129));
        private static readonly SolidColorBrush InactiveGrayDot = new SolidColorBrush(Color.FromRgb(100, 116, 139));

        /// <summary>
        /// The static field initializers run before this body, so every brush exists when it is
        /// frozen. A frozen brush is read-only, so one instance can be assigned to many controls
        /// and used from any thread, and WPF stops tracking it for changes.
        /// </summary>
        static MainWindow()
        {
            OnBgBrush.Freeze();
            OnBorderBrush.Freeze();
            OnRingBrush.Freeze();
            OnPillBg.Freeze();
            OnPillBorder.Freeze();
            ShortcutsBgBrush.Freeze();
            ShortcutsBorderBrush.Freeze();
            ShortcutsRingBrush.Freeze();
            ShortcutsPillBg.Freeze();
            ShortcutsPillBorder.Freeze();
            OffBgBrush.Freeze();
            OffBorderBrush.Freeze();
            OffRingBrush.Freeze();
            OffPillBg.Freeze();
            OffPillBorder.Freeze();
            OffKnobBrush.Freeze();
            WhiteBrush.Freeze();
            ActiveGreenDot.Freeze();
            InactiveGrayDot.Freeze();
        }

        public MainWindow()
        {
            // Must run first, since every named control used below is created by it.
            InitializeComponent();

            // Load custom user settings parameters on startup
            AppSettings settings = AppSettings.Load();

            // 1. Instantiate and configure keyboard hook engine
            _hook = new KeyboardHook
            {
                IsEnabled = true,
                PhotoshopOnly = settings.PhotoshopOnly,
                PrimaryToggleKey = AppSettings.GetToggleKeyCode(settings.PrimaryHotkey),
                InjectionMode = TextInjectionMode.PuaSendInput,
                Engine = new PhoneticTypingEngine()
            };
            // A static size, assigned before the popup instance below is constructed.
            SuggestionWindow.BaseFontSize = settings.SuggestionFontSize;

            // 2. Instantiate suggestion bubble window
            SuggestionWindow popup = new SuggestionWindow();
            _hook.SuggestionPopup = popup;

            // The hook may raise its events from whatever thread it runs on; Dispatcher.Invoke
            // moves the UI update onto the window's thread and blocks the caller until it
            // finishes.
            _hook.StateChanged += OnHookStateChanged;
            _hook.TextModeChanged += (isText) =>
            {
                this.Dispatcher.Invoke(UpdateHookUi);
            };

            // 3. Start Photoshop detection status timer (500ms ticks)
            _statusTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            // The first tick arrives after one interval, so the status text keeps its markup value
            // for about half a second.
            _statusTimer.Tick += StatusTimer_Tick;
            _statusTimer.Start();

            // 4. Start the embedded local admin server
            AdminServer.Start(5050);

            // 5. Configure and start banner carousel timer
            _carouselTimer = new DispatcherTimer();
            // Math.Max puts a floor of two seconds under the configured value: a stored 0 or 1
            // gives a 2 second interval, a stored 8 gives 8 seconds.
            _carouselTimer.Interval = TimeSpan.FromSeconds(Math.Max(2, BannerStore.CarouselIntervalSeconds));
            _carouselTimer.Tick += (s, e) => NextBanner();
            // The handler is subscribed before the first refresh, so an update raised from here on
            // reaches the window. It is removed in OnClosed.
            BannerStore.BannersUpdated += OnBannersStoreUpdated;
            // Shows the first banner without animation before the timer starts, so the first tick
            // slides from banner 0 to banner 1.
            RefreshBannersList();
            _carouselTimer.Start();

            // 6. Setup taskbar system tray notifications
            InitializeTrayIcon();

            // 7. Initialize dynamic interface controls
            UpdateHookUi();

            // 8. Check for app updates silently
            CheckForUpdatesInBackground();

            // 9. Fetch remote banner updates automatically
            _ = Task.Run(() => BannerStore.FetchRemoteBannersAsync());
        }

        /// <summary>
        /// Fire and forget: the check runs on the thread pool, and no exception from it reaches the
        /// window. Only a result with HasUpdate set changes the UI.
        /// </summary>
        private void CheckForUpdatesInBackground()
        {
            _ = Task.Run(async () =>
            {
                var update = await UpdateChecker.CheckForUpdatesAsync();
                if (update != null && update.HasUpdate)
                {
                    // The ribbon belongs to the UI thread, so the change is marshalled there. The
                    // click handler is attached inside the same callback, and this callback runs
                    // at most once per window.
                    this.Dispatcher.Invoke(() =>
                    {
                        // Set before the ribbon text changes, so that a later
                        // UpdateBroadcastRibbon does not overwrite the update notice with the
                        // broadcast message.
                        _updateShown = true;
                        BroadcastRibbon.Visibility = Visibility.Visible;
                        BroadcastRibbonText.Text = $"New Update v{update.LatestVersion} Available - Click to Update";
                        BroadcastRibbon.Cursor = System.Windows.Input.Cursors.Hand;
                        BroadcastRibbon.MouseLeftButtonDown += (s, e) =>
                        {
                            try
                            {
                                // Only an absolute http or https URL is handed to the shell. Any
                                // other value makes the click do nothing.
                                Uri? downloadUri = ParseWebUrl(update.DownloadUrl);
                                if (downloadUri != null)
                                {
                                    Process.Start(new ProcessStartInfo(downloadUri.AbsoluteUri) { UseShellExecute = true });
                                }
                            }
                            catch { }
                        };
                    });
                }
            });
        }

        /// <summary>
        /// The whole setup sits inside one catch, so a tray failure leaves the window usable, just
        /// without a tray icon or its menu.
        /// </summary>
        private void InitializeTrayIcon()
        {
            try
            {
                System.Drawing.Icon? icon = null;
                string iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ico");
                // A missing or unreadable app.ico leaves icon null, and the stock application icon
                // is used instead.
                if (File.Exists(iconPath))
                {
                    try
                    {
                        icon = new System.Drawing.Icon(iconPath);
                    }
                    catch { }
                }

                _notifyIcon = new NotifyIcon
                {
                    Text = "ZenveFen",
                    Icon = icon ?? SystemIcons.Application,
                    Visible = true
                };

                ContextMenuStrip contextMenu = new ContextMenuStrip();
                // Both "Open" and a double-click on the icon go through RestoreWindow, so they
                // behave the same.
                contextMenu.Items.Add("Open ZenveFen", null, (s, e) => RestoreWindow());
                contextMenu.Items.Add("Toggle ON / OFF", null, (s, e) => ToggleHook());

                // The initial check mark is read from AutoStartManager, so the menu reflects the
                // stored setting rather than a default.
                ToolStripMenuItem autoStartItem = new ToolStripMenuItem("Start with Windows")
                {
                    Checked = AutoStartManager.IsAutoStartEnabled(),
                    CheckOnClick = true
                };
                // With CheckOnClick the menu flips Checked itself, and this handler saves the new
                // value; an assignment to Checked from code would also fire it.
                autoStartItem.CheckedChanged += (s, e) =>
                {
                    AutoStartManager.SetAutoStart(autoStartItem.Checked);
                };
                contextMenu.Items.Add(autoStartItem);

                contextMenu.Items.Add(new ToolStripSeparator());
                // Exit closes the window, so OnClosed runs the same cleanup as the title bar's
                // close button.
                contextMenu.Items.Add("Exit", null, (s, e) => Close());

                _notifyIcon.ContextMenuStrip = contextMenu;
                _notifyIcon.DoubleClick += (s, e) => RestoreWindow();
            }
            catch { }
        }

        /// <summary>
        /// Show comes first so the window is visible again if it was hidden. Resetting WindowState
        /// undoes a minimize, and Activate then brings it to the front.
        /// </summary>
        private void RestoreWindow()
        {
            this.Show();
            this.WindowState = WindowState.Normal;
            this.Activate();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so the check guards it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The isEnabled argument goes unused, because UpdateHookUi reads both flags straight from
        /// the hook.
        /// </summary>
        private void OnHookStateChanged(bool isEnabled)
        {
            this.Dispatcher.Invoke(UpdateHookUi);
        }

        private void ToggleHookButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleHook();
        }

        /// <summary>
        /// A banner with no usable target does nothing. The click is recorded only after the URL
        /// passes ParseWebUrl, so an invalid target counts no click.
        /// </summary>
        private void SponsorBanner_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (_currentBanner != null && !string.IsNullOrWhiteSpace(_currentBanner.TargetUrl))
                {
                    Uri? targetUri = ParseWebUrl(_currentBanner.TargetUrl);
                    if (targetUri == null) return;
                    BannerStore.RecordClick(_currentBanner.Id);
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = targetUri.AbsoluteUri,
                        UseShellExecute = true
                    });
                }
            }
            catch { }
        }

        private static Uri? ParseWebUrl(string? value)
        {
            if (Uri.TryCreate(value?.Trim(), UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return uri;
            }
            return null;
        }

        private void DrawStudioButton_Click(object sender, RoutedEventArgs e)
        {
            // Modeless and unowned, so the studio can stay open beside the main window, and each
            // click opens another studio.
            CalligraphyStudio studio = new CalligraphyStudio();
            studio.Show();
        }

        private void ConverterButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this handler until the converter closes, and Owner keeps the
            // dialog centred on and above this window.
            TextConverterWindow converter = new TextConverterWindow();
            converter.Owner = this;
            converter.ShowDialog();
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // The settings window gets the live hook instance, so what it changes applies to the
            // running hook.
            SettingsWindow settings = new SettingsWindow(_hook);
            settings.Owner = this;
            settings.ShowDialog();
        }

        private void AdminDashboardButton_Click(object sender, RoutedEventArgs e)
        {
            OpenAdminPortal();
        }

        private void OpenAdminPortal()
        {
            try
            {
                // The URL is built from AdminServer.Port, the port the server reports, and the
                // shell opens it in the default browser. A failure to launch is swallowed.
                Process.Start(new ProcessStartInfo
                {
                    FileName = $"http://localhost:{AdminServer.Port}/admin",
                    UseShellExecute = true
                });
            }
            catch { }
        }

        /// <summary>
        /// BeginInvoke queues the refresh on the UI thread and returns at once, so the code that
        /// raised the store event does not wait for the carousel to rebuild.
        /// </summary>
        private void OnBannersStoreUpdated()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_carouselTimer != null)
                {
                    // Applies the same two second floor as the constructor, so a changed interval
                    // takes effect without restarting the timer.
                    _carouselTimer.Interval = TimeSpan.FromSeconds(Math.Max(2, BannerStore.CarouselIntervalSeconds));
                }
                RefreshBannersList();
            }));
        }

        /// <summary>
        /// The ribbon is updated on every refresh, even one where the banner list is empty.
        /// </summary>
        private void RefreshBannersList()
        {
            _activeBanners = BannerStore.GetActiveBanners();
            UpdateBroadcastRibbon();
            if (_activeBanners.Count > 0)
            {
                // A still-valid index is kept across refreshes. For example, if banner 3 of 5 was
                // showing and the list shrinks to 2, index 3 is out of range and the carousel
                // restarts at 0.
                if (_currentBannerIndex < 0 || _currentBannerIndex >= _activeBanners.Count)
                {
                    _currentBannerIndex = 0;
                    ShowBanner(0, animate: false);
                }
                else
                {
                    ShowBanner(_currentBannerIndex, animate: false);
                }
            }
            else
            {
                // With no banners, both image layers are cleared and the fallback overlay is
                // shown. NextBanner then returns early on every tick.
                _currentBanner = null;
                IndicatorDotsPanel.Children.Clear();
                BannerImageCurrent.Source = null;
                BannerImageNext.Source = null;
                BannerFallbackOverlay.Visibility = Visibility.Visible;
            }
        }

        private void NextBanner()
        {
            // The modulo wraps the last banner back to the first: with 3 banners, index 2 moves to
            // (2 + 1) % 3 = 0.
            if (_activeBanners.Count == 0 || _isTransitioning) return;
            int nextIndex = (_currentBannerIndex + 1) % _activeBanners.Count;
            TransitionToBanner(nextIndex);
        }

        /// <summary>
        /// Swaps the banner in place with no slide. With animate set and more than one banner, the
        /// work is handed to TransitionToBanner instead.
        /// </summary>
        private void ShowBanner(int index, bool animate = false)
        {
            if (index < 0 || index >= _activeBanners.Count) return;
            if (animate && _activeBanners.Count > 1)
            {
                TransitionToBanner(index);
                return;
            }

            BannerItem banner = _activeBanners[index];
            _currentBanner = banner;
            _currentBannerIndex = index;

            var bmp = LoadBannerBitmap(banner.ImageUrl);
            // A banner whose image cannot be loaded still becomes the current one, so clicks and
            // impressions still apply to it while the fallback overlay covers the empty image.
            if (bmp != null)
            {
                BannerImageCurrent.Source = bmp;
                BannerFallbackOverlay.Visibility = Visibility.Hidden;
            }
            else
            {
                BannerImageCurrent.Source = null;
                BannerFallbackOverlay.Visibility = Visibility.Visible;
            }

            // Resets the local position and opacity left over from a slide. The next layer is
            // hidden again, so only the current image shows.
            CurrentTransform.X = 0;
            BannerImageCurrent.Opacity = 1.0;
            BannerImageNext.Visibility = Visibility.Hidden;
            UpdateIndicatorDots(index, _activeBanners.Count);
            BannerStore.RecordImpression(banner.Id);
        }

        /// <summary>
        /// With a single banner there is nothing to slide in from, so the banner is simply shown.
        /// </summary>
        private void TransitionToBanner(int nextIndex)
        {
            if (nextIndex < 0 || nextIndex >= _activeBanners.Count) return;
            if (_activeBanners.Count <= 1)
            {
                ShowBanner(nextIndex, animate: false);
                return;
            }

            BannerItem nextBanner = _activeBanners[nextIndex];
            var nextBmp = LoadBannerBitmap(nextBanner.ImageUrl);
            double width = AdBannerBorder.ActualWidth;
            // ActualWidth is 0 before the first layout pass. Below 100 px, 480 px is used, so the
            // incoming image still starts fully off to the right.
            if (width < 100) width = 480.0;

            _isTransitioning = true;
            BannerImageNext.Source = nextBmp;
            BannerImageNext.Opacity = 0.6;
            BannerImageNext.Visibility = Visibility.Visible;
            // The incoming image is placed one full width to the right before its animation
            // begins, so it does not flash at its resting position.
            NextTransform.X = width;

            // One shared easing is used for both slides, so the two images move in step. The fades
            // are linear.
            var ease = new CubicEase { EasingMode = EasingMode.EaseInOut };
            double durationMs = 550.0;

            var currentTranslate = new DoubleAnimation
            {
                From = 0,
                To = -width,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                EasingFunction = ease
            };

            var currentOpacity = new DoubleAnimation
            {
                From = 1.0,
                To = 0.5,
                Duration = TimeSpan.FromMilliseconds(durationMs)
            };

            var nextTranslate = new DoubleAnimation
            {
                From = width,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                EasingFunction = ease
            };

            var nextOpacity = new DoubleAnimation
            {
                From = 0.6,
                To = 1.0,
                Duration = TimeSpan.FromMilliseconds(durationMs)
            };

            // Only the incoming slide's Completed event is handled; all four animations have the
            // same 550 ms length, so they end together.
            nextTranslate.Completed += (s, e) =>
            {
                try
                {
                    // The current layer takes over the new bitmap before its animations are
                    // cleared, so its reset to position 0 and full opacity shows the new banner
                    // and not the old one.
                    BannerImageCurrent.Source = nextBmp;
                    // An animation with no FillBehavior set holds its final value after it ends,
                    // and that value overrides any local one. Passing null removes it, so the
                    // local X = 0 and Opacity = 1.0 that follow take effect.
                    CurrentTransform.BeginAnimation(TranslateTransform.XProperty, null);
                    BannerImageCurrent.BeginAnimation(UIElement.OpacityProperty, null);
                    CurrentTransform.X = 0;
                    BannerImageCurrent.Opacity = 1.0;
                    BannerImageNext.BeginAnimation(TranslateTransform.XProperty, null);
                    BannerImageNext.BeginAnimation(UIElement.OpacityProperty, null);
                    BannerImageNext.Visibility = Visibility.Hidden;
                    BannerImageNext.Source = null;
                    NextTransform.X = 0;
                    // The index and banner change only here, once the slide has finished; a click
                    // during the slide still goes to the banner that is sliding out.
                    _currentBannerIndex = nextIndex;
                    _currentBanner = nextBanner;
                    UpdateIndicatorDots(nextIndex, _activeBanners.Count);
                    BannerStore.RecordImpression(nextBanner.Id);
                }
                finally
                {
                    // Inside finally, so an exception while swapping still clears the flag. If it
                    // stayed set, NextBanner would return early on every tick and the carousel
                    // would stop.
                    _isTransitioning = false;
                }
            };

            // The dots move to the target at the start of the slide and are drawn again with the
            // same index when it completes.
            UpdateIndicatorDots(nextIndex, _activeBanners.Count);
            CurrentTransform.BeginAnimation(TranslateTransform.XProperty, currentTranslate);
            BannerImageCurrent.BeginAnimation(UIElement.OpacityProperty, currentOpacity);
            NextTransform.BeginAnimation(TranslateTransform.XProperty, nextTranslate);
            BannerImageNext.BeginAnimation(UIElement.OpacityProperty, nextOpacity);
        }

        /// <summary>
        /// Rebuilds every dot on each call. For 3 banners with activeIndex 1 the widths are 6, 18,
        /// 6, and a totalCount of 0 leaves the panel empty.
        /// </summary>
        private void UpdateIndicatorDots(int activeIndex, int totalCount)
        {
            IndicatorDotsPanel.Children.Clear();
            for (int i = 0; i < totalCount; i++)
            {
                bool isActive = (i == activeIndex);
                var dot = new System.Windows.Shapes.Rectangle
                {
                    Width = isActive ? 18 : 6,
                    Height = 6,
                    RadiusX = 3,
                    RadiusY = 3,
                    Margin = new Thickness(2.5, 0, 2.5, 0),
                    Fill = isActive ? new SolidColorBrush(Color.FromRgb(56, 189, 248)) : new SolidColorBrush(Color.FromArgb(0x66, 255, 255, 255))
                };
                IndicatorDotsPanel.Children.Add(dot);
            }
        }

        private void UpdateBroadcastRibbon()
        {
            // Once an update is found the ribbon keeps its notice, since clicks on it open the download.
            if (_updateShown) return;
            // A null message becomes "", and whitespace trims to empty, so both collapse the
            // ribbon.
            string msg = BannerStore.BroadcastMessage?.Trim() ?? "";
            if (!string.IsNullOrEmpty(msg))
            {
                BroadcastRibbonText.Text = msg;
                BroadcastRibbon.Visibility = Visibility.Visible;
            }
            else
            {
                BroadcastRibbon.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Accepts three kinds of input, tried in order: a data:image URI, an existing file path,
        /// or an http/https URL. Anything else returns null, and so does any exception, such as
        /// malformed base64 or an undecodable image.
        /// </summary>
        private BitmapImage? LoadBannerBitmap(string pathOrUrl)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(pathOrUrl)) return null;
                var bmp = new BitmapImage();
                bmp.BeginInit();
                if (pathOrUrl.StartsWith("data:image", StringComparison.OrdinalIgnoreCase))
                {
                    // Everything after the first comma is treated as base64. A data:image string
                    // with no comma falls through to the path and URL checks below.
                    int commaIndex = pathOrUrl.IndexOf(',');
                    if (commaIndex >= 0)
                    {
                        string base64Data = pathOrUrl.Substring(commaIndex + 1);
                        byte[] bytes = Convert.FromBase64String(base64Data);
                        bmp.StreamSource = new MemoryStream(bytes);
                        // OnLoad decodes the stream in full during EndInit, so the image no longer
                        // depends on the MemoryStream afterwards.
                        bmp.CacheOption = BitmapCacheOption.OnLoad;
                        bmp.EndInit();
                        return bmp;
                    }
                }
                // A relative path is resolved against the application's base directory, not the
                // current working directory.
                string localPath = Path.IsPathRooted(pathOrUrl) ? pathOrUrl : Path.Combine(AppContext.BaseDirectory, pathOrUrl);
                if (File.Exists(localPath))
                {
                    bmp.UriSource = new Uri(Path.GetFullPath(localPath));
                    // OnLoad reads the file in full at load time, so the file is not kept open
                    // after the image is created.
                    bmp.CacheOption = BitmapCacheOption.OnLoad;
                }
                else if (Uri.TryCreate(pathOrUrl, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    bmp.UriSource = uri;
                    // With the default cache option a remote image is fetched in the background,
                    // so EndInit can return before any pixels have arrived.
                    bmp.CacheOption = BitmapCacheOption.Default;
                }
                else
                {
                    return null;
                }
                bmp.EndInit();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Cycles through three states: off goes to on in text mode, on without text mode goes to
        /// text mode, and on in text mode goes to off. Turning off leaves IsTextMode set, so the
        /// hook comes back in text mode either way.
        /// </summary>
        private void ToggleHook()
        {
            if (!_hook.IsEnabled)
            {
                _hook.IsEnabled = true;
                _hook.IsTextMode = true;
            }
            else if (!_hook.IsTextMode)
            {
                _hook.IsTextMode = true;
            }
            else
            {
                _hook.IsEnabled = false;
            }
            // Called here directly as well as through the hook's events, so the card updates at
            // once when the toggle comes from the tray or the button.
            UpdateHookUi();
        }

        private void UpdateHookUi()
        {
            // Every branch assigns the same set of properties, so the card never keeps a style
            // left over from an earlier state. The knob sits Left, Center or Right for off,
            // shortcuts and text mode.
            try
            {
                if (_hook.IsEnabled)
                {
                    if (_hook.IsTextMode)
                    {
                        CardBorder.Background = OnBgBrush;
                        CardBorder.BorderBrush = OnBorderBrush;
                        CardShadow.Color = Color.FromRgb(16, 185, 129);
                        CardShadow.BlurRadius = 24.0;
                        CardShadow.Opacity = 0.45;
                        GlowRing.Fill = OnRingBrush;
                        InnerEmblem.Background = WhiteBrush;
                        InnerEmblemText.Text = "ON";
                        // The frozen brushes cover the shared colours, while the few one-off
                        // colours like this one get a new brush on each call.
                        InnerEmblemText.Foreground = new SolidColorBrush(Color.FromRgb(4, 120, 87));
                        ToggleStateTitle.Text = "DIRECT TYPING: ON";
                        ToggleStateTitle.Foreground = WhiteBrush;
                        ToggleStateSub.Text = "Telugu active in Photoshop • Click to pause";
                        ToggleStateSub.Foreground = new SolidColorBrush(Color.FromRgb(209, 250, 229));
                        PillIndicator.Background = OnPillBg;
                        PillIndicator.BorderBrush = OnPillBorder;
                        SwitchKnob.HorizontalAlignment = HorizontalAlignment.Right;
                        SwitchKnob.Fill = WhiteBrush;
                    }
                    else
                    {
                        CardBorder.Background = ShortcutsBgBrush;
                        CardBorder.BorderBrush = ShortcutsBorderBrush;
                        CardShadow.Color = Color.FromRgb(14, 165, 233);
                        CardShadow.BlurRadius = 24.0;
                        CardShadow.Opacity = 0.45;
                        GlowRing.Fill = ShortcutsRingBrush;
                        InnerEmblem.Background = WhiteBrush;
                        InnerEmblemText.Text = "PS";
                        InnerEmblemText.Foreground = new SolidColorBrush(Color.FromRgb(2, 132, 199));
                        ToggleStateTitle.Text = "SHORTCUTS ACTIVE";
                        ToggleStateTitle.Foreground = WhiteBrush;
                        ToggleStateSub.Text = "Tools V, B, M ready • Click [T] tool to Type";
                        ToggleStateSub.Foreground = new SolidColorBrush(Color.FromRgb(224, 242, 254));
                        PillIndicator.Background = ShortcutsPillBg;
                        PillIndicator.BorderBrush = ShortcutsPillBorder;
                        SwitchKnob.HorizontalAlignment = HorizontalAlignment.Center;
                        SwitchKnob.Fill = WhiteBrush;
                    }
                }
                else
                {
                    CardBorder.Background = OffBgBrush;
                    CardBorder.BorderBrush = OffBorderBrush;
                    CardShadow.Color = Color.FromRgb(0, 0, 0);
                    CardShadow.BlurRadius = 12.0;
                    CardShadow.Opacity = 0.30;
                    GlowRing.Fill = OffRingBrush;
                    InnerEmblem.Background = OffPillBorder;
                    InnerEmblemText.Text = "OFF";
                    InnerEmblemText.Foreground = OffKnobBrush;
                    ToggleStateTitle.Text = "DIRECT TYPING: OFF";
                    ToggleStateTitle.Foreground = new SolidColorBrush(Color.FromRgb(148, 163, 184));
                    ToggleStateSub.Text = "Hook paused • Click to activate";
                    ToggleStateSub.Foreground = new SolidColorBrush(Color.FromRgb(100, 116, 139));
                    PillIndicator.Background = OffPillBg;
                    PillIndicator.BorderBrush = OffPillBorder;
                    SwitchKnob.HorizontalAlignment = HorizontalAlignment.Left;
                    SwitchKnob.Fill = OffKnobBrush;
                }
            }
            catch { }
        }

        private void StatusTimer_Tick(object? sender, EventArgs e)
        {
            try
            {
                // The detector is polled on every tick. The label also reads IsTextMode, and it
                // does so whether or not the hook is enabled.
                bool psRunning = PhotoshopDetector.IsPhotoshopActive();
                if (psRunning)
                {
                    PsStatusDot.Fill = ActiveGreenDot;
                    PsStatusText.Text = _hook.IsTextMode ? "Photoshop Connected" : "Photoshop (Shortcuts)";
                    PsStatusText.Foreground = new SolidColorBrush(Color.FromRgb(52, 211, 153));
                }
                else
                {
                    PsStatusDot.Fill = InactiveGrayDot;
                    PsStatusText.Text = "Photoshop Idle";
                    PsStatusText.Foreground = new SolidColorBrush(Color.FromRgb(148, 163, 184));
                }
            }
            catch { }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribing first stops a later store update from queuing a refresh against a
            // window that is closing.
            BannerStore.BannersUpdated -= OnBannersStoreUpdated;
            AdminServer.Stop();
            _carouselTimer?.Stop();
            // Disposing the NotifyIcon removes it from the tray, so no stale icon is left behind
            // after exit.
            _notifyIcon?.Dispose();
            _statusTimer?.Stop();
            // The hook is disposed last, after the timers and tray menu that could still toggle it
            // have stopped.
            _hook?.Dispose();
            base.OnClosed(e);
        }
    }
}
