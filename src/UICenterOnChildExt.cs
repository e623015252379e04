/*
 * Jumps a clipped NGUI panel to a given page of grid cells, then clears the remembered page and
 * recenters.
 */
using UnityEngine;

public static class UICenterOnChildExt
{
    public static void JumpPage(this UICenterOnChild _centerOnChild, int page, UIGrid grid, UIPanel rootPanel)
    {
        float step = grid.cellWidth * page;
        GameObject el = rootPanel.gameObject;

        Vector3 pos = el.transform.localPosition;
        // Position and clip offsets cancel out; for example, cellWidth 100 and page 2 give x =
        // -200 and clip.x = 200.
        pos.x  = -step;
        el.transform.localPosition = pos;

        Vector4 clip = rootPanel.clipRange;
        clip.x = step;
        rootPanel.clipRange = clip;

        _centerOnChild.ClearLastPage();
        _centerOnChild.Recenter();
    }
}
