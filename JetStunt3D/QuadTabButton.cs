using UnityEngine;

public class QuadTabButton : QuadButton
{
    protected bool bActive = false;

    /// <summary>
    /// Sets bActive with the tint, so a later Toggle flips from what is shown.
    /// </summary>
    public void ToggleOn()
    {
        bActive = true;
        sprite.color = new Color(1f, 1f, 1f, 1f);
    }

    public void ToggleOff()
    {
        bActive = false;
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
