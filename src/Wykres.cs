/*
 * Shows the chart that Lights saved as LightsChart.png and offers actions on that file: inserting
 * it through GraphInserter, opening it with Process.Start, or closing the form. Each of the four
 * check boxes redraws the chart off the UI thread and swaps the new bitmap into the picture box.
 * The redraw uses the signals, intergreens and evacs given to the constructor. These redraws are
 * not written back to the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZWTraffic_Lights.Properties;
using Library;
using ZWTraffic_Base;

#nullable enable

namespace ZWTraffic.LightsWindow
{
	public class Wykres : Form
	{
		/// <summary>
		/// Kept from the constructor for every redraw; the grids in Lights are not read again.
		/// </summary>
		private List<Signal> ListSignals;

		private List<int> ListIntergreens;

		private (int, int) Evacs;

		private ITextProvider texts;

		private IContainer components;

		private PictureBox pictureBox1;

		private Button buttonDraw;

		private Button buttonOpen;

		private Button buttonClose;

		private CheckBox CB_sygnalziel;

		private Label label_rysuj;

		private CheckBox CB_okresziel;

		private CheckBox CB_czasmiedzyziel;

		private CheckBox CB_czarnobiale;

		public Wykres(List<Signal> ListSignals, Lights lights, List<int> ListIntergreens, (int, int) Evacs, ITextProvider texts)
		{

			InitializeComponent();
			this.texts = texts;
			FormClosing += DisposeResources;
			MaximizeBox = false;
			MinimizeBox = false;
			base.CancelButton = buttonClose;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			base.Shown += (object s, EventArgs e) =>
			{
				base.Icon = Resources.Logo;
			};

			string loc = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LightsChart.png");
			// Image.FromFile keeps the file locked until the image is disposed, so while this form
			// is open a new save of the chart from Lights can fail; closing the form releases it.
			pictureBox1.Image = System.Drawing.Image.FromFile(loc);

			this.ListSignals = ListSignals;
			this.ListIntergreens = ListIntergreens;
			this.Evacs = Evacs;
			this.Text = texts.get("IDS_Lights_Form_Name");
			this.buttonClose.Click += delegate (object s, EventArgs e)
			{
				this.Close();
			};
			buttonClose.Text = texts.get("IDS_Lights_Form_Close");
			this.buttonDraw.Click += delegate (object s, EventArgs e)
			{
				Library.GraphInserter.InsertImage(loc, this, lights);
			};
			buttonDraw.Text = texts.get("IDS_Lights_Form_DrawCAD");
			this.buttonOpen.Click += delegate (object s, EventArgs e)
			{
				otworzwEksplo(loc, texts);
			};
			buttonOpen.Text = texts.get("IDS_Lights_Form_OpenPNG");
			label_rysuj.Text = texts.get("IDS_Lights_Form_Draw");
			CB_sygnalziel.Text = texts.get("IDS_Lights_Form_GreenSig");
			CB_okresziel.Text = texts.get("IDS_Lights_Form_GreenTerm");
			CB_czasmiedzyziel.Text = texts.get("IDS_Lights_Form_IntergreenTime");
			CB_czarnobiale.Text = texts.get("IDS_Lights_Form_BW");
			// These match the states set in InitializeComponent, so no CheckedChanged fires and no
			// redraw runs while the form opens.
			CB_sygnalziel.Checked = true;
			CB_okresziel.Checked = true;
			CB_czasmiedzyziel.Checked = true;
			CB_czarnobiale.Checked = false;
		}

		private static void otworzwEksplo(string png, ITextProvider texts)
		{
			try
			{
				Process.Start(png);
			}
			catch
			{
				MessageBox.Show(texts.get("IDS_Lights_Form_ErrorChart"));
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. The flag order is the same as in the list Lights builds
		/// for the first chart.
		/// </summary>
		private Bitmap zaktualizujWykres()
		{
			List<bool> flags = new List<bool>()
					{
						CB_sygnalziel.Checked,
						CB_okresziel.Checked,
						CB_czasmiedzyziel.Checked,
						CB_czarnobiale.Checked
					};

			return GraphDrawer.rysujWykres(ListSignals, flags, ListIntergreens, Evacs, texts);
		}

		/// <summary>
		/// A failed redraw shows the error and flips the box back with the handler detached, so the
		/// revert starts no second redraw. For example, checking CB_czarnobiale and failing leaves
		/// it unchecked again.
		/// </summary>
		private async void CB_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox checkBox)
			{
				try
				{
					Bitmap newImage = await Task.Run(()=>
					{
						return zaktualizujWykres();
					});

					// After the await this already runs on the UI thread, so Invoke runs the swap
					// directly.
					pictureBox1.Invoke(new Action(() =>
					{
						// The current image stays shown until the new one replaces it; disposing it also
						// releases the lock on the loaded file.
						if (pictureBox1.Image != null) pictureBox1.Image.Dispose(); // bezpieczne zwolnienie starego obrazu
						pictureBox1.Image = newImage;
					}));
				}
				catch (Exception ex)
				{
					MessageBox.Show(texts.get("IDS_Estimate_error") + ex.Message);
					checkBox.CheckedChanged -= CB_CheckedChanged;
					checkBox.Checked = !checkBox.Checked;
					checkBox.CheckedChanged += CB_CheckedChanged;
					return;
				}

			}
		}

		/// <summary>
		/// Registered on FormClosing, so GDIResources.DisposeResources runs each time closing
		/// starts.
		/// </summary>
		private void DisposeResources(object sender, FormClosingEventArgs e)
		{
			GDIResources.DisposeResources();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The shown image keeps LightsChart.png locked until it is disposed.
			if (disposing) pictureBox1.Image?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the 690 by 360 picture box on the left, with the buttons and check boxes in a
		/// column at x 710. The constructor replaces the texts set here.
		/// </summary>
		private void InitializeComponent()
		{
			buttonDraw = new Button();
			buttonOpen = new Button();
			buttonClose = new Button();
			CB_sygnalziel = new CheckBox();
			label_rysuj = new Label();
			CB_okresziel = new CheckBox();
			CB_czasmiedzyziel = new CheckBox();
			pictureBox1 = new PictureBox();
			CB_czarnobiale = new CheckBox();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			buttonDraw.Location = new System.Drawing.Point(710, 12);
			buttonDraw.Name = "buttonDraw";
			buttonDraw.Size = new System.Drawing.Size(164, 23);
			buttonDraw.TabIndex = 1;
			buttonDraw.Text = "Rysuj w ZWCAD";
			buttonDraw.UseVisualStyleBackColor = true;
			buttonOpen.Location = new System.Drawing.Point(710, 41);
			buttonOpen.Name = "buttonOpen";
			buttonOpen.Size = new System.Drawing.Size(164, 23);
			buttonOpen.TabIndex = 2;
			buttonOpen.Text = "Otwórz w eksploratorze plików";
			buttonOpen.UseVisualStyleBackColor = true;
			buttonClose.Location = new System.Drawing.Point(710, 71);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new System.Drawing.Size(164, 23);
			buttonClose.TabIndex = 3;
			buttonClose.Text = "Zamknij";
			buttonClose.UseVisualStyleBackColor = true;
			CB_sygnalziel.AutoSize = true;
			CB_sygnalziel.Checked = true;
			CB_sygnalziel.CheckState = CheckState.Checked;
			CB_sygnalziel.Location = new System.Drawing.Point(710, 137);
			CB_sygnalziel.Name = "CB_sygnalziel";
			CB_sygnalziel.Size = new System.Drawing.Size(95, 17);
			CB_sygnalziel.TabIndex = 4;
			CB_sygnalziel.Text = "Sygnał zielony";
			CB_sygnalziel.UseVisualStyleBackColor = true;
			CB_sygnalziel.CheckedChanged += CB_CheckedChanged;
			label_rysuj.AutoSize = true;
			label_rysuj.Location = new System.Drawing.Point(708, 121);
			label_rysuj.Name = "label_rysuj";
			label_rysuj.Size = new System.Drawing.Size(42, 13);
			label_rysuj.TabIndex = 5;
			label_rysuj.Text = "RYSUJ";
			label_rysuj.TextAlign = ContentAlignment.MiddleCenter;
			CB_okresziel.AutoSize = true;
			CB_okresziel.Checked = true;
			CB_okresziel.CheckState = CheckState.Checked;
			CB_okresziel.Location = new System.Drawing.Point(710, 160);
			CB_okresziel.Name = "CB_okresziel";
			CB_okresziel.Size = new System.Drawing.Size(89, 17);
			CB_okresziel.TabIndex = 6;
			CB_okresziel.Text = "Okres zielony";
			CB_okresziel.UseVisualStyleBackColor = true;
			CB_okresziel.CheckedChanged += CB_CheckedChanged;
			CB_czasmiedzyziel.AutoSize = true;
			CB_czasmiedzyziel.Checked = true;
			CB_czasmiedzyziel.CheckState = CheckState.Checked;
			CB_czasmiedzyziel.Location = new System.Drawing.Point(710, 183);
			CB_czasmiedzyziel.Name = "CB_czasmiedzyziel";
			CB_czasmiedzyziel.Size = new System.Drawing.Size(116, 17);
			CB_czasmiedzyziel.TabIndex = 7;
			CB_czasmiedzyziel.Text = "Czas międzyzielony";
			CB_czasmiedzyziel.UseVisualStyleBackColor = true;
			CB_czasmiedzyziel.CheckedChanged += CB_CheckedChanged;
			pictureBox1.BackgroundImageLayout = ImageLayout.None;
			pictureBox1.ImageLocation = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LightsChart.png");
			pictureBox1.Location = new System.Drawing.Point(12, 12);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(690, 360);
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			CB_czarnobiale.AutoSize = true;
			CB_czarnobiale.Location = new System.Drawing.Point(710, 206);
			CB_czarnobiale.Name = "CB_czarnobiale";
			CB_czarnobiale.Size = new System.Drawing.Size(86, 17);
			CB_czarnobiale.TabIndex = 8;
			CB_czarnobiale.Text = "Czarno-białe";
			CB_czarnobiale.UseVisualStyleBackColor = true;
			CB_czarnobiale.CheckedChanged += CB_CheckedChanged;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(884, 391);
			Controls.Add(CB_czarnobiale);
			Controls.Add(CB_czasmiedzyziel);
			Controls.Add(CB_okresziel);
			Controls.Add(label_rysuj);
			Controls.Add(CB_sygnalziel);
			Controls.Add(buttonClose);
			Controls.Add(buttonOpen);
			Controls.Add(buttonDraw);
			Controls.Add(pictureBox1);
			Name = "Wykres";
			Text = "Program sygnalizacji świetlnej";
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

	}
}
