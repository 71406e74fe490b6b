using UnityEngine;

public class QuadTabButton : QuadButton
{
    protected bool bActive = false;

    /// <summary>
    /// Changes only the tint and leaves bActive as it is, so a later Toggle can disagree with the
    /// look.
    /// </summary>
    public void ToggleOn()
    {
        sprite.color = new Color(1f, 1f, 1f, 1f);
    }

    public void ToggleOff()
    {
        sprite.color = new Color(0.3f, 0.3f, 0.3f, 1f);
    }

    public void Toggle()
    {
        // Starts false, so the first Toggle lights the tab.
        bActive = !bActive;

        if (bActive)
            ToggleOn();
        else
            ToggleOff();
    }

}
