/*
 * Pools visual effects by effect type, loading and cloning a prefab when the pool has nothing to
 * hand out, and gives them out as bare objects or mounts them into a FairyGUI graph. Init creates
 * a child "FX_Pool" transform, builds the pool there and wires in three callbacks: one that
 * creates an entry, one that activates it when handed out and one that deactivates it on return.
 * Effect types below 100 give a Spine SkeletonAnimation; other types give the first ParticleSystem
 * found, or the bare GameObject if there is none. SetFx wraps the entry in a GoWrapper and appends
 * to the caller's Rec delegate a closure that detaches the entry and returns it to the pool. Init
 * must run before GetFx, RecFx, SetFx or Dispose, because the pool only exists after Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using Animation = Spine.Animation;

namespace GartaZa
{
    public class FXManager : BaseUnityManager<FXManager>
    {
        /// <summary>
        /// Keyed by Fx_Type and null until Init runs.
        /// </summary>
        private FXPool<Fx_Type> fx_ObjMonoObjPool;
        private Transform goWrapperPar;

        /// <summary>
        /// Overwritten by NewObjFunc with the asset path of the most recently created particle
        /// effect.
        /// </summary>
        private string fxPath = "Effect/sys/";

        public List<GameObject> gameObjects = new List<GameObject>();

        private Queue<GoWrapper> goWrapperQueue = new Queue<GoWrapper>();

        public override void Init()
        {
            base.Init();

            GameObject go = new GameObject("FX_Pool");
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            fx_ObjMonoObjPool = new FXPool<Fx_Type>(go.transform);
            fx_ObjMonoObjPool.NewObjFunc = NewObjFunc;
            fx_ObjMonoObjPool.GetObjFunc = GetObjFunc;
            fx_ObjMonoObjPool.RecObjFunc = RecObjFunc;
        }

        /// <summary>
        /// A pooled entry may be a Component or a bare GameObject, so the entry is hidden through
        /// whichever it is; a Component is deactivated through its owning GameObject.
        /// </summary>
        private void RecObjFunc(Fx_Type arg1, Object arg2)
        {
            Component component = (arg2 as Component);
            if (component)
            {
                component.gameObject.SetActive(false);
            }
            else
            {
                (arg2 as GameObject).SetActive(false);
            }
        }

        /// <summary>
        /// Mirror of RecObjFunc: it reactivates the entry whenever the pool hands it out.
        /// </summary>
        private void GetObjFunc(Fx_Type arg1, Object arg2)
        {
            Component component = (arg2 as Component);
            if (component)
            {
                component.gameObject.SetActive(true);
            }
            else
            {
                (arg2 as GameObject).SetActive(true);
            }
        }

        /// <summary>
        /// Called by the pool when it has no spare entry for arg. Both branches use the enum member
        /// name as the asset name, so each member name must match its prefab. For example, a member
        /// numbered 5 loads "Effect.spine.&lt;name&gt;", and one numbered 100 or more loads
        /// "Effect.sys.&lt;name&gt;".
        /// </summary>
        private Object NewObjFunc(Fx_Type arg)
        {
            if ((int)arg < 100)
            {
                return Singleton<LoadKit>.Instance
                    .LoadGameObjectAndCloneSync("Effect.spine." + arg.ToString(), arg.ToString()).GetComponent(
                        typeof(SkeletonAnimation));
            }
            else
            {
                fxPath = "Effect.sys." + arg.ToString();
                GameObject effObj =
                    Singleton<LoadKit>.Instance.LoadGameObjectAndCloneSync(fxPath, arg.ToString());
                ParticleSystem parti;
                // The root is searched first and then its children; the first match becomes the
                // pooled entry, so callers get the particle component and not the cloned root.
                parti = effObj.GetComponent<ParticleSystem>();
                if (parti == null)
                {
                    parti = effObj.GetComponentInChildren<ParticleSystem>();
                }
                if (parti != null)
                {
                    //修改缩放模式保证有特效的粒子大小一致
                    foreach (var item in parti.GetComponentsInChildren<ParticleSystem>())
                    {
                        // MainModule is a struct accessor, but writes through the copy still reach
                        // the particle system.
                        var mm = item.main;
                        // Hierarchy scaling makes every nested system follow its parents'
                        // transform scale, so the ×100 below enlarges all of the particles evenly.
                        mm.scalingMode = ParticleSystemScalingMode.Hierarchy;
                    }
                    // This scales the particle component's transform, which may be a child of the
                    // cloned root.
                    parti.transform.localScale = Vector3.one * 100f;
                    return parti;
                }
                else
                {
                    // With no ParticleSystem anywhere in the clone, the clone's root GameObject is
                    // what gets pooled.
                    return effObj;
                }
            }
        }

        public T GetFx<T>(Fx_Type fx_Type) where T : Object
        {
            // A recycled Spine entry still carries the layer, animation state and transform from
            // its last use, so those are reset before it is returned.
            T result = fx_ObjMonoObjPool.GetObject<T>(fx_Type);
            SkeletonAnimation skeletonAnimation = result as SkeletonAnimation;
            if (skeletonAnimation != null)
            {
                // Layer 0 is Unity's Default layer.
                skeletonAnimation.gameObject.layer = 0;
                skeletonAnimation.ClearState();
                skeletonAnimation.transform.localPosition = Vector3.zero;
                skeletonAnimation.transform.localEulerAngles = Vector3.zero;
            }

            return result;
        }

        public void RecFx<T>(Fx_Type fx_Type, T obj) where T : Object
        {
            fx_ObjMonoObjPool.RecObject(fx_Type, obj);
        }

        public override void Dispose()
        {
            base.Dispose();
            fx_ObjMonoObjPool.Dispose();
        }

        /// <summary>
        /// Rec is passed by ref so the appended closure lands in the caller's own delegate
        /// variable. If GetFx returns null, nothing is mounted, Rec is left unchanged and null is
        /// returned.
        /// </summary>
        public T SetFx<T>(GGraph gp, Fx_Type fx_Type, ref System.Action Rec) where T : Component
        {
            GoWrapper goWrapper;
            T fx = GetFx<T>(fx_Type);
            if (fx != null)
            {
                goWrapper = new GoWrapper(fx.gameObject);
                gp.SetNativeObject(goWrapper);
                fx.transform.localPosition = Vector3.zero;
                fx.transform.localScale = Vector3.one * 100f;
                fx.transform.localEulerAngles = Vector3.zero;
                Rec += () =>
                {
                    // Cleared first so the discarded wrapper no longer points at an object the
                    // pool will hand out again.
                    goWrapper.wrapTarget = null;
                    gp.SetNativeObject(null);
                    RecFx(fx_Type, fx);
                };
            }

            return fx;
        }

        /// <summary>
        /// Same flow as the generic overload, for entries that are pooled as bare GameObjects.
        /// </summary>
        public GameObject SetFx(GGraph gp, Fx_Type fx_Type, ref System.Action Rec, bool supportStencil = false)
        {
            GoWrapper goWrapper;
            GameObject fx = GetFx<GameObject>(fx_Type);
            if (fx != null)
            {
                goWrapper = new GoWrapper(fx.gameObject);
                gp.SetNativeObject(goWrapper);
                fx.transform.localPosition = Vector3.zero;
                fx.transform.localScale = Vector3.one * 100f;
                fx.transform.localEulerAngles = Vector3.zero;
                Rec += () =>
                {
                    goWrapper.wrapTarget = null;
                    gp.SetNativeObject(null);
                    RecFx(fx_Type, fx);
                };
            }
            return fx;
        }
    }
}
