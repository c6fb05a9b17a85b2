/*
 * Settings page bound to the running App, so its bindings resolve against App's properties. On
 * construction it writes, reads back and deletes a temp file, and shows the outcome in ErrorLabel.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppProperties : ContentPage
    {
        public AppProperties()
        {
            InitializeComponent();

            BindingContext = App.Current;
            try
            {
                WriteFile();
            }
            catch (Exception e)
            {
                // If the failure comes after the read-back line, this is appended after the read
                // text; the inner exception's message is shown when there is one.
                ErrorLabel.Text += (e.InnerException ?? e).Message;
            }
        }

        public void WriteFile()
        {
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "temp.txt");
            File.WriteAllText(filePath, "44" + DateTime.Now.ToString());
            ErrorLabel.Text = File.ReadAllLines(filePath)[0];
            File.Delete(filePath);
            // Appends True or False, showing whether the file is still there after the delete.
            ErrorLabel.Text += File.Exists(filePath);
        }
    }
}
