// The start: does the engine's part and a game's calls, taken from the arguments in order.
using System;
using EasyUnityLib.Runtime;
using UnityEngine;

XSingleton<EventManager>.Instance.AddListening(EventEnum.Revive, p => Console.WriteLine("Revive: " + p[0]));
SplashyAdManager manager = new GameObject("Ads").AddComponent<SplashyAdManager>();
foreach (string arg in args)
{
    switch (arg)
    {
        case "video-ready":
            Console.WriteLine("IsReadyVedioAd: " + manager.IsReadyVedioAd());
            break;
        case "video":
            manager.ShowVedioAd();
            break;
        case "full-ready":
            Console.WriteLine("IsReadyFullScreenAd: " + manager.IsReadyFullScreenAd());
            break;
        case "full":
            manager.ShowFullScreenAd();
            break;
    }
}
