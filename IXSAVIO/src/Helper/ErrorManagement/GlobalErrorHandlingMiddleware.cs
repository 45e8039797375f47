/*
 * Catches any exception that escapes the rest of the request pipeline and returns it as JSON. The
 * exception's exact type picks the status code, and the body holds the message and request path.
 * If the request had an Authorization header, the failure is also logged in the background with
 * the caller's claims.
 */
using System.Net;
using System.Text.Json;
using IXSAVIO.App.Helper;
using IXSAVIO.Helper.ErrorManagement.Exceptions;
using IXSAVIO.Logger;
using IXSAVIO.Logger.Model;
using Microsoft.AspNetCore.Http;

namespace IXSAVIO.Helper.ErrorManagement;

public class GlobalErrorHandlingMiddleware
{
    private readonly RequestDelegate _next;

 
    public GlobalErrorHandlingMiddleware(RequestDelegate next)
    {
        _next = next;
    }
    
    public async Task Invoke(HttpContext context)
    {
        try
        {
            // Only exceptions thrown by middleware registered after this one are caught here.
            await _next(context);
        }
        catch (Exception ex)
        {
            await HandleExceptionAsync(context, ex);
        }
    }

    private static Task HandleExceptionAsync(HttpContext context, Exception exception)
    {
        HttpStatusCode httpStatusCode;
        var stackTrace = string.Empty;
        string message;
        // The checks compare exact types, so derived exceptions and the System exceptions of the
        // same names all fall through to 500.
        var exceptionType = exception.GetType();

        if (exceptionType == typeof(BadRequestException))
        {
            message = exception.Message;
            httpStatusCode = HttpStatusCode.BadRequest;
            stackTrace = exception.StackTrace;
        }
        else if (exceptionType == typeof(NotFoundException))
        {
            message = exception.Message;
            httpStatusCode = HttpStatusCode.NotFound;
            stackTrace = exception.StackTrace;
        }
        else if (exceptionType == typeof(Exceptions.NotImplementedException))
        {
            httpStatusCode = HttpStatusCode.NotImplemented;
            message = exception.Message;
            stackTrace = exception.StackTrace;
        }
        else if (exceptionType == typeof(Exceptions.UnauthorizedAccessException))
        {
            httpStatusCode = HttpStatusCode.Unauthorized;
            message = exception.Message;
            stackTrace = exception.StackTrace;
        }
        else if (exceptionType == typeof(Exceptions.KeyNotFoundException))
        {
            httpStatusCode = HttpStatusCode.Unauthorized;
            message = exception.Message;
            stackTrace = exception.StackTrace;
        }
        else
        {
            httpStatusCode = HttpStatusCode.InternalServerError;
            message = exception.Message;
            stackTrace = exception.StackTrace;
        }


        // The stack trace goes only into the log. The client gets just Message and Path, for
        // example {"Message":"Lab missing","Path":"/api/labs"}.
        var result = JsonSerializer.Serialize(new
        {
            Message = message,
            Path = context.Request.Path.Value
        });

        context.Response.ContentType = "application/json";
        context.Response.StatusCode = (int) httpStatusCode;
        
        var authHeader = context.Request.Headers["Authorization"];
        // Claim values are null if authentication did not fill context.User, and they still go
        // into the log line as empty text.
        if (!string.IsNullOrEmpty(authHeader))
        {
            var userId = context.User.FindFirst("UserId")?.Value;
            var userName = context.User.FindFirst("UserName")?.Value;
            var labId = context.User.FindFirst("SecretLabId")?.Value;
            var url = context.Request.Path.Value;
            // The log line is labId_userId_userName_path, then "..", then the JSON body, with the
            // stack trace appended directly after it.
            string fullLogMessage = $"{labId}_{userId}_{userName}_{url}" + ".." + result + stackTrace;
            // The log write runs fire-and-forget: the response does not wait for it, and its
            // failures are not observed here.
            System.Threading.Tasks.Task.Run(() =>

            {
                IXSAVIOLogger.Log(fullLogMessage, LogTypeEnum.exception, LogLevelEnum.notify);
            });
        }

        return context.Response.WriteAsync(result);
    }
}
