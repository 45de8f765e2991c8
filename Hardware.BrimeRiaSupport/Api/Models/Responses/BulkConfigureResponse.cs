using System.Collections.Generic;
using System.Linq;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Response object that contains each <see cref="ConfigureRequest" /> and their associated
    ///     <see cref="ConfigureAttemptResponse.Response" />.
    /// </summary>
    public class BulkConfigureResponse:BasicResponse
    {

        /// <summary>
        ///     Initializes a new instance of the bulk configure response object.
        /// </summary>
        /// <param name="statusResponse">
        ///     A parsed status response indicating whether requested operation was successful or on failure a
        ///     specific error.
        /// </param>
        public BulkConfigureResponse(BrimeriaStatusResponse statusResponse):base(statusResponse)
        {
            // Starts empty, so the StatusResponse getter reports the status given here.
            ConfigureAttempts = new List<ConfigureAttemptResponse>();
        }

        /// <summary>
        ///     Gets a list of <see cref="ConfigureAttemptResponse" />.
        /// </summary>
        public List<ConfigureAttemptResponse> ConfigureAttempts { protected set; get; }

        /// <summary>
        ///     Gets a status response object wrapping the first failed <see cref="ConfigureAttempts" /> otherwise
        ///     <see cref="StatusResponse" /> iff no failed <see cref="ConfigureAttempts" />.
        /// </summary>
        public override BrimeriaStatusResponse StatusResponse
        {
            get
            {
                // No attempts (null or empty) reports the status the response was built with.
                if (ConfigureAttempts == null || ConfigureAttempts.Count < 1)
                {
                    return base.StatusResponse;
                }

                // When no attempt has failed, this falls back to a default status, and the check
                // below maps that to the status the response was built with.
                BrimeriaStatusResponse bulkConfigureStatus =
                    GetFailedConfigureAttempt()?.Response.StatusResponse ?? new BrimeriaStatusResponse();

                if(bulkConfigureStatus.StatusCode != BrimeRiaStatusCodes.NO_ERROR)
                    return bulkConfigureStatus;

                return base.StatusResponse;
            }
        }

        /// <summary>
        ///     Find first instance matched from where there are failed configure attempts.
        /// </summary>
        /// <returns>The first failed configure attemp or <c>null</c> if nonle.</returns>
        public ConfigureAttemptResponse GetFailedConfigureAttempt()
        {
            // Returns the first failure in list order. Throws if an attempt's Response or its
            // StatusResponse is null.
            return ConfigureAttempts.FirstOrDefault(c=>c.Response.StatusResponse.StatusCode !=
                                                           BrimeRiaStatusCodes.NO_ERROR);
        }
     }

    /// <summary>
    ///     Represents a configure request and it's associated response.
    /// </summary>
    /// <seealso cref="BulkConfigureResponse" />
    public class ConfigureAttemptResponse
    {
        /// <summary>
        ///     Initiailzes a new instance of a configure attempt object.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public ConfigureAttemptResponse(ConfigureRequest request, BasicResponse response)
        {
            Request = request;
            Response = response;
        }

        /// <summary>
        ///     Gets the request sent to the M3W.
        /// </summary>
        public ConfigureRequest Request { protected set; get; }

        /// <summary>
        ///     Gets responde object from the M3W.
        /// </summary>
        public BasicResponse Response { protected set; get; }
    }
}
