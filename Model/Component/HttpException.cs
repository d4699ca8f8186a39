using System;

namespace Model
{
    public enum HttpExceptionType
    {
        /// <summary>
        /// The server answered with a status that is not a success; StatusCode holds it.
        /// </summary>
        HttpError,

        /// <summary>
        /// No answer: the connection failed or broke.
        /// </summary>
        NetworkError,

        /// <summary>
        /// No answer in time.
        /// </summary>
        Timeout,

        /// <summary>
        /// The request was aborted.
        /// </summary>
        Aborted
    }

    public class HttpException : Exception
    {
        public HttpExceptionType Type;
        public int StatusCode;
        public string ErrorMessage;

        public HttpException(HttpExceptionType type, int statusCode, string errorMessage)
            : base($"{type} {statusCode}: {errorMessage}")
        {
            Type = type;
            StatusCode = statusCode;
            ErrorMessage = errorMessage;
        }
    }
}
