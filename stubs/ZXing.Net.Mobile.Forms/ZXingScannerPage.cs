// Stand-in for ZXingScannerPage of ZXing.Net.Mobile.Forms (assembly ZXing.Net.Mobile.Forms), which is not served:
// the camera page that reports a scanned barcode. There is no camera here; the device (stubs/Device, `scan <code>`)
// hands the code to RaiseScanResult. As with the camera, the page scans while it is shown.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// Handles a scanned barcode.
    /// </summary>
    public delegate void ScanResultDelegate(Result result);

    /// <summary>
    /// A page that scans barcodes and reports each one through OnScanResult.
    /// </summary>
    public class ZXingScannerPage : ContentPage
    {
        /// <summary>
        /// Raised for each barcode read while IsScanning.
        /// </summary>
        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// Gets or sets whether barcodes are read.
        /// </summary>
        public bool IsScanning { get; set; }

        /// <summary>
        /// Reads the barcode text as the camera would and reports it; returns false when the page is not scanning.
        /// </summary>
        public bool RaiseScanResult(string text)
        {
            if (!IsScanning)
                return false;
            OnScanResult?.Invoke(new Result(text, null, null, BarcodeFormat.CODE_128));
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }
    }
}
