/*
 * Body of a REST error response: a nullable reason, a processedNonStrict flag, and an
 * AbstractAppResponseObject payload that may be null, with no logic.
 */
using com.jalvaria.core.dto.app.response;
using System.Xml.Serialization;

namespace com.jalvaria.core.exception.rest.annotation
{
    public class RestExceptionResponseBody
    {
        public RestExceptionReason? reason { get; set; }
        public bool processedNonStrict { get; set; }
        public AbstractAppResponseObject responseObject { get; set; }
    }
}
