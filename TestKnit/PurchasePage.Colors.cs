/*
 * Defines two static read-only background colors for PurchasePage, each parsed once from a hex
 * string.
 */
using Xamarin.Forms;

namespace TestKnit
{
    public partial class PurchasePage : ContentView
    {
        public static readonly Color _bgSuccessColor = Color.FromHex("#d4edda");
        public static readonly Color _bgErrorColor = Color.FromHex("#f8d7da");
    }
}
