/*
 * Loads sprites and textures through WelrotroAssetBundleManager first, and falls back to
 * Resources.Load when that returns null, so an item missing from the bundle is still looked up in
 * Resources.
 */
using UnityEngine;

namespace WelroTro{
	public class WelrotroSprite {
		
		public static Sprite LoadSprite (string spriteName,string assetBunldName = null)
		{
			Sprite s = WelrotroAssetBundleManager.GetContents<Sprite>(assetBunldName,spriteName);
			if(s != null)
			{
				return s;
			}
			else
			{
				return Resources.Load<Sprite>(spriteName);
			}
		}
		


        public static Sprite LoadSpriteByPath(string path, string spriteName, string assetBunldName = null)
        {
            Sprite s = WelrotroAssetBundleManager.GetContents<Sprite>(assetBunldName, spriteName);
            if (s != null)
            {
                return s;
            }
            else
            {
                // The bundle lookup uses spriteName alone; only the Resources fallback adds path,
                // joined without a separator, so path UI/Icons/ and coin give UI/Icons/coin.
                return Resources.Load<Sprite>(path + spriteName);
            }
        }


        public static Texture LoadTexture(string textureName, string assetBunldName = null)
        {
            Texture t = WelrotroAssetBundleManager.GetContents<Texture>(assetBunldName,textureName);
            if (t != null)
            {
                return t;
            }
            else
            {
                return Resources.Load<Texture>(textureName);
            }
        }

	}
	
}
