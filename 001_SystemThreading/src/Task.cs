/*
 * Stores a caller-supplied function that returns an authentication result, without calling it.
 */
using System;

namespace System.Threading
{
    class Task
    {
        Func<Microsoft.Identity.Client.AuthenticationResult> acquireToken;
        public Task(Func<Microsoft.Identity.Client.AuthenticationResult> acquireToken)
        {
            // A null delegate is stored as given, since no check is made here.
            this.acquireToken = acquireToken;
        }
    }
}
