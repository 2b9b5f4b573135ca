/*
 * Server-side record of one application session: its id, the application's reported details,
 * whether it has started, creation/start/expiry times and a lock flag.
 */
using System;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common
{
    public class ApplicationSession
    {
        public Guid SessionId { get; set; }        
        public ApplicationInformation Information { get; set; }
        public bool SessionStarted { get; set; }
        public DateTime SessionCreateTime { get; set; }
        public DateTime? SessionStartTime { get; set; }
        public DateTime SessionExpireTime { get; set; }
        public bool Locked { get; set; }
    }
}
