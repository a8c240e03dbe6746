/*
 * Exercises the image proxy helpers. One builds a regex from a URL template that it reads out of
 * JSON through a JSON path. One retries an async operation only when it throws a chosen exception
 * type. One joins several GraphQL error messages. The retry tests pass TimeSpan.Zero as the delay
 * so they run without waiting, and they count the calls to see how many attempts were made.
 */
using System;
using System.Threading.Tasks;
using GARVIVEX.ImageProxy.Exceptions;
using GARVIVEX.ImageProxy.Helpers;
using GraphQL;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ImageProxy.Tests
{
    public class HelperTests
    {
        [Theory]
        [InlineData("AB.C-red_012.jpg", "AB.C")]
        [InlineData("ABC-red_12.jpg", null)]
        [InlineData("ABC-red_012xjpg", null)]
        public void Url_pattern_captures_product_and_three_digit_sequence(string file, string productNumber)
        {
            // By the cases above, the {SequenceNumber} placeholder needs exactly three digits, so
            // "12" fails. The dot before jpg is matched literally, so "012xjpg" fails. "AB.C"
            // shows that the product part may itself hold a dot.
            var regex = RegexHelper.GetRegexPattern(JObject.Parse(@"{""Url"": ""/products/{ProductNumber}-{Colour}_{SequenceNumber}.jpg""}"), "$.Url");
            var match = regex.Match(file);

            Assert.Equal(productNumber != null, match.Success);
            if (match.Success)
            {
                // The group names are camel case although the template placeholders are Pascal
                // case.
                Assert.Equal(productNumber, match.Groups["productNumber"].Value);
                Assert.Equal("012", match.Groups["sequenceNumber"].Value);
            }
        }

        [Fact]
        public void Missing_pattern_gives_no_regex()
        {
            // A template of only whitespace gives null, not a regex.
            Assert.Null(RegexHelper.GetRegexPattern(JObject.Parse(@"{""Url"": "" ""}"), "$.Url"));
        }

        [Fact]
        public async Task Retry_runs_again_until_the_operation_succeeds()
        {
            var calls = 0;
            // Worked trace: calls 1 and 2 throw, and call 3 returns a completed task. So three
            // attempts are allowed and all three are used.
            await RetryHelper.RetryOnException<InvalidOperationException>(NullLogger.Instance, 3, TimeSpan.Zero, () =>
                ++calls < 3 ? throw new InvalidOperationException() : Task.CompletedTask);

            Assert.Equal(3, calls);
        }

        [Fact]
        public async Task Retry_rethrows_after_the_last_attempt()
        {
            var calls = 0;
            var thrown = new InvalidOperationException("last");
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() =>
                RetryHelper.RetryOnException<InvalidOperationException>(NullLogger.Instance, 2, TimeSpan.Zero, () => { calls++; throw thrown; }));

            Assert.Same(thrown, error);
            Assert.Equal(2, calls);
        }

        [Fact]
        public async Task Retry_does_not_retry_other_exceptions()
        {
            var calls = 0;
            await Assert.ThrowsAsync<ArgumentException>(() =>
                RetryHelper.RetryOnException<InvalidOperationException>(NullLogger.Instance, 3, TimeSpan.Zero, () => { calls++; throw new ArgumentException(); }));

            Assert.Equal(1, calls);
        }

        [Fact]
        public void Several_GraphQL_errors_give_one_message_per_line()
        {
            var error = new GraphQLException(new[] { new GraphQLError { Message = "a" }, new GraphQLError { Message = "b" } });

            // The messages are joined with Environment.NewLine, so the expected text depends on
            // the platform.
            Assert.Equal("a" + Environment.NewLine + "b", error.Message);
        }
    }
}
