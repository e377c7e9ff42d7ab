/*
 * Keeps a static handle to the live-detail controller: OnInit stores the current instance in
 * Instance and OnDispose sets it back to null, so Instance is null before init and after dispose.
 */
using System;
using System.Net.Sockets;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
/// <summary>
/// 直播解锁
/// </summary>
namespace GartaZa
{
    public class LiveDetailCtrl : BaseCtrl
    {
        LiveDetailModel model;

        public static LiveDetailCtrl Instance { get; private set; }
        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }

    }
}
