/*
 * Xamarin.Forms ViewCell whose constructor loads its layout declared in XAML.
 */
using Xamarin.Forms;

namespace CalroRa.Controls
{
    public partial class OrderHandlingUnitCellView : ViewCell
    {
        public OrderHandlingUnitCellView()
        {
            InitializeComponent();
        }
    }
}
