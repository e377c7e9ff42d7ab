/*
 * Collects reward entries, merging entries that share an id by adding their values. It also
 * carries a display type, condition, single flag and ctRate for callers, plus a multicast
 * completion callback. Every callback added through AddCompleted runs on each OnCompleted call and
 * stays registered afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GartaZa
{
    
    public class RewardData
    {
        private List<RewardSingleData> rewardDataList;

        public RewardDisplayType displayType;
        public RewardCondition condition;
        
        private Action<bool> mOnCompleted;

        public bool isSingle;
        
        public decimal ctRate;

        public RewardData()
        {
            InitData();
        }
        
        public void AddCompleted(Action<bool> onCompleted)
        {
            mOnCompleted += onCompleted;
        }
        
        public void OnCompleted(bool isSuccess = true)
        {
            mOnCompleted?.Invoke(isSuccess);
        }
        
        /// <summary>
        /// Example: adding id 5 with value 10 and then id 5 with value 3 leaves one entry of 13. In
        /// that case the existing entry is changed and the second object is not stored, so later
        /// edits to it have no effect.
        /// </summary>
        public void AddReward(RewardSingleData rewardSingleData)
        {
            if (rewardDataList == null)
            {
                rewardDataList = new List<RewardSingleData>();
            }
            var isSuccess = true;
            var findList = rewardDataList.Where(data => data.id == rewardSingleData.id);
            foreach (var findData in findList)
            {
                if (findData != null)
                {
                    findData.value += rewardSingleData.value;
                    isSuccess = false;
                    break;
                }
            }
            if(isSuccess)
            {
                rewardDataList.Add(rewardSingleData);
            }
        }

        /// <summary>
        /// Called from the constructor, where the list is still null, so the Clear branch is not
        /// reached from there.
        /// </summary>
        void InitData()
        {
            if (rewardDataList != null)
            {
                rewardDataList.Clear();
                return;
            }
            rewardDataList = new List<RewardSingleData>();
        }

        public List<RewardSingleData> GetRewardDataList()
        {
            return rewardDataList;
        }

        /// <summary>
        /// Counts only entries whose id is coins, gold coins or ticket, via
        /// RewardSingleData.IsCanFly.
        /// </summary>
        public int GetRewardFlyCount()
        {
            return GetRewardDataList().Count(rewardSingleData => rewardSingleData.IsCanFly());
        }
    }
}
