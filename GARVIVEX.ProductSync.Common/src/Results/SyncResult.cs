/*
 * Collects the ids of entities that a synchronization created, updated or deleted. TrackUpdate
 * sends an id to the created or updated list by its isNew flag, and the count properties read the
 * list sizes each time they are called.
 */
using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Results
{
    public class SyncResult
    {
        /// <summary>
        /// All three lists start empty rather than null, so callers can AddRange or count without
        /// null checks.
        /// </summary>
        public SyncResult()
        {
            CreatedEntityIds = new List<long>();
            UpdatedEntityIds = new List<long>();
            DeletedEntityIds = new List<long>();
        }

        public List<long> CreatedEntityIds { get; set; }
        public List<long> UpdatedEntityIds { get; set; }
        public List<long> DeletedEntityIds { get; set; }

        public int NumberOfEntitiesCreated => CreatedEntityIds.Count;
        public int NumberOfEntitiesUpdated => UpdatedEntityIds.Count;

        public void TrackUpdate(bool isNew, long item)
        {
            if (isNew)
                CreatedEntityIds.Add(item);
            else
                UpdatedEntityIds.Add(item);
        }

        public void TrackDelete(long item)
        {
            DeletedEntityIds.Add(item);
        }
    }
}
