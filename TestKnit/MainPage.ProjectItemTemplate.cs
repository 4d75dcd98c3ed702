/*
 * Builds the card for one project in MainPage's list, in code: a rounded, shadowed PancakeView
 * around a row that holds a tappable content area (pin button, name and parts labels) and an edit
 * button. The views bind to the item's Id, PinColor, Padding, ProjectName and MultipartLabel, and
 * send their events to handlers on root. FindResource supplies colors and the icon font, checking
 * the page's resources before the application's. root must be set before LoadDataTemplate runs,
 * because both the handler wiring and the resource lookups read it.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace TestKnit {
    public partial class MainPage : ContentPage {
        private sealed partial class ProjectItemTemplate {
            internal MainPage root;

            internal object LoadDataTemplate() {
                var card = new PancakeView();
                card.CornerRadius = new CornerRadius(0, 7, 0, 7);
                card.Margin = new Thickness(0, 5, 0, 5);
                card.Padding = new Thickness(0, 7);
                card.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, (Color)FindResource("BgDarken"));
                card.Shadow = new DropShadow { BlurRadius = 5f };

                var row = new FlexLayout();
                // A headless layout only arranges its children and adds no native view of its own.
                CompressedLayout.SetIsHeadless(row, true);

                var content = new FlexLayout();
                FlexLayout.SetGrow(content, 1f);
                // The tap recognizer sits on this FlexLayout, so the tap handler receives this
                // layout as its sender, and the project's Id travels in its ClassId.
                content.SetBinding(Element.ClassIdProperty, "Id");
                var tap = new TapGestureRecognizer();
                tap.Tapped += root.Button_NavigateToNextPage;
                content.GestureRecognizers.Add(tap);

                var pinButton = new Button();
                pinButton.Text = "\U000F0931";
                pinButton.FontFamily = (string)FindResource("IconFont");
                pinButton.BackgroundColor = Color.Transparent;
                pinButton.Padding = new Thickness(22, 0, 0, 0);
                pinButton.FontSize = 32;
                pinButton.SetBinding(Button.TextColorProperty, "PinColor");
                // The 55-unit basis fixes the pin's width, and the text stack's grow factor of 1
                // takes the rest of the content area.
                FlexLayout.SetBasis(pinButton, new FlexBasis(55));
                pinButton.Clicked += root.Button_PinProject;
                // No Command is set, so Button_PinProject can learn the project only by reading
                // this bound CommandParameter from its sender.
                pinButton.SetBinding(Button.CommandParameterProperty, "Id");
                pinButton.Margin = new Thickness(0);
                content.Children.Add(pinButton);

                var textStack = new StackLayout();
                FlexLayout.SetGrow(textStack, 1f);
                textStack.Padding = new Thickness(20, 4, 0, 0);
                textStack.Margin = new Thickness(0);

                var nameLabel = new Label();
                nameLabel.FontSize = 16;
                nameLabel.Margin = new Thickness(0);
                nameLabel.SetBinding(Label.PaddingProperty, "Padding");
                nameLabel.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("BaseColor"), (Color)FindResource("OffWhite"));
                nameLabel.SetBinding(Label.TextProperty, "ProjectName");
                textStack.Children.Add(nameLabel);

                var partsLabel = new Label();
                partsLabel.FontSize = 12;
                partsLabel.Margin = new Thickness(0);
                partsLabel.Padding = new Thickness(0);
                // Moving the label up 5 units brings it closer to the name without changing the
                // layout's measured size.
                partsLabel.TranslationY = -5d;
                partsLabel.FontFamily = "sans-serif";
                partsLabel.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("GreyDark"), (Color)FindResource("GreyLighter"));
                partsLabel.SetBinding(Label.TextProperty, "MultipartLabel");
                textStack.Children.Add(partsLabel);

                content.Children.Add(textStack);
                row.Children.Add(content);

                var editButton = new Button();
                // The edit button keeps 70 units, and the content area's grow factor of 1 fills
                // the rest of the row.
                FlexLayout.SetBasis(editButton, new FlexBasis(70));
                editButton.Text = "\U000F01D8";
                editButton.BackgroundColor = Color.Transparent;
                editButton.Margin = new Thickness(0);
                editButton.Padding = new Thickness(15, 0);
                editButton.FontFamily = (string)FindResource("IconFont");
                editButton.FontSize = 40;
                editButton.TextColor = Color.FromHex("#8F8F8F");
                editButton.Clicked += root.Button_EditProject;
                editButton.SetBinding(Button.CommandParameterProperty, "Id");
                row.Children.Add(editButton);

                card.Content = row;
                return card;
            }

            private object FindResource(string key) {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value;
                // The application dictionary's indexer throws if the key is missing there too.
                var found = Application.Current.Resources[key];
                // An OnPlatform<string> is converted to its value for the current platform, so
                // callers such as the IconFont cast receive a plain string.
                return found is OnPlatform<string> onPlatform ? (string)onPlatform : found;
            }
        }
    }
}
