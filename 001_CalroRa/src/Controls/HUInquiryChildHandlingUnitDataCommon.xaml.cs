/*
 * Builds a stack layout listing a view model's child handling units; Create sets the view model
 * before loading the XAML and bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroRa.ViewModels;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HUInquiryChildHandlingUnitDataCommon : StackLayout
	{
		public HUInquiryChildHandlingUnitDataCommonViewModel VM { get; set; }

		public static HUInquiryChildHandlingUnitDataCommon Create(HUInquiryChildHandlingUnitDataCommonViewModel childHandlingUnitViewModel)
		{
			var childHandlingUnit = new HUInquiryChildHandlingUnitDataCommon() { VM = childHandlingUnitViewModel };
			childHandlingUnit.LoadData();
			return childHandlingUnit;
		}

		private void LoadData()
		{
			// Creates the named ChildHandlingUnitList element, so it must come before the next
			// line; the constructor never calls it.
			InitializeComponent();
			this.ChildHandlingUnitList.ItemsSource = VM.ChildHandlingUnitList;
			this.BindingContext = VM;
		}

        public HUInquiryChildHandlingUnitDataCommon()
        {
        }
    }
}
