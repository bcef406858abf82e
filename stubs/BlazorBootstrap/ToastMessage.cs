// Stand-in for the Blazor.Bootstrap package (see README): a message shown by Toasts.
namespace BlazorBootstrap;

public class ToastMessage
{
    public ToastType Type { get; set; }

    public string Message { get; set; }
}
