/*
 * Page code-behind whose button handler pops this page off the navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationChild : ContentPage
    {
        public NavigationChild()
        {
            InitializeComponent();
        }

        async void btnBack_Clicked(object sender, EventArgs e)
        {
            // Returns to whichever page pushed this one.
            await Navigation.PopAsync();
        }
    }
}
