/*
 * Registers the global error handler on the app builder. Call it early so that it wraps the later
 * middleware.
 */
using Microsoft.AspNetCore.Builder;

namespace IXSAVIO.Helper.ErrorManagement;

public static class MiddlewreConfiguration
{
    public static IApplicationBuilder AddGlobalErrorHandler(this IApplicationBuilder applicationBuilder)
        => applicationBuilder.UseMiddleware<GlobalErrorHandlingMiddleware>();
}
