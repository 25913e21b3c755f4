using System;
using System.Collections.Generic;
using OBTAVEL.ADS;

/// <summary>
/// Keeps every network's ready state per ad source, fed by the providers' interstitial and rewarded
/// events, and reports each change. The Google networks are commercial; there are no home (house) ones.
/// </summary>
public static class AdEventsListener
{
    public enum EventSource { INTER_HOME, INTER_COMMERCE, REWARDED_HOME, REWARDED_COMMERCE }

    /// <summary> Network name, source, ready. </summary>
    public static event Action<string, EventSource, bool> OnAdEvent;

    private static readonly Dictionary<EventSource, Dictionary<string, bool>> ready = new Dictionary<EventSource, Dictionary<string, bool>>();

    /// <summary> A copy of the ready state by network name; empty while no network reported. </summary>
    public static Dictionary<string, bool> GetAdReady(EventSource source)
    {
        Dictionary<string, bool> nets;
        return ready.TryGetValue(source, out nets) ? new Dictionary<string, bool>(nets) : new Dictionary<string, bool>();
    }

    internal static void Listen(IAdProvider provider)
    {
        provider.OnInterstitialEvent += (net, state) => SetReady(net.ToString(), EventSource.INTER_COMMERCE, state);
        provider.OnRewardedEvent += (net, state) => SetReady(net.ToString(), EventSource.REWARDED_COMMERCE, state);
    }

    private static void SetReady(string net, EventSource source, bool state)
    {
        Dictionary<string, bool> nets;
        if (!ready.TryGetValue(source, out nets))
            ready.Add(source, nets = new Dictionary<string, bool>());
        nets[net] = state;
        if (OnAdEvent != null) OnAdEvent(net, source, state);
    }
}
