/*
 * A UI area component that shows or hides its Image at Awake and can snap itself to one quarter of
 * its parent rect. ApplyPreset sizes the area to half the parent's width and height and anchors it
 * at the chosen corner. It then offsets anchoredPosition by half the size so the area sits inside
 * that corner. For a parent of 800x600, TopRight gives a 400x300 area with anchoredPosition (-200,
 * -150).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class ETCArea : MonoBehaviour
{
    public bool show;

    public enum AreaPreset
    {
        Choose, TopLeft, TopRight, BottomLeft, BottomRight
    };
    /// <summary>
    /// Sets the default for new components; a serialized value for show replaces it.
    /// </summary>
    public ETCArea()
    {
        show = true;
    }
    public void Awake()
    {
        // Needs an Image on the same object. With show false the graphic is hidden, but the object
        // stays active.
        gameObject.GetComponent<Image>().enabled = show;

    }

    /// <summary>
    /// Choose matches no case and leaves the rect unchanged. The final anchoredPosition in each
    /// case replaces the first one. The half-size offset lines the edges up with the corner when
    /// the pivot is centered.
    /// </summary>
    public void ApplyPreset(AreaPreset preset)
    {

        RectTransform parentRect = transform.parent.GetComponent<RectTransform>();
        switch (preset)
        {
            case (AreaPreset.TopRight):
                this.rectTransform().anchoredPosition = new Vector2(parentRect.rect.width / 4, parentRect.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(1, 1);
                this.rectTransform().anchorMax = new Vector2(1, 1);
                this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);
                break;
            case (AreaPreset.TopLeft):
                this.rectTransform().anchoredPosition = new Vector2(-parentRect.rect.width / 4, parentRect.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(0, 1);
                this.rectTransform().anchorMax = new Vector2(0, 1);
                this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);

                break;
            case (AreaPreset.BottomRight):
                this.rectTransform().anchoredPosition = new Vector2(parentRect.rect.width / 4, -parentRect.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height / 2);

                this.rectTransform().anchorMin = new Vector2(1, 0);
                this.rectTransform().anchorMax = new Vector2(1, 0);
                this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
                break;
            case (AreaPreset.BottomLeft):
                this.rectTransform().anchoredPosition = new Vector2(-parentRect.rect.width / 4, -parentRect.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(0, 0);
                this.rectTransform().anchorMax = new Vector2(0, 0);
                this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
                break;

        }
    }
}
