/*
 * SDK contract: initialise with an API key, with events for success and for failure.
 */
using System;

namespace Tutela {
public interface ITutelaSDK
{
    void InitializeWithApiKey(string apiKey);
    event EventHandler Initialized;
    event EventHandler<FailedToInitializeEventArgs> FailedToInitialize;
}
}
