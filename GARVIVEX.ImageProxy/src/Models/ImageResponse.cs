/*
 * Turns a resolved image request into an HTTP response: UnKnown gives 400, NotFound gives 404, and
 * any other type gives 200 with the image stream as its body.
 */
using System.IO;
using System.Net;
using Microsoft.Azure.Functions.Worker.Http;

namespace GARVIVEX.ImageProxy.Models
{
    public class ImageResponse
    {
        public Stream ImageStream { get; set; }
        public RequestType RequestType { get; set; } = RequestType.UnKnown;

        public HttpResponseData GetHttpResponseData(HttpRequestData req)
        {
            HttpResponseData response;
            if (RequestType == RequestType.UnKnown)
            {
                response = req.CreateResponse(HttpStatusCode.BadRequest);
            }
            else if (RequestType == RequestType.NotFound)
            {
                response = req.CreateResponse(HttpStatusCode.NotFound);
            }
            else
            {
                response = req.CreateResponse(HttpStatusCode.OK);
                response.Body = ImageStream;
                // Content-Type is always image/png, whatever format the fetched stream holds.
                response.Headers.Add("Content-Type", "image/png");
            }

            return response;
        }
    }
}
