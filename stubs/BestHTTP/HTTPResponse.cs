// Stands in for BestHTTP's HTTPResponse: status, message, body and headers of a finished request.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private string dataAsText;

        public int StatusCode { get; internal set; }

        public string Message { get; internal set; }

        public byte[] Data { get; internal set; }

        /// <summary>
        /// Header names are lower-case; a header may carry several values.
        /// </summary>
        public Dictionary<string, List<string>> Headers { get; } = new Dictionary<string, List<string>>();

        public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;

        public string DataAsText
        {
            get
            {
                if (Data == null)
                {
                    return string.Empty;
                }

                return dataAsText ??= Encoding.UTF8.GetString(Data);
            }
        }

        internal void AddHeader(string name, IEnumerable<string> values)
        {
            string key = name.ToLowerInvariant();
            if (!Headers.TryGetValue(key, out var list))
            {
                list = new List<string>();
                Headers.Add(key, list);
            }

            list.AddRange(values);
        }
    }
}
