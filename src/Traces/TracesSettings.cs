using ZwSoft.ZwCAD.Colors;

namespace ZWTraffic.LightsWindow.Traces
{
    /// <summary>
    /// Class containing the individual ZWTraffic settings regarding signaling. colors, sizes etc
    /// </summary>
    static class TracesSettings
    {
        /// <summary>
        /// Width of the crossing lines
        /// </summary>
        internal static double LineWidth = 1;
        /// <summary>
        /// Size of the symbols
        /// </summary>
        internal static double SymbolsSize = 2;
        /// <summary>
        /// Black, used for collision symbols.
        /// </summary>
        internal static Color TrafficLineColor = Color.FromRgb(0, 0, 0);
        internal static Color StopLineColor = Color.FromRgb(201, 52, 227);
    }
}
