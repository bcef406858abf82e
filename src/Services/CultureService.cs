using System.Globalization;
using Evlalix.Model.Models;

/// <summary>
/// The regions offered to the user: every specific culture, shown with its currency symbol.
/// </summary>
public class CultureService
{
    private IList<CultureCustom> cultures;

    public Task<IList<CultureCustom>> GetCulturesAsync()
    {
        cultures ??= CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => new CultureCustom
            {
                CultureCode = culture.Name,
                TextDisplay = culture.DisplayName + " (" + culture.NumberFormat.CurrencySymbol + ")"
            })
            .ToList();
        return Task.FromResult(cultures);
    }
}
