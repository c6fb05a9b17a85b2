/*
 * Page whose button opens an action sheet with Cancel, a destructive Delete and three other
 * options, then shows the chosen button's text in an alert.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayActionPage : ContentPage
    {
        public DisplayActionPage()
        {
            InitializeComponent();
        }
        async void btnClickMe_Clicked(System.Object sender, System.EventArgs e)
        {
            var response = await DisplayActionSheet("Chose Options", "Cancel",
"Delete", "Email", "Text", "Phone");
            await DisplayAlert("Response", response, "OK");
        }
    }
}
