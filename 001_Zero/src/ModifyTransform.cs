/*
 * Keeps a RectTransform sized to the screen: each frame it compares Screen.width and Screen.height
 * with the last values seen and, on a change, copies them into sizeDelta.
 */
using UnityEngine;
using Zero.TelnoLio;

    public class ModifyTransform : MonoBehaviour
    {
        private RectTransform trans;
        /// <summary>
        /// Both fields start at 0, so the first Update always resizes.
        /// </summary>
        private int height;
        private int width;

        void Awake()
        {
            trans = gameObject.GetComponent<RectTransform>();
        }
        /// <summary>
        /// ContextMenu lets this resize run from the component's inspector menu.
        /// </summary>
        [ContextMenu("Execute")]
        void Update()
        {
            int newH = Screen.height;
            int newW = Screen.width;
            if (height != newH || width != newW)
            {
                height = newH;
                width = newW;
                // Nothing is resized when Awake found no RectTransform, yet the new size is still
                // recorded.
                if (trans != null)
                {
                trans = GetComponent<RectTransform>();
                trans.sizeDelta = new Vector2(newW, newH);
                }
            }
        }
    }
