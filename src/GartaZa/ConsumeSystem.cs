/*
 * Checks and optionally spends the balances for item ids 101 (DataMgr.Coin) and 102
 * (DataMgr.Ticket) through a dispatcher round trip. The static Consume and CheckItem overloads
 * pack ids and amounts into a pooled ConsumeVal and dispatch it as CtrlMsg.ConsumeResources.
 * OnConsumeResources, registered by Init, tests each entry against DataMgr and deducts only when
 * every entry passes and isConsume is set. It then reports the outcome through onfinish and
 * returns the ConsumeVal to its pool. CheckItem is Consume with isConsume false, so it only
 * reports whether the player can afford the amounts.
 */
using PrivoVel.Common.Base;
using System;
using UnityEngine;

namespace GartaZa
{
    public class ConsumeSystem : BaseSystem
    {
        /// <summary>
        /// Init must run, which this constructor does by default, or requests dispatched by the
        /// static methods reach no handler in this class.
        /// </summary>
        public ConsumeSystem(bool isAutoInit = true)
        {
            if (isAutoInit)
                Init();
        }
        
        public sealed override void Init()
        {
            // The base setup runs before the listener is registered.
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.ConsumeResources,OnConsumeResources);
        }

        private void OnConsumeResources(object obj)
        {
            ConsumeVal val = (ConsumeVal) obj;
            // Counts the entries the current balances cover. An id other than 101 or 102 matches
            // no case and never counts, so it makes the whole request fail. An empty list counts 0
            // of 0 and succeeds.
            int canConsumeNum = 0;
            for (int i = 0; i < val.ItemId.Count; i++)
            {
                int id = val.ItemId[i];
                decimal sumVal = val.ItemVal[i];
                switch (id)
                {
                    case 101:
                        if (sumVal <= DataMgr.Coin.Value)
                        {
                            canConsumeNum++;
                        }
                        else
                        {
                            // Each short entry shows its own tip, also in check-only mode, so two
                            // short items show two tips.
                            GameHelper.ShowTips("No enough");
                        }

                        break;
                    case 102:
                        if (sumVal <= DataMgr.Ticket.Value)
                        {
                            canConsumeNum++;
                        }
                        else
                        {
                            GameHelper.ShowTips("No enough");
                        }

                        break;
                }
            }

            if (val.isConsume)
            {
                // All or nothing: if any entry failed the first pass, no balance changes and
                // onfinish receives false.
                if (canConsumeNum == val.ItemId.Count)
                {
                    // The first pass checks each entry against the starting balance, so duplicate
                    // ids are not summed. For example, 100 coins with two 101 entries of 60 pass
                    // the first pass. This pass then subtracts 60, skips the second 60 because it
                    // exceeds the remaining 40, and onfinish still receives true.
                    for (int i = 0; i < val.ItemId.Count; i++)
                    {
                        int id = val.ItemId[i];
                        decimal sumVal = val.ItemVal[i];
                        switch (id)
                        {
                            case 101:
                                if (sumVal <= DataMgr.Coin.Value)
                                {
                                    // Coin is an integer balance, so the amount is truncated: 2.9
                                    // removes 2.
                                    DataMgr.Coin.Value -= (int) sumVal;
                                }

                                break;
                            case 102:
                                if (sumVal <= DataMgr.Ticket.Value)
                                {
                                    DataMgr.Ticket.Value -= sumVal;
                                }

                                break;
                        }
                    }

                    val.onfinish?.Invoke(true);
                }
                else
                {
                    val.onfinish?.Invoke(false);
                }
            }
            else
            {
                // Check-only mode reports affordability and changes nothing.
                val.onfinish?.Invoke(canConsumeNum == val.ItemId.Count);
            }

            // The callback has already run; Release clears the lists and callback and returns val
            // to the pool, so val must not be used after this.
            val.Release();
        }

        /// <summary>
        /// The int amount widens implicitly to decimal and goes through the same ConsumeVal.Get
        /// path as the decimal overload.
        /// </summary>
        public static void Consume(int itemId, int itemNum, Action<bool> onCompleted = null, bool isConsume = true)
        {
            ConsumeVal val = ConsumeVal.Get(itemId, itemNum, onCompleted);
            val.isConsume = isConsume;
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.ConsumeResources, val);
        }
        
        public static void Consume(int itemId, decimal itemNum, Action<bool> onCompleted = null, bool isConsume = true)
        {
            ConsumeVal val = ConsumeVal.Get(itemId, itemNum, onCompleted);
            val.isConsume = isConsume;
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.ConsumeResources, val);
        }

        /// <summary>
        /// itemNums must be at least as long as itemIds; extra amounts are ignored, and a shorter
        /// array throws while the request is being built.
        /// </summary>
        public static void Consume(int[] itemIds, int[] itemNums, Action<bool> onCompleted = null, bool isConsume = true)
        {
            ConsumeVal val = ConsumeVal.Get();
            val.onfinish = onCompleted;
            for (int i = 0; i < itemIds.Length; i++)
            {
                val.AddConsume(itemIds[i], itemNums[i]);
            }
            val.isConsume = isConsume;
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.ConsumeResources, val);
        }
        
        public static void Consume(int[] itemIds, decimal[] itemNums, Action<bool> onCompleted = null, bool isConsume = true)
        {
            ConsumeVal val = ConsumeVal.Get();
            val.onfinish = onCompleted;
            for (int i = 0; i < itemIds.Length; i++)
            {
                val.AddConsume(itemIds[i], itemNums[i]);
            }
            val.isConsume = isConsume;
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.ConsumeResources, val);
        }
        /// <summary>
        /// Forwards with isConsume false, so balances are only checked.
        /// </summary>
        public static void CheckItem(int itemId, int itemNum, Action<bool> onCompleted = null)
        {
            Consume(itemId, itemNum, onCompleted, false);
        }
        
        public static void CheckItem(int itemId, decimal itemNum, Action<bool> onCompleted = null)
        {
            Consume(itemId, itemNum, onCompleted, false);
        }
        
        public static void CheckItem(int[] itemId, int[] itemNum, Action<bool> onCompleted = null)
        {
            Consume(itemId, itemNum, onCompleted, false);
        }
        
        public static void CheckItem(int[] itemId, decimal[] itemNum, Action<bool> onCompleted = null)
        {
            Consume(itemId, itemNum, onCompleted, false);
        }
    }
}
