/*
 * Lazily created singleton that makes MapItem objects and registers each item's MapCallback with
 * AssetMgr for its path.
 */
using System;
using Assets.Scripts.Zero.Base.LoadManager;
using Zero.TelnoLio.Base;

namespace Zero.Game.Map
{
    public class MapResLoadMgr
    {
        static MapResLoadMgr _instance;
        public MapResLoadMgr()
        {

        }

        public static MapResLoadMgr Instance
        {
            get
            {
                return _instance ?? (_instance = new MapResLoadMgr());
            }
        }

        public MapItem Load(string mapPath, System.Action callback)
        {
            MapItem map = new MapItem(mapPath,callback);
            // With a null path no load is registered, so the item's callback never runs.
            if (map.mapPath != null)
                AssetMgr.AddLoad<object>(map.mapPath, map.MapCallback, true, true);

            return map;
        }
        public MapItem ReLoad(MapItem map)
        {
            // Builds a new MapItem with the same path and callback; the old item is left as it is.
            return Load(map.mapPath, map.callback);
        }
        public void CancelLoad(MapItem map)
        {
            map.Cancel();
        }
        public void Dispose(MapItem map)
        {
            map.Dispose();
        }
    }
}
