// The example host: it does the CAD host's part for the definition module, with the host stand-in
// from stubs/ for the folders, and shows the definition in a DefinitionTreeView.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ClrLib.Localization;
using Definition.Entities;
using Definition.Modules;
using Definition.UI;
using weldavik.bridge;

namespace Definition.Example
{
    /// <summary>
    /// Handed to the tree view in Main to look up its texts in English; a key not in the table
    /// comes back unchanged, so a text without an entry shows as its key.
    /// </summary>
    public class EnglishLocalization : ILocalizationWrapper
    {
        private static readonly Dictionary<string, string> s_texts = new Dictionary<string, string>
        {
            { "NAME", "Name" },
            { "DESCRIPTION", "Description" },
            { "ID", "Id" },
            { "OK", "OK" },
            { "CANCEL", "Cancel" },
            { "EDIT_CLASSIFICATIONDEFINITION", "Edit classification entry" },
            { "SEARCH", "Search" },
            { "OPEN_DEFINITION_FILTER", "Definition files (*.xml)|*.xml" },
            { "OPEN_DEFINITION_TITLE", "Open definition" },
            { "NAME_FOR_DEFINITION", "Name for the definition:" },
            { "DEFINITION_NAME", "Definition name" }
        };

        public string Localize(string sKey)
        {
            string sText;
            // One dictionary lookup serves both cases: Localize("SAVE") finds nothing and returns
            // "SAVE", while Localize("OK") returns "OK" from the table. A null key throws
            // ArgumentNullException from the dictionary.
            return s_texts.TryGetValue(sKey, out sText) ? sText : sKey;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for drag and drop, the
        /// clipboard and common dialogs such as the file-open box.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // With fewer than two arguments only the usage line is written and no window opens;
            // arguments past the second are ignored.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe <data folder> <definition name>");
                return;
            }
            string sData = args[0];
            string sName = args[1];
            DefinitionModule module = new DefinitionModule();
            // The three host folders are the data folder's sys, user and project subfolders,
            // passed in the order the constructor takes them.
            module.vInit(new HostDirectories(Path.Combine(sData, "sys"), Path.Combine(sData, "user"), Path.Combine(sData, "project")));
            DefinitionDispatcher dispatcher = module.m_definitionDispatcher;
            dispatcher.vSetDefinition(sName);

            DefinitionTreeView treeView = new DefinitionTreeView { Dock = DockStyle.Fill };
            treeView.SetLocalization(new EnglishLocalization());
            // The most specific level wins: project, then user, then system. With the file at
            // system and project only, the project copy is shown; with it at no level, the view is
            // given null.
            treeView.vSetDefinition(dispatcher.GetDefinition(sName, Level.iProject) ?? dispatcher.GetDefinition(sName, Level.iUser) ?? dispatcher.GetDefinition(sName, Level.iSys));

            Form form = new Form { Text = "Classification definitions", ClientSize = new System.Drawing.Size(420, 520) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            vAddButton(buttons, "Open", () => treeView.boOpenDefinition());
            vAddButton(buttons, "Add", () => treeView.addNewEntryToSelected());
            vAddButton(buttons, "Edit", treeView.vEditSelectedEntry);
            vAddButton(buttons, "Delete", treeView.vDeleteSelectedEntry);
            // With no definition shown, m_definition is null and the Save button does nothing.
            vAddButton(buttons, "Save", () => treeView.m_definition?.vSave());
            // The fill-docked tree is added before the top-docked panel because Windows Forms
            // docks the last-added control first: the buttons take the top strip and the tree
            // fills the rest instead of lying under them.
            form.Controls.Add(treeView);
            form.Controls.Add(buttons);
            Application.Run(form);
        }

        /// <summary>
        /// Each button runs its action on every click; the flow panel places buttons left to right
        /// in the order they are added.
        /// </summary>
        private static void vAddButton(FlowLayoutPanel panel, string sText, Action action)
        {
            Button button = new Button { Text = sText };
            button.Click += (sender, e) => action();
            panel.Controls.Add(button);
        }
    }
}
