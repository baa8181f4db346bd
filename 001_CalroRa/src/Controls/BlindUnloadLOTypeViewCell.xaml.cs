/*
 * Xamarin.Forms list cell whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadLOTypeViewCell : ViewCell
    {
        public BlindUnloadLOTypeViewCell()
        {
            // Builds the XAML-declared views; without it the cell stays empty.
            InitializeComponent();
        }
    }
}
