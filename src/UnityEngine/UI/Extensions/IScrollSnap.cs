/*
 * Internal scroll-snap contract: change or query the current page, toggle lerping and start a
 * screen change.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    internal interface IScrollSnap
    {
        void ChangePage(int page);

        void SetLerp(bool value);

        int CurrentPage();

        void StartScreenChange();
    }
}
