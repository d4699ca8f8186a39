// Stands in for BestHTTP's HTTPRequest: the request is carried out by System.Net.Http on a
// background task, and its callback runs on the main loop (see HTTPUpdateDelegator).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    public sealed class HTTPRequest
    {
        /// <summary>
        /// One 60-second Timeout here covers connecting and the whole exchange, and any
        /// cancellation ends as TimedOut; BestHTTP keeps a separate ConnectTimeout of 20 seconds by
        /// default beside its 60-second Timeout and reports a failed connect as ConnectionTimedOut,
        /// which this stub never sets.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public Uri Uri { get; }

        public HTTPMethods MethodType { get; }

        public OnRequestFinishedDelegate Callback { get; set; }

        public HTTPRequestStates State { get; internal set; } = HTTPRequestStates.Initial;

        public Exception Exception { get; internal set; }

        public HTTPResponse Response { get; internal set; }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = value;
        }

        /// <summary>
        /// Must be called on the main thread: the callback comes back there on a later frame.
        /// </summary>
        public HTTPRequest Send()
        {
            HTTPUpdateDelegator.CheckInstance();
            State = HTTPRequestStates.Queued;
            Task.Run(Process);
            return this;
        }

        private async Task Process()
        {
            State = HTTPRequestStates.Processing;
            try
            {
                using (var message = CreateMessage())
                using (var reply = await client.SendAsync(message))
                {
                    var response = new HTTPResponse
                    {
                        StatusCode = (int)reply.StatusCode,
                        Message = reply.ReasonPhrase ?? string.Empty,
                        Data = await reply.Content.ReadAsByteArrayAsync()
                    };
                    foreach (var header in reply.Headers)
                    {
                        response.AddHeader(header.Key, header.Value);
                    }

                    foreach (var header in reply.Content.Headers)
                    {
                        response.AddHeader(header.Key, header.Value);
                    }

                    Response = response;
                    State = HTTPRequestStates.Finished;
                }
            }
            catch (TaskCanceledException e)
            {
                Exception = e;
                State = HTTPRequestStates.TimedOut;
            }
            catch (Exception e)
            {
                Exception = e;
                State = HTTPRequestStates.Error;
            }

            HTTPUpdateDelegator.Finished.Enqueue(this);
        }

        private HttpRequestMessage CreateMessage()
        {
            var uri = Uri;
            HttpContent content = null;
            if (fields.Count > 0)
            {
                if (MethodType == HTTPMethods.Get || MethodType == HTTPMethods.Head)
                {
                    var builder = new UriBuilder(uri);
                    string query = string.Join("&", fields.Select(f =>
                        Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
                    string old = builder.Query.TrimStart('?');
                    builder.Query = string.IsNullOrEmpty(old) ? query : old + "&" + query;
                    uri = builder.Uri;
                }
                else
                {
                    content = new FormUrlEncodedContent(fields);
                }
            }

            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), uri)
            {
                Content = content
            };
            foreach (var header in headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    message.Content ??= new ByteArrayContent(Array.Empty<byte>());
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return message;
        }
    }
}
