/*
 * A component holding a public, serialized array of Unity object references.
 */
using System;
using UnityEngine;

namespace Plugins.Components
{
    public class AssetList : MonoBehaviour
    {
        public UnityEngine.Object[] list;
    }
}
