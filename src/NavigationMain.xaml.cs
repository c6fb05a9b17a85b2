/*
 * Page code-behind whose button handler creates a child page and pushes it onto the navigation
 * stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationMain : ContentPage
    {
        public NavigationMain()
        {
            InitializeComponent();
        }

        async void btnNext_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a fresh instance.
            await Navigation.PushAsync(new NavigationChild());
        }
    }
}
