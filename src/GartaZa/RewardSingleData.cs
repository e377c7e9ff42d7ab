/*
 * Represents one reward: item id, amount, rate and multiplier (each set to 1 when zero), origin,
 * index and the start and end points of a fly animation. Only the coins, gold coins and ticket ids
 * count as flyable. InitFlyPosition fills positions left at zero from the FairyGUI root and the
 * item's UI.
 */
using UnityEngine;
using FairyGUI;
using System;

namespace GartaZa
{
    public class RewardSingleData
    {
        public int id;
        public int type;
        public decimal value;
        public decimal multiRate;
        public decimal rate;
        public RewardOrigin origin;
        public Vector2 startPosition;
        public Vector2 endPosition;

        public int index;

        public decimal GetTotalValue()
        {
            // Multiplies amount by rate and rounds to 2 decimals with Math.Round's default to-even
            // mode. For example, 3 × 1.005 = 3.015 becomes 3.02.
            var sum = Math.Round(value * rate, 2);
            return sum;
        }

        public RewardSingleData(int id, decimal value, RewardOrigin origin, int index = 0)
        {
            this.id = id;
            this.value = value;
            this.origin = origin;
            this.index = index;
            // rate and multiRate are still 0 when this runs from the constructor, so both always
            // start at 1.
            InitData();
        }

        void InitData()
        {
            InitRate();
            InitMultiRate();
        }

        void InitRate()
        {
            if (rate == 0)
            {
                rate = 1;
            }
        }

        void InitMultiRate()
        {
            if (multiRate == 0)
            {
                multiRate = 1;
            }
        }

        public void InitFlyPosition()
        {
            InitStartPosition();
            InitEndPosition();
        }

        private void InitStartPosition()
        {
            // A zero vector counts as unset, and the default start is the centre of the FairyGUI
            // root.
            if (startPosition == Vector2.zero)
            {
                startPosition = GRoot.inst.size / 2;
            }
        }

        private void InitEndPosition()
        {
            // Skipped for id 0. The end is the centre of the item UI's child at index 1, converted
            // to root coordinates; if that UI or child is missing, endPosition stays zero.
            if (endPosition == Vector2.zero && id != 0)
            {
                var itemUI = GameHelper.GetItemUI(id);
                var realImgUI = itemUI?.GetChildAt(1);
                if (realImgUI != null)
                {
                    endPosition = itemUI.LocalToRoot((Vector2)realImgUI.position + realImgUI.size / 2f, GRoot.inst);
                }
            }
        }

        public bool IsCanFly()
        {
            return IsCanFly(id);
        }
        
        public static bool IsCanFly(int id)
        {
            return id == (int) RewardIdType.Coins
                   || id == (int) RewardIdType.GoldCoins
                   || id == (int) RewardIdType.Ticket;
        }
    }
}
