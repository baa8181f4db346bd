/*
 * Builds a stack layout that lists sibling handling units: Create stores the view model, then
 * LoadData loads the XAML and binds the view model.
 */
using CalroRa.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class HUInquirySiblingHandlingUnitDataCommon : StackLayout
  {
    public static HUInquirySiblingHandlingUnitDataCommon Create(HUInquirySiblingHandlingUnitDataCommonViewModel siblingHandlingUnitViewModel)
    {
      var details = new HUInquirySiblingHandlingUnitDataCommon()
      {
        VM = siblingHandlingUnitViewModel
      };
      // The view model must be set before this call, because LoadData reads VM.
      details.LoadData();
      return details;
    }

    private HUInquirySiblingHandlingUnitDataCommonViewModel _vm;
    private HUInquirySiblingHandlingUnitDataCommonViewModel VM { get => _vm; set => _vm = value; }

    private void LoadData()
    {
      InitializeComponent();
      BindingContext = VM;
      // This needs InitializeComponent to have run first, since that call creates the
      // SiblingHandlingUnitList element.
      SiblingHandlingUnitList.ItemsSource = VM.SiblingHandlingUnitList;
    }
  }
}
