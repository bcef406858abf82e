/*
 * Names four spans of time, from a single day up to a year.
 */
namespace Evlalix.Model.Enums
{
    public enum TimePeriod
    {
        Day,
        Week,
        Month,
        Year
    }
}
