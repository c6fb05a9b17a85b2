namespace GreetPage
{
    /// <summary>
    /// Plain data holder for a post with no validation; Title and Body may be null.
    /// </summary>
    public class Post
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
    }
}
