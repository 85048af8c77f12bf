/*
 * Builds a fixed-size dialog with a group grid whose column i, counting from 1, pairs with row i -
 * 1 of a signal grid. Any edit in either grid recomputes group rows 3 to 5 through
 * LightsDataCalculator, and the recomputing flag blocks nested runs. The chart button reads both
 * grids, warns on row 5 values, draws the chart with GraphDrawer, saves LightsChart.png next to
 * the assembly and opens Wykres, which loads that file. The program button refills the signal grid
 * through FormCreator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZWTraffic_Lights.Properties;
using ZWTraffic_Base;
using Library;

namespace ZWTraffic.LightsWindow
{
	public class Lights : Form
	{
		/// <summary>
		/// Rows 0, 1, 2 and 6 are read as inputs. Rows 3, 4 and 5 are written by
		/// DataGridView_CellValueChanged, and row 5 is also read as the intergreen list.
		/// </summary>
		public DataGridView GroupsGridView;

		/// <summary>
		/// Cells 1 to 4 of each row are parsed as green, yellow, red and YR times, in row order.
		/// </summary>
		public DataGridView SignalsGridView;

		private IContainer components;

		private ITextProvider texts;

		/// <summary>
		/// Set while a recompute runs, so the values it writes start no other.
		/// </summary>
		private bool recomputing;

		public Lights(List<Trace> ListTraces, ITextProvider texts)
		{
			this.texts = texts;
			// Must come first: it sets the 584 by 361 client size that the layout below is sized
			// from.
			InitializeComponent();
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.StartPosition = FormStartPosition.CenterScreen;
			base.Shown += (object s, EventArgs e) =>
				{
					base.Icon = Resources.Logo;
				};

			this.Text = texts.get("IDS_Lights_Form_Name");
			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel()
			{
				Anchor = (AnchorStyles.Top | AnchorStyles.Left),
				ColumnCount = 1,
				RowCount = 3
			};
			// For 584 by 361 this gives a 574 by 356 table at (5, 5).
			tableLayoutPanel.Width = base.ClientSize.Width - 10;
			tableLayoutPanel.Height = base.ClientSize.Height - 5;
			tableLayoutPanel.Location = new Point(5, 5);
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 60f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 30f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
			this.GroupsGridView = FormCreator.CreateGroupsDataGridView(ListTraces, texts);
			this.GroupsGridView.Dock = DockStyle.Fill;
			this.GroupsGridView.BorderStyle = BorderStyle.FixedSingle;
			this.SignalsGridView = FormCreator.CreateSignalsDataGridView(ListTraces.Count, texts);
			this.SignalsGridView.Dock = DockStyle.Fill;
			this.SignalsGridView.BorderStyle = BorderStyle.FixedSingle;
			// If the fill throws, the form closes and the rest of the setup is skipped, including
			// the handlers and the controls.
			try
			{
				FormCreator.FillGridSignals(this.SignalsGridView, this.GroupsGridView);
			}
			catch
			{
				base.Close();
				return;
			}
			// Attached after the first fill, so that fill starts no recompute. Edits in the signal
			// grid also recompute, because row 5 uses each signal's yellow time.
			this.GroupsGridView.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
			this.SignalsGridView.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
			foreach (DataGridViewRow row in this.SignalsGridView.Rows)
			{
				// Integer division on the grid's size before it is placed in the table: a grid 150
				// high with 3 rows gets rows of 150 / 3 / 2 = 25.
				row.Height = this.SignalsGridView.Height / this.SignalsGridView.Rows.Count / 2;
			}
			foreach (DataGridViewRow row in this.GroupsGridView.Rows)
			{
				// The division truncates before the factor is applied: 150 high with 7 rows gives
				// 21 * 1.25 = 26.25, stored as 26.
				row.Height = (int)(this.GroupsGridView.Height / this.GroupsGridView.Rows.Count * 1.25);
			}
			// Sorting is off, so rows stay in the order that the index-based reads expect.
			foreach (DataGridViewColumn column in this.SignalsGridView.Columns)
			{
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			foreach (DataGridViewColumn column in this.GroupsGridView.Columns)
			{
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			this.SignalsGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.SignalsGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.SignalsGridView.RowHeadersVisible = false;
			this.GroupsGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.GroupsGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.GroupsGridView.RowHeadersVisible = false;
			Button closeButton = new Button();
			closeButton.Text = texts.get("IDS_Lights_Form_Close");
			closeButton.Width = 125;
			closeButton.Click += delegate (object s, EventArgs e)
			{
				base.Close();
			};
			base.CancelButton = closeButton;
			Button chartButton = new Button();
			chartButton.Text = texts.get("IDS_Lights_Form_Chart");
			chartButton.Width = 125;
			chartButton.Click += delegate (object s, EventArgs e)
			{
				// Both lists are read on every click, so edits made after the dialog opened are
				// used.
				List<Signal> signals = Lights.GetListSignals(this.SignalsGridView, texts);
				List<int> intergreens = Lights.GetListIntergreens(this.GroupsGridView, texts);
				// Same values and order as the initial check boxes of Wykres, so the saved chart
				// matches the boxes it opens with.
				List<bool> flags = new List<bool>()
				{
					true,
					true,
					true,
					false
				};
				(int, int) evacs = (0, 0);
				try
				{
					// Signal row i belongs to group column i + 1. Row 5 is checked against the yellow
					// time plus row 4. This only warns; the chart is still drawn. A row 5 or 4 that
					// holds a message text instead of a number stops the chart with the error.
					for (int i = 0; i < signals.Count; i++)
					{
						Signal item = signals[i];
						if (Convert.ToInt32(this.GroupsGridView[i + 1, 5].Value) > item.signalYellow + Convert.ToInt32(this.GroupsGridView[i + 1, 4].Value))
						{
							MessageBox.Show(texts.get("IDS_Lights_Form_IntergreenWarning"));
						}
					}
					// Row 4 of group columns 1 and 2 forms the pair. With fewer than two group
					// columns the indexer throws and the catch below shows its message.
					evacs = (Convert.ToInt32(this.GroupsGridView[1, 4].Value), Convert.ToInt32(this.GroupsGridView[2, 4].Value));
					using Bitmap bitmap = GraphDrawer.rysujWykres(signals, flags, intergreens, evacs, texts);
					try
					{
						// Wykres loads the chart from this file, not from the bitmap. A failed
						// save shows a message and opens no viewer.
						bitmap.Save(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LightsChart.png"));
					}
					catch
					{
						MessageBox.Show(texts.get("IDS_Lights_Form_ErrorChart"));
						return;
					}
				}
				catch (Exception exception)
				{
					MessageBox.Show(exception.Message);
					return;
				}
				// Opened only on the chart just drawn and saved; its constructor reads LightsChart.png.
				Wykres wykres = new Wykres(signals, this, intergreens, evacs, texts);
				wykres.Show();
			};
			Button programButton = new Button();
			programButton.Text = texts.get("IDS_Lights_Form_Program");
			programButton.Width = 125;
			programButton.Click += delegate (object s, EventArgs e)
			{
				FormCreator.FillGridSignals(this.SignalsGridView, this.GroupsGridView);
			};
			TableLayoutPanel buttonsPanel = new TableLayoutPanel()
			{
				Dock = DockStyle.Fill,
				ColumnCount = 4,
				RowCount = 1
			};
			buttonsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
			buttonsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
			buttonsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
			buttonsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
			// Column 0 stays empty, so the buttons sit in the right three quarters of the row.
			buttonsPanel.Controls.Add(programButton, 1, 0);
			buttonsPanel.Controls.Add(closeButton, 2, 0);
			buttonsPanel.Controls.Add(chartButton, 3, 0);
			tableLayoutPanel.Controls.Add(this.GroupsGridView, 0, 0);
			tableLayoutPanel.Controls.Add(this.SignalsGridView, 0, 1);
			tableLayoutPanel.Controls.Add(buttonsPanel, 0, 2);
			base.Controls.Add(tableLayoutPanel);

		}

		/// <summary>
		/// A row 0 or row 1 value that is negative or not a number is replaced by a message text.
		/// That text then makes the row 3 or row 4 step of the same column fail, leaving the
		/// invalid-data text. Writing cells raises this handler again, and the flag makes those
		/// nested calls return at once.
		/// </summary>
		private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (this.GroupsGridView == null || this.recomputing)
			{
				return;
			}
			this.recomputing = true;
			for (int i = 1; i < this.GroupsGridView.Columns.Count; i++)
			{
				try
				{
					if (Convert.ToDouble(this.GroupsGridView[i, 0].Value) < 0.0)
					{
						this.GroupsGridView[i, 0].Value = this.texts.get("IDS_Lights_Form_NonNegativeValue");
					}
				}
				catch
				{
					this.GroupsGridView[i, 0].Value = this.texts.get("IDS_Lights_Form_NonNegativeNumber");
				}
				try
				{
					if (Convert.ToDouble(this.GroupsGridView[i, 1].Value) < 0.0)
					{
						this.GroupsGridView[i, 1].Value = this.texts.get("IDS_Lights_Form_NonNegativeValue");
					}
				}
				catch
				{
					this.GroupsGridView[i, 1].Value = this.texts.get("IDS_Lights_Form_NonNegativeNumber");
				}
				try
				{
					this.GroupsGridView[i, 3].Value = LightsDataCalculator.CzasStrumienia(this.GroupsGridView[i, 3], Convert.ToDouble(this.GroupsGridView[i, 2].Value), Convert.ToDouble(this.GroupsGridView[i, 0].Value), this.texts).Value;
				}
				catch
				{
					this.GroupsGridView[i, 3].Value = this.texts.get("IDS_Lights_Form_InvalidData");
				}
				try
				{
					// The second argument is row 1 plus row 6: 10 and 2 give 12.
					this.GroupsGridView[i, 4].Value = LightsDataCalculator.CzasStrumienia(this.GroupsGridView[i, 4], Convert.ToDouble(this.GroupsGridView[i, 2].Value), Convert.ToDouble(this.GroupsGridView[i, 1].Value) + Convert.ToDouble(this.GroupsGridView[i, 6].Value), this.texts).Value;
				}
				catch
				{
					this.GroupsGridView[i, 4].Value = this.texts.get("IDS_Lights_Form_InvalidData");
				}
				try
				{
					// GetListSignals reparses the whole signal grid for each column. If it returns
					// a short list, the index throws and the column gets the estimate error text.
					int yellow = Lights.GetListSignals(this.SignalsGridView, this.texts)[i - 1].signalYellow;
					// (i + i) % 3 picks the other group's row 3: column 1 reads column 2, and
					// column 2 reads column 1.
					this.GroupsGridView[i, 5].Value = LightsDataCalculator.CzasMiedzyzielony(this.GroupsGridView[i, 4], yellow, Convert.ToInt32(this.GroupsGridView[(i + i) % 3, 3].Value));
					// A zero is replaced, so a recomputed row 5 never holds 0.
					if (Convert.ToInt32(this.GroupsGridView[i, 5].Value) == 0)
					{
						this.GroupsGridView[i, 5].Value = this.texts.get("IDS_Lights_Form_InvalidData");
					}
				}
				catch
				{
					this.GroupsGridView[i, 5].Value = this.texts.get("IDS_Estimate_error");
				}
			}
			this.recomputing = false;
		}

		/// <summary>
		/// Stops at the first missing or non-integer cell, shows the error message and returns only
		/// the signals parsed before it.
		/// </summary>
		private static List<Signal> GetListSignals(DataGridView DGV, ITextProvider texts)
		{
			List<Signal> signals = new List<Signal>();
			try
			{
				foreach (DataGridViewRow row in DGV.Rows)
				{
					Signal signal = new Signal()
					{
						signalGreen = int.Parse(row.Cells[1].Value.ToString()),
						signalYellow = int.Parse(row.Cells[2].Value.ToString()),
						signalRed = int.Parse(row.Cells[3].Value.ToString()),
						signalYR = int.Parse(row.Cells[4].Value.ToString())
					};
					signals.Add(signal);
				}
			}
			catch
			{
				MessageBox.Show(texts.get("IDS_Lights_Form_ErrorCollectingData"));
			}

			return signals;
		}

		/// <summary>
		/// Reads row 5 of each group column from 1, so index i - 1 holds column i. On the first
		/// unparsable cell it shows the message and returns the values read so far.
		/// </summary>
		private static List<int> GetListIntergreens(DataGridView DGV, ITextProvider texts)
		{
			List<int> ints = new List<int>();
			try
			{
				for (int i = 1; i < DGV.ColumnCount; i++)
				{
					int num = int.Parse(DGV[i, 5].Value.ToString());
					ints.Add(num);
				}
			}
			catch
			{
				MessageBox.Show(texts.get("IDS_Lights_Form_ErrorCollectingData"));
			}
			return ints;
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the client size that the constructor's layout depends on. The title set here is
		/// replaced in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(584, 361);
			base.Name = "Lights";
			this.Text = "Sygnalizacja świetlna wahadłowa";
			base.ResumeLayout(false);
		}

	}
}
