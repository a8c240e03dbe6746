/*
 * Tracks a package import that runs as two server jobs: a fetch job, whose id is known at
 * construction, and an import job found only after the fetch completes. WaitForFetchAsync polls
 * the fetch job to completion, then searches for the matching import job and stores its id;
 * WaitForImportAsync needs that id and polls the import job the same way. Polling reloads the job
 * until its state is Completed and then requires the condition Success; failures reach the caller
 * wrapped in SdkException.
 */
using Polly;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Filters;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Package;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Exceptions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Package
{
    [ExcludeFromCodeCoverage]
    internal class PackageImportResponse : IPackageImportResponse
    {
        private readonly IMClient _client;

        public long FetchJobId { get; }
        /// <summary>
        /// Null until WaitForFetchAsync finds a matching import job; it stays null when no match
        /// exists, which makes WaitForImportAsync throw.
        /// </summary>
        public long? ImportJobId { get; private set; }

        public PackageImportResponse(long fetchJobId, IMClient client)
        {
            FetchJobId = fetchJobId;
            _client = client;
        }

        public async Task WaitForFetchAsync(TimeSpan timeout, TimeSpan? pollingInterval = null)
        {
            try
            {
                var result = await PollTillSuccessOrTimeout(pollingInterval, FetchJobId, Policy.TimeoutAsync(timeout)).ConfigureAwait(false);
                ImportJobId = await GetImportJobId(result?.Result).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new SdkException("Operation failed.", ex);
            }
        }

        public async Task WaitForImportAsync(TimeSpan timeout, TimeSpan? pollingInterval = null)
        {
            // The check sits outside the try block, so a missing id surfaces as
            // InvalidOperationException, not wrapped in SdkException.
            if (!ImportJobId.HasValue)
                throw new InvalidOperationException("Import job id unknown. Call WaitForFetchAsync first.");

            try
            {
                await PollTillSuccessOrTimeout(pollingInterval, ImportJobId.Value, Policy.TimeoutAsync(timeout)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new SdkException("Operation failed.", ex);
            }
        }

        private async Task<PolicyResult<IEntity>> PollTillSuccessOrTimeout(TimeSpan? pollingInterval, long jobId, IAsyncPolicy policy = null)
        {
            // Retries while Job.State differs from Completed, waiting pollingInterval between
            // loads, or one second when none is given; with no outer policy it retries without
            // end.
            var pollingPolicy = Policy.HandleResult<IEntity>(wrapper => wrapper.GetPropertyValue<string>("Job.State") != "Completed")
                                      .WaitAndRetryForeverAsync(i => pollingInterval ?? TimeSpan.FromSeconds(1));

            var loadConfiguration = new EntityLoadConfiguration(
                CultureLoadOption.None,
                new PropertyLoadOption("Job.State", "Job.Condition", "Job.StateDescription"),
                new RelationLoadOption("JobToJobDescription"));

            PolicyResult<IEntity> result;
            if (policy != null)
            {
                // The timeout wraps the polling policy, so it bounds the whole loop rather than
                // one load; ExecuteAndCapture records an exception as a Failure outcome instead of
                // throwing it.
                result = await policy.WrapAsync(pollingPolicy).ExecuteAndCaptureAsync(() => _client.Entities.GetAsync(jobId, loadConfiguration)).ConfigureAwait(false);
            }
            else
            {
                result = await pollingPolicy.ExecuteAndCaptureAsync(() => _client.Entities.GetAsync(jobId, loadConfiguration)).ConfigureAwait(false);
            }

            ValidateOutcome(result);
            return result;
        }

        private void ValidateOutcome(PolicyResult<IEntity> result)
        {
            if (result.Outcome == OutcomeType.Failure)
                throw result.FinalException;

            // Reached only once the state is Completed; any condition other than Success still
            // counts as a failure, reported with the job's state description.
            if (result.Result.GetPropertyValue<string>("Job.Condition") != "Success")
                throw new Exception($"Job '{FetchJobId}' failed: {result.Result.GetPropertyValue("Job.StateDescription")}");
        }

        private async Task<long?> GetImportJobId(IEntity fetchJob)
        {
            if (fetchJob == null)
                return null;

            var assetId = fetchJob.GetRelation<IParentToOneChildRelation>("JobToJobDescription").Child;
            var query = new Query
            {
                Filter = new CompositeQueryFilter()
                {
                    Children = new QueryFilter[]
                    {
                        new DefinitionQueryFilter()
                        {
                            Name = "M.Job"
                        },
                        new PropertyQueryFilter()
                        {
                            Property = "Job.Type",
                            Value = "Import"
                        },
                        new CreatedOnQueryFilter()
                        {
                            Operator = ComparisonOperator.Gte,
                            Value = fetchJob.CreatedOn.Value
                        },
                    }
                }
            };
            var ids = await _client.Querying.QueryIdsAsync(query).ConfigureAwait(false);

            var loadConfiguration = new EntityLoadConfiguration(
                CultureLoadOption.None,
                PropertyLoadOption.None,
                new RelationLoadOption("JobToJobDescription"));
            // Candidates are Import jobs created at or after the fetch job, loaded one at a time;
            // the first whose description child matches the fetch job's wins, e.g. a fetch child
            // of 42 with candidates 10→7 and 11→42 gives 11. No match returns null.
            foreach (var id in ids.Items)
            {
                var entity = await _client.Entities.GetAsync(id, loadConfiguration).ConfigureAwait(false);
                if (entity.GetRelation<IParentToOneChildRelation>("JobToJobDescription").Child == assetId)
                {
                    return entity.Id;
                }
            }

            return null;
        }
    }
}
