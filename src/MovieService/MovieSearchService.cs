/*
 * Implements the movie lookup against TMDB's v3 search endpoint, and the assembly attribute
 * registers it with Xamarin's DependencyService. Each call reads the address and key from the
 * environment, fetches the JSON and turns its "results" array into Movie objects.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

[assembly: Dependency(typeof(GreetPage.MovieService.MovieSearchService))]

namespace GreetPage.MovieService
{
    /// <summary>
    /// Searches TMDB's v3 API; TMDB_URL and TMDB_API_KEY set its address and key.
    /// </summary>
    public class MovieSearchService : IMovieSearch
    {
        HttpClient _client = new HttpClient();

        public async Task<IEnumerable<Movie>> FindMoviesByNameAsync(string name)
        {
            var url = Environment.GetEnvironmentVariable("TMDB_URL") ?? "https://api.themoviedb.org/3";
            var apiKey = Environment.GetEnvironmentVariable("TMDB_API_KEY");
            // The name is escaped so spaces and '&' stay inside the query value, and a null name
            // throws; an error status such as 500 makes GetStringAsync throw HttpRequestException,
            // which the caller sees as a failed search.
            string rawData = await _client.GetStringAsync(url + "/search/movie?api_key=" + apiKey + "&query=" + Uri.EscapeDataString(name));

            return JObject.Parse(rawData)["results"].ToObject<List<Movie>>();
        }
    }
}
