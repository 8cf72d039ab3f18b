/*
 * A single tooltip object that shows text at a given position. Awake registers it as the static
 * instance, links a child Text when none is assigned, and hides it. ShowTooltip sets the text,
 * moves the object to the position plus ToolTipOffset, and activates it. Instance falls back to
 * FindObjectOfType when no Awake has set it; that search skips inactive objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        public Text TooltipText;
        public Vector3 ToolTipOffset;

        private static BoundTooltipItem instance;

        private void Awake()
        {
            // If several of these exist, the last one to wake becomes the shared instance.
            instance = this;

            // check if the tooltip text is linked and if not attempt to link automatically
            if (!TooltipText)
            {
                // GetComponentInChildren also checks this object itself, and returns null when no
                // Text exists.
                TooltipText = GetComponentInChildren<Text>();
            }

            // Starts hidden; IsActive reads this same active flag.
            HideTooltip();
        }

        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        public void ShowTooltip(string text, Vector3 pos)
        {
            if (TooltipText.text != text)
            {
                TooltipText.text = text;
            }
            // The offset is added in world space.
            transform.position = pos + ToolTipOffset;
            gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }

        public static BoundTooltipItem Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<BoundTooltipItem>();
                }
                return instance;
            }
        }
    }
}
