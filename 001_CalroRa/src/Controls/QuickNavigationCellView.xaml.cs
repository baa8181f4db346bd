/*
 * Defines a list cell whose layout comes entirely from its paired, build-time compiled XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickNavigationCellView : ViewCell
    {
        public QuickNavigationCellView()
        {
            // Loads the cell's view tree from the XAML.
            InitializeComponent();
        }
    }
}
