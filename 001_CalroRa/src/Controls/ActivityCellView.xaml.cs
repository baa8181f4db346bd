/*
 * Xamarin.Forms list cell whose content is defined in paired XAML markup.
 */
using Xamarin.Forms;
using CalroRa.Utils;

namespace CalroRa.Controls
{
	public partial class ActivityCellView : global::Xamarin.Forms.ViewCell
    {
        public ActivityCellView ()
        {
            // Builds the XAML-declared views; named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
