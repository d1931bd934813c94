// Part of the phone stand-in: the screen and the touch. It shows the app's dialogs as they appear
// and runs the typed commands (see README): show, type, tap, pick, date, time, row, menu, tab, day,
// scan, yes/no, airplane, gps. Each command runs on the UI thread and returns once the app is idle.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XamForms.Controls;
using Calendar = XamForms.Controls.Calendar;
using ZXing.Net.Mobile.Forms;

namespace GalroTo.Droid.Phone
{
    public sealed class Screen
    {
        public static readonly Screen Current = new Screen();

        readonly object gate = new object();
        readonly StringBuilder printed = new StringBuilder();
        Application application;
        Page shownPage;
        Action<bool> answer;

        public TextWriter Output = Console.Out;

        Screen()
        {
            UserDialogs.Show = Print;
            UserDialogs.Ask = Ask;
            UiThread.Current.Crashed = ex => Print("[crash] " + ex);
        }

        public void Print(string line)
        {
            lock (gate)
            {
                Output.WriteLine(line);
                Output.Flush();
                printed.AppendLine(line);
            }
        }

        #region what the platform hands on

        public void Load(Application app)
        {
            application = app;
            app.DescendantAdded += (s, e) => Enable(e.Element as Page);
            foreach (var page in Pages(app.MainPage))
                Enable(page);
        }

        static IEnumerable<Page> Pages(Page page)
        {
            yield return page;
            if (page is NavigationPage navigation)
                foreach (var child in navigation.Navigation.NavigationStack)
                    yield return child;
        }

        static void Enable(Page page)
        {
            if (page != null)
                ((IVisualElementController)page).IsPlatformEnabled = true;
        }

        /// <summary>
        /// Page.DisplayAlert: a message is shown and closed with OK; a question waits for yes or no.
        /// </summary>
        public void Alert(AlertArguments alert)
        {
            string text = (string.IsNullOrEmpty(alert.Title) ? string.Empty : alert.Title + ": ") + alert.Message;
            if (alert.Accept == null)
            {
                Print("[alert] " + text);
                // A plain message completes at once with false, where Android waits for OK to be
                // tapped.
                alert.SetResult(false);
                return;
            }
            Print("[question] " + text + " (yes = " + alert.Accept + ", no = " + alert.Cancel + ")");
            answer = alert.SetResult;
        }

        Task<bool> Ask(string text)
        {
            var result = new TaskCompletionSource<bool>();
            Print("[question] " + text + " (yes / no)");
            answer = result.SetResult;
            return result.Task;
        }

        #endregion

        #region commands

        /// <summary>
        /// Runs one command and gives what the screen printed until the app was idle again.
        /// </summary>
        public string Run(string command)
        {
            command = command.Trim();
            return Run(() =>
            {
                if (command.Length > 0)
                    Execute(command);
            });
        }

        /// <summary>
        /// Runs an action on the UI thread and gives what the screen printed until the app was idle
        /// again.
        /// </summary>
        public string Run(Action action)
        {
            lock (gate)
                printed.Clear();
            UiThread.Current.Send(_ => action(), null);
            Settle();
            lock (gate)
                return printed.ToString();
        }

        /// <summary>
        /// Waits for the app to be idle and tells when another page has come up.
        /// </summary>
        public void Settle()
        {
            if (!UiThread.Current.WaitUntilIdle(() => answer != null, TimeSpan.FromSeconds(30)))
                Print("[still busy]");
            UiThread.Current.Send(_ =>
            {
                var page = CurrentPage;
                if (page != shownPage && page != null)
                    Print("[page] " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? string.Empty : " \"" + page.Title + "\""));
                shownPage = page;
            }, null);
        }

        Page CurrentPage
        {
            get
            {
                Page page = application?.MainPage;
                while (page is NavigationPage navigation)
                    page = navigation.CurrentPage;
                return page;
            }
        }

        void Execute(string command)
        {
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string verb = words[0].ToLowerInvariant();
            string Rest(int from) => string.Join(" ", command.Split(' ', from + 1, StringSplitOptions.RemoveEmptyEntries).Skip(from));
            try
            {
                if (answer != null && verb != "yes" && verb != "no" && verb != "show")
                {
                    Print("answer the question first (yes / no)");
                    return;
                }
                switch (verb)
                {
                    case "show": Show(); break;
                    case "type": Type(Control<InputView>(words[1], true), Rest(2)); break;
                    case "tap": Control<Button>(words[1], true).SendClicked(); break;
                    case "pick": Control<Picker>(words[1], true).SelectedIndex = int.Parse(words[2]); break;
                    case "date": Control<DatePicker>(words[1], true).Date = DateTime.ParseExact(words[2], "yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                    case "time": Control<TimePicker>(words[1], true).Time = TimeSpan.ParseExact(words[2], @"hh\:mm", CultureInfo.InvariantCulture); break;
                    case "row": TapRow(Control<ListView>(words[1], false), int.Parse(words[2])); break;
                    case "menu": ChooseMenu(Control<ListView>(words[1], false), int.Parse(words[2]), Rest(3)); break;
                    case "tab": ((TabbedPage)CurrentPage).CurrentPage = ((TabbedPage)CurrentPage).Children[int.Parse(words[1])]; break;
                    case "day": TapDay(DateTime.ParseExact(words[1], "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                    case "scan": Scan(Rest(1)); break;
                    case "yes": case "no": Answer(verb == "yes"); break;
                    case "airplane": CrossConnectivity.AirplaneMode = words[1] == "on"; Print("[airplane mode " + words[1] + "]"); break;
                    case "gps": Gps(words); break;
                    default: Print("unknown command: " + verb); break;
                }
            }
            catch (ScreenException ex)
            {
                Print(ex.Message);
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is InvalidCastException || ex is ArgumentOutOfRangeException)
            {
                Print("cannot do that: " + command);
            }
        }

        /// <summary>
        /// A numeric keyboard has only digits, the decimal point and the signs.
        /// </summary>
        static void Type(InputView input, string text)
        {
            if (input.Keyboard == Keyboard.Numeric)
                text = new string(text.Where(c => "0123456789.-+".Contains(c)).ToArray());
            input.Text = text;
        }

        void Answer(bool yes)
        {
            var pending = answer;
            if (pending == null)
                throw new ScreenException("no question is open");
            answer = null;
            pending(yes);
        }

        void Gps(string[] words)
        {
            CrossGeolocator.Fix = words[1] == "off" ? null : new Position
            {
                Latitude = double.Parse(words[1], CultureInfo.InvariantCulture),
                Longitude = double.Parse(words[2], CultureInfo.InvariantCulture)
            };
            Print(CrossGeolocator.Fix == null ? "[gps off]" : "[gps fix " + words[1] + " " + words[2] + "]");
        }

        void TapRow(ListView list, int index)
        {
            list.NotifyRowTapped(index, list.TemplatedItems[index]);
        }

        void ChooseMenu(ListView list, int index, string text)
        {
            var item = list.TemplatedItems[index].ContextActions.FirstOrDefault(m => m.Text == text);
            if (item == null)
                throw new ScreenException("row " + index + " has no menu item \"" + text + "\"");
            ((IMenuItemController)item).Activate();
        }

        void TapDay(DateTime day)
        {
            var calendar = NamedControls().Select(c => c.Value).OfType<Calendar>().FirstOrDefault(c => IsShown(c))
                ?? throw new ScreenException("no calendar on the screen");
            var month = new DateTime(day.Year, day.Month, 1);
            while (calendar.DisplayedMonth > month) calendar.PreviousMonthButton.SendClicked();
            while (calendar.DisplayedMonth < month) calendar.NextMonthButton.SendClicked();
            var button = calendar.DayButtons.Single(b => (DateTime)b.CommandParameter == day);
            if (!button.IsEnabled)
                throw new ScreenException(day.ToString("yyyy-MM-dd") + " cannot be selected");
            button.SendClicked();
        }

        void Scan(string text)
        {
            if (!(CurrentPage is ZXingScannerPage scanner))
                throw new ScreenException("no scanner is open");
            if (!scanner.ReadBarcode(text))
                Print("[scanner is not scanning]");
        }

        #endregion

        #region the controls on the screen

        /// <summary>
        /// The page's controls named in its XAML (x:Name), in the order the XAML names them; on a
        /// tabbed page, those of the tab shown.
        /// </summary>
        IEnumerable<KeyValuePair<string, Element>> NamedControls()
        {
            var page = CurrentPage;
            if (page == null)
                yield break;
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.GetCustomAttribute<GeneratedCodeAttribute>() == null || !(field.GetValue(page) is Element element))
                    continue;
                if (page is TabbedPage tabs && !IsInside(element, tabs.CurrentPage))
                    continue;
                yield return new KeyValuePair<string, Element>(field.Name, element);
            }
        }

        T Control<T>(string name, bool mustBeEnabled) where T : Element
        {
            var found = NamedControls().FirstOrDefault(c => c.Key == name).Value;
            if (found == null)
                throw new ScreenException("no " + name + " on the screen");
            if (!(found is T control))
                throw new ScreenException(name + " is a " + found.GetType().Name);
            if (!IsShown(control))
                throw new ScreenException(name + " is hidden");
            if (mustBeEnabled && !IsEnabled(control))
                throw new ScreenException(name + " is disabled");
            return control;
        }

        static bool IsInside(Element element, Element container)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e == container)
                    return true;
            return false;
        }

        static bool IsShown(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
                if (e is VisualElement v && !v.IsVisible)
                    return false;
            return true;
        }

        static bool IsEnabled(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
                if (e is VisualElement v && !v.IsEnabled)
                    return false;
            return true;
        }

        void Show()
        {
            var page = CurrentPage;
            var text = new StringBuilder("page: " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? string.Empty : " \"" + page.Title + "\""));
            if (page is TabbedPage tabs)
                text.Append("  tabs:" + string.Concat(tabs.Children.Select((c, i) => " " + (c == tabs.CurrentPage ? "[" + i + " " + c.Title + "]" : i + " " + c.Title))));
            foreach (var control in NamedControls())
            {
                string shown = Describe(control.Value);
                if (shown == null)
                    continue;
                string state = !IsShown(control.Value) ? " [hidden]" : !IsEnabled(control.Value) ? " [disabled]" : string.Empty;
                int details = shown.IndexOf('\n');
                text.Append("\n  " + control.Key + " (" + control.Value.GetType().Name + ")" + (details < 0 ? shown + state : shown.Insert(details, state)));
            }
            Print(text.ToString());
        }

        /// <summary>
        /// What a control shows; null for a layout that is shown and enabled.
        /// </summary>
        static string Describe(Element control)
        {
            switch (control)
            {
                case Entry entry:
                    return ": \"" + (entry.IsPassword ? new string('*', (entry.Text ?? string.Empty).Length) : entry.Text) + "\"";
                case Editor editor:
                    return ": \"" + editor.Text + "\"";
                case Label label:
                    return ": \"" + label.Text + "\"";
                case Button button:
                    return " [" + button.Text + "]";
                case Picker picker:
                    return ": selected " + picker.SelectedIndex + string.Concat(picker.Items.Select((item, i) => "\n      " + i + " " + item));
                case DatePicker date:
                    return ": " + date.Date.ToString("yyyy-MM-dd");
                case TimePicker time:
                    return ": " + time.Time.ToString(@"hh\:mm");
                case ListView list:
                    return ": " + list.TemplatedItems.Count + " rows" + string.Concat(list.TemplatedItems.Select((cell, i) => "\n      row " + i + ": " + CellText(cell)));
                case Calendar calendar:
                    return ": month " + calendar.DisplayedMonth.ToString("yyyy-MM") + ", selected " + (calendar.SelectedDate?.ToString("yyyy-MM-dd") ?? "none")
                        + ", marked:" + string.Concat(calendar.SpecialDates.Select(s => " " + s.Date.ToString("yyyy-MM-dd") + (s.BackgroundImage != null ? " " + s.BackgroundImage : " approved")));
                case VisualElement layout:
                    return IsShown(layout) && IsEnabled(layout) ? null : string.Empty;
                default:
                    return null;
            }
        }

        static string CellText(Cell cell)
        {
            if (cell is TextCell textCell)
                return textCell.Text;
            if (cell is ViewCell viewCell)
                return string.Join(" | ", Descendants(viewCell.View).OfType<Label>().Select(l => l.Text));
            return cell.ToString();
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }

        #endregion
    }

    class ScreenException : Exception
    {
        public ScreenException(string message) : base(message)
        {
        }
    }
}
