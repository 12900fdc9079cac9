// A stand-in for WPF's PresentationFramework (not in mono): the message box the view models call,
// so they can run in tests under mono. With no one to answer, it writes the text to the console
// and answers None; on Windows the real WPF shows the box.
using System;

namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        None = 0,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Information = 64
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string pText)
        {
            return Show(pText, "", MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string pText, string pCaption, MessageBoxButton pButton, MessageBoxImage pImage)
        {
            Console.WriteLine("MessageBox " + pCaption + ": " + pText);
            return MessageBoxResult.None;
        }
    }
}
