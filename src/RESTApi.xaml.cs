/*
 * Loads a JSON list of posts from a URL, taken from the POSTS_URL environment variable when set,
 * into a list view, then lets event handlers add, retitle or remove the first post while sending
 * matching POST, PUT and DELETE requests. The handlers share the collection built on appearing and
 * return early until it exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RESTApi : ContentPage
    {
        /// <summary>
        /// The environment variable is read again on each access, so every request uses its current
        /// value.
        /// </summary>
        static string Url => Environment.GetEnvironmentVariable("POSTS_URL") ?? "https://jsonplaceholder.typicode.com/posts";
        /// <summary>
        /// Stays null until a load succeeds.
        /// </summary>
        ObservableCollection<Post> _posts;
        HttpClient _client = new HttpClient();

        public RESTApi()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            try
            {
                // GET (using HttpClient)
                string rawData = await _client.GetStringAsync (Url);
                // GET again (using HttpClient, wait)
                _client.GetAsync (Url).Wait ();

                List<Post> posts = JsonConvert.DeserializeObject<List<Post>> (rawData);

                // The observable collection lets the list view show later Insert and Remove calls
                // without reassigning ItemsSource.
                _posts = new ObservableCollection<Post> (posts);

                postListView.ItemsSource = _posts;
            }
            catch (Exception)
            {
                // On any failure the collection is left as it was, null on a first load, so the
                // handlers do nothing.
                await DisplayAlert("Error", "Unable to retrieve posts", "OK");
            }

            base.OnAppearing ();
        }

        void OnAdd (object sender, EventArgs e)
        {
            if (_posts == null)
                return;

            var newPost = new Post {
                Title = "Title " + DateTime.Now.Ticks
            };

            var json = JsonConvert.SerializeObject (newPost);

            // Inserting at index 0 puts the new post at the top, making it the one OnUpdate and
            // OnDelete act on.
            _posts.Insert (0, newPost);

            _client.PostAsync (Url, new StringContent(json));
        }

        void OnUpdate (object sender, EventArgs e)
        {
            if (_posts == null || _posts.Count == 0)
                return;

            var post = _posts [0];

            post.Title = post.Title + " UPDATED";

            var json = JsonConvert.SerializeObject (post);

            // The target is the base URL plus the post's Id, so Id 7 gives Url followed by "/7".
            _client.PutAsync (Url + "/" + post.Id, new StringContent(json));
        }

        void OnDelete (object sender, EventArgs e)
        {
            if (_posts == null || _posts.Count == 0)
                return;

            var post = _posts [0];

            _posts.Remove (post);

            _client.DeleteAsync (Url + "/" + post.Id);
        }
    }
}
