/*
 * Wraps BestHTTP requests in an XTask<HTTPResponse> so game code can await them. ReqUrlEncodeAsync
 * builds the request, adds fields and headers, sends it, and returns the task while it is still
 * pending. The request's callback maps the request's end state either to a result on that task or
 * to an HttpException. The constructor publishes the most recently created instance through
 * Instance.
 */
using System;
using System.Collections.Generic;
using BestHTTP;

namespace Model
{
    public class HttpComponent
    {
        public static HttpComponent Instance { get; private set; }

        public HttpComponent()
        {
            Instance = this;
        }

        /// <summary>
        /// Sends body as form fields (the form-urlencoded body of a POST, the query of a GET) and
        /// headers as request headers. The response of a successful request comes back on the main
        /// loop; a failure throws HttpException at the await.
        /// </summary>
        public XTask<HTTPResponse> ReqUrlEncodeAsync(string url, HTTPMethods method,
            Dictionary<string, string> body, Dictionary<string, string> headers = null)
        {
            var task = new XTask<HTTPResponse>();
            // The callback closes over this call's task, tying the request's outcome to the task
            // returned below.
            var request = new HTTPRequest(new Uri(url), method, (req, resp) => OnFinished(task, req, resp));
            if (body != null)
            {
                foreach (var field in body)
                {
                    request.AddField(field.Key, field.Value);
                }
            }

            if (headers != null)
            {
                foreach (var header in headers)
                {
                    request.SetHeader(header.Key, header.Value);
                }
            }

            // Sent only after every field and header is set.
            request.Send();
            return task;
        }

        private static void OnFinished(XTask<HTTPResponse> task, HTTPRequest request, HTTPResponse response)
        {
            switch (request.State)
            {
                case HTTPRequestStates.Finished:
                    // Finished only means a response arrived: a non-success status such as 404
                    // still faults the task with an HttpError carrying 404.
                    if (response.IsSuccess)
                    {
                        task.SetResult(response);
                    }
                    else
                    {
                        task.SetException(new HttpException(HttpExceptionType.HttpError, response.StatusCode,
                            response.Message));
                    }

                    break;
                case HTTPRequestStates.ConnectionTimedOut:
                case HTTPRequestStates.TimedOut:
                    // A timeout has no status, so StatusCode is 0; the message falls back to
                    // "timed out" when the request holds no exception.
                    task.SetException(new HttpException(HttpExceptionType.Timeout, 0,
                        request.Exception?.Message ?? "timed out"));
                    break;
                case HTTPRequestStates.Aborted:
                    task.SetException(new HttpException(HttpExceptionType.Aborted, 0, "aborted"));
                    break;
                default:
                    // Any other end state becomes NetworkError, with the request's exception
                    // message or, failing that, the state's name.
                    task.SetException(new HttpException(HttpExceptionType.NetworkError, 0,
                        request.Exception?.Message ?? request.State.ToString()));
                    break;
            }
        }
    }
}
