/*
 * Thrown by AppNotifier.ShowFeatureUnavailable when ThrowOnRestrictedFeature is set, recording
 * which feature was blocked.
 */
using System;
using WelreLio.Common.Models;

namespace WelreLio.Common;

public class FeatureRestrictedException : Exception
{
    public RestrictedFeature Feature { get; private set; }

    public FeatureRestrictedException(RestrictedFeature feature)
    {
        Feature = feature;
    }
}
