// Stand-in for SignaturePadView of Xam.Plugins.Forms.SignaturePad (assembly SignaturePad.Forms), which is not
// served: the signature box of SignaturePage with the texts and colours it sets. The page saves a screenshot,
// not the drawn strokes, so the view only holds its settings.
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// A box to sign in, with a caption, a prompt and a clear text.
    /// </summary>
    public class SignaturePadView : View
    {
        public static readonly BindableProperty CaptionTextProperty =
            BindableProperty.Create(nameof(CaptionText), typeof(string), typeof(SignaturePadView));

        public static readonly BindableProperty ClearTextProperty =
            BindableProperty.Create(nameof(ClearText), typeof(string), typeof(SignaturePadView));

        public static readonly BindableProperty PromptTextProperty =
            BindableProperty.Create(nameof(PromptText), typeof(string), typeof(SignaturePadView));

        /// <summary>
        /// Gets or sets the text under the signature line.
        /// </summary>
        public string CaptionText
        {
            get => (string)GetValue(CaptionTextProperty);
            set => SetValue(CaptionTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the text that clears the signature when tapped.
        /// </summary>
        public string ClearText
        {
            get => (string)GetValue(ClearTextProperty);
            set => SetValue(ClearTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the text beside the signature line.
        /// </summary>
        public string PromptText
        {
            get => (string)GetValue(PromptTextProperty);
            set => SetValue(PromptTextProperty, value);
        }

        public Color CaptionTextColor { get; set; }
        public Color ClearTextColor { get; set; }
        public Color PromptTextColor { get; set; }
        public Color SignatureLineColor { get; set; }
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
    }
}
