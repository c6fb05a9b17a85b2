namespace GreetPage.MovieService
{
    /// <summary>
    /// One movie of a TMDB search; the names are TMDB's own fields, which MovieSearch.xaml binds.
    /// </summary>
    public class Movie
    {
        public string title { get; set; }
        public string release_date { get; set; }
        public string poster_path { get; set; }
    }
}
