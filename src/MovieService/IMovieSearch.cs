/*
 * Contract for looking up movies by a name, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GreetPage.MovieService
{
    public interface IMovieSearch
    {
        Task<IEnumerable<Movie>> FindMoviesByNameAsync(string name);
    }
}
