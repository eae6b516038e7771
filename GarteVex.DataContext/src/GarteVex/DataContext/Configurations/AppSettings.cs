namespace GarteVex.DataContext.Configurations
{
    /// <summary>
    /// JWT settings, bound from the "AppSettings" section of appsettings.json.
    /// </summary>
    public class AppSettings
    {
        public string Secret { get; set; }
        public int ExpiracaoHoras { get; set; }
        public string Emissor { get; set; }
        public string ValidoEm { get; set; }
    }
}
