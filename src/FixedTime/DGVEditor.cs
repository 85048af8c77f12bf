/*
 * Fills a grid with one row per StreamGroup: its trace count, a green time set to zero, the group
 * ID as header and the object in the row tag. Initialize must run before Add, since Add fills the
 * two columns it creates.
 */
using System.Windows.Forms;

namespace ZWTraffic.LightsWindow.FixedTime
{
	internal static class DGVEditor
	{
		internal static void Initialize(DataGridView DGV)
		{
			DGV.BorderStyle = BorderStyle.FixedSingle;
			DGV.AllowUserToAddRows = false;
			DGV.TopLeftHeaderCell.Value = "Grupa";
			DGV.Columns.Add("Ile strumieni", "Ile strumieni");
			DGV.Columns.Add("Cz. zielony", "Cz. zielony");

			DGV.Columns[0].ReadOnly = true;

			// The row header and both columns share 530 pixels equally: 530 / 3 gives 176 each,
			// and the remainder is dropped.
			int widths = 530 / (DGV.Columns.Count + 1);
			DGV.RowHeadersWidth = widths;
			DGV.Columns[0].Width = widths;
			DGV.Columns[1].Width = widths;
		}

		internal static void Add(DataGridView DGV, StreamGroup Data)
		{
			int newRowId = DGV.Rows.Add(new object[] { Data.howMuchTraces, 0 });
			DGV.Rows[newRowId].HeaderCell.Value = Data.groupID;
			DGV.Rows[newRowId].Tag = Data;
		}

		internal static void Update(DataGridViewRow DGVR, StreamGroup Data)
		{
			DGVR.Cells[0].Value = Data.howMuchTraces; //Ilość tras
			DGVR.Cells[1].Value = 0; //Czas zielony
			DGVR.HeaderCell.Value = Data.groupID; //Nazwa grupy
			DGVR.Tag = Data; //Obiekt danych w tagu
		}
	}
}
