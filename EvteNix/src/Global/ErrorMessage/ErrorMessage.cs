using System;
using System.Drawing;
using System.Windows.Forms;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;

namespace EvteNix.Global.ErrorMessage
{
    /// <summary>Codes of the messages that have no number of their own in the callers.</summary>
    public enum MessageKey
    {
        QuotaExceed = 50,
        FileAlreadyShared = 51
    }

    /// <summary>
    /// Shows the message of a code from the message table (ErrorMessages) over the main window,
    /// with the arguments put in its {0}, {1}; callable from any thread.
    /// </summary>
    public class ErrorMessage
    {
        private readonly Form _Owner;

        public ErrorMessage(Form owner)
        {
            _Owner = owner;
        }

        public void CallMessage(int errorCode)
        {
            CallMessage(errorCode, null);
        }

        public void CallMessage(int errorCode, string[] errorReplace)
        {
            ObjectErrorMessage message = ErrorMessages.GetErrorMessage(errorCode);
            string text = message.ErrorText;
            // Fills {0}, {1} and so on in order: "{0} on {1}" with "a", "b" gives "a on b".
            // Placeholders beyond the array stay as written, and a null argument removes its
            // placeholder.
            for (int i = 0; errorReplace != null && i < errorReplace.Length; i++)
            {
                text = text.Replace("{" + i + "}", errorReplace[i]);
            }
            MethodInvoker show = delegate { Show(message, text); };
            // From a worker thread the box is posted and this returns before it shows; on the UI
            // thread it blocks until the box is closed.
            if (_Owner.InvokeRequired)
            {
                _Owner.BeginInvoke(show);
            }
            else
            {
                show();
            }
        }

        private void Show(ObjectErrorMessage message, string text)
        {
            using (Form box = new Form())
            {
                box.Name = "ErrorMessage";
                box.Text = message.Title;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterParent;
                box.MinimizeBox = box.MaximizeBox = box.ShowInTaskbar = false;
                box.ClientSize = new Size(320, 110);
                Label label = new Label { Name = "Text", Text = text, Bounds = new Rectangle(12, 12, 296, 56) };
                box.Controls.Add(label);
                int left = 308;
                foreach (string name in Words(message.ButtonType.ToString()))
                {
                    Button button = new Button { Text = name, Size = new Size(75, 24) };
                    // Buttons are placed right to left from x 308 in 81-pixel steps. Words gives
                    // the last name first, so "OkCancel" puts Cancel at 227 and OK at 146, to its
                    // left.
                    left -= 81;
                    button.Location = new Point(left, 76);
                    button.DialogResult = name == "Cancel" || name == "No" || name == "Close" ? DialogResult.Cancel : DialogResult.OK;
                    box.Controls.Add(button);
                }
                box.ShowDialog(_Owner);
            }
        }

        /// <summary>The button names in a ZpMessageBoxButtons name, last first: "OkCancel" gives Cancel, OK.</summary>
        private static string[] Words(string buttons)
        {
            System.Collections.Generic.List<string> words = new System.Collections.Generic.List<string>();
            foreach (System.Text.RegularExpressions.Match word in System.Text.RegularExpressions.Regex.Matches(buttons, "OK|[A-Z][a-z]*"))
            {
                // The regex matches "Ok" as an ordinary word, so it is changed to "OK" here.
                words.Insert(0, word.Value == "Ok" ? "OK" : word.Value);
            }
            return words.ToArray();
        }
    }
}
