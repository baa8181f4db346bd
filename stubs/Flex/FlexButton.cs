// Stand-in for FlexButton of Flex (assembly Flex), which is not served: a Xamarin.Forms Button with the colour
// and icon properties the pages and App.xaml's styles set, so the device (stubs/Device) taps it like any button.
using Xamarin.Forms;

namespace Flex.Controls
{
    /// <summary>
    /// Where the icon sits beside the text.
    /// </summary>
    public enum IconOrientation
    {
        Left
    }

    /// <summary>
    /// A button with its own text and pressed colours.
    /// </summary>
    public class FlexButton : Button
    {
        public static readonly BindableProperty ForegroundColorProperty =
            BindableProperty.Create(nameof(ForegroundColor), typeof(Color), typeof(FlexButton), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((FlexButton)bindable).TextColor = (Color)newValue);

        public static readonly BindableProperty HighlightForegroundColorProperty =
            BindableProperty.Create(nameof(HighlightForegroundColor), typeof(Color), typeof(FlexButton), Color.Default);

        public static readonly BindableProperty HighlightBackgroundColorProperty =
            BindableProperty.Create(nameof(HighlightBackgroundColor), typeof(Color), typeof(FlexButton), Color.Default);

        public static readonly BindableProperty IconOrientationProperty =
            BindableProperty.Create(nameof(IconOrientation), typeof(IconOrientation), typeof(FlexButton), IconOrientation.Left);

        /// <summary>
        /// Gets or sets the colour of the text.
        /// </summary>
        public Color ForegroundColor
        {
            get => (Color)GetValue(ForegroundColorProperty);
            set => SetValue(ForegroundColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the colour of the text while the button is pressed.
        /// </summary>
        public Color HighlightForegroundColor
        {
            get => (Color)GetValue(HighlightForegroundColorProperty);
            set => SetValue(HighlightForegroundColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the background colour while the button is pressed.
        /// </summary>
        public Color HighlightBackgroundColor
        {
            get => (Color)GetValue(HighlightBackgroundColorProperty);
            set => SetValue(HighlightBackgroundColorProperty, value);
        }

        /// <summary>
        /// Gets or sets where the icon sits beside the text.
        /// </summary>
        public IconOrientation IconOrientation
        {
            get => (IconOrientation)GetValue(IconOrientationProperty);
            set => SetValue(IconOrientationProperty, value);
        }
    }
}
