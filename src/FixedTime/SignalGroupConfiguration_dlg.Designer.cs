namespace ZWTraffic.LightsWindow.FixedTime
{
    partial class SignalGroupConfiguration_dlg
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            B_AddGroup = new System.Windows.Forms.Button();
            B_RemoveGroup = new System.Windows.Forms.Button();
            B_EditStreams = new System.Windows.Forms.Button();
            B_GenerateProgram = new System.Windows.Forms.Button();
            DGV_Groups = new System.Windows.Forms.DataGridView();
            B_Close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)DGV_Groups).BeginInit();
            SuspendLayout();
            // 
            // B_AddGroup
            // 
            B_AddGroup.Location = new System.Drawing.Point(10, 10);
            B_AddGroup.Name = "B_AddGroup";
            B_AddGroup.Size = new System.Drawing.Size(125, 40);
            B_AddGroup.TabIndex = 0;
            B_AddGroup.Text = "Dodaj grupę";
            B_AddGroup.UseVisualStyleBackColor = true;
            B_AddGroup.Click += B_AddGroup_Click;
            // 
            // B_RemoveGroup
            // 
            B_RemoveGroup.Location = new System.Drawing.Point(145, 10);
            B_RemoveGroup.Name = "B_RemoveGroup";
            B_RemoveGroup.Size = new System.Drawing.Size(125, 40);
            B_RemoveGroup.TabIndex = 1;
            B_RemoveGroup.Text = "Usuń grupę";
            B_RemoveGroup.UseVisualStyleBackColor = true;
            B_RemoveGroup.Click += B_RemoveGroup_Click;
            // 
            // B_EditStreams
            // 
            B_EditStreams.Location = new System.Drawing.Point(280, 10);
            B_EditStreams.Name = "B_EditStreams";
            B_EditStreams.Size = new System.Drawing.Size(125, 40);
            B_EditStreams.TabIndex = 2;
            B_EditStreams.Text = "Edytuj strumienie";
            B_EditStreams.UseVisualStyleBackColor = true;
            B_EditStreams.Click += B_EditStreams_Click;
            // 
            // B_GenerateProgram
            // 
            B_GenerateProgram.Location = new System.Drawing.Point(415, 10);
            B_GenerateProgram.Name = "B_GenerateProgram";
            B_GenerateProgram.Size = new System.Drawing.Size(125, 40);
            B_GenerateProgram.TabIndex = 3;
            B_GenerateProgram.Text = "Generuj program";
            B_GenerateProgram.UseVisualStyleBackColor = true;
            // 
            // DGV_Groups
            // 
            DGV_Groups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DGV_Groups.Location = new System.Drawing.Point(10, 57);
            DGV_Groups.Name = "DGV_Groups";
            DGV_Groups.Size = new System.Drawing.Size(530, 392);
            DGV_Groups.TabIndex = 4;
            // 
            // B_Close
            // 
            B_Close.Location = new System.Drawing.Point(448, -19);
            B_Close.Name = "B_Close";
            B_Close.Size = new System.Drawing.Size(1, 1);
            B_Close.TabIndex = 5;
            B_Close.Text = "button1";
            B_Close.UseVisualStyleBackColor = true;
            B_Close.Click += B_Close_Click;
            // 
            // SignalGroupConfiguration_dlg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(554, 461);
            Controls.Add(B_Close);
            Controls.Add(DGV_Groups);
            Controls.Add(B_GenerateProgram);
            Controls.Add(B_EditStreams);
            Controls.Add(B_RemoveGroup);
            Controls.Add(B_AddGroup);
            Font = new System.Drawing.Font("Arial", 9F);
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = "SignalGroupConfiguration_dlg";
            Text = "Konfigurator grup sygnałów";
            ((System.ComponentModel.ISupportInitialize)DGV_Groups).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button B_AddGroup;
        private System.Windows.Forms.Button B_RemoveGroup;
        private System.Windows.Forms.Button B_EditStreams;
        private System.Windows.Forms.Button B_GenerateProgram;
        private System.Windows.Forms.DataGridView DGV_Groups;
        private System.Windows.Forms.Button B_Close;
    }
}
