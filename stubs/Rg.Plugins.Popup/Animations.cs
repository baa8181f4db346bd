// Stand-in for the animations of Rg.Plugins.Popup (assembly Rg.Plugins.Popup), which is not served: the
// animation types and properties App.xaml and QuickNavigationPopup.xaml set. Animation is only visual, so
// they hold their settings and play nothing.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>
    /// How a popup appears and disappears.
    /// </summary>
    public interface IPopupAnimation
    {
    }

    /// <summary>
    /// Where a popup moves in from and out to.
    /// </summary>
    public enum MoveAnimationOptions
    {
        Center,
        Right
    }

    /// <summary>
    /// Moves the popup in from a side and out to it.
    /// </summary>
    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }

    /// <summary>
    /// Moves the popup like MoveAnimation while scaling it from ScaleIn and to ScaleOut.
    /// </summary>
    public class ScaleAnimation : MoveAnimation
    {
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
    }
}
