using UnityEngine;

namespace Zero.UI
{
    public static class UGUITools
    {
        /// <summary>
        /// Puts root and every object under it, inactive ones too, on the layer.
        /// </summary>
        public static void SetLayer(GameObject root, int layer)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = layer;
            }
        }
    }
}
