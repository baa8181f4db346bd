using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// State of one collapsible node built by AccordionFactory: whether its content shows and how
    /// tall the content is then.
    /// </summary>
    public class AccordionNodeViewModel : BaseViewModel
    {
        bool isExpanded;
        public bool IsExpanded { get { return isExpanded; } set { SetProperty(ref isExpanded, value, "IsExpanded"); } }

        double _expandedContentHeight;
        /// <summary>
        /// Changed by the page once the content's data has arrived.
        /// </summary>
        public double expandedContentHeight { get { return _expandedContentHeight; } set { SetProperty(ref _expandedContentHeight, value, "expandedContentHeight"); } }
    }
}
