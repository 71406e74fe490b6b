/*
 * Base for tk2d-based menu items: holds the label text and the sprite and button references, and
 * plays a LeanTween entrance and a matching exit. Each Initialise overload stores its parameters
 * and starts one tween (a move, an alpha fade or a scale). When that tween completes,
 * OnTweenFinished broadcasts ButtonInitialised through Messenger. Destroy picks the reverse tween
 * from the stored transType and broadcasts ButtonDestroyed when it ends. Show, Hide, Activate and
 * Deactivate switch renderers, tint and collider. Subclasses hook startup through Awaked, which
 * the private Awake calls.
 */
using System.Collections;
using UnityEngine;

public class QuadBase : MonoBehaviour
{

    /// <summary>
    /// Kept even when no textMesh is assigned, so the getter returns what was last set.
    /// </summary>
    protected string text = string.Empty;

    /// <summary>
    /// A tk2dTextMesh rebuilds only after Commit, so the setter calls it after every text change.
    /// </summary>
    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            if (textMesh != null)
            {
                textMesh.text = value;
                textMesh.Commit();
            }
        }
    }

    public tk2dTextMesh textMesh;
    public tk2dSprite sprite;
    public tk2dButton button;

    /// <summary>
    /// startPos and startScale are the targets Destroy tweens back to.
    /// </summary>
    protected Vector3 startPos, endPos;
    protected float transitionTime, delay, startScale, endScale;

    protected LeanTweenType easeType;

    protected bool bFinishedInit = false;
    public bool bActivated = false;

    /// <summary>
    /// Set by every Initialise overload; Destroy uses it to choose its exit tween.
    /// </summary>
    protected TransitionType transType;

    protected GameObject receiver;


    protected Rect rectStartPos, rectEndPos;



    /// <summary>
    /// Called from Awake; subclasses override it to run their own setup there.
    /// </summary>
    protected virtual void Awaked()
    {

    }

    void Awake()
    {
        Awaked();
    }


    public LeanTweenType EaseType
    {
        set { easeType = value; }
        get { return easeType; }
    }

    /// <summary>
    /// Slides from wherever the object already is to endPos. startPos is only stored, for Destroy
    /// to slide back to; the object is not moved there first.
    /// </summary>
    public void Initialise(GameObject receiver, TransitionType type, Vector3 startPos, Vector3 endPos, string text, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        Text = text;
        bActivated = true;

        if (button)
        {
            button.targetObject = receiver;
        }


        this.startPos = startPos;
        this.endPos = endPos;
        this.transitionTime = transitionTime;
        this.delay = delay;
        this.easeType = easeType;
        this.transType = type;

        Hashtable tableParams = new Hashtable();
        tableParams.Add("delay", delay);
        tableParams.Add("ease", easeType);
        tableParams.Add("onComplete", "OnTweenFinished");

        // not affected by pausing
        if (delay == 0)
            tableParams.Add("useEstimatedTime", true);

        LeanTween.move(gameObject, endPos, transitionTime, tableParams);
    }

    /// <summary>
    /// Fades the object's alpha to 1 in place, storing pos as both start and end. A plain Unity
    /// TextMesh on the object also gets the text.
    /// </summary>
    public void Initialise(GameObject receiver, TransitionType type, Vector3 pos, string text, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        Text = text;

        if (gameObject.GetComponent<TextMesh>())
        {
            gameObject.GetComponent<TextMesh>().text = Text;
        }

        startPos = pos;
        endPos = pos;
        this.transitionTime = transitionTime;
        this.delay = delay;
        this.easeType = easeType;
        this.transType = type;

        Hashtable tableParams = new Hashtable();
        tableParams.Add("delay", delay);
        tableParams.Add("ease", easeType);
        tableParams.Add("onComplete", "OnTweenFinished");

        // not affected by pausing
        if (delay == 0)
            tableParams.Add("useEstimatedTime", true);

        LeanTween.alpha(gameObject, 1f, transitionTime, tableParams);
    }


    public void Initialise(GameObject receiver, TransitionType type, Vector3 pos, float startScale, float endScale, string text, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        Text = text;

        if (button)
        {
            button.targetObject = receiver;
        }


        // A zero or negative start scale is raised to 0.001, and this adjusted value is also what
        // Destroy scales back to.
        if (startScale <= 0)
        {
            startScale = 0.001f;
        }

        transform.localScale = new Vector3(startScale, startScale, startScale);


        this.transType = type;
        this.Text = text;
        this.startScale = startScale;
        this.endScale = endScale;
        this.transitionTime = transitionTime;
        this.delay = delay;
        this.easeType = easeType;

        // tween object

        Hashtable tableParams = new Hashtable();
        tableParams.Add("delay", delay);
        tableParams.Add("ease", easeType);
        tableParams.Add("onComplete", "OnTweenFinished");

        // As in the other overloads, only an undelayed tween uses estimated time.
        if (delay == 0)
            tableParams.Add("useEstimatedTime", true);


        LeanTween.scale(gameObject, new Vector3(endScale, endScale, endScale), transitionTime, tableParams);
    }



    /// <summary>
    /// Returns early when the object has no renderer, leaving the label and children visible. The
    /// collider is turned off 0.1 s later through Invoke, not at once.
    /// </summary>
    public virtual void Hide()
    {
        if (renderer == null) return;

        renderer.enabled = false;

        Invoke("HideCollider", 0.1f);

        if (textMesh)
            textMesh.renderer.enabled = false;

        // Children without a renderer, such as an empty spawn point, are skipped.
        foreach (Transform child in transform)
        {
            if (child.renderer)
                child.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Expects a renderer on the object, since unlike Hide it does not check before enabling it.
    /// </summary>
    public virtual void Show()
    {
        renderer.enabled = true;
        Invoke("ShowCollider", 0.1f);

        if (textMesh)
            textMesh.renderer.enabled = true;

        foreach (Transform child in transform)
        {
            if (child.renderer)
                child.renderer.enabled = true;
        }
    }

    void ShowCollider()
    {
        if (collider)
        {
            collider.enabled = true;
        }
    }
    void HideCollider()
    {
        if (collider)
        {
            collider.enabled = false;
        }
    }



    /// <summary>
    /// Plays the exit for transType at half the entrance time, on estimated time in every branch.
    /// It slides back to startPos, scales back to startScale, or for any other type fades to alpha
    /// 0; each ends in OnDestroyed.
    /// </summary>
    public void Destroy()
    {
        if (transType == TransitionType.Translate)
        {
            Hashtable tableParams = new Hashtable();
            tableParams.Add("ease", easeType);
            tableParams.Add("onComplete", "OnDestroyed");
            tableParams.Add("useEstimatedTime", true);

            LeanTween.move(gameObject, startPos, transitionTime * 0.5f, tableParams);
        }
        else if (transType == TransitionType.Scale)
        {
            Hashtable tableParams = new Hashtable();
            tableParams.Add("ease", easeType);

            tableParams.Add("onComplete", "OnDestroyed");
            tableParams.Add("useEstimatedTime", true);

            LeanTween.scale(gameObject, new Vector3(startScale, startScale, startScale), transitionTime * .5f, tableParams);
        }
        else
        {
            Hashtable tableParams = new Hashtable();
            tableParams.Add("alpha", 0f);
            tableParams.Add("time", transitionTime * 0.5f);
            tableParams.Add("ease", easeType);
            tableParams.Add("onComplete", "OnDestroyed");
            tableParams.Add("useEstimatedTime", true);

            LeanTween.alpha(gameObject, 0, transitionTime * .5f, tableParams);
        }
    }


    /// <summary>
    /// Greys the sprite and the label to 0.3 and turns the collider off 0.1 s later through
    /// hideCollider. Activate restores white and re-enables the collider at once.
    /// </summary>
    public void Deactivate()
    {
        bActivated = false;

        if (sprite != null)
        {
            sprite.color = new Color(0.3f, 0.3f, 0.3f);
        }

        if (textMesh != null)
        {
            textMesh.color = new Color(0.3f, 0.3f, 0.3f);
        }

        Invoke("hideCollider", 0.1f);
    }
    public void hideCollider()
    {
        if (collider)
        {
            collider.enabled = false;
        }
    }
    public void Activate()
    {
        bActivated = true;
        if (sprite != null) sprite.color = new Color(1f, 1f, 1f);
        if (textMesh) textMesh.color = new Color(1f, 1f, 1f);
        if (collider)
        {
            collider.enabled = true;
        }
    }

    /// <summary>
    /// Named as a string in the entrance tweens' onComplete, so renaming it breaks the
    /// ButtonInitialised broadcast.
    /// </summary>
    void OnTweenFinished()
    {
        Messenger<bool>.Invoke("ButtonInitialised", true);
    }

    /// <summary>
    /// Named as a string in each exit tween's onComplete in Destroy.
    /// </summary>
    void OnDestroyed()
    {
        Messenger<bool>.Invoke("ButtonDestroyed", true);
    }

}
