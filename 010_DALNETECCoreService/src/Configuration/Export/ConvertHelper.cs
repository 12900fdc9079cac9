namespace DALNETEC_Core.Service.Configuration.Export
{
    /// <summary>
    /// Colours of the configuration (WPF) as the Excel sheets take them (System.Drawing).
    /// </summary>
    internal static class ConvertHelper
    {
        public static System.Drawing.Color ConvertColor(System.Windows.Media.Color pColor)
        {
            return System.Drawing.Color.FromArgb(pColor.A, pColor.R, pColor.G, pColor.B);
        }
    }
}
