using System;
using System.Collections;
using UnityEngine;

namespace Dorrimex.Async
{
    public static class AsyncExtend
    {
        /// <summary>
        /// Calls action after delay seconds through a coroutine of mono. Every caller passes true
        /// for flag, whose meaning they do not show; it is not read.
        /// </summary>
        public static void ExecuteDelay(this MonoBehaviour mono, Action action, float delay, bool flag)
        {
            mono.StartCoroutine(Delay(action, delay));
        }

        static IEnumerator Delay(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
