// Stand-in for the phone: a console host that shows GreetPage's screens as text and takes typed
// touches, one a line. `dotnet run -- PageName` shows that page in a NavigationPage; with no
// name the App's own MainPage shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GreetPage.FormsHost
{
    public static class Program
    {
        static readonly MainThread _mainThread = new MainThread();
        static readonly Screen _screen = new Screen();
        static readonly AutoResetEvent _ready = new AutoResetEvent(false);
        static App _app;
        static string _lastScreen;
        static bool _mustShow;
        static ActionSheetArguments _actionSheet;

        public static void Main(string[] args)
        {
            PlatformServices.Init(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GreetPage"));
            MessagingCenter.Subscribe<Page, AlertArguments>(_screen, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("Alert \"" + alert.Title + "\": " + alert.Message + " [" + alert.Cancel + "]");
                // Every alert is answered at once with false, as if its cancel button were
                // pressed, where a phone waits for the user to choose.
                alert.SetResult(false);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(_screen, Page.ActionSheetSignalName, (page, sheet) =>
            {
                var buttons = new[] { sheet.Cancel, sheet.Destruction }.Concat(sheet.Buttons).Where(b => b != null);
                Console.WriteLine("Action sheet \"" + sheet.Title + "\": " + string.Join(", ", buttons) + " (type one)");
                // The sheet is answered by the next typed line, taken verbatim even when it names
                // none of the buttons, where a phone only lets the user pick one of them.
                _actionSheet = sheet;
            });
            _mainThread.Post(_ => _app = Start(args), null);
            new Thread(ReadCommands) { IsBackground = true }.Start();
            _mainThread.Run(WhenIdle);
        }

        /// <summary>
        /// Starts the app as the phone does; a page's class name in args shows that page instead.
        /// </summary>
        public static App Start(string[] args)
        {
            var app = new App();
            if (args.Length > 0)
            {
                var page = typeof(App).Assembly.GetType("GreetPage." + args[0], true);
                app.MainPage = new NavigationPage((Page)Activator.CreateInstance(page));
            }
            app.SendStart();
            return app;
        }

        /// <summary>
        /// The page on top, shown to the user: alerts may come and it has appeared.
        /// </summary>
        public static Page Show(App app)
        {
            var page = app.MainPage is NavigationPage navigation ? navigation.CurrentPage : app.MainPage;
            page.IsPlatformEnabled = true;
            // Show runs at each idle moment from WhenIdle, so Appearing fires again and again
            // here, where a phone raises it only when the page comes into view.
            page.SendAppearing();
            return page;
        }

        static void ReadCommands()
        {
            string line;
            while (_ready.WaitOne() && (line = Console.ReadLine()?.Trim()) != null && line != "quit")
            {
                var command = line;
                _mainThread.Post(_ => Execute(command), null);
            }
            _mainThread.Post(_ =>
            {
                _app.SendSleep();
                _mainThread.Complete();
            }, null);
        }

        /// <summary>
        /// Shows the page on top, prints the screen when it changed or a command asked, and lets
        /// the next command in once the app waits for the user.
        /// </summary>
        static void WhenIdle()
        {
            var screen = _screen.Render(Show(_app));
            if (screen != _lastScreen || _mustShow)
            {
                Console.Write(screen);
                _lastScreen = screen;
                _mustShow = false;
            }
            if (_mainThread.Settled || _actionSheet != null)
            {
                _ready.Set();
            }
        }

        static void Execute(string command)
        {
            _mustShow = true;
            if (_actionSheet != null)
            {
                var sheet = _actionSheet;
                _actionSheet = null;
                sheet.SetResult(command);
                return;
            }
            var words = command.Split(new[] { ' ' }, 3);
            try
            {
                var target = words.Length > 1 ? _screen.Touchable(int.Parse(words[1])) : null;
                var rest = words.Length > 2 ? words[2] : "";
                switch (words[0])
                {
                    case "type":
                        if (target is EntryCell cell)
                        {
                            cell.Text = rest;
                        }
                        else
                        {
                            ((InputView)target).Text = rest;
                        }
                        break;
                    case "click":
                        ((IButtonController)target).SendClicked();
                        break;
                    case "slide":
                        ((Slider)target).Value = double.Parse(rest, CultureInfo.InvariantCulture);
                        break;
                    case "toggle":
                        ((SwitchCell)target).On = !((SwitchCell)target).On;
                        break;
                    case "tap":
                        ((ListView)target).NotifyRowTapped(int.Parse(rest) - 1, null);
                        break;
                    case "menu":
                        var rowAndAction = rest.Split(new[] { ' ' }, 2);
                        var row = ((ListView)target).TemplatedItems[int.Parse(rowAndAction[0]) - 1];
                        ((IMenuItemController)row.ContextActions.First(a => a.Text == rowAndAction[1])).Activate();
                        break;
                    case "refresh":
                        ((IListViewController)target).SendRefreshing();
                        break;
                    case "back":
                        _app.MainPage.SendBackButtonPressed();
                        break;
                    case "show":
                        break;
                    default:
                        Console.WriteLine("Commands: see README.md");
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot do \"" + command + "\": " + e.Message);
            }
        }
    }
}
