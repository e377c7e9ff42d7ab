/*
 * Shows up to nine records from the model in the fixed slots item0 to item8 of a popup panel. Once
 * nine records exist, a coroutine moves every slot up 110 units each second. MoveTween wraps a
 * slot that ends at or above -16 back to y 1048, so the rows cycle. OnClose stops that coroutine.
 * New records arrive through UpdateRecord, which the controller calls while the popup is open.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using PrivoVel.Net;
using FGUI.bkg_jilu;
using System.Collections;

namespace GartaZa
{
    public static class GObjectMoveFunc
    {
        /// <summary>
        /// Tweens obj to targetY over 0.5 s with SineIn easing, keeping x unchanged.
        /// </summary>
        public static void MoveTween(this GObject obj,float targetY, Action action = null)
        {
            obj.TweenMove(new Vector2(obj.x, targetY), 0.5f)
                .SetEase(EaseType.SineIn)
                .OnComplete(() =>
                {
                    // For example, a slot at y 94 moves to -16, meets the threshold and jumps to
                    // 1048.
                    if (targetY <= -16)
                    {
                        obj.y = 1048;
                    }
                });
        }
        
    }
    public class RecordViewUI : BaseUI
    {
        private RecordViewUICtrl ctrl;
        private RecordViewModel model;
        com_jilu ui;
        /// <summary>
        /// Stops UpdateRecord from starting a second scroll coroutine. Nothing in this class resets
        /// it.
        /// </summary>
        private bool isroll;
        private Coroutine coroutine;
        /// <summary>
        /// The slots are held in index order, and slot i shows record i.
        /// </summary>
        List<GObject> list_panel = new List<GObject>();
        public RecordViewUI(RecordViewUICtrl ctrl) : base(ctrl)
        {
            this.uiName = nameof(RecordViewUI);
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName ="bkg_jilu";
            uiInfo.assetName = "com_jilu";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            if (coroutine != null)
            {
                 CrazyAsyKit.StopCoroutine(coroutine);
            }
        }

        protected override void OnBind()
        {
            ui = baseUI as com_jilu;
        }

        protected override void OnOpenBefore(object args)
        {
            InitView();
            ui.btn_close.onClick.Add(() => {
                CtrlCloseUI();
            });
        }

        protected override void OnOpen(object args)
        {
            
        }
        
        protected override void OnHide()
        {
        }

        protected override void OnDisplay(object args)
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }

        private void InitView()
        {
            // The panel must hold children named item0 through item8.
            for (int i = 0; i < 9; i++)
            {
                GObject item = ui.panel.GetChild("item" + i);
                list_panel.Add(item);
            }
            UpdateRecord();
        }
        /// <summary>
        /// Returns early when there is no model or no records. Records beyond the slot count are
        /// not shown. Scrolling starts once, when nine or more records exist.
        /// </summary>
        public void UpdateRecord()
        {
            if (ctrl.model == null || ctrl.model.recordList.Count == 0)
                return;
            for (int i = 0; i < ctrl.model.recordList.Count; i++)
            {
                if (i < list_panel.Count)
                {
                    setRecord(i, list_panel[i]);
                    list_panel[i].visible = true;
                }
            }
            if (ctrl.model.recordList.Count >= 9 && !isroll)
            {
                isroll = true;
                coroutine = CrazyAsyKit.StartCoroutine(ScrollRoutine());
            }
        }
        private void setRecord(int index,GObject obj)
        {
            com_record_item item = (com_record_item)obj;
            // Entries are "name-amount-time" split on '-'. The time is DateTime.ToString() of this
            // culture, which may hold '-' as well, so the amount sits just before the time's fields
            // and the name, which may hold '-' too, is all before it; the amount must parse as
            // decimal and only the part of the time before the first space is shown.
            string[] data = ctrl.model.recordList[index].Split('-');
            // For example, if the current time text splits into 3 parts and a record splits into
            // 6, amountIndex is 6 - 3 - 1 = 2. Parts 0 and 1 then form the name, part 2 is the
            // amount and parts 3 to 5 are the time.
            int amountIndex = data.Length - DateTime.Now.ToString().Split('-').Length - 1;
            item.name.text = string.Join("-", data, 0, amountIndex);
            item.num.text = GameHelper.getChString(decimal.Parse(data[amountIndex]));
            string[] str1 = string.Join("-", data, amountIndex + 1, data.Length - amountIndex - 1).Split(" ");
            item.time.text = str1[0];
            item.lab_claim.text = GameHelper.getDesByKey("ww");
        }
        /// <summary>
        /// Loops until OnClose stops it. Each pass starts a 0.5 s tween on every slot and then
        /// waits.
        /// </summary>
        private IEnumerator ScrollRoutine()
        {
            while (true)
            {
                int _total = list_panel.Count;
                for (int idx = 0; idx < _total; idx++)
                {
                    if (idx < list_panel.Count)
                    {
                        // The target comes from the slot's current y, so each pass moves it 110
                        // units from where it now sits.
                        float _targetY = list_panel[idx].y - 110;
                        list_panel[idx].MoveTween(_targetY);
                    }
                }

                // The 1 s wait outlasts the 0.5 s tween, so the next pass reads a settled y.
                yield return new WaitForSeconds(1);
            }
        }
        private void hideEvent(object sender = null)
        {
        }

        private void showEvent(object sender = null)
        {
        }
    }
}
