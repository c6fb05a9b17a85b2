// Part of the phone's stand-in: shows a page as text, numbering each element that takes a touch.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace GreetPage.FormsHost
{
    public class Screen
    {
        readonly List<Element> _touchables = new List<Element>();

        /// <summary>
        /// The element numbered so at the last Render.
        /// </summary>
        public Element Touchable(int number)
        {
            return _touchables[number - 1];
        }

        public string Render(Page page)
        {
            _touchables.Clear();
            var text = new StringBuilder("== " + (page.Title ?? page.GetType().Name) + " ==\n");
            foreach (var element in Elements(page))
            {
                var line = Describe(element);
                if (line == null)
                {
                    continue;
                }
                if (element is Button || element is InputView || element is Slider || element is Cell || element is ListView)
                {
                    _touchables.Add(element);
                    line = "[" + _touchables.Count + "] " + line;
                }
                text.AppendLine(line);
            }
            return text.ToString();
        }

        /// <summary>
        /// An element and all that it holds, in the order a screen shows them; a list's rows and
        /// a table's cells are listed as such.
        /// </summary>
        public static IEnumerable<Element> Elements(Element element)
        {
            yield return element;
            var children = element is TableView table ? table.Root.SelectMany(section => section)
                : element is ListView ? Enumerable.Empty<Element>()
                : ((IElementController)element).LogicalChildren;
            foreach (var child in children)
            {
                foreach (var descendant in Elements(child))
                {
                    yield return descendant;
                }
            }
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label:
                    return "Label \"" + label.Text + "\" size " + label.FontSize;
                case Button button:
                    return "Button \"" + button.Text + "\"";
                case InputView input:
                    return input.GetType().Name + " \"" + input.Placeholder + "\": " + input.Text;
                case Slider slider:
                    return "Slider " + slider.Value;
                case SwitchCell cell:
                    return "SwitchCell \"" + cell.Text + "\": " + cell.On;
                case EntryCell cell:
                    return "EntryCell \"" + cell.Label + "\": " + cell.Text;
                case Image image:
                    return "Image " + (image.Source as UriImageSource)?.Uri;
                case ActivityIndicator spinner:
                    return spinner.IsRunning ? "ActivityIndicator running" : null;
                case ListView list:
                    return "List" + string.Concat(list.TemplatedItems.Select((cell, row) => "\n    row " + (row + 1) + ": " + RowText(cell)));
                default:
                    return null;
            }
        }

        /// <summary>
        /// The texts that a list's row shows.
        /// </summary>
        public static string RowText(Cell cell)
        {
            if (cell is TextCell textCell)
            {
                return textCell.Text;
            }
            var texts = Elements(((ViewCell)cell).View).Select(e => (e as Label)?.Text ?? (e as Button)?.Text ?? ((e as Image)?.Source as UriImageSource)?.Uri.ToString());
            return string.Join(" | ", texts.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
