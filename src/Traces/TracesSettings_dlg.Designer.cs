using System.Windows.Forms;

namespace ZWTraffic.LightsWindow.Traces
{
    partial class TracesSettings_dlg
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button B_Confirm;
        private Button B_Close;
        private Label L_LineWidth;
        private NumericUpDown num_LineWidth;
        private NumericUpDown num_SymbolsSize;
        private Label L_SymbolsSize;
        private Button B_TrafficLineColor;
        private Button B_StopLineColor;
        private ColorDialog CD_TrafficLine;
        private ColorDialog CD_StopLine;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            B_Confirm = new Button();
            B_Close = new Button();
            L_LineWidth = new Label();
            num_LineWidth = new NumericUpDown();
            num_SymbolsSize = new NumericUpDown();
            L_SymbolsSize = new Label();
            B_TrafficLineColor = new Button();
            B_StopLineColor = new Button();
            CD_TrafficLine = new ColorDialog();
            CD_StopLine = new ColorDialog();
            ((System.ComponentModel.ISupportInitialize)num_LineWidth).BeginInit();
            ((System.ComponentModel.ISupportInitialize)num_SymbolsSize).BeginInit();
            SuspendLayout();
            // 
            // B_Confirm
            // 
            B_Confirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            B_Confirm.Location = new System.Drawing.Point(145, 125);
            B_Confirm.Name = "B_Confirm";
            B_Confirm.Size = new System.Drawing.Size(135, 25);
            B_Confirm.TabIndex = 0;
            B_Confirm.Text = "Zatwierdź";
            B_Confirm.UseVisualStyleBackColor = true;
            B_Confirm.Click += B_Confirm_Click;
            // 
            // B_Close
            // 
            B_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            B_Close.Location = new System.Drawing.Point(5, 125);
            B_Close.Name = "B_Close";
            B_Close.Size = new System.Drawing.Size(135, 25);
            B_Close.TabIndex = 1;
            B_Close.Text = "Anuluj";
            B_Close.UseVisualStyleBackColor = true;
            B_Close.Click += B_Close_Click;
            // 
            // L_LineWidth
            // 
            L_LineWidth.AutoSize = true;
            L_LineWidth.Location = new System.Drawing.Point(12, 9);
            L_LineWidth.Name = "L_LineWidth";
            L_LineWidth.Size = new System.Drawing.Size(77, 13);
            L_LineWidth.TabIndex = 2;
            L_LineWidth.Text = "Szerokość linii:";
            // 
            // num_LineWidth
            // 
            num_LineWidth.DecimalPlaces = 1;
            num_LineWidth.Location = new System.Drawing.Point(152, 7);
            num_LineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            num_LineWidth.Name = "num_LineWidth";
            num_LineWidth.Size = new System.Drawing.Size(128, 20);
            num_LineWidth.TabIndex = 3;
            num_LineWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // num_SymbolsSize
            // 
            num_SymbolsSize.DecimalPlaces = 1;
            num_SymbolsSize.Location = new System.Drawing.Point(152, 36);
            num_SymbolsSize.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            num_SymbolsSize.Name = "num_SymbolsSize";
            num_SymbolsSize.Size = new System.Drawing.Size(128, 20);
            num_SymbolsSize.TabIndex = 5;
            num_SymbolsSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // L_SymbolsSize
            // 
            L_SymbolsSize.AutoSize = true;
            L_SymbolsSize.Location = new System.Drawing.Point(12, 38);
            L_SymbolsSize.Name = "L_SymbolsSize";
            L_SymbolsSize.Size = new System.Drawing.Size(91, 13);
            L_SymbolsSize.TabIndex = 4;
            L_SymbolsSize.Text = "Wielkość symboli:";
            // 
            // B_TrafficLineColor
            // 
            B_TrafficLineColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            B_TrafficLineColor.Location = new System.Drawing.Point(5, 65);
            B_TrafficLineColor.Margin = new Padding(4, 3, 4, 3);
            B_TrafficLineColor.Name = "B_TrafficLineColor";
            B_TrafficLineColor.Size = new System.Drawing.Size(275, 25);
            B_TrafficLineColor.TabIndex = 6;
            B_TrafficLineColor.Text = "Wybierz kolor linii ruchu";
            B_TrafficLineColor.UseVisualStyleBackColor = true;
            B_TrafficLineColor.Click += B_TrafficLineColor_Click;
            // 
            // B_StopLineColor
            // 
            B_StopLineColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            B_StopLineColor.Location = new System.Drawing.Point(5, 95);
            B_StopLineColor.Margin = new Padding(4, 3, 4, 3);
            B_StopLineColor.Name = "B_StopLineColor";
            B_StopLineColor.Size = new System.Drawing.Size(275, 25);
            B_StopLineColor.TabIndex = 7;
            B_StopLineColor.Text = "Wybierz kolor linii zatrzymania";
            B_StopLineColor.UseVisualStyleBackColor = true;
            B_StopLineColor.Click += B_StopLineColor_Click;
            // 
            // TracesSettings_dlg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 161);
            Controls.Add(B_StopLineColor);
            Controls.Add(B_TrafficLineColor);
            Controls.Add(num_SymbolsSize);
            Controls.Add(L_SymbolsSize);
            Controls.Add(num_LineWidth);
            Controls.Add(L_LineWidth);
            Controls.Add(B_Close);
            Controls.Add(B_Confirm);
            Name = "TracesSettings_dlg";
            Text = "Ustawienia tras";
            ((System.ComponentModel.ISupportInitialize)num_LineWidth).EndInit();
            ((System.ComponentModel.ISupportInitialize)num_SymbolsSize).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
