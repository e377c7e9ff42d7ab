/*
 * Drives a per-frame count-up of one reward's total. Each Update hands UpdateCb a slice sized so
 * the whole total is spent over about 0.45 seconds, then hands over the leftover. The next call
 * runs EndEventCb once and stops. Callers must call Update every frame, and Dispose clears all
 * three callbacks.
 */
using System;

namespace GartaZa
{
    public class RewardDisplayData
    {
        public RewardSingleData rewardSingleData;

        public event Action<decimal> UpdateCb;

        public event Action EndEventCb;
        
        public event Action UICloseEventCb;

        private decimal coinAddTime = 0.45m;
        
        public bool isPlayAudio;
        public string audioName;
        public bool isNeedFly = false;
        public bool isNeedValueChange = false;
        public bool isSingle;

        private decimal showValue;
        private decimal showAddValue;

        private bool isCompleted;

        public RewardDisplayData(RewardSingleData rewardSingleData)
        {
            this.rewardSingleData = rewardSingleData;
            showValue = rewardSingleData.GetTotalValue();
            showAddValue = showValue;
        }

        public void SetUpdate(Action<decimal> updateCb)
        {
            // Replaces any earlier update callback instead of adding to it.
            UpdateCb = updateCb;
        }
        
        public void Update()
        {
            if (isCompleted)
            {
                return;
            }

            // Example: a total of 9 with deltaTime 0.05 gives 9 × 0.05 / 0.45 = 1 per frame. After
            // nine frames the remaining value is 0, and the tenth call ends.
            var showAddFrame = showValue * Convert.ToDecimal(UnityEngine.Time.deltaTime) / coinAddTime;
            if (showAddValue > 0 && showAddValue >= showAddFrame)
            {
                showAddValue -= showAddFrame;
                // When isNeedValueChange is false, slices are still used up and the end still
                // fires, but UpdateCb is never called.
                if (isNeedValueChange)
                {
                    UpdateCb?.Invoke(showAddFrame);
                }
                return;
            }

            if (showAddValue > 0)
            {
                if (isNeedValueChange)
                {
                    UpdateCb?.Invoke(showAddValue);
                }
                showAddValue = 0;
            }
            else
            {
                // A total of zero or below reaches this branch on the first Update and ends at
                // once.
                EndEvent();
            }
        }

        public void SetUpdateComplete(Action endEventCb)
        {
            EndEventCb = endEventCb;
        }
        
        public void EndEvent()
        {
            EndEventCb?.Invoke();
            EndEventCb = null;
            // Once completed, every later Update returns immediately, and clearing EndEventCb
            // keeps it from running twice.
            isCompleted = true;
        }

        public void UICloseEvent()
        {
            UICloseEventCb?.Invoke();
        }

        public void Dispose()
        {
            UpdateCb = null;
            EndEventCb = null;
            UICloseEventCb = null;
        }
    }
}
