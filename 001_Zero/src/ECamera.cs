/*
 * A serializable pairing of a Camera with a GUI-camera flag.
 */
using UnityEngine;

[System.Serializable]
public class ECamera
{
    public Camera camera;
    public bool guiCamera;

    public ECamera(Camera cam, bool gui)
    {
        camera = cam;
        guiCamera = gui;
    }
}
