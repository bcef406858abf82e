// Stand-in for the Blazor.Bootstrap package (see README): the enums its callers name, each
// mapped to its Bootstrap class name.
namespace BlazorBootstrap;

public enum ButtonColor { None, Primary, Secondary, Warning, Danger, Light }

public enum ButtonType { Button, Link }

public enum Size { None, Small }

public enum SpinnerType { Border, Dots }

public enum SpinnerColor { None, Primary }

public enum CalloutType { Info }

public enum ToastType { Primary, Warning }

public enum ToastsPlacement { TopRight }

internal static class Css
{
    /// <summary>
    /// Joins the class names that are not empty, e.g. ("btn", "", "me-2") gives "btn me-2".
    /// </summary>
    public static string Join(params object[] names)
        => string.Join(" ", names.Select(name => name?.ToString()).Where(name => !string.IsNullOrEmpty(name)));

    /// <summary>
    /// Bootstrap's suffix for a colour: Primary gives "primary", None gives "".
    /// </summary>
    public static string Suffix(Enum value) => value.ToString() == "None" ? "" : value.ToString().ToLowerInvariant();

    public static object Class(IReadOnlyDictionary<string, object> attributes)
        => attributes != null && attributes.TryGetValue("class", out object value) ? value : null;
}
