using System.Windows.Forms;
using Library;

namespace ZWTraffic.LightsWindow
{
	/// <summary>
	/// Klasa zawierająca statyczne metody do wykonywania obliczeń dla projektu sygnalizacji.
	/// </summary>
	public static class LightsDataCalculator
	{
		/// <summary>
		/// Metoda pomocnicza do obliczenia czasu przejazdu przez sygnalizator.
		/// </summary>
		/// <param name="result">Komórka tabeli przechowująca wynik.</param>
		/// <param name="v">Prędkość pojazdu.</param>
		/// <param name="s">Przebyta droga.</param>
		/// <param name="texts">Teksty interfejsu językowego.</param>
		/// <returns>Zaktualizowana komórka tabeli.</returns>
		public static DataGridViewCell CzasStrumienia(DataGridViewCell result, double v, double s, ITextProvider texts)
		{
			if (v > 0)
			{
				// 0.2778 converts km/h to m/s, so v is taken in km/h and the result is whole
				// seconds rounded up; e.g. s = 50, v = 30 gives 50 / 8.334 = 6.0, so 6 s.
				result.Value = System.Math.Ceiling(s / (v * 0.2778)); // Obliczenie i zaokrąglenie w górę czasu
			}
			else
			{
				// Zero or negative speed would divide by zero or give a negative time, so the cell
				// gets a message text instead of a number.
				result.Value = texts.get("IDS_Lights_Form_InvalidVelocity"); //Brak obliczeń z powodu wartości wejściowej
			}

			return result;
		}

		/// <summary>
		/// Oblicza czas międzyzielony w sekundach.
		/// </summary>
		/// <param name="Ewak">Komórka tabeli zawierająca czas wejściowy.</param>
		/// <param name="SignalYellow">Czas sygnalizacji żółtej wejściowej.</param>
		/// <returns>Czas międzyzielony w sekundach.</returns>
		public static int CzasMiedzyzielony(DataGridViewCell Ewak, int SignalYellow, int doj)
		{
			try
			{
				// A cell holding the invalid-speed message or any non-numeric value throws here
				// and the method returns 0.
				return (System.Convert.ToInt32(Ewak.Value) + SignalYellow);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Oblicza czas międzyzielony w sekundach.
		/// </summary>
		public static int Miedzyziel(int zol0, int te, int td)
		{
			// Intergreen equals yellow plus clearance time minus approach time, floored at zero;
			// e.g. 3 + 8 - 5 = 6, while 3 + 2 - 9 gives 0.
			int result = zol0 + te - td;

			if (result < 0)
			{
				result = 0;
			}

			return result;
		}
	}
}
