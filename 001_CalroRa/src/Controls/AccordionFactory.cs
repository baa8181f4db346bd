using CalroRa.ViewModels;
using Xamarin.Forms;

namespace CalroRa.Controls
{
    /// <summary>
    /// Builds collapsible sections: a header that shows or hides its content when tapped.
    /// </summary>
    public static class AccordionFactory
    {
        /// <summary>
        /// The node's BindingContext is its AccordionNodeViewModel, so the expanded height can be
        /// changed after the content's data arrives. The content keeps its own BindingContext.
        /// </summary>
        public static StackLayout CreateNewNode(AcNodeConfiguration configuration, View content)
        {
            var nodeViewModel = new AccordionNodeViewModel
            {
                IsExpanded = configuration.ExpandInitially,
                expandedContentHeight = configuration.ExpandedContentHeight
            };

            var header = new Label
            {
                Text = configuration.HeaderText,
                BackgroundColor = configuration.HeaderBackGroundColor,
                TextColor = configuration.HeaderTextColor,
                FontSize = configuration.FontSize,
                FontAttributes = configuration.HeaderFontAttributes,
                Padding = new Thickness(10)
            };
            var headerTap = new TapGestureRecognizer();
            headerTap.Tapped += (sender, e) => nodeViewModel.IsExpanded = !nodeViewModel.IsExpanded;
            header.GestureRecognizers.Add(headerTap);

            var contentLayout = new StackLayout { Children = { content } };
            contentLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(AccordionNodeViewModel.IsExpanded));
            contentLayout.SetBinding(VisualElement.HeightRequestProperty, nameof(AccordionNodeViewModel.expandedContentHeight));

            return new StackLayout
            {
                Spacing = 0,
                Children = { header, contentLayout },
                BindingContext = nodeViewModel
            };
        }
    }
}
