/*
 * A QuadBase that takes its sprite and button from its own object during Awake, with helpers that
 * route tk2d button clicks to a listener object and method name and that attach an icon prefab.
 * ActivateIcon creates an icon from MenuResources.Icons, indexed by the IconType value, under
 * SpawnPoint or under the button itself. While objIcon is set, later calls create nothing;
 * DeActivateIcon destroys the icon.
 */
using UnityEngine;


public class QuadButton : QuadBase
{
    public Transform SpawnPoint;


    protected string callBackFunctionName;

    protected GameObject objIcon;


    protected override void Awaked()
    {
        // Inspector values for sprite and button are replaced by the components on this object; a
        // missing one leaves the field null and only logs a warning.
        sprite = GetComponent<tk2dSprite>();

        if (sprite == null)
        {
            Debug.LogWarning("tk2dSprite component must be added");
        }

        button = GetComponent<tk2dButton>();

        if (button == null)
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
    }





    /// <summary>
    /// Wires the tk2d button so a click sends callBackFunction to objListener.
    /// </summary>
    public void AddEventListener(GameObject objListener, string callBackFunction)
    {
        if (button)
        {
            button.targetObject = objListener;
            button.messageName = callBackFunction;
        }
        else
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
    }

    /// <summary>
    /// Changes only the message name and keeps the current target, so pair it with
    /// SetListenerObject or an Initialise receiver.
    /// </summary>
    public void AddEventListener(string callBackFunction)
    {
        if (button)
        {
            button.messageName = callBackFunction;
        }
        else
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
    }


    public void SetListenerObject(GameObject obj)
    {
        if (button)
        {
            button.targetObject = obj;
        }
        else
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
    }

    public void SetIconScale(Vector3 newScale)
    {
        if (objIcon)
        {
            objIcon.transform.localScale = newScale;
        }
    }



    public void ActivateIcon(IconType type)
    {
        Vector3 spawnPos = transform.position + new Vector3(0, 0, -2);

        if (SpawnPoint)
        {
            spawnPos = SpawnPoint.position + new Vector3(0, 0, -2);
        }

        if (objIcon == null)
        {
            objIcon = (GameObject)Instantiate(MenuResources.Icons[(int)type], spawnPos, Quaternion.identity);

            if (SpawnPoint)
            {
                // A parented icon is reset to unit scale and placed at −2 on local z, in front of
                // its parent's plane.
                objIcon.transform.parent = SpawnPoint;
                objIcon.transform.localScale = new Vector3(1, 1, 1);
                objIcon.transform.localPosition = new Vector3(0, 0, -2);
            }
            else
            {
                objIcon.transform.parent = transform;
                objIcon.transform.position = transform.position + new Vector3(0, 0, -2);
                objIcon.transform.localScale = new Vector3(1, 1, 1);
                objIcon.transform.localPosition = new Vector3(0, 0, -2);
            }
        }
    }

    void DeActivateIcon()
    {
        if (objIcon)
        {
            Destroy(objIcon);
        }
    }

}
