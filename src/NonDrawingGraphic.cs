using UnityEngine.UI;

// Simple class for taking raycasts onto transparent buttons.
public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    /// <summary>
    /// Emits no vertices, so nothing is drawn while raycasts still hit the rectangle.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
