/*
 * Builds the main page's view tree in code: a gradient header with the row-count stat, the menu
 * and add buttons and two tab labels; a scrolling project list whose items come from a
 * bindable-layout template; a hidden buy button and empty-list message; a hidden ad bar pinned to
 * the bottom; and a hidden full-screen purchase overlay. The fields keep the views that must be
 * reached after building. GetResource and PlatformValue supply themed colours, fonts and
 * per-platform sizes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;
using TestKnit.Controls;
using TestKnit.Resources;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        private Image bg_icon1;
        private Image bg_icon2;
        private Label mainRowCountStatLabel;
        private Label Label_Menu_Active;
        private Label Label_Menu_Archive;
        private StackLayout List_KnitProjects_Layout;
        private Button Button_BuyApp_Name;
        private Label Label_NoProject;
        private AdControlView AdsContainer;
        private AbsoluteLayout Purchase_Modal_Container;

        /// <summary>
        /// Builds the page in code. Fields must be assigned here before any handler uses them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetAppThemeColor(BackgroundColorProperty, GetResource<Color>("BgLight"), GetResource<Color>("BgDark"));

            var rootLayout = new AbsoluteLayout();
            CompressedLayout.SetIsHeadless(rootLayout, true);

            // Header
            var header = new PancakeView
            {
                BackgroundGradientStartColor = Color.FromRgb(255, 97, 113),
                BackgroundGradientEndColor = Color.FromRgb(248, 138, 113),
                BackgroundGradientAngle = 90,
                HasShadow = true,
                Elevation = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            AbsoluteLayout.SetLayoutBounds(header, new Rectangle(0, 0, 1, 240));
            AbsoluteLayout.SetLayoutFlags(header, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            var headerLayout = new AbsoluteLayout
            {
                Padding = PlatformValue(new Thickness(0, 10, 0, 0), new Thickness(0, 35, 0, 0))
            };
            AbsoluteLayout.SetLayoutBounds(headerLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(headerLayout, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            bg_icon1 = new Image
            {
                TranslationY = -40
            };
            AbsoluteLayout.SetLayoutBounds(bg_icon1, new Rectangle(0.1, 0, 100, 100));
            AbsoluteLayout.SetLayoutFlags(bg_icon1, AbsoluteLayoutFlags.PositionProportional);
            headerLayout.Children.Add(bg_icon1);

            bg_icon2 = new Image
            {
                TranslationY = 55,
                Rotation = 100
            };
            AbsoluteLayout.SetLayoutBounds(bg_icon2, new Rectangle(1.1, 0.2, 100, 100));
            AbsoluteLayout.SetLayoutFlags(bg_icon2, AbsoluteLayoutFlags.PositionProportional);
            headerLayout.Children.Add(bg_icon2);

            var statLayout = new StackLayout
            {
                Margin = new Thickness(0, 35, 0, 0)
            };
            AbsoluteLayout.SetLayoutBounds(statLayout, new Rectangle(0.5, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(statLayout, AbsoluteLayoutFlags.All);

            mainRowCountStatLabel = new Label
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                FontSize = 55,
                TranslationY = PlatformValue(-3d, -5d),
                CharacterSpacing = -0.5,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            mainRowCountStatLabel.SetAppThemeColor(Label.TextColorProperty, Color.White, GetResource<Color>("BgDarken"));
            statLayout.Children.Add(mainRowCountStatLabel);

            var statCaptionLabel = new Label
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                FontSize = 15,
                TranslationY = PlatformValue(-11d, -13d),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = AppResources.MPMainStatLabel
            };
            statCaptionLabel.SetAppThemeColor(Label.TextColorProperty, Color.White, GetResource<Color>("BgDarken"));
            statLayout.Children.Add(statCaptionLabel);
            headerLayout.Children.Add(statLayout);

            // Menu button
            var menuContainer = new PancakeView
            {
                Margin = new Thickness(0),
                Padding = new Thickness(10, 0, 0, 0)
            };
            AbsoluteLayout.SetLayoutBounds(menuContainer, new Rectangle(0, 0.05, 60, 47));
            AbsoluteLayout.SetLayoutFlags(menuContainer, AbsoluteLayoutFlags.PositionProportional);

            var menuButton = new Button
            {
                Text = "\U000F035C",
                Background = new SolidColorBrush(Color.Transparent),
                FontSize = 37,
                Padding = new Thickness(0),
                FontFamily = GetResource<string>("IconFont")
            };
            menuButton.SetAppThemeColor(Button.TextColorProperty, Color.White, GetResource<Color>("BgDarken"));
            menuButton.Clicked += Button_Menu;
            menuContainer.Content = menuButton;
            headerLayout.Children.Add(menuContainer);

            // Add project button
            var addContainer = new PancakeView
            {
                Margin = new Thickness(0, 3, 0, 0),
                Padding = new Thickness(0),
                CornerRadius = new CornerRadius(7, 0, 7, 0),
                Shadow = new DropShadow { BlurRadius = 5f }
            };
            addContainer.SetAppThemeColor(BackgroundColorProperty, Color.White, GetResource<Color>("BgDarken"));
            AbsoluteLayout.SetLayoutBounds(addContainer, new Rectangle(1, 0.05, 50, 50));
            AbsoluteLayout.SetLayoutFlags(addContainer, AbsoluteLayoutFlags.PositionProportional);

            var addButton = new Button
            {
                Text = "\U000F0415",
                Background = new SolidColorBrush(Color.Transparent),
                FontSize = 35,
                Padding = new Thickness(0),
                FontFamily = GetResource<string>("IconFont")
            };
            addButton.SetAppThemeColor(Button.TextColorProperty, GetResource<Color>("PinkColor"), Color.White);
            addButton.Clicked += Nav_AddProject;
            addContainer.Content = addButton;
            headerLayout.Children.Add(addContainer);

            // Tabs
            var menuLayout = new FlexLayout();
            AbsoluteLayout.SetLayoutBounds(menuLayout, PlatformValue(new Rectangle(1, 0.8, 1, 40), new Rectangle(1, 0.8, 1, 30)));
            AbsoluteLayout.SetLayoutFlags(menuLayout, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            var activeTab = new PancakeView
            {
                Margin = PlatformValue(new Thickness(55, 10, 25, 0), new Thickness(55, 0, 25, 0)),
                TranslationY = PlatformValue(-7d, -5d),
                CornerRadius = new CornerRadius(15),
                Padding = new Thickness(0)
            };
            FlexLayout.SetGrow(activeTab, 1f);

            Label_Menu_Active = new Label
            {
                Style = GetResource<Style>("LabelMenu"),
                Text = AppResources.MPMenuOne
            };
            var activeTap = new TapGestureRecognizer();
            activeTap.Tapped += Label_Menu_Active_Project;
            Label_Menu_Active.GestureRecognizers.Add(activeTap);
            activeTab.Content = Label_Menu_Active;
            menuLayout.Children.Add(activeTab);

            var archiveTab = new PancakeView
            {
                Margin = PlatformValue(new Thickness(25, 10, 55, 0), new Thickness(25, 0, 55, 0)),
                TranslationY = PlatformValue(-7d, -5d),
                CornerRadius = new CornerRadius(15),
                Padding = new Thickness(0)
            };
            FlexLayout.SetGrow(archiveTab, 1f);

            Label_Menu_Archive = new Label
            {
                Style = GetResource<Style>("LabelMenu"),
                Text = AppResources.MPMenuTwo
            };
            var archiveTap = new TapGestureRecognizer();
            archiveTap.Tapped += Label_Menu_Archive_Project;
            Label_Menu_Archive.GestureRecognizers.Add(archiveTap);
            archiveTab.Content = Label_Menu_Archive;
            menuLayout.Children.Add(archiveTab);
            headerLayout.Children.Add(menuLayout);

            header.Content = headerLayout;
            rootLayout.Children.Add(header);

            // Project list
            var scrollView = new ScrollView
            {
                Margin = new Thickness(0, 205, 0, 0),
                BackgroundColor = Color.Transparent
            };
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);

            var contentLayout = new StackLayout();
            CompressedLayout.SetIsHeadless(contentLayout, true);

            List_KnitProjects_Layout = new StackLayout
            {
                Margin = new Thickness(0, 0, 20, 0),
                Orientation = StackOrientation.Vertical
            };
            var projectTemplate = new DataTemplate(new ProjectItemTemplate { root = this }.LoadDataTemplate);
            BindableLayout.SetItemTemplate(List_KnitProjects_Layout, projectTemplate);
            contentLayout.Children.Add(List_KnitProjects_Layout);

            Button_BuyApp_Name = new Button
            {
                IsVisible = false,
                Padding = new Thickness(5, 17),
                Margin = new Thickness(30, 50, 30, 10),
                CornerRadius = 5,
                BackgroundColor = Color.Transparent,
                BorderWidth = 1,
                FontAttributes = FontAttributes.Bold,
                BorderColor = GetResource<Color>("PinkColor"),
                TextColor = GetResource<Color>("PinkColor"),
                Text = AppResources.MPBuyButton
            };
            Button_BuyApp_Name.Clicked += Button_Buy;
            contentLayout.Children.Add(Button_BuyApp_Name);

            Label_NoProject = new Label
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 20,
                TextColor = GetResource<Color>("GreyDark"),
                Text = AppResources.MPAnyProjectMsg
            };
            contentLayout.Children.Add(Label_NoProject);

            scrollView.Content = contentLayout;
            rootLayout.Children.Add(scrollView);

            // Ads
            AdsContainer = new AdControlView
            {
                Margin = new Thickness(0),
                IsVisible = false
            };
            AdsContainer.SetValue(AdControlView.AdUnitIdAndroidProperty, "ca-app-pub-0000000000000000/0000000000");
            AdsContainer.SetValue(AdControlView.AdUnitIdiOsProperty, "ca-app-pub-0000000000000000/0000000000");
            AdsContainer.SetAppThemeColor(BackgroundColorProperty, GetResource<Color>("BgLight"), GetResource<Color>("BgDark"));
            AbsoluteLayout.SetLayoutBounds(AdsContainer, new Rectangle(0, 1, 1, 90));
            AbsoluteLayout.SetLayoutFlags(AdsContainer, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            rootLayout.Children.Add(AdsContainer);

            // Purchase modal
            Purchase_Modal_Container = new AbsoluteLayout
            {
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(Purchase_Modal_Container, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(Purchase_Modal_Container, AbsoluteLayoutFlags.All);
            Purchase_Modal_Container.SetAppThemeColor(BackgroundColorProperty, GetResource<Color>("BgLight"), GetResource<Color>("BgDark"));
            Purchase_Modal_Container.Children.Add(new PurchasePage());

            var closeButton = new Button
            {
                TextColor = GetResource<Color>("GreyLight"),
                Text = "\U000F0159",
                FontSize = 40,
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(10),
                Padding = new Thickness(0),
                FontFamily = GetResource<string>("IconFont")
            };
            AbsoluteLayout.SetLayoutBounds(closeButton, PlatformValue(new Rectangle(1, 0, 60, 60), new Rectangle(1, 0, 60, 100)));
            AbsoluteLayout.SetLayoutFlags(closeButton, AbsoluteLayoutFlags.PositionProportional);
            closeButton.Clicked += Button_Close_Modal;
            Purchase_Modal_Container.Children.Add(closeButton);
            rootLayout.Children.Add(Purchase_Modal_Container);

            Content = rootLayout;
        }

        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application resources. A
        /// key missing from both makes the application indexer throw, and a value of another type
        /// makes the cast throw.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (T)value;
            var found = Application.Current.Resources[key];
            // A value stored as OnPlatform<T> is turned into T by its implicit conversion, which
            // picks the entry for the running platform.
            return found is OnPlatform<T> onPlatform ? onPlatform : (T)found;
        }

        /// <summary>
        /// Any platform other than Android or iOS gets default(T), so callers receive zero
        /// thicknesses, rectangles or offsets there.
        /// </summary>
        private static T PlatformValue<T>(T android, T iOS)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return iOS;
                default:
                    return default(T);
            }
        }
    }
}
