using UnityEngine.EventSystems;
using System;
using UnityEngine;

/// <summary>
/// Lets code attach a plain callback to pointer-exit on a UI object; with none assigned, it only
/// logs the object's name.
/// </summary>
public class PointerExitEvent : MonoBehaviour, IPointerExitHandler
{
    public Action OnPointerExitCallback;
    public void OnPointerExit(PointerEventData eventdata)
    {

        if(OnPointerExitCallback!=null)
        {
            OnPointerExitCallback();
        }
        else
        {
            Debug.Log(gameObject.name+"上的触发事件未添加");
        }
    }
}
