using System.ComponentModel;

namespace GreetPage
{
    /// <summary>
    /// Data holder for a post with no validation; Title and Body may be null. A change of Title
    /// is announced, so a list bound to it shows the new title.
    /// </summary>
    public class Post : INotifyPropertyChanged
    {
        string _title;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
            }
        }
        public string Body { get; set; }
    }
}
