/*
 * Tracks one client session by id together with the WCF operation contexts gathered for it, so
 * that every channel can be closed together at the end.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ExplorerService.Common
{
    public class ClientSession 
    {
        public ClientSession()
        {
            SessionOperationContexts = new List<OperationContext>();
        }
        public Guid SessionId { get; set; }
        public List<OperationContext> SessionOperationContexts { get; private set; }

        /// <summary>
        /// Closes the channel of each stored context and then empties the list.
        /// </summary>
        public void TerminateServices()
        {
            // Looping over an array copy lets the list be cleared inside the loop without breaking
            // the enumeration.
            OperationContext[] sessionContexts = SessionOperationContexts.ToArray();

            foreach (var operationContext in sessionContexts)
            {
                try
                {
                    if (operationContext != null && operationContext.Channel != null)
                    {
                        operationContext.Channel.Close();
                    }
                }
                catch { }
                SessionOperationContexts.Clear();
            }
        }
    }
}
