/*
 * Edits the trace display settings in a small fixed-size dialog: the constructor copies the
 * current TracesSettings values into the color dialogs and numeric boxes, the color buttons only
 * change what those dialogs hold, and B_Confirm_Click writes everything back; closing any other
 * way discards the edits.
 */
using System;
using System.Windows.Forms;
using Library;
using ZWTraffic_Lights.Properties;

namespace ZWTraffic.LightsWindow.Traces
{
    public partial class TracesSettings_dlg : Form
    {
        public TracesSettings_dlg(ITextProvider texts)
        {
            InitializeComponent();
            Shown += (s, e) => Icon = Resources.Logo;
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            AcceptButton = B_Confirm;
            CancelButton = B_Close;
            StartPosition = FormStartPosition.CenterScreen;
            // Captions come from the text provider and replace the designer's Polish defaults.
            Text = texts.get("IDS_Traces_Settings_FormName");
            L_LineWidth.Text = texts.get("IDS_Traces_Settings_LineWidth");
            L_SymbolsSize.Text = texts.get("IDS_Traces_Settings_SymbolsSize");
            B_TrafficLineColor.Text = texts.get("IDS_Traces_Settings_TrafficLineColor");
            B_StopLineColor.Text = texts.get("IDS_Traces_Settings_StopLineColor");
            B_Confirm.Text = texts.get("IDS_Apply");
            B_Close.Text = texts.get("IDS_Inventory_cancel_btn_label");
            CD_TrafficLine.Color = TracesSettings.TrafficLineColor.ColorValue;
            CD_StopLine.Color = TracesSettings.StopLineColor.ColorValue;
            // The numeric boxes accept 0.1 to 100 (designer minimum, default maximum), so a stored
            // value outside that range makes this assignment throw.
            num_SymbolsSize.Value = (decimal)TracesSettings.SymbolsSize;
            num_LineWidth.Value = (decimal)TracesSettings.LineWidth;
        }

        private void B_TrafficLineColor_Click(object sender, EventArgs e)
        {
            // The result is ignored; the picker's Color changes only when the user confirms, and
            // is read on apply.
            CD_TrafficLine.ShowDialog();
        }

        private void B_StopLineColor_Click(object sender, EventArgs e)
        {
            CD_StopLine.ShowDialog();
        }

        private void B_Close_Click(object sender, EventArgs e) => Close();

        private void B_Confirm_Click(object sender, EventArgs e)
        {
            // Only the RGB channels are carried over; alpha is dropped.
            TracesSettings.TrafficLineColor = ZwSoft.ZwCAD.Colors.Color.FromRgb(CD_TrafficLine.Color.R, CD_TrafficLine.Color.G, CD_TrafficLine.Color.B);
            TracesSettings.StopLineColor = ZwSoft.ZwCAD.Colors.Color.FromRgb(CD_StopLine.Color.R, CD_StopLine.Color.G, CD_StopLine.Color.B);
            TracesSettings.SymbolsSize = (double)num_SymbolsSize.Value;
            TracesSettings.LineWidth = (double)num_LineWidth.Value;
            Close();
        }
    }
}
