// Stand-in for NGUI's UISprite: an atlas sprite widget that keeps the name of the sprite it shows.
public class UISprite : UIWidget
{
    string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
