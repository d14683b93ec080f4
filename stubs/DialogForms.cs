// Stand-in for the DVDVideoSoft.DialogForms framework library, which can't be had here: the
// error report dialog, and the other dialogs as the bare types that the program's fields name.
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>Shows an error message under the program's human name.</summary>
    public class ErrorReportForm : Form
    {
        public ErrorReportForm(string humanName, string message)
        {
            Text = humanName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 110);
            Label messageLabel = new Label { Text = message, Location = new Point(12, 12), Size = new Size(336, 50) };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 75) };
            Controls.AddRange(new Control[] { messageLabel, okButton });
            AcceptButton = okButton;
        }

        /// <summary>The part of the program's web page address that names the program.</summary>
        public string ProgramPageUrlSubstring { get; set; }

        public DialogResult ShowModal(IWin32Window owner)
        {
            return ShowDialog(owner);
        }
    }

    public class FormProgress
    {
    }

    public class OptionsForm
    {
    }

    public class NameFormatForm
    {
    }

    public class TagsForm
    {
    }

    public interface IProgressDlg
    {
    }
}
