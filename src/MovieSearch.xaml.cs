using System;
using GreetPage.MovieService;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieSearch : ContentPage
    {
        private readonly IMovieSearch _movieSearch;

        public MovieSearch()
        {
            InitializeComponent();

            _movieSearch = DependencyService.Get<IMovieSearch>();
        }

        /// <summary>
        /// Runs on every keystroke; several searches can be in flight at once, and a search's
        /// results show only while the text is still the one it searched for.
        /// </summary>
        private async void search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text longer than six characters starts a search; shorter text leaves the
            // previous results showing.
            if (search.Text.Length > 6)
            {
                try
                {
                    spinner.IsVisible = true;
                    spinner.IsRunning = true;

                    var text = search.Text;
                    var result = await _movieSearch.FindMoviesByNameAsync(text);

                    if (text == search.Text)
                    {
                        MovieResultView.ItemsSource = result;
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("Error", "Unable to retrieve movies", "OK");
                }
                finally
                {
                    // Runs after success or failure so the spinner never stays on.
                    spinner.IsVisible = false;
                    spinner.IsRunning = false;
                }
            }
        }
    }
}
