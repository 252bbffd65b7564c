using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// Message boxes and addresses shared by the forms.
    /// </summary>
    public static class Holder
    {
        public const string RegistrationUrl = "http://www.homepage.example/register";

        public static void ShowMessage(string text)
        {
            MessageBox.Show(text, A.Messages.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string text)
        {
            MessageBox.Show(text, A.Messages.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult QuestionYesNo(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult QuestionYesNoCancel(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
