/*
 * Reports whether an alert was handled through isSuccess. The error constructor sets only Error,
 * so isSuccess stays false.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using ProtoBuf;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioAlertResponse : GrpcResponse
    {
        public TwilioAlertResponse()
        {
        }

        public TwilioAlertResponse(GrpcError grpcError)
        {
            Error = grpcError;
        }

        [DataMember(Order = 1)]
        public bool isSuccess { get; set; }

        /// <summary>
        /// Error is tag 2 on the wire but is ignored by JSON serialization.
        /// </summary>
        [JsonIgnore][DataMember(Order = 2)]
        public override GrpcError? Error { get; set; }
    }
}
