/*
 * Shows one quote at a time in a label and moves to the next on each button click, wrapping from
 * the last quote back to the first.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1 : ContentPage
    {
        int index = 0;
        string[] quote = { "Quote1", "Quote2", "Quote3" };

        public Page1()
        {
            InitializeComponent();

            // Set padding based on platform
            switch (Device.RuntimePlatform)
            {
                case "Android":
                    // Android gets a 25-unit top inset and 5 on each side.
                    this.Padding = new Thickness(5, 25, 5, 0);
                    break;
                default:
                    this.Padding = new Thickness(0, 0, 0, 0);
                    break;
            }

            // currentQuote is set up by InitializeComponent, so this must come after it.
            currentQuote.Text = quote[index];
        }

        private void Button_Clicked(object sender, System.EventArgs e)
        {
            index++;
            // With three quotes, index 3 passes the last slot and wraps to 0.
            if (index > quote.Length - 1)
            {
                index = 0;
            }
            currentQuote.Text = quote[index];
        }
    }
}
