/*
 * Carries the outcome of an export: a success flag and an optional message. The constructor is
 * private, so instances come only from the two factory methods.
 */
namespace WelreLio.Desktop.Data.Exporters;

public sealed class ExportDataResponse
{
    public bool Success { get; }

    public string? Message { get; }

    private ExportDataResponse(bool success, string? message)
    {
        Success = success;
        Message = message;
    }

    public static ExportDataResponse FromSuccess(string? message)
    {
        return new ExportDataResponse(true, message);
    }

    public static ExportDataResponse FromFailure(string? message)
    {
        return new ExportDataResponse(false, message);
    }
}
