// Stand-in for the PancakeView package (not served): a ContentView that keeps the look
// properties the app sets; there is no renderer to draw gradients, corners or shadows here.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }
        public Color BackgroundGradientStartColor { get; set; }
        public Color BackgroundGradientEndColor { get; set; }
        public int BackgroundGradientAngle { get; set; }
        public bool HasShadow { get; set; }
        public int Elevation { get; set; }
        public DropShadow Shadow { get; set; }
    }

    public class DropShadow : BindableObject
    {
        public float BlurRadius { get; set; }
    }
}
