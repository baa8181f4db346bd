/*
 * Defines a Xamarin.Forms list cell whose layout comes from its companion XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CalroRa.Controls {
	public partial class AttributionCellView : ViewCell {
		public AttributionCellView ()
		{
			// Builds the XAML-declared content, so it must run before any use of it.
			InitializeComponent ();
		}
	}
}
