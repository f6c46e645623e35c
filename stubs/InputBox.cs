// Stand-in for the maker's ClrLib input box, which can't be had: a small dialog that asks for one line
// of text.
using System.Drawing;
using System.Windows.Forms;
using ClrLib.Localization;

namespace ClrLib.Controls
{
    public class InputBox : Form
    {
        private TextBox m_tbInput = new TextBox();

        public InputBox(string sPrompt, string sTitle, ILocalizationWrapper localization, string sText)
        {
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(320, 90);
            Label lbPrompt = new Label { Text = sPrompt, Location = new Point(12, 9), AutoSize = true };
            m_tbInput.Text = sText;
            m_tbInput.SetBounds(12, 29, 296, 20);
            Button bnOk = new Button { Text = localization.Localize("OK"), DialogResult = DialogResult.OK };
            bnOk.SetBounds(152, 58, 75, 23);
            Button bnCancel = new Button { Text = localization.Localize("CANCEL"), DialogResult = DialogResult.Cancel };
            bnCancel.SetBounds(233, 58, 75, 23);
            Controls.AddRange(new Control[] { lbPrompt, m_tbInput, bnOk, bnCancel });
            AcceptButton = bnOk;
            CancelButton = bnCancel;
        }

        public string sInputText
        {
            get { return m_tbInput.Text; }
        }
    }
}
