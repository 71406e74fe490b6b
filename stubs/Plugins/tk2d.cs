// Stand-in for the 2D Toolkit plug-in (tk2dTextMesh, tk2dSprite, tk2dButton): no drawing. A text
// mesh holds its text, a sprite its colour and sprite name; a button press sends messageName to
// targetObject, as the plug-in does when its collider is touched.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int spriteId;
    public string spriteName = string.Empty;

    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
    public void SetSprite(string newSpriteName) { spriteName = newSpriteName; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int maxChars = 16;

    public void Commit() { }
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = string.Empty;

    /// <summary>A touch on the button: sends the message if the button can be touched now (its
    /// object active and its collider, if any, enabled). True when it was sent.</summary>
    public bool Press()
    {
        if (!gameObject.activeInHierarchy || (collider && !collider.enabled)) return false;
        if (targetObject && messageName != string.Empty) targetObject.SendMessage(messageName);
        return true;
    }
}
