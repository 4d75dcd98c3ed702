/*
 * Builds the purchase card in code: a title, seven icon-and-text feature rows from CreateListItem,
 * a hidden error banner, a buy button and a hidden restore button. All of it sits inside a
 * rounded, shadowed panel that fills its absolute layout, and both buttons run Button_Buy_Handler.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using TestKnit.Resources;

namespace TestKnit
{
	public partial class PurchasePage : ContentView
	{
		/// <summary>
		/// Label_Issue_Container and Button_Restore start hidden; nothing in this file makes them
		/// visible.
		/// </summary>
		private PancakeView Label_Issue_Container;
		private Label Label_Issue;
		private Button Button_Buy;
		private Button Button_Restore;

		//Layout

		private static T FindResource<T>(string key)
		{
			// Only application resources are searched: a missing key makes the indexer throw, and
			// an OnPlatform value is converted to the current platform's entry.
			var value = Application.Current.Resources[key];
			return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
		}

		private View CreateListItem(string text, Thickness margin)
		{
			var icon = new Label
			{
				Text = "\U000F0791",
				FontSize = 20,
				TextColor = FindResource<Color>("PinkColor"),
				FontFamily = FindResource<string>("IconFont")
			};
			// Fixed 25-unit basis keeps icons aligned while the text label grows to fill the row.
			FlexLayout.SetBasis(icon, new FlexBasis(25));

			var label = new Label
			{
				FontSize = 16,
				Text = text
			};
			FlexLayout.SetGrow(label, 1);
			label.SetAppThemeColor(Label.TextColorProperty, FindResource<Color>("BaseColor"), FindResource<Color>("OffWhite"));

			var row = new FlexLayout { Margin = margin };
			row.Children.Add(icon);
			row.Children.Add(label);
			return row;
		}

		private void InitializeComponent()
		{
			var pinkColor = FindResource<Color>("PinkColor");

			var container = new StackLayout();
			CompressedLayout.SetIsHeadless(container, true);

			container.Children.Add(new Label
			{
				TextColor = pinkColor,
				FontSize = 25,
				Text = AppResources.BPTitle,
				HorizontalTextAlignment = TextAlignment.Center
			});

			container.Children.Add(CreateListItem(AppResources.BPListItemA, new Thickness(0, 20, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemB, new Thickness(0, 0, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemC, new Thickness(0, 0, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemD, new Thickness(0, 0, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemE, new Thickness(0, 0, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemF, new Thickness(0, 0, 0, 10)));
			container.Children.Add(CreateListItem(AppResources.BPListItemG, new Thickness(0, 0, 0, 10)));

			Label_Issue = new Label
			{
				StyleId = "Label_Issue",
				Text = AppResources.BPErrorLabel,
				TextColor = FindResource<Color>("BaseColor"),
				FontSize = 16
			};

			Label_Issue_Container = new PancakeView
			{
				StyleId = "Label_Issue_Container",
				Padding = new Thickness(10, 5),
				Margin = new Thickness(5),
				IsVisible = false,
				CornerRadius = 5,
				Content = Label_Issue
			};
			container.Children.Add(Label_Issue_Container);

			Button_Buy = new Button
			{
				StyleId = "Button_Buy",
				BackgroundColor = pinkColor,
				CornerRadius = 5,
				FontSize = 15,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(5, 10),
				Text = AppResources.BPButtonLabel
			};
			Button_Buy.SetAppThemeColor(Button.TextColorProperty, Color.White, FindResource<Color>("BgDark"));
			Button_Buy.Clicked += Button_Buy_Handler;
			container.Children.Add(Button_Buy);

			Button_Restore = new Button
			{
				StyleId = "Button_Restore",
				FontAttributes = FontAttributes.Bold,
				BorderWidth = Device.RuntimePlatform == Device.iOS ? 1 : 0,
				BorderColor = pinkColor,
				BackgroundColor = Color.Transparent,
				TextColor = pinkColor,
				CornerRadius = 5,
				FontSize = 15,
				Margin = new Thickness(5, 0, 5, 10),
				IsVisible = false,
				Text = AppResources.BPButtonRestoreLabel
			};
			Button_Restore.Clicked += Button_Buy_Handler;
			container.Children.Add(Button_Restore);

			var panel = new PancakeView
			{
				CornerRadius = 10,
				VerticalOptions = LayoutOptions.Fill,
				HorizontalOptions = LayoutOptions.Fill,
				Margin = new Thickness(25, 100, 25, 90),
				Padding = new Thickness(20, 30, 20, 10),
				Shadow = new DropShadow { BlurRadius = 20 },
				Content = container
			};
			AbsoluteLayout.SetLayoutBounds(panel, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(panel, AbsoluteLayoutFlags.All);
			panel.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, FindResource<Color>("BgDarken"));

			Content = panel;
		}
	}
}
