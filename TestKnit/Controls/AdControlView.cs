/*
 * Exposes two string bindable properties, one ad unit id per platform, each defaulting to empty.
 * The CLR properties read and write through GetValue and SetValue, so the values can be set from
 * XAML or bindings.
 */
using Xamarin.Forms;

namespace TestKnit.Controls
{
    /// <summary>
    /// A Forms(cross-platform) control we use to display the native ad view.
    /// </summary>
    public class AdControlView : View
    {
        public static readonly BindableProperty AdUnitIdAndroidProperty =
          BindableProperty.Create(propertyName: "AdUnitIdAndroid", returnType: typeof(string),
              declaringType: typeof(AdControlView), defaultValue: string.Empty);

        public static readonly BindableProperty AdUnitIdiOsProperty =
        BindableProperty.Create(propertyName: "AdUnitIdiOs", returnType: typeof(string),
            declaringType: typeof(AdControlView), defaultValue: string.Empty);

        /// <summary>
        /// Although typed as nullable, an unset value reads back as the empty-string default rather
        /// than null.
        /// </summary>
        public string? AdUnitIdAndroid
        {
            get => (string?)GetValue(AdUnitIdAndroidProperty);
            set => SetValue(AdUnitIdAndroidProperty, value);
        }

        public string? AdUnitIdiOs
        {
            get => (string?)GetValue(AdUnitIdiOsProperty);
            set => SetValue(AdUnitIdiOsProperty, value);
        }

    }
}
