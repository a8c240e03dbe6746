/*
 * Runs the HandleErrors extension on hand-built responses. It checks which exception type each
 * status code maps to, and whether the message comes from the JSON body or from a fixed text.
 * Every case goes through Handle, so only the status code and body vary between cases.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.WebClient.Http;
using Xunit;

namespace WebClient.Tests
{
    public class ErrorTests
    {
        /// <summary>
        /// A null body becomes empty content because StringContent needs a string. The reason
        /// phrase is blanked, so the expected texts depend only on the status and body.
        /// </summary>
        private static Task Handle(HttpStatusCode status, string body) =>
            new HttpResponseMessage(status) { Content = new StringContent(body ?? string.Empty), ReasonPhrase = string.Empty }.HandleErrors();

        [Fact]
        public async Task BadRequest_WithFieldErrors_GivesValidationFailures_OtherwiseTheBodyAsMessage()
        {
            // A JSON object with string values is read as field errors. Each key becomes a
            // failure's Source and its value the Message, so this body yields exactly one failure.
            var fields = await Assert.ThrowsAsync<ValidationException>(() => Handle(HttpStatusCode.BadRequest, "{\"name\":\"is required\"}"));
            var failure = Assert.Single(fields.Failures);
            Assert.Equal("name", failure.Source);
            Assert.Equal("is required", failure.Message);

            // When a value is not a string (here an array), the raw body is expected as the
            // exception message.
            var plain = await Assert.ThrowsAsync<ValidationException>(() => Handle(HttpStatusCode.BadRequest, "{\"error\":[1]}"));
            Assert.Equal("{\"error\":[1]}", plain.Message);
        }

        [Fact]
        public async Task ForbiddenAndNotFound_GiveTheirExceptions_WithTheServersMessage()
        {
            // The text comes from the body's Message field.
            var forbidden = await Assert.ThrowsAsync<ForbiddenException>(() => Handle(HttpStatusCode.Forbidden, "{\"Message\":\"locked\"}"));
            Assert.Equal("locked", forbidden.Message);
            // With no body, NotFound falls back to a fixed text.
            var notFound = await Assert.ThrowsAsync<NotFoundException>(() => Handle(HttpStatusCode.NotFound, null));
            Assert.Equal("Resource can not be found", notFound.Message);
        }

        [Fact]
        public async Task OtherStatuses_GiveWebApiException_PreferringExceptionMessage()
        {
            // With both Message and ExceptionMessage present, ExceptionMessage "x" wins. The text
            // wraps the status name and number, as in InternalServerError - 500, and the status
            // code is kept on the exception.
            var server = await Assert.ThrowsAsync<WebApiException>(() => Handle(HttpStatusCode.InternalServerError, "{\"Message\":\"m\",\"ExceptionMessage\":\"x\"}"));
            Assert.Equal("An error has occurred (InternalServerError - 500). Message: x", server.Message);
            Assert.Equal(HttpStatusCode.InternalServerError, server.StatusCode);

            // With no body, Conflict gives a fixed description plus "(Conflict - 409)" and no
            // "Message:" part.
            var conflict = await Assert.ThrowsAsync<WebApiException>(() => Handle(HttpStatusCode.Conflict, null));
            Assert.Equal("Conflict in the parameter value or name (Conflict - 409).", conflict.Message);
        }
    }
}
