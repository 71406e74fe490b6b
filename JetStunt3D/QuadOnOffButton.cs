/*
 * Pairs two QuadButtons as the on and off faces of one toggle, showing only the face for the
 * current state; Initialise picks the starting face. AddEventListener routes both faces' clicks to
 * this object's OnClicked, which forwards the stored message to targetObj. A click does not change
 * the toggle state.
 */
using UnityEngine;

public class QuadOnOffButton : MonoBehaviour
{
    public QuadButton btnOn;
    public QuadButton btnOff;

    //should be out of app preference
    protected bool bOn = false;

    GameObject targetObj = null;
    string message = string.Empty;


    void Start()
    {
    }

    public void Initialise(bool On)
    {
        if (On)
        {
            ToggleOn();
        }
        else
        {
            ToggleOff();
        }
    }

    public void AddEventListener(GameObject targetObj, string message)
    {
        this.message = message;
        this.targetObj = targetObj;
        btnOn.SetListenerObject(gameObject);
        btnOff.SetListenerObject(gameObject);

        btnOn.AddEventListener("OnClicked");
        btnOff.AddEventListener("OnClicked");
    }

    void OnClicked()
    {
        if (targetObj)
        {
            targetObj.SendMessage(message);
        }
    }

    public void ToggleOn()
    {
        bOn = true;
        btnOn.Show();
        btnOff.Hide();
    }

    public void ToggleOff()
    {
        bOn = false;
        btnOff.Show();
        btnOn.Hide();
    }

    public void Toggle()
    {
        if (bOn) ToggleOff();
        else ToggleOn();
    }

}
