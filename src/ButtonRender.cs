using UnityEngine;

/// <summary>
/// A button drawn from one sheet of button images. Each row of the sheet is one look of the button
/// (the trustee button uses row 4 for "trustee off" and row 5 for "trustee on"), each column one
/// state of that look (column 0 the normal state; ChangeButtonRender shows column 3 at x = 0.75).
/// RenderBtn shows the cell at the given texture offset (the renderer's material offset, as the
/// mahjong tiles are shown); the current row and state are shown again
/// whenever CurrentRowIndex or CurrentButton changes.
/// </summary>
public class ButtonRender : MonoBehaviour
{
    public int RowCount = 8;
    public int ColumnCount = 4;
    public int CurrentRowIndex;
    public int CurrentButton;

    int shownRow = -1;
    int shownButton = -1;

    /// <summary>Vertical texture offset of the current row (row 0 at the top of the sheet).</summary>
    public float OffsetY
    {
        get { return 1f - (CurrentRowIndex + 1) / (float)RowCount; }
    }

    public void RenderBtn(Vector2 offset)
    {
        renderer.material.SetTextureOffset("_MainTex", offset);
    }

    void Update()
    {
        if (shownRow == CurrentRowIndex && shownButton == CurrentButton)
            return;
        shownRow = CurrentRowIndex;
        shownButton = CurrentButton;
        RenderBtn(new Vector2(CurrentButton / (float)ColumnCount, OffsetY));
    }
}
