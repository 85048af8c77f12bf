/*
 * Supplies interface texts through ITextProvider. A static dictionary maps each IDS_ key to its
 * text, and get looks the key up, falling back to the key itself. Instances keep no state of their
 * own, so every instance reads the same table.
 */
using System.Collections.Generic;
using Library;

namespace ZWTraffic.LightsWindow
{
	/// <summary>
	/// The interface texts, in Polish, by their IDS_ keys.
	/// </summary>
	public class VTexts : ITextProvider
	{
		/// <summary>
		/// Built once, when the class is first used, and shared by all instances. The initializer
		/// calls Add for each pair, so a repeated key would make that first use throw. Several
		/// texts begin with a comma or end with a colon and a space, and keep those characters
		/// because they are joined to other text. The tests compare cells and messages with get of
		/// the same key, so changing a text here does not break them, but renaming a key does.
		/// </summary>
		private static readonly Dictionary<string, string> Table = new Dictionary<string, string>
		{
			{ "IDS_Apply", "Zatwierdź" },
			{ "IDS_Estimate_error", "Błąd obliczeń: " },
			{ "IDS_Inventory_cancel_btn_label", "Anuluj" },
			{ "IDS_LicenseExpired", "Licencja wygasła lub jest nieważna." },
			{ "IDS_Settings", "Ustawienia" },
			{ "IDS_Lights_Form_BW", "Czarno-białe" },
			{ "IDS_Lights_Form_Chart", "Wykres" },
			{ "IDS_Lights_Form_Close", "Zamknij" },
			{ "IDS_Lights_Form_Draw", "RYSUJ" },
			{ "IDS_Lights_Form_DrawCAD", "Rysuj w ZWCAD" },
			{ "IDS_Lights_Form_Error", "Błąd okna sygnalizacji." },
			{ "IDS_Lights_Form_ErrorChart", "Nie można otworzyć wykresu." },
			{ "IDS_Lights_Form_ErrorCollectingData", "Błąd odczytu danych z tabeli." },
			{ "IDS_Lights_Form_GreenSig", "Sygnał zielony" },
			{ "IDS_Lights_Form_GreenTerm", "Okres zielony" },
			{ "IDS_Lights_Form_IntergreenTime", "Czas międzyzielony" },
			{ "IDS_Lights_Form_IntergreenWarning", "Czas międzyzielony jest dłuższy niż czas żółty i czas ewakuacji." },
			{ "IDS_Lights_Form_InvalidData", "Błędne dane" },
			{ "IDS_Lights_Form_InvalidVelocity", "Błędna prędkość" },
			{ "IDS_Lights_Form_Name", "Sygnalizacja świetlna wahadłowa" },
			{ "IDS_Lights_Form_NonNegativeNumber", "Podaj liczbę nieujemną" },
			{ "IDS_Lights_Form_NonNegativeValue", "Wartość nie może być ujemna" },
			{ "IDS_Lights_Form_OpenPNG", "Otwórz w eksploratorze plików" },
			{ "IDS_Lights_Form_Program", "Program" },
			{ "IDS_Lights_Grid_Group", "Grupa" },
			{ "IDS_Lights_Grid_ApproachLen", "Długość dojazdu [m]" },
			{ "IDS_Lights_Grid_EvacLen", "Długość ewakuacji [m]" },
			{ "IDS_Lights_Grid_Velocity", "Prędkość [km/h]" },
			{ "IDS_Lights_Grid_ApproachTime", "Czas dojazdu [s]" },
			{ "IDS_Lights_Grid_EvacTime", "Czas ewakuacji [s]" },
			{ "IDS_Lights_Grid_Intergreen", "Czas międzyzielony [s]" },
			{ "IDS_Lights_Grid_VehicleLen", "Długość pojazdu [m]" },
			{ "IDS_Lights_Grid_Green", "Zielony [s]" },
			{ "IDS_Lights_Grid_Yellow", "Żółty [s]" },
			{ "IDS_Lights_Grid_Red", "Czerwony [s]" },
			{ "IDS_Lights_Grid_RedYellow", "Czerwono-żółty [s]" },
			{ "IDS_Lights_Chart_Time", "t [s]" },
			{ "IDS_Lights_Intersections", "Wybierz trasy i linie zatrzymania: " },
			{ "IDS_Lights_PickTraceNr", "Wskaż trasę nr " },
			{ "IDS_Lights_StopLine_SPoint", "Wskaż punkt początkowy linii zatrzymania" },
			{ "IDS_Lights_StopLine_EndPoint", "Wskaż punkt końcowy linii zatrzymania" },
			{ "IDS_Lights_Trace_PickStartPointApproach", "Wskaż punkt początkowy dojazdu" },
			{ "IDS_Lights_Trace_PickPointApproach", "Wskaż kolejny punkt dojazdu" },
			{ "IDS_Lights_Trace_PickPointEvac", "Wskaż kolejny punkt ewakuacji" },
			{ "IDS_Lights_Trace_DidntDraw", "Nie narysowano trasy: potrzebne są co najmniej dwa punkty." },
			{ "IDS_Lights_Trace_Choose", "Wskaż trasę" },
			{ "IDS_Lights_Trace_SPointApproach", "Początek dojazdu: " },
			{ "IDS_Lights_Trace_ApproachLen", ", długość dojazdu: " },
			{ "IDS_Lights_Trace_SPointEvac", "Początek ewakuacji: " },
			{ "IDS_Lights_Trace_EvacLen", ", długość ewakuacji: " },
			{ "IDS_Lights_Trace_Marked", "Oznaczono punkty kolizji: " },
			{ "IDS_Lights_Trace_Collisions", "." },
			{ "IDS_Lights_Trace_NoCollisions", "Nie znaleziono punktów kolizji." },
			{ "IDS_Lights_Trace_Error", "Błąd odczytu trasy." },
			{ "IDS_Traces_Settings_FormName", "Ustawienia tras" },
			{ "IDS_Traces_Settings_LineWidth", "Szerokość linii:" },
			{ "IDS_Traces_Settings_SymbolsSize", "Wielkość symboli:" },
			{ "IDS_Traces_Settings_TrafficLineColor", "Wybierz kolor linii ruchu" },
			{ "IDS_Traces_Settings_StopLineColor", "Wybierz kolor linii zatrzymania" },
		};

		/// <summary>
		/// The text of the key; a key missing from the table is given back as it is.
		/// </summary>
		public string get(string id)
		{
			// A missing key comes back unchanged, so an absent text shows its key instead of
			// failing: get("IDS_Unknown") gives "IDS_Unknown". A null id gets no fallback, because
			// Dictionary.TryGetValue throws ArgumentNullException for a null key.
			return Table.TryGetValue(id, out string text) ? text : id;
		}
	}
}
