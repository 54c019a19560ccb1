using UnityEngine;

/// <summary>
/// Shows a player's avatar, falling back to defaultSprite.
/// </summary>
public class PlayerIcon : MonoBehaviour {
	
	public UnityEngine.UI.Image image;
	public Sprite defaultSprite;
	
	public void ShowPlayerIcon(string playerID ,string PlayerHeadUrl)
	{
		// The sprite arrives later through GetShowSprite, after the manager has fetched or looked
		// up the icon.
		PlayerIconManager.GetInstance().GetPlayerIcon(playerID ,PlayerHeadUrl , new PlayerIconData.IconDelegate(GetShowSprite));
	}
	
	public void GetShowSprite(bool sucess , Sprite sprite)
	{
		// Any exception while setting the sprite falls back to the default picture; a destroyed or
		// unassigned image is left alone.
		try
		{
			if(sucess == true)
			{
				image.sprite = sprite;
			}else
			{
				image.sprite = defaultSprite;
			}
		}catch
		{
			if(image != null)
				image.sprite = defaultSprite;
		}
	}

}
