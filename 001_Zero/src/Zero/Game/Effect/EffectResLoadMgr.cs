/*
 * Lazily created singleton that creates EffectItem objects, starts their asynchronous loads
 * through AssetMgr, and withdraws or tears them down again.
 */
using System;
using UnityEngine;

namespace Zero.Game.Effect
{
    using Assets.Scripts.Zero.Base.LoadManager;
    using Zero.TelnoLio.Base;
    public class EffectResLoadMgr
    {
        private static EffectResLoadMgr instance;
        public EffectResLoadMgr()
        {
        }

        public static EffectResLoadMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EffectResLoadMgr();
                }
                return instance;
            }
        }

        public EffectItem Load(UInt64 uid, string path, Vector3 offset)
        {
            EffectItem effect = new EffectItem(uid,path,offset);
            // On a fresh item this finds no pending load and no child, so it changes nothing
            // before inLoad is set.
            effect.Dispose();
            effect.inLoad = true; 
            AssetMgr.AddLoad<EffectItem>(effect.url, effect.effectCompleteFunc, true, true);
            return effect;
        }

        public void CancelLoad(EffectItem effect)
        {
            if (effect.inLoad)
            {
                AssetMgr.CancelLoad<EffectItem>(effect.url, effect.effectCompleteFunc);
                effect.inLoad = false;
            }
        }

        public void Dispose(EffectItem effect)
        {
            this.CancelLoad(effect);
            effect.Dispose();
            // Once the load is cancelled and the child removed, the container itself is destroyed
            // immediately.
            GameObject.DestroyImmediate(effect.gameObject);
        }
        
    }
}
