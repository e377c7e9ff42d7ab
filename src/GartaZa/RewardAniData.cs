/*
 * Holds one reward's counting state and drains it frame by frame. Each Updata call takes a slice
 * of CoinSum from AddCoinSum and reports that slice through UpdataCb; the slice is sized so the
 * whole amount drains in coinAddTime seconds. After the remainder reaches zero, the next call
 * fires EndEventCb once. UICloseEvent and Dispose let the owner notify the subscribers and then
 * drop them.
 */
using System;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class RewardAniData : IDisposable
    {
        /// <summary>
        /// 数量 
        /// </summary>
        public float CoinSum;
        /// <summary>
        /// 当前添加的金额 
        /// </summary>
        public float AddCoinSum;

        /// <summary>
        /// 奖励id
        /// </summary>
        public int RewardId;

        /// <summary>
        /// 目标位置
        /// </summary>
        public Vector2 target;

        /// <summary>
        /// 原始位置
        /// </summary>
        public Vector2 origin;

        public Vector2 center;
        
        /// <summary>
        /// 添加数量移动的时长
        /// </summary>
        private float coinAddTime = 0.45f;

        /// <summary>
        /// 是否播放音频
        /// </summary>
        public bool IsPlayAudio;


        public event Action<float> UpdataCb;
        public event Action EndEventCb;
        public event Action UICloseEventCb;
        

        public RewardAniData(int id, float sum, Vector2 starPot = default, Vector2 tar = default)
        {
            RewardId = id;
            CoinSum = sum;
            origin = starPot;
            target = tar;
            // AddCoinSum starts at the full amount and only counts down toward zero.
            AddCoinSum = CoinSum;
        }
        
        public void Updata()
        {
            // Example: with CoinSum 90 and a 0.015 s frame, the slice is 90 * 0.015 / 0.45 = 3, so
            // the amount drains in about 30 frames.
            float deltaNum = CoinSum * Time.deltaTime / coinAddTime;
            if (AddCoinSum >= deltaNum)
            {
                AddCoinSum = AddCoinSum - deltaNum;
                UpdataCb?.Invoke(deltaNum);
            }
            else
            {
                //同一帧时间可能接近0
                if (AddCoinSum > 0)
                {
                    // A remainder smaller than one slice is reported whole, so the slices reported
                    // add up exactly to CoinSum.
                    UpdataCb?.Invoke(AddCoinSum);
                    AddCoinSum = 0;
                }
                else
                {
                    // Reached on every call once AddCoinSum is zero, but EndEvent nulls its
                    // handler, so only the first of these calls notifies anyone.
                    EndEvent();
                }
            }
        }
        
        public void EndEvent()
        {
            EndEventCb?.Invoke();
            EndEventCb = null;
        }
        
        public void UICloseEvent()
        {
            UICloseEventCb?.Invoke();
        }


        public void Dispose()
        {
            UpdataCb = null;
            EndEventCb = null;
            UICloseEventCb = null;
        }
    }
}
