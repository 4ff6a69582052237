/*
 * Contract for showing and dismissing an Alert on a platform, registering a dismiss callback and
 * receiving named string events.
 */
using System;

namespace PaperPlaneTools
{
    public interface IAlertPlatformAdapter
    {
        void SetOnDismiss(Action action);
        void Show(Alert alert);
        void Dismiss();

        void HandleEvent(string name, string value);
    }
}
