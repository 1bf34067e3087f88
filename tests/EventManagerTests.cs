/*
 * Checks that EventManager hands the same EventParams object to every listener of an event. Two
 * listeners go on the process-wide instance, one SendListening call reaches both, and the values
 * read back by index keep the order they were added in.
 */
using System.Collections.Generic;
using EasyUnityLib.Runtime;
using Xunit;

[Collection("Process")]
public class EventManagerTests
{
    [Fact]
    public void SendListeningHandsEveryReviveListenerTheAddedParamsInOrder()
    {
        EventParams sent = new EventParams();
        // Listeners added by SplashyAdManagerTests stay registered on the shared EventManager and
        // cast p[0] to AdResult. An AdResult first value keeps them from throwing if they were
        // added before this send.
        sent.Add(AdResult.SkiPed);
        sent.Add("second");
        List<EventParams> first = new List<EventParams>();
        List<EventParams> second = new List<EventParams>();
        XSingleton<EventManager>.Instance.AddListening(EventEnum.Revive, first.Add);
        XSingleton<EventManager>.Instance.AddListening(EventEnum.Revive, second.Add);

        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, sent);

        Assert.Same(sent, Assert.Single(first));
        Assert.Same(sent, Assert.Single(second));
        Assert.Equal(AdResult.SkiPed, sent[0]);
        Assert.Equal("second", sent[1]);
    }
}
