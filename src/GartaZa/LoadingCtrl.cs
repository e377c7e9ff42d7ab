/*
 * Keeps a static handle to the loading controller: OnInit stores the current instance in Instance
 * and OnDispose resets it to null, so callers see null both before init and after dispose.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Security.Cryptography;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = System.Random;
/// <summary>
/// 优化界面
/// </summary>
namespace GartaZa
{
    public class LoadingCtrl : BaseCtrl
    {
        LoadingModel model;

        public static LoadingCtrl Instance { get; private set; }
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
