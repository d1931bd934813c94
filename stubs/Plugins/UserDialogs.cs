// Stand-in for the Acr.UserDialogs phone plugin: alerts, the loading text and confirm questions,
// put on the phone stand-in's screen; a confirm waits for the user's yes or no there.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        void ShowLoading(string title = null);
        void HideLoading();
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
    }

    public static class UserDialogs
    {
        static readonly IUserDialogs instance = new ScreenDialogs();

        public static IUserDialogs Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Android-side set-up; the screen is the phone stand-in's, which sets Show and Ask.
        /// </summary>
        public static void Init(object activity)
        {
        }

        /// <summary>
        /// Puts a line on the phone's screen.
        /// </summary>
        public static Action<string> Show = text => Console.WriteLine(text);

        /// <summary>
        /// Asks the user a question and gives the answer.
        /// </summary>
        public static Func<string, Task<bool>> Ask;
    }

    class ScreenDialogs : IUserDialogs
    {
        string loading;

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            UserDialogs.Show("[alert] " + (string.IsNullOrEmpty(title) ? string.Empty : title + ": ") + message);
            return new Closed();
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public void ShowLoading(string title = null)
        {
            if (loading == title)
                return;
            loading = title;
            UserDialogs.Show("[loading] " + title);
        }

        public void HideLoading()
        {
            if (loading == null)
                return;
            loading = null;
            UserDialogs.Show("[loading done]");
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            return UserDialogs.Ask((string.IsNullOrEmpty(title) ? string.Empty : title + ": ") + message);
        }

        class Closed : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
