using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagStackViewCell : ViewCell
    {
        public TagStackViewCell()
        {
            // Builds three equal columns bound to SYTATIATag_SYTATIATagId, SYTATIATag_SYTATIATagType and Notes.
            InitializeComponent();
        }
    }
}
