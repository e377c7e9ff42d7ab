/*
 * Holds no data for its window. Its init and dispose overrides have empty bodies, so this model
 * sets nothing up and releases nothing.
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
    public class LiveUnlockModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {

        }
        

    }

}
