/*
 * Holds the pieces of rich-text color tags and quoted color values, plus a table, built on first
 * use, that maps short markup codes to line breaks, color values and the closing tag.
 */
using System.Collections.Generic;

namespace Zero.TelnoLio.ConstEngine
{
	public class ColorConst
	{
		public const string COLOR_START_PRE = "<color=";
		public const string COLOR_START_END = ">";
		public const string COLOR_END = "</color>";
       
        private static Dictionary<string, string> faceKeyValue;
        public static Dictionary<string,string> FaceKeyValue
        {
            get
            {
                // The table is created on the first read, and the same instance is returned on
                // every later read.
                if (faceKeyValue == null)
                {
                    faceKeyValue = new Dictionary<string, string>();
                    // The color codes map to bare quoted values, not full opening tags, so a
                    // caller must place them between COLOR_START_PRE and COLOR_START_END.
                    faceKeyValue["#r"] = "\n";
                    faceKeyValue["#Y"] = YELLOW; 
                    faceKeyValue["#G"] = GREEN;
                    faceKeyValue["#R"] = RED;
                    faceKeyValue["#B"] = BLUE;
                    faceKeyValue["#P"] = PURPLE;
                    faceKeyValue["#n"] = COLOR_END;
                }
                return faceKeyValue;
            }
        }



		// 可以根据老美策划表修改
		public const string WHITE = "'#FFFFFF'";
		/// <summary>
		/// The single quotes are part of each value, so it fits directly between COLOR_START_PRE
		/// and COLOR_START_END.
		/// </summary>
		public const string YELLOW = "'#FFFF00'";
		public const string RED = "'#FF0000'";
		public const string BLUE = "'#1E90FF'";
		public const string GREEN = "'#008800'";
		public const string PURPLE = "'#FF83FA'";

		public static string FormateColor(string _srcStr, string _colorStr )
        {
            // _colorStr is the format and _srcStr fills {0}: "[{0}]" with "Hi" gives "[Hi]", while
            // a constant like RED, which has no placeholder, comes back unchanged.
            return string.Format(_colorStr, _srcStr);
        }
      
	}
}
