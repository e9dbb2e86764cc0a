/*
 * Holds one progress slot whose on or off state is simply which of two sprites the renderer
 * currently shows.
 */
using UnityEngine;

public class BoilerProgressElement : MonoBehaviour {

	public SpriteRenderer sprite;	
	public Sprite enableSprite;
	public Sprite disableSprite;
	
	public bool IsEnabled ()
	{
        return sprite.sprite == enableSprite; 
	}

	public void Enable ()
	{
		sprite.sprite = enableSprite;
	}

	public void Disable ()
	{
		sprite.sprite = disableSprite;
	}
}
