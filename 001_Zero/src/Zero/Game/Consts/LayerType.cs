/*
 * Names the Unity layers the game uses and converts between layer names, indices and bit masks;
 * GetMask builds a mask from layer names held in a Lua table.
 */
using UnityEngine;
using Zero.TelnoLio.Base;
using LuaInterface;

namespace Zero.Game.Consts
{
	public class LayerType
	{
		public static string LAYER_DEFAULT = "Default";
		public static string LAYER_MAINROLE = "MainRole";
		public static string LAYER_RENDER = "Render";
		public static string LAYER_BLOCKWALL = "BlockWall";
		public static string LAYER_GROUND1 = "Ground1";
		public static string LAYER_GROUND2 = "Ground2";
		public static string LAYER_UIEFFECT = "UIEffect";
		public static string LAYER_UI_LOW = "LowUI";
		public static string LAYER_UI_MIDDLE = "MiddleUI";
		public static string LAYER_UI_TOP = "TopUI";
		public static string LAYER_UIMODEL = "UIModel";
        public static string LAYER_T4M = "T4M";
        public static string LAYER_SLICE_SCENE = "SliceScene";
        public static int MaxHeight = 99;

        //根据图层名得到对应的mask值
		public static int GetMask(LuaTable table)
		{
			string[] layers = table.ToArray<string>();
			// An empty table gives 0, a mask that matches no layer.
			if (layers.Length == 0)
			{
				return 0;
			}
			
			// NameToLayer returns -1 for an unknown name, and C# masks the shift count to 31, so
			// such a name sets the top bit; e.g. {"Default", "Bogus"} gives 1 | int.MinValue.
			int mask = 1 << UnityEngine.LayerMask.NameToLayer(layers[0]);
			
			for (int i = 1; i < layers.Length; i++)
			{
				mask |= 1 << UnityEngine.LayerMask.NameToLayer(layers[i]);
			}
			
			return mask;
		}

        public static int GetLayer(string layerName)
        {
            return UnityEngine.LayerMask.NameToLayer(layerName);
        }

        public static string GetLayerName(int layer)
        {
            return UnityEngine.LayerMask.LayerToName(layer);
        }
    }
}
