// Part of the phone stand-in: the screen as text. It lists what a user would see: the page in front with its title,
// toolbar and visible elements, the open popup above it, then dialogs, passing messages and the loading overlay.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Acr.UserDialogs;
using Android;
using Rg.Plugins.Popup.Services;
using Udara.Plugin.XFColorPickerControl;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;

namespace Device
{
    public partial class Phone
    {
        /// <summary>
        /// The views made for CollectionView items, kept so that they keep their state between screens.
        /// </summary>
        readonly ConditionalWeakTable<CollectionView, Dictionary<object, View>> collectionViews = new ConditionalWeakTable<CollectionView, Dictionary<object, View>>();

        /// <summary>
        /// The cells shown for the items of RecycleElement lists, whose templated items are made anew at each read: kept
        /// so that they keep their state between screens, as the rows on screen do.
        /// </summary>
        readonly ConditionalWeakTable<ListView, Dictionary<object, Cell>> recycledCells = new ConditionalWeakTable<ListView, Dictionary<object, Cell>>();

        /// <summary>
        /// The platform of the activity in front; null when it shows no Xamarin.Forms application.
        /// </summary>
        Platform Platform => (DeviceHost.CurrentActivity as FormsAppCompatActivity)?.Platform;

        /// <summary>
        /// An element shown on the screen: its line, the texts a tap matches, the names it is typed, toggled or
        /// picked by, and what a tap does.
        /// </summary>
        sealed class Item
        {
            public Element Element;
            public string Line;
            public string Short;
            public List<string> Texts = new List<string>();
            public List<string> Names = new List<string>();
            public Action Tap;
            public bool Enabled = true;
        }

        /// <summary>
        /// The elements the user can reach: those of the top popup, else of the page; and the dialog in front,
        /// which covers both.
        /// </summary>
        List<Item> Layer(out object dialog)
        {
            var items = new List<Item>();
            dialog = Platform?.Dialogs.LastOrDefault();
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
                AddPage(popup, items, new StringBuilder());
            else if (Page(out _) is Page page)
                AddPage(page, items, new StringBuilder());
            return items;
        }

        /// <summary>
        /// The shown page (the current page of the NavigationPage in front) and the page in front.
        /// </summary>
        Page Page(out Page front)
        {
            front = Platform?.CurrentPage;
            var page = front;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        /// <summary>
        /// The screen as text; the passing messages are shown once when consumed.
        /// </summary>
        string Render(bool consumeNotices)
        {
            var items = new List<Item>();
            var screen = new StringBuilder();
            var activity = DeviceHost.CurrentActivity;
            NavigationPage bar = null;
            if (activity == null)
                screen.AppendLine("(app closed)");
            else if (Page(out var front) is Page page)
            {
                var modal = Platform.ModalStack.Contains(front);
                bar = front as NavigationPage;
                screen.AppendLine("== " + page.Title + " (" + page.GetType().Name + (modal ? ", modal" : string.Empty) + ") ==");
                AddPage(page, items, screen);
                if (page is ZXingScannerPage scanner)
                    screen.AppendLine("scanner: " + (scanner.IsScanning ? "scanning" : "stopped"));
            }
            else
                screen.AppendLine("(" + activity.GetType().Name + ": no page)");
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                screen.AppendLine("-- popup " + popup.GetType().Name + " --");
                AddPage(popup, items, screen);
            }
            foreach (var dialog in Platform?.Dialogs ?? new object[0])
                screen.AppendLine(Describe(dialog));
            lock (notices)
            {
                foreach (var notice in notices)
                    screen.AppendLine(notice);
                if (consumeNotices)
                    notices.Clear();
            }
            if (UserDialogs.LoadingText != null)
                screen.AppendLine("loading: " + UserDialogs.LoadingText);
            if (bar != null)
                screen.AppendLine("bar: " + bar.BarBackgroundColor.ToHex());
            return screen.ToString().TrimEnd();
        }

        static string Describe(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    return "alert: " + alert.Title + ": " + alert.Message + Buttons(alert.Accept, alert.Cancel);
                case ActionSheetArguments sheet:
                    return "action sheet: " + sheet.Title + ":" + Buttons(sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).ToArray());
                case PromptArguments prompt:
                    return "prompt: " + prompt.Title + ": " + prompt.Message + Buttons(prompt.Accept, prompt.Cancel);
                default:
                    return dialog.ToString();
            }
        }

        static string Buttons(params string[] buttons) =>
            string.Concat(buttons.Where(b => b != null).Select(b => " [" + b + "]"));

        /// <summary>
        /// Adds a page's toolbar (with its NavigationPage's) and its content.
        /// </summary>
        void AddPage(Page page, List<Item> items, StringBuilder screen)
        {
            var toolbar = page.ToolbarItems.Concat((page.Parent as NavigationPage)?.ToolbarItems ?? Enumerable.Empty<ToolbarItem>()).ToList();
            if (toolbar.Count > 0)
            {
                foreach (var toolbarItem in toolbar)
                    items.Add(new Item
                    {
                        Element = toolbarItem,
                        Short = "[" + toolbarItem.Text + "]" + (toolbarItem.IsEnabled ? string.Empty : " (disabled)"),
                        Texts = { toolbarItem.Text },
                        Tap = ((IMenuItemController)toolbarItem).Activate,
                        Enabled = toolbarItem.IsEnabled
                    });
                screen.AppendLine("toolbar: " + string.Join(" ", items.Skip(items.Count - toolbar.Count).Select(i => i.Short)));
            }
            var first = items.Count;
            if (page is ContentPage contentPage && contentPage.Content != null)
                Add(contentPage.Content, null, true, FieldNames(page), items);
            foreach (var item in items.Skip(first).Where(i => i.Line != null))
                screen.AppendLine(item.Line);
        }

        /// <summary>
        /// The names of the page's fields (x:Name) by the element they hold.
        /// </summary>
        static Dictionary<Element, string> FieldNames(Element root)
        {
            var names = new Dictionary<Element, string>();
            for (var type = root.GetType(); type != null && type.Assembly != typeof(Element).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(root) is Element element && !names.ContainsKey(element))
                        names[element] = field.Name;
            return names;
        }

        /// <summary>
        /// Adds a visible element and what it contains. A view with a tap gesture makes its contents tap it.
        /// </summary>
        void Add(Element element, Item tappable, bool enabled, Dictionary<Element, string> names, List<Item> items)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            enabled &= (element as VisualElement)?.IsEnabled ?? true;
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
                tappable = new Item { Element = element, Tap = () => tap.SendTapped((View)element), Enabled = enabled };
            var name = names.GetValueOrDefault(element) ?? element.StyleId ?? element.AutomationId;
            var item = new Item { Element = element, Names = { name, element.StyleId, element.AutomationId } };
            switch (element)
            {
                case Label label:
                    var text = Readable(label.Text ?? label.FormattedText?.ToString());
                    if (string.IsNullOrEmpty(text))
                        return;
                    item.Short = text;
                    item.Line = "label: " + text + (tappable == null ? string.Empty : tappable.Enabled ? " (tap)" : " (tap, disabled)");
                    item.Texts.Add(text);
                    item.Tap = tappable?.Tap;
                    item.Enabled = tappable?.Enabled ?? true;
                    break;
                case Button button:
                    // A button without words (an icon) is also named by its Clicked handlers, and shows a name.
                    var caption = Readable(button.Text);
                    var wordless = caption == string.Empty || caption.StartsWith("icon ");
                    var handlers = wordless ? Handlers(button).ToList() : new List<string>();
                    item.Names.AddRange(handlers);
                    item.Short = "[" + caption + "]" + (enabled ? string.Empty : " (disabled)");
                    item.Line = Line("button", wordless ? name ?? handlers.FirstOrDefault() : null, null) + item.Short;
                    item.Texts.Add(button.Text);
                    item.Texts.Add(caption);
                    item.Tap = ((IButtonController)button).SendClicked;
                    item.Enabled = enabled;
                    break;
                case SearchBar searchBar:
                    item.Names.Add(searchBar.Placeholder);
                    item.Short = searchBar.Text;
                    item.Line = Line("search", name, searchBar.Placeholder) + searchBar.Text;
                    break;
                case InputView input:
                    var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
                    item.Names.Add(placeholder);
                    item.Short = (input as Entry)?.IsPassword == true ? new string('*', input.Text?.Length ?? 0) : input.Text;
                    item.Line = Line(input is Editor ? "editor" : "entry", name, placeholder) + item.Short + (enabled ? string.Empty : " (disabled)");
                    break;
                case Switch toggle:
                    item.Names.Add(LabelBefore(toggle));
                    item.Short = toggle.IsToggled ? "on" : "off";
                    item.Line = Line("switch", name, LabelBefore(toggle)) + item.Short;
                    break;
                case CheckBox checkBox:
                    item.Names.Add(LabelBefore(checkBox));
                    item.Short = checkBox.IsChecked ? "checked" : "unchecked";
                    item.Line = Line("checkbox", name, LabelBefore(checkBox)) + item.Short;
                    break;
                case Picker picker:
                    item.Names.Add(picker.Title);
                    item.Names.Add(LabelBefore(picker));
                    item.Short = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : picker.SelectedItem?.ToString() ?? string.Empty;
                    item.Line = Line("picker", name, picker.Title) + item.Short + " of " + string.Join(", ", picker.Items);
                    break;
                case ColorPicker colorPicker:
                    item.Short = colorPicker.PickedColor.ToHex();
                    item.Line = Line("color picker", name, null) + item.Short;
                    break;
                case ActivityIndicator indicator:
                    if (!indicator.IsRunning)
                        return;
                    item.Line = item.Short = "busy";
                    break;
                case ProgressBar progressBar:
                    item.Short = Math.Round(progressBar.Progress * 100) + "%";
                    item.Line = "progress: " + item.Short;
                    break;
                case ListView list:
                    AddList(list, name, names, items);
                    return;
                case CollectionView collection:
                    AddCollection(collection, name, names, items);
                    return;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                        Add(child, tappable, enabled, names, items);
                    return;
            }
            items.Add(item);
        }

        /// <summary>
        /// Text as read: a glyph of an icon font (private use characters) reads as <c>icon</c> and its code, e.g.
        /// <c>icon f030</c>.
        /// </summary>
        static string Readable(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.All(c => c >= '\uE000' && c <= '\uF8FF'))
                return text ?? string.Empty;
            return "icon " + string.Join(" ", text.Select(c => ((int)c).ToString("x4")));
        }

        /// <summary>
        /// The names of the methods handling the button's Clicked event.
        /// </summary>
        static IEnumerable<string> Handlers(Button button) =>
            (typeof(Button).GetField(nameof(Button.Clicked), BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(button) as Delegate)
                ?.GetInvocationList().Select(d => d.Method.Name).Where(n => !n.Contains('<')) ?? Enumerable.Empty<string>();

        /// <summary>
        /// The start of an element's line: its kind, name and caption (placeholder, title or label), e.g.
        /// <c>entry UserName (User name): </c>.
        /// </summary>
        static string Line(string kind, string name, string caption) =>
            kind + (string.IsNullOrEmpty(name) ? string.Empty : " " + name)
            + (string.IsNullOrEmpty(caption) ? string.Empty : " (" + caption + ")") + ": ";

        /// <summary>
        /// The text of the label just before the view in its layout, which usually names it.
        /// </summary>
        static string LabelBefore(View view)
        {
            if (!(view.Parent is Layout<View> layout))
                return null;
            var index = layout.Children.IndexOf(view);
            return index > 0 ? (layout.Children[index - 1] as Label)?.Text : null;
        }

        void AddList(ListView list, string name, Dictionary<Element, string> names, List<Item> items)
        {
            items.Add(new Item
            {
                Element = list,
                Names = { name },
                Line = Line("list", name, list.IsRefreshing ? "refreshing" : null).TrimEnd()
            });
            if (list.HeaderElement != null)
                Add(list.HeaderElement, null, list.IsEnabled, names, items);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < cells.Count; i++)
            {
                var index = i;
                var cell = cells[i];
                if (list.CachingStrategy == ListViewCachingStrategy.RecycleElement && cell.BindingContext != null)
                {
                    var shown = recycledCells.GetOrCreateValue(list);
                    cell = shown.TryGetValue(cell.BindingContext, out var kept) ? kept : shown[cell.BindingContext] = cell;
                }
                AddRow(cell, cell is ViewCell viewCell ? viewCell.View : null, () => list.NotifyRowTapped(index, cell), list.IsEnabled && cell.IsEnabled,
                    list.SelectedItem != null && list.SelectedItem == cell.BindingContext, names, items);
            }
        }

        /// <summary>
        /// Shows each item of a CollectionView through its template; a tap selects the item.
        /// </summary>
        void AddCollection(CollectionView collection, string name, Dictionary<Element, string> names, List<Item> items)
        {
            items.Add(new Item { Element = collection, Names = { name }, Line = Line("collection", name, null).TrimEnd() });
            var views = collectionViews.GetOrCreateValue(collection);
            foreach (var data in collection.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                if (!views.TryGetValue(data, out var view))
                {
                    var template = collection.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(data, collection) : collection.ItemTemplate;
                    view = template?.CreateContent() as View ?? new Label { Text = data.ToString() };
                    view.BindingContext = data;
                    collection.AddLogicalChild(view);
                    views[data] = view;
                }
                Action select = null;
                if (collection.SelectionMode == SelectionMode.Single)
                    select = () => collection.SelectedItem = data;
                else if (collection.SelectionMode == SelectionMode.Multiple)
                    select = () => collection.SelectedItems.Add(data);
                AddRow(null, view, select, collection.IsEnabled,
                    data.Equals(collection.SelectedItem) || collection.SelectedItems?.Contains(data) == true, names, items);
            }
        }

        /// <summary>
        /// Adds a row of a list on one line, marked when selected and with its background colour when it has one. A
        /// tap on one of its label texts taps the row; its buttons and inputs work as elsewhere.
        /// </summary>
        void AddRow(Cell cell, View view, Action tapRow, bool enabled, bool selected, Dictionary<Element, string> names, List<Item> items)
        {
            var inner = new List<Item>();
            if (view != null)
            {
                // A cell or item view of its own class names its elements with its own fields.
                var rowNames = new Dictionary<Element, string>(names);
                foreach (var field in FieldNames((Element)cell ?? view))
                    rowNames[field.Key] = field.Value;
                Add(view, null, enabled, rowNames, inner);
            }
            if (cell is TextCell textCell)
                inner.AddRange(new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t))
                    .Select(t => new Item { Element = textCell, Short = t, Texts = { t } }));
            var inputs = inner.Where(i => i.Element is InputView || i.Element is SearchBar || i.Element is Switch || i.Element is CheckBox || i.Element is Picker || i.Element is ColorPicker).ToList();
            var texts = inner.Where(i => i.Tap == null && i.Element is Label || i.Element is TextCell).SelectMany(i => i.Texts).ToList();
            items.Add(new Item
            {
                Element = (Element)cell ?? view,
                Line = "  row: " + string.Join(" | ", inner.Except(inputs).Where(i => i.Short != null).Select(i => i.Short)) + (selected ? " (selected)" : string.Empty)
                    + (view == null || view.BackgroundColor.IsDefault ? string.Empty : " (background " + view.BackgroundColor.ToHex() + ")"),
                Texts = texts,
                Tap = tapRow,
                Enabled = enabled
            });
            foreach (var item in inner.Where(i => i.Tap != null || inputs.Contains(i)))
            {
                // An input of a row is also named by the row's texts.
                if (inputs.Contains(item))
                {
                    item.Names.AddRange(texts);
                    item.Line = "    " + item.Line;
                }
                else
                    item.Line = null;
                items.Add(item);
            }
        }
    }
}
