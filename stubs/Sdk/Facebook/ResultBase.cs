// Stands in for the Facebook SDK's ResultBase: an answer with its error, parsed dictionary and raw JSON text.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity
{
    internal abstract class ResultBase : IResult
    {
        protected ResultBase(IDictionary<string, object> resultDictionary, string error, bool cancelled)
        {
            ResultDictionary = resultDictionary;
            Error = error;
            Cancelled = cancelled;
            RawResult = resultDictionary != null ? JsonConvert.SerializeObject(resultDictionary) : null;
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }
    }
}
