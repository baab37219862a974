// Stand-in for NGUI's UILabel: a text widget that keeps its text.
public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
