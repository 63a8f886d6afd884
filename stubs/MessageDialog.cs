// Stand-in for the Windows Runtime API Windows.UI.Popups.MessageDialog: there is no window to
// show the dialog in, so its text goes to standard error as one line.
using System;
using System.Threading.Tasks;

namespace Windows.UI.Popups
{
    public class MessageDialog
    {
        private readonly string content;

        public MessageDialog(string content)
        {
            this.content = content;
        }

        public Task ShowAsync()
        {
            Console.Error.WriteLine(content);
            return Task.CompletedTask;
        }
    }
}
