/*
 * Lets the user collect drawing entities into named signal groups, one group per grid row. Adding
 * or editing a group hides the dialog and lets the user pick entities in the active drawing
 * through TracePicker. The result is wrapped in a StreamGroup and handed to DGVEditor, and editing
 * later reads the group back from the selected row's Tag. The counter field is the only state
 * shared between calls and supplies the group names.
 */
using Library;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwApp = ZwSoft.ZwCAD.ApplicationServices.Core.Application;

namespace ZWTraffic.LightsWindow.FixedTime
{
    public partial class SignalGroupConfiguration_dlg : Form
    {
        /// <summary>
        /// Number of groups ever added; it only grows, so removing rows never frees a name for
        /// reuse, e.g. after adding G1 and G2 and removing G2 the next group is G3.
        /// </summary>
        int count;

        public SignalGroupConfiguration_dlg()
        {
            InitializeComponent();

            MaximizeBox = false;
            MinimizeBox = false;
            // B_Close is a 1x1 button placed outside the client area, so Escape closes the dialog
            // without a visible close button.
            CancelButton = B_Close;
            AcceptButton = B_GenerateProgram;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;
            Shown += (s, e) => { this.Icon = ZWTraffic_Lights.Properties.Resources.Logo; };

            DGVEditor.Initialize(DGV_Groups);
        }

        private void B_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void B_AddGroup_Click(object sender, EventArgs e)
        {
            // Hidden so the user can pick in the drawing, and shown again at the end whatever the
            // pick returns.
            this.Hide();

            List<Entity> selection = TracePicker.New();

            // An empty pick adds no row and does not advance the counter.
            if (selection.Count != 0) 
            { 
                count++;

                StreamGroup streamGroup = new StreamGroup(selection, "G" + count);

                DGVEditor.Add(DGV_Groups, streamGroup);
            }

            this.Show();
        }

        private void B_RemoveGroup_Click(object sender, EventArgs e)
        {
            if (DGV_Groups.SelectedRows.Count > 0) 
            {
                if (MessageBox.Show("Czy na pewno chcesz usunąć " + DGV_Groups.SelectedRows.Count + " rzędów? Ta operacja jest nieodwracalna.", "Uwaga", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    foreach (DataGridViewRow row in DGV_Groups.SelectedRows)
                    {
                        DGV_Groups.Rows.Remove(row);
                    }
                }
            }
            else
            {
                MessageBox.Show("Nie wybrano grupy do usunięcia", "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void B_EditStreams_Click(object sender, EventArgs e)
        {
            if (DGV_Groups.SelectedRows.Count > 0)
            {
                Hide();
                // Only the first selected row is edited.
                StreamGroup sg = DGV_Groups.SelectedRows[0].Tag as StreamGroup;
                // This is the same list object as the group's, so the removal branch changes the
                // existing group's list in place before the new StreamGroup is built.
                List<Entity> selection = sg.entities;

                PromptKeywordOptions promptKeywordOptions = new PromptKeywordOptions("\nWybierz sposób edycji");

                promptKeywordOptions.Keywords.Add("Dodaj");
                promptKeywordOptions.Keywords.Add("Usuń");
                // With no keyword given, the switch matches nothing and the group is rebuilt from
                // its unchanged entities under the same ID.
                promptKeywordOptions.AllowNone = true;

                PromptResult keywords = ZwApp.DocumentManager.MdiActiveDocument.Editor.GetKeywords(promptKeywordOptions);

                switch (keywords.StringResult)
                {
                    case "Dodaj":
                        selection = TracePicker.New(sg.entities);
                        break;

                    case "Usuń":
                        foreach (Entity removed in TracePicker.New())
                            selection.RemoveAll(entity => entity.Id == removed.Id);
                        break;
                }

                sg = new StreamGroup(selection, sg.groupID);

                DGVEditor.Update(DGV_Groups.SelectedRows[0], sg);

                Show();
            }
            else { MessageBox.Show("Nie wybrano grupy do edycji", "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }
    }
}
