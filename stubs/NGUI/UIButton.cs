// Stand-in for NGUI's UIButton: a button whose normal sprite name goes to the sprite on the same object.
public class UIButton : UIButtonColor
{
    string mNormalSprite;

    /// <summary>The sprite shown in the normal state; setting it changes the sprite's name.</summary>
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                UISprite sprite = GetComponent<UISprite>();
                mNormalSprite = sprite != null ? sprite.spriteName : "";
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}
