namespace Evlalix.Model.Models
{
    /// <summary>
    /// A culture as offered in the region and currency selects.
    /// </summary>
    public class CultureCustom
    {
        public string CultureCode { get; set; }

        public string TextDisplay { get; set; }
    }
}
