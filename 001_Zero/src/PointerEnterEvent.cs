/*
 * Lets code attach a plain callback to pointer-enter on a UI object; with none assigned, the event
 * only logs the object's name.
 */
using UnityEngine.EventSystems;
using System;
using UnityEngine;


public class PointerEnterEvent : MonoBehaviour, IPointerEnterHandler
{
    public Action OnPointerEnterCallback;
    public void OnPointerEnter(PointerEventData eventdata)
    {
        if(OnPointerEnterCallback!=null)
        {
            OnPointerEnterCallback();
        }
        else
        {
            Debug.Log(gameObject.name+"上的触发事件未添加");
        }
    }
}
