/*
 * Model that holds no data. Its init and dispose overrides and its listener add and remove
 * overrides all have empty bodies, so it subscribes to no messages.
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
namespace GartaZa
{
    public class LuckyPackModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {

        }

        protected override void RemoveListener()
        {
            
        }
    }
}
