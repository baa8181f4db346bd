using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadResultViewCell : ViewCell
    {

        public BlindUnloadResultViewCell()
        {
            // Loads the XAML expander; rows bind LicensePlateId and ErrorMsg from each item.
            InitializeComponent();
        }
    }
}
