/*
 * Exception that records which restricted feature was requested; UserInteractionHub throws it when
 * ThrowOnUnavailableFeature is set.
 */
using System;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class FeatureUnavailableException : Exception
{
    public FeatureUnavailableException(WelreLio.Common.Models.RestrictedFeature feature)
    {
        Feature = feature;
    }

    public WelreLio.Common.Models.RestrictedFeature Feature { get; private set; }
}
}
