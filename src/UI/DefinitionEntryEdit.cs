/*
 * Modal dialog for editing the Id, Name and Description of one classification entry, with every
 * caption replaced by localized text when it is constructed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ClrLib.Localization;

namespace Definition.UI
{
  public partial class DefinitionEntryEdit : Form
  {

    public DefinitionEntryEdit(ILocalizationWrapper localization)      
    { 
      InitializeComponent();

      m_lbName.Text = localization.Localize("NAME");
      m_lbDescription.Text = localization.Localize("DESCRIPTION");
      m_lbID.Text = localization.Localize("ID");


      m_bnOk.Text = localization.Localize("OK");
      m_bnCancel.Text = localization.Localize("CANCEL");
      Text = localization.Localize("EDIT_CLASSIFICATIONDEFINITION");
    }


    public DialogResult ShowDialog(EntriesTypeEntry info)
    {
      m_tbName.Text = info.Name;
      m_tbDescription.Text = info.Description;
      m_tbId.Text = info.Id;
      DialogResult enResult = ShowDialog();

      // Only OK copies the text boxes back, so any other result leaves the passed entry exactly as
      // it was.
      if(enResult == DialogResult.OK)
      {
        info.Name = m_tbName.Text;
        info.Description = m_tbDescription.Text;
        info.Id = m_tbId.Text;
      }

      return enResult;
    }
  }
}
