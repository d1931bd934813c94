// Stand-in for the ZXing.Net.Mobile.Forms phone plugin: the barcode scanner page. Its camera is
// the phone stand-in's: ReadBarcode is what the camera sees; ZXing.Result is the served ZXing.Net's.
using Xamarin.Forms;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? AutoRotate { get; set; }
        public bool? TryHarder { get; set; }
        public bool? UseFrontCameraIfAvailable { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    using ZXing.Mobile;

    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPage(MobileBarcodeScanningOptions options, View customOverlay)
        {
            Options = options;
            Content = customOverlay;
            IsScanning = true;
        }

        public MobileBarcodeScanningOptions Options { get; private set; }
        public string DefaultOverlayTopText { get; set; }
        public string DefaultOverlayBottomText { get; set; }
        public bool DefaultOverlayShowFlashButton { get; set; }
        public bool IsScanning { get; set; }

        /// <summary>
        /// The camera reads a barcode: while scanning, it is handed to OnScanResult.
        /// </summary>
        public bool ReadBarcode(string text)
        {
            if (!IsScanning || OnScanResult == null)
                return false;
            OnScanResult(new Result(text, null, null, BarcodeFormat.CODE_128));
            return true;
        }
    }
}
