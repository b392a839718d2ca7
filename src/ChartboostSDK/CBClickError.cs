/*
 * Four click error kinds, each fixed to an explicit integer value.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3
    }
}
