// Stand-in for the XamForms.Controls.Calendar control: a month of day buttons with arrows to the
// previous and next month; special dates are coloured; a tap selects the day (a second tap on the
// selected day clears the selection) and raises DateClicked.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }
        public Color BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        public bool Selectable { get; set; }
    }

    public class Calendar : ContentView
    {
        DateTime startDate = DateTime.Today;
        DateTime? selectedDate;
        IEnumerable<SpecialDate> specialDates = new List<SpecialDate>();

        public event EventHandler<DateTimeEventArgs> DateClicked;

        public Calendar()
        {
            Render();
        }

        /// <summary>
        /// The first day of the month shown.
        /// </summary>
        public DateTime DisplayedMonth { get; private set; }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; DisplayedMonth = new DateTime(value.Year, value.Month, 1); Render(); }
        }

        public DateTime? SelectedDate
        {
            get { return selectedDate; }
            set { selectedDate = value; Render(); }
        }

        public IEnumerable<SpecialDate> SpecialDates
        {
            get { return specialDates; }
            set { specialDates = value ?? new List<SpecialDate>(); Render(); }
        }

        public Button PreviousMonthButton { get; private set; }
        public Button NextMonthButton { get; private set; }

        /// <summary>
        /// The day buttons of the month shown; each one's CommandParameter is its date.
        /// </summary>
        public List<Button> DayButtons { get; private set; }

        /// <summary>
        /// Each call builds new buttons and handlers, so any arrow or day button taken before a
        /// property set, month change or tap is no longer on screen; the real control keeps its
        /// buttons and updates them.
        /// </summary>
        void Render()
        {
            if (DisplayedMonth == default(DateTime))
                DisplayedMonth = new DateTime(startDate.Year, startDate.Month, 1);

            PreviousMonthButton = new Button { Text = "<" };
            PreviousMonthButton.Clicked += (s, e) => { DisplayedMonth = DisplayedMonth.AddMonths(-1); Render(); };
            NextMonthButton = new Button { Text = ">" };
            NextMonthButton.Clicked += (s, e) => { DisplayedMonth = DisplayedMonth.AddMonths(1); Render(); };

            var days = new Grid();
            DayButtons = new List<Button>();
            // Only this month's days are laid out, with weeks starting on Sunday; the real control
            // also fills the leading and trailing cells with the neighbouring months' days.
            int offset = (int)DisplayedMonth.DayOfWeek;
            for (var day = DisplayedMonth; day.Month == DisplayedMonth.Month; day = day.AddDays(1))
            {
                var special = specialDates.LastOrDefault(s => s.Date.Date == day);
                var button = new Button { Text = day.Day.ToString(), CommandParameter = day };
                if (special != null)
                {
                    button.BackgroundColor = special.BackgroundColor;
                    button.ImageSource = special.BackgroundImage;
                    button.IsEnabled = special.Selectable;
                }
                if (selectedDate.HasValue && selectedDate.Value.Date == day)
                    button.BorderWidth = 2;
                button.Clicked += OnDayTapped;
                int cell = offset + day.Day - 1;
                days.Children.Add(button, cell % 7, cell / 7);
                DayButtons.Add(button);
            }

            Content = new StackLayout
            {
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { PreviousMonthButton, new Label { Text = DisplayedMonth.ToString("MMMM yyyy") }, NextMonthButton } },
                    days
                }
            };
        }

        void OnDayTapped(object sender, EventArgs e)
        {
            var day = (DateTime)((Button)sender).CommandParameter;
            SelectedDate = selectedDate.HasValue && selectedDate.Value.Date == day ? (DateTime?)null : day;
            DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = day });
        }
    }
}
