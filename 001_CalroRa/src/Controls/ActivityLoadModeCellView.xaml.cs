/*
 * A Xamarin.Forms list cell whose content comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityLoadModeCellView : ViewCell
    {
        public ActivityLoadModeCellView()
        {
            // Builds the XAML-declared views; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}
