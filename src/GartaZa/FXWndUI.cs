/*
 * Plays pooled visual effects inside a FairyGUI animation-layer window. PlayFx takes an
 * FxPlayData, fetches a particle system or Spine animation from FXManager and parents it under the
 * window's display transform. It then raises the effect's sorting order and schedules a timed
 * callback that fires endEvent, undoes the sorting change, and returns the effect and the data
 * object to their pools. OnOpenBefore must run before PlayFx, because it supplies the parent
 * transform.
 */
using DG.Tweening;
using FGUI.ZM_Fx_502;
using UnityEngine;

namespace GartaZa
{
    public class FXWndUI : BaseUI
    {
        private FXWndUICtrl ctrl;
        private FXWndModel model;
        private com_FX ui;
        private Transform parTrf;

        public FXWndUI(FXWndUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "FXWndUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Fx_502";
            uiInfo.assetName = "com_FX";
            uiInfo.layerType = UILayerType.Animation;
        }
        public void PlayFx(FxPlayData fxPlayData)
        {
              var data = fxPlayData;
              GameObject fxObj = null;
              Transform trf = null;

              System.Action recFx = null;
              if (data.isParticleSystem)
              {
                  var temp = FXManager.Instance.GetFx<ParticleSystem>(data.fxType);
                  temp.Play();
                  fxObj = temp.gameObject;
                  trf = temp.transform;
                  // Each branch captures its own typed instance, so the later recycle call returns
                  // that instance under the same fxType.
                  recFx = () => FXManager.Instance.RecFx(data.fxType, temp);
              }
              else
              {
                  var temp = FXManager.Instance.GetFx<Spine.Unity.SkeletonAnimation>(data.fxType);
                  trf = temp.transform;
                  fxObj = temp.gameObject;
                  recFx = () => FXManager.Instance.RecFx(data.fxType, temp);
              }
              trf.SetParent(parTrf);
              fxObj.SetLayer("UI");
             var cb= SetSortingOrder(fxObj);
             // Appending to endEvent makes the sorting change undo itself in the same invocation
             // that notifies the caller. cb is null when the object has no renderers.
             data.endEvent+=(e) =>
             { 
                 cb?.Invoke();
             };
              var startPot = GameHelper.FguiPotToUnityTrfLocalPot(data.startPot);
              trf.localPosition = startPot;
              trf.localScale = Vector3.one * data.size;
              trf.localEulerAngles= new Vector3(0,0,0);

              fxPlayData.startEvent?.Invoke(fxObj);
              // SetUpdate(true) runs the delay independently of Time.timeScale. endEvent must fire
              // before Release, because Release clears the event fields and returns data to the
              // pool, after which callers must not use it.
              DOVirtual.DelayedCall(data.duration, () =>
              {
                  data.endEvent?.Invoke(fxObj);
                  recFx?.Invoke();
                  FxPlayData.Release(data);
              }).SetUpdate(true);
        }
        
        
        /// <summary>
        /// Adds 300 to the sortingOrder of every renderer under obj and returns one combined
        /// delegate that subtracts it again. For example, a renderer at 5 goes to 305 and back to
        /// 5. Returns null when there are no renderers.
        /// </summary>
        private System.Action SetSortingOrder(GameObject obj)
        {
            System.Action act = null;
            // 获取该对象下所有的 Renderer (包含 MeshRenderer, SpriteRenderer, ParticleSystemRenderer 等)
            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                var render = renderers[i];
                if (render != null)
                {
                    render.sortingOrder += 300;
                    act += () =>
                    {
                        render.sortingOrder -= 300;
                    };
                   
                }
            }
            
            return act;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
        }

        protected override void OnBind()
        {
            ui = baseUI as com_FX;
        }

        protected override void OnOpenBefore(object args)
        {
              parTrf=  ui.displayObject.cachedTransform;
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
    }
}
