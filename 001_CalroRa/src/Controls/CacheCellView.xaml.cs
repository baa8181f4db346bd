/*
 * List cell that, when bound to a cached object carrying an error message, gives its layout a
 * fixed background color and white text on both labels.
 */
using CalroRa.Helpers;
using CalroRa.Models.Tables;
using Xamarin.Forms;

namespace CalroRa.Controls
{
    public partial class CacheCellView : ViewCell
    {
        public CacheCellView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext == null)
                return;

            GenericObjectCacheDB cachedObject = BindingContext as GenericObjectCacheDB;

            if (cachedObject == null)
                return;

            // Messages that are empty or only whitespace count as no error and leave the colors
            // unchanged.
            if (!string.IsNullOrWhiteSpace(cachedObject.ErrorMsg))
            {
                CacheCellViewLayout.BackgroundColor = Color.FromHex("8b0000");
                DBType.TextColor = Color.White;
                CreatedOn.TextColor = Color.White;
            }
        }
    }
}
