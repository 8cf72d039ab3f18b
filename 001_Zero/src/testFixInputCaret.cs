/*
 * Waits one frame after start, then finds the InputField's child named after the field plus "
 * Input Caret". It gives that child's CanvasRenderer the default UI material with a white texture.
 * While enabled, it nudges the caret sideways every 0.2 s after a 1 s delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// Test fix the InputField's caret material error with Sprite masking
/// </summary>
public class testFixInputCaret : MonoBehaviour
{
    public InputField inputfield;
    public Transform caretgo;
    private int tickStep = 0;

	IEnumerator Start()
    {
        // Waiting a frame lets a caret object created during the first frame be found; if it is
        // still missing, the coroutine ends without retrying.
        yield return null;
        if (inputfield == null)
        {
            inputfield = GetComponent<InputField>();
        }
        if (inputfield != null)
        {
            caretgo = inputfield.transform.FindChild(inputfield.transform.name + " Input Caret");
        
            if (caretgo == null)
            {
                yield return null;
            }
            else
            {
                caretgo.GetComponent<CanvasRenderer>().SetMaterial(UnityEngine.UI.Graphic.defaultGraphicMaterial, Texture2D.whiteTexture);
            }
        }
    }

    void tick()
    {
        if (caretgo == null)
        {
            return;
        }
        tickStep++;
        // tickStep cycles 1, 2, 0, giving x offsets 0, +0.5 and -0.5, so the caret returns to its
        // start every three ticks.
        tickStep = tickStep % 3;
        caretgo.position = new Vector3(caretgo.position.x + 0.5f * (tickStep - 1), caretgo.position.y, caretgo.position.z);
    }

    public void OnDisable()
    {
        CancelInvoke("tick");
    }

    public void OnEnable()
    {
        InvokeRepeating("tick", 1f, 0.2f);
    }
}
