using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadResultViewCell : ViewCell
    {
        // Names the Expander's assembly in code: the XAML compiler only looks for its type in assemblies the code uses.
        static readonly System.Type ExpanderType = typeof(Expander);

        public BlindUnloadResultViewCell()
        {
            // Loads the XAML expander; rows bind LicensePlateId and ErrorMsg from each item.
            InitializeComponent();
        }
    }
}
