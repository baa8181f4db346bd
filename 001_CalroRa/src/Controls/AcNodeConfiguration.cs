using Xamarin.Forms;

namespace CalroRa.Controls
{
    /// <summary>
    /// Look and start state of a node built by AccordionFactory.
    /// </summary>
    public class AcNodeConfiguration
    {
        public string HeaderText { get; set; }
        public Color HeaderBackGroundColor { get; set; }
        public Color HeaderTextColor { get; set; }
        public double FontSize { get; set; }
        public FontAttributes HeaderFontAttributes { get; set; }
        public bool ExpandInitially { get; set; }
        /// <summary>
        /// Height of the content while expanded; -1 lets the content size itself.
        /// </summary>
        public double ExpandedContentHeight { get; set; }
    }
}
