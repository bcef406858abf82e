namespace Evlalix.Model
{
    /// <summary>
    /// Values shared by the model and the client.
    /// </summary>
    public static class Constants
    {
        public static readonly DateTime MIN_DATE = DateTime.MinValue;

        public static readonly DateTime MAX_DATE = DateTime.MaxValue;

        // Culture used when a value has none of its own.
        public const string CultureDefault = "en-US";
    }
}
