// Stand-in for ColorPicker of Udara.Plugin.XFColorPickerControl (assembly Udara.Plugin.XFColorPickerControl), which
// is not served: the touch colour picker of ColorPickerPopup. It draws nothing; the device (stubs/Device) picks a
// colour by setting PickedColor, as a touch on the spectrum would.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Udara.Plugin.XFColorPickerControl
{
    /// <summary>
    /// The direction the base colours run in.
    /// </summary>
    public enum ColorFlowDirection
    {
        Horizontal
    }

    /// <summary>
    /// How the spectrum shades the base colours.
    /// </summary>
    public enum ColorSpectrumStyle
    {
        TintToHueToShadeStyle
    }

    /// <summary>
    /// A colour spectrum built from BaseColorList; touching it picks a colour.
    /// </summary>
    public class ColorPicker : View
    {
        public static readonly BindableProperty PickedColorProperty =
            BindableProperty.Create(nameof(PickedColor), typeof(Color), typeof(ColorPicker), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((ColorPicker)bindable).PickedColorChanged?.Invoke(bindable, (Color)newValue));

        /// <summary>
        /// Gets or sets the picked colour; a change raises PickedColorChanged.
        /// </summary>
        public Color PickedColor
        {
            get => (Color)GetValue(PickedColorProperty);
            set => SetValue(PickedColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the colours of the spectrum, as hex strings.
        /// </summary>
        public IEnumerable<string> BaseColorList { get; set; }

        public ColorFlowDirection ColorFlowDirection { get; set; }

        public ColorSpectrumStyle ColorSpectrumStyle { get; set; }

        /// <summary>
        /// Gets or sets the width of the pointer ring's border, relative to the picker.
        /// </summary>
        public double PointerRingBorderUnits { get; set; }

        /// <summary>
        /// Gets or sets the diameter of the pointer ring, relative to the picker.
        /// </summary>
        public double PointerRingDiameterUnits { get; set; }

        /// <summary>
        /// Raised when the picked colour changes.
        /// </summary>
        public event EventHandler<Color> PickedColorChanged;
    }
}
