/*
 * Drives GreetPage's sample pages through Phone, starting each page by class name as the console
 * host does. Each test sets control values or sends clicks, taps and menu actions straight to the
 * elements, then reads the result back from the page or from the alerts Phone recorded. Checks run
 * at once where the page reacts synchronously, and WaitFor polls where the page awaits navigation
 * or an action sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GreetPage.FormsHost;
using Xamarin.Forms;
using Xunit;

namespace GreetPage.Tests
{
    public class PagesTests
    {
        static string[] Names(ListView list)
        {
            // Reads names from the bound items, not the rendered rows, so it assumes the page
            // binds a sequence of Contact.
            return ((IEnumerable<Contact>)list.ItemsSource).Select(c => c.Name).ToArray();
        }

        /// <summary>
        /// Activates the Delete action of whichever row is first at the moment, so under a filter
        /// it deletes the first match, not the first contact overall.
        /// </summary>
        static void DeleteFirstRow(ListView list)
        {
            ((IMenuItemController)list.TemplatedItems[0].ContextActions.First(a => a.Text == "Delete")).Activate();
        }

        [Fact]
        public void ContactsFilterRefreshDeleteAndTap()
        {
            var page = Phone.Start("ListViewPage");
            var list = Phone.Find<ListView>(page);
            var search = Phone.Find<SearchBar>(page);
            // The first view holds only Alex and Sam; Robin appears only after a blank search or a
            // refresh.
            Assert.Equal(new[] { "Alex", "Sam" }, Names(list));

            DeleteFirstRow(list);
            Assert.Equal(new[] { "Sam" }, Names(list));

            list.NotifyRowTapped(0, null);
            // One tap gives two alerts, selection before tap, and Alerts keeps them in that order.
            Assert.Equal(new[] { "Selected: Sam", "Tapped: Sam" }, Phone.Alerts);

            search.Text = "Sa";
            Assert.Equal(new[] { "Sam" }, Names(list));
            // "Sa" matches Sam but "sa" matches nothing, so the filter is case-sensitive.
            search.Text = "sa";
            Assert.Empty(Names(list));
            search.Text = " ";
            // A blank query shows all three, with Alex back after his delete, so the delete
            // changed only the shown list and not the source the search reads.
            Assert.Equal(new[] { "Alex", "Sam", "Robin" }, Names(list));

            // Under "Sa" the delete removes Sam and leaves nothing; the refresh then restores all
            // three and turns IsRefreshing off, and the next delete takes Alex, the first row.
            search.Text = "Sa";
            DeleteFirstRow(list);
            Assert.Empty(Names(list));
            ((IListViewController)list).SendRefreshing();
            Assert.Equal(new[] { "Alex", "Sam", "Robin" }, Names(list));
            Assert.False(list.IsRefreshing);
            DeleteFirstRow(list);
            Assert.Equal(new[] { "Sam", "Robin" }, Names(list));
        }

        [Fact]
        public void QuotesCycleAndTheSliderSetsTheFontSize()
        {
            var page = Phone.Start("Page1");
            var quote = Phone.Find<Label>(page, l => l.Text.StartsWith("Quote"));
            Assert.Equal(new Thickness(5, 25, 5, 0), page.Padding);

            var seen = new List<string> { quote.Text };
            // Three clicks bring Quote1 back after Quote3, which shows the quotes cycle with a
            // period of three.
            for (var i = 0; i < 3; i++)
            {
                Phone.Click(page, "Next");
                seen.Add(quote.Text);
            }
            Assert.Equal(new[] { "Quote1", "Quote2", "Quote3", "Quote1" }, seen);

            Phone.Find<Slider>(page).Value = 30;
            Assert.Equal(30, quote.FontSize);
            // Find without a predicate takes the first Label in element order, here the size
            // caption rather than the quote.
            Assert.Equal("Font Size is 30", Phone.Find<Label>(page).Text);
        }

        [Fact]
        public void AppPropertiesEditTheAppAndCheckTheFile()
        {
            var page = Phone.Start("AppProperties");
            var app = (App)App.Current;

            Phone.Find<EntryCell>(page, c => c.Label == "Title").Text = "Hello";
            Phone.Find<SwitchCell>(page).On = true;
            Assert.Equal("Hello", app.Title);
            Assert.True(app.NotificationEnabled);

            // The EntryCell without a Label holds a check string that the page builds; the test
            // fixes only its start and its end.
            var check = Phone.Find<EntryCell>(page, c => c.Label == null).Text;
            Assert.StartsWith("44" + DateTime.Now.ToString().Substring(0, 8), check);
            Assert.EndsWith("False", check);
        }

        [Fact]
        public async Task ActionSheetAnswerComesBackInTheResponseAlert()
        {
            var page = Phone.Start("DisplayActionPage");
            // Set before the click, because Phone answers every action sheet with this field as it
            // stands when the sheet opens.
            Phone.ActionSheetChoice = "Email";

            Phone.Click(page, "Click Me!");

            await Phone.WaitFor(() => Phone.Alerts.Contains("Response: Email"));
        }

        [Fact]
        public async Task NavigationPushesTheChildAndGoesBack()
        {
            // Launch instead of Start, because the test needs the NavigationPage itself, whose
            // CurrentPage changes as pages are pushed and popped.
            var navigation = (NavigationPage)Phone.Launch("NavigationMain").MainPage;

            Phone.Click(navigation.CurrentPage, "Next");
            await Phone.WaitFor(() => navigation.CurrentPage.Title == "Child Page");

            Phone.Click(navigation.CurrentPage, "Go Back");
            await Phone.WaitFor(() => navigation.CurrentPage.Title == "Navigation Main");
        }

        [Fact]
        public void AbsolutePageShowsTheTitleAndTheBottomBar()
        {
            var page = Phone.Start("AbsolutePage");

            // Screen.Elements walks logical children in order, so the expected texts also fix the
            // order of the layout's children.
            var texts = Screen.Elements(page).OfType<Label>().Select(l => l.Text);

            Assert.Equal(new[] { "Relax", "Profile", "Meditate", "Themes" }, texts);
        }

        [Fact]
        public void ResourceDictButtonsTakeTheAppResources()
        {
            var page = Phone.Start("ResourceDictPage");

            var buttons = Screen.Elements(page).OfType<Button>().ToArray();

            Assert.Equal(new[] { "Login", "Register" }, buttons.Select(b => b.Text));
            Assert.All(buttons, b => Assert.Equal(Color.Gray, b.BackgroundColor));
            Assert.All(buttons, b => Assert.Equal(30, b.CornerRadius));
        }
    }
}
