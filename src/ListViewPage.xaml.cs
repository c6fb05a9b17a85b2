/*
 * Shows contacts in a Xamarin.Forms list view bound to one ObservableCollection held in a field.
 * The constructor seeds two contacts. Pull-to-refresh and search each build a new collection from
 * GetContacts and assign it to both the field and ItemsSource, so a later delete acts on the rows
 * on screen. Selecting or tapping a row only shows an alert with the contact's name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListViewPage : ContentPage
    {
        /// <summary>
        /// The delete, refresh and search handlers all use this field; it must stay the same
        /// instance as ItemsSource for removals to appear.
        /// </summary>
        ObservableCollection<Contact> _contacts;
        public ListViewPage()
        {
            InitializeComponent();

            _contacts = new ObservableCollection<Contact>
            {
                new Contact { Name = "Alex", Details = "", ImageUrl = "https://picsum.photos/400/300?image=1" },
                new Contact { Name = "Sam", Details = "Hey! Let's talk.", ImageUrl = "https://picsum.photos/400/300?image=2"}
            };
            listView.ItemsSource = _contacts;
        }
        IEnumerable<Contact> GetContacts(string SearchText = null)
        {
            // Each call builds a fresh three-contact list; the caller decides what to show.
            var contacts = new List<Contact>()
            {
                new Contact { Name = "Alex", Details = "", ImageUrl = "https://picsum.photos/400/300?image=1" },
                new Contact { Name = "Sam", Details = "Hey! Let's talk.", ImageUrl = "https://picsum.photos/400/300?image=2" },
                new Contact { Name = "Robin", Details = "Hello Buddy!", ImageUrl="https://picsum.photos/400/300?image=3" }
            };

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return contacts;
            }
            // The match is case-sensitive: "Ro" keeps Robin, but "ro" returns no contacts.
            return contacts.Where(x => x.Name.StartsWith(SearchText));
        }
        void listView_Selected(object sender, SelectedItemChangedEventArgs e)
        {
            var contact = e.SelectedItem as Contact;
            // Returns without an alert when the selected item is not a Contact, such as when the
            // selection is cleared.
            if (contact == null)
                return;
            DisplayAlert("Selected", contact.Name, "OK");
        }

        void listView_Tapped(object sender, ItemTappedEventArgs e)
        {
            var contact = e.Item as Contact;
            DisplayAlert("Tapped", contact.Name, "OK");
        }

        void menuItem_Delete(object sender, EventArgs e)
        {
            // Remove on the ObservableCollection notifies the bound list view, which drops that
            // row.
            var contact = (sender as MenuItem).CommandParameter as Contact;
            _contacts.Remove(contact);
        }

        void listView_Refresh(object sender, EventArgs e)
        {
            // Resets to the full three-contact list, so earlier deletes and any search filter are
            // discarded; EndRefresh then stops the refresh indicator.
            listView.ItemsSource = _contacts = new ObservableCollection<Contact>(GetContacts());
            listView.EndRefresh();
        }

        void search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or whitespace text brings back all three contacts.
            listView.ItemsSource = _contacts = new ObservableCollection<Contact>(GetContacts(e.NewTextValue));
        }

    }

    public class Contact
    {
        public string Name { get; set; }
        public string Details { get; set; }
        public string ImageUrl { get; set; }
    }
}
